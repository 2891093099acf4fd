/*
 * Shows a pointing hand at a world position as a singleton overlay. BringIn places the body with z
 * forced to zero and plays the "__hand_in" group. DissMiss plays "__hand_out" and hides the object
 * 0.3 seconds later, while DissMissForce hides it at once.
 */
using System;
using System.Collections;
using UnityEngine;

public class UiTouchFightSingleBattle : MonoBehaviour
{
	public System.Action onTouch = delegate
	{
	};

	public UIPanel uiPanel;

	private bool mActiveHand;

	public Transform body;

	private bool mDissMiss;

	public static UiTouchFightSingleBattle ins { get; private set; }

	private void Awake()
	{
		ins = this;
		uiPanel = base.gameObject.GetComponent<UIPanel>();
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

	public void BringIn(Vector3 _bodyPosition, Action _onStartDissMiss = null)
	{
		base.gameObject.SetActive(value: true);
		_bodyPosition.z = 0f;
		body.position = _bodyPosition;
		// Clearing mDissMiss lets the next DissMiss start its hide routine again.
		mDissMiss = false;
		PGGroupPlayer.Play(body, "__hand_in");
	}

	public void DissMissForce()
	{
		if (base.gameObject.activeSelf)
		{
			base.gameObject.SetActive(value: false);
		}
	}

	public void DissMiss()
	{
		// mDissMiss stops repeated calls from starting a second hide coroutine while one is
		// running.
		if (base.gameObject.activeSelf && !mDissMiss)
		{
			mDissMiss = true;
			StartCoroutine(CoDissMiss());
		}
	}

	private IEnumerator CoDissMiss()
	{
		PGGroupPlayer.Play(body, "__hand_out");
		yield return new WaitForSeconds(0.3f);
		base.gameObject.SetActive(value: false);
	}
}
