/*
 * Shows a stun marker on a hero's head and plays its stun animation; unit must be assigned before
 * Init re-parents the marker.
 */
using UnityEngine;


public class UnitStun : MonoBehaviour, IInOut
{
	public GameObject mStun;

	public HeroUnit unit { get; set; }

	public void Init()
	{
		mStun.transform.SetParent(unit.boneHeadTop);
		mStun.transform.localPosition = new Vector3(0f, 0f, -0.01f);
	}

	public void Play()
	{
		mStun.SetActive(true);
		unit.unitAnimator.AnimStun();
	}

	public void Stop()
	{
		StopAllCoroutines();
		mStun.SetActive(false);
	}
}
