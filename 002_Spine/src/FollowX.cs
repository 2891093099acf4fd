/*
 * Each frame, moves to the target's world position, then zeroes local y and z so that only
 * parent-space x follows.
 */
using UnityEngine;

public class FollowX : MonoBehaviour {

	public Transform target;
	private Transform mTn;

	void Awake()
	{
		mTn = transform;
	}

	void Update()
	{
		if ( target != null )
		{
			mTn.position = target.position;
			Vector3 lp = mTn.localPosition;
			lp.y = 0;
			lp.z = 0;
			mTn.localPosition = lp;
		}
	}
}
