/*
 * A component whose Start and Update methods are both empty.
 */
using UnityEngine;

public class UiAskItem_LackItem : MonoBehaviour
{

    void Start ()
    {
		
	}
	
	void Update ()
    {
		
	}
}
