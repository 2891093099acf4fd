/*
 * Lets inspector checkboxes push the HeroUnit on the same object into its reset or dead state.
 */
using UnityEngine;
using DG.Tweening;

public class DebigUnit : MonoBehaviour
{

	public bool toReset;
	public bool toDead;
	public HeroUnit mTarget;

	void Awake()
	{
		mTarget = GetComponent<HeroUnit>();
	}
	// Update is called once per frame
	void Update ()
	{
		if (toReset)
		{
			// The flag is cleared first, so each tick fires one transition.
			toReset = false;
			mTarget.mainFSM.In(EState.HERO_RESET, null);
		}
		if (toDead)
		{
			toDead = false;
			mTarget.mainFSM.In(EState.HERO_DEAD, null);
		}
	}
}
