/*
 * Holds animation flags and an Animation, taken from this object in Awake when unassigned.
 */
using UnityEngine;

public class Leaf_AnimationPlayer : MonoBehaviour {
	public bool playAutomatically;
	public bool useUnscaleTime;

	public Animation mAnim;

	// Use this for initialization
	void Awake ()
	{
		if( mAnim == null )
			mAnim = GetComponent<Animation>();
	}
	
}
