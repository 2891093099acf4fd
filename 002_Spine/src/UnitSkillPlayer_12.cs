using UnityEngine;

/// <summary>
/// Component with empty Unity hooks and no skill behaviour.
/// </summary>
public class UnitSkillPlayer_12 : MonoBehaviour {





    // Use this for initialization
    void Start () {
    }
	
	// Update is called once per frame
	void Update () {
    }
}
