using UnityEngine;

/// <summary>
/// Component with empty Start and Update hooks.
/// </summary>
public class GameFight : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
