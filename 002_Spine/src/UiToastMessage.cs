/*
 * Shows a singleton toast by activating its object and hides it again after the length of the
 * "play" clip. The wait uses real time, so a zero time scale does not hold the toast open.
 */
using System.Collections;
using UnityEngine;

public class UiToastMessage : MonoBehaviour
{
	public Transform body;

	public Animator anim;

	public static UiToastMessage ins { get; private set; }

	private void Awake()
	{
		ins = this;
		body.gameObject.SetActive(value: true);
		base.gameObject.SetActive(value: false);
	}

	private void OnDestroy()
	{
		if (ins == this)
		{
			ins = null;
		}
	}

	public void BringIn()
	{
		base.gameObject.SetActive(value: true);
		// Stopping earlier coroutines restarts the timer, so a repeated toast stays up for a full
		// clip length.
		StopAllCoroutines();
		StartCoroutine(DelayDissMiss());
	}

	private IEnumerator DelayDissMiss()
	{
		yield return new WaitForSecondsRealtime(PUtil.GetAnimationLength(anim, "play"));
		DissMiss();
	}

	public void DissMiss()
	{
		base.gameObject.SetActive(value: false);
	}
}
