using UnityEngine;

/// <summary>
/// update interval
/// </summary>
public enum EUpdateIntervalType
{
	real1Sec,

	multi1Sec,

	realAndMulti1Sec,

	/// <summary>
	/// The day change alone is an update trigger too.
	/// </summary>
	changedDayAndRealAndMulti1Sec,
}

/// <summary>
/// target update type
/// </summary>
public enum EUpdateTargetType
{
	real,

	multi,

	realAndMulti,
}

//event updater
public class AntEventUpdater : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
