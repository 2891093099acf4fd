using UnityEngine;

/// <summary>
/// Empty placeholder component with no behaviour.
/// </summary>
public class BaseUnit : MonoBehaviour {

    // Use this for initialization
    void Start () 
    {
    }

    // Update is called once per frame
    void Update () 
    {

    }
}
