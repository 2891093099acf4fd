/*
 * Its Start and Update bodies are empty, so it adds no behaviour.
 */
using UnityEngine;

public class SimpleUpdater_Star : MonoBehaviour {
	
	void Start () {
		
	}
	
	void Update () {
		
	}
}
