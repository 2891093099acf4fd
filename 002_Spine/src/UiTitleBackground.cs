/*
 * Shows the title background as a singleton panel. Awake registers ins and hides the root. BringIn
 * shows it, picks the language texture, resets and plays the in-animation, and runs the stored
 * callback once the animation stops playing. DissMiss plays the out-animation and hides the root
 * when it ends.
 */
using System;
using System.Collections;
using UnityEngine;

public class UiTitleBackground : MonoBehaviour
{
	public Transform mBody;

	public PInOutAnimation mInOutAnimation;

	public GameObject KR_Texture;

	public GameObject EN_Texture;

	private Action mOnFinish;

	public UILabel lbVersion;

	public static UiTitleBackground ins { get; private set; }

	private void Awake()
	{
		// mBody is switched on while the root is switched off, so the panel starts hidden and
		// shows its body as soon as BringIn reactivates the root.
		ins = this;
		mBody.gameObject.SetActive(value: true);
		base.gameObject.SetActive(value: false);
	}

	private void OnDestroy()
	{
		if (ins == this)
		{
			ins = null;
		}
	}

	public void BringIn(Action _onFinish)
	{
		// The callback is kept in a field so BringInRoutine can call it after the animation, and a
		// second BringIn before then replaces it.
		mOnFinish = _onFinish;
		base.gameObject.SetActive(value: true);
		StartCoroutine(BringInRoutine());
	}

	public void DissMiss()
	{
		StartCoroutine(DissMissRoutine());
	}

	private IEnumerator BringInRoutine()
	{
		UpdateDisplay();
		mInOutAnimation.ResetForBringIn();
		// The in-animation starts 0.1 seconds after its reset, in scaled time.
		yield return new WaitForSeconds(0.1f);
		mInOutAnimation.BringIn();
		yield return new WaitWhile(() => mInOutAnimation.isPlaying);
		if (mOnFinish != null)
		{
			mOnFinish();
		}
	}

	private IEnumerator DissMissRoutine()
	{
		mInOutAnimation.DissMiss();
		yield return new WaitWhile(() => mInOutAnimation.isPlaying);
		base.gameObject.SetActive(value: false);
	}

	public void UpdateDisplay()
	{
		lbVersion.text = "google ver 1.1.43";
		// Any language other than KR or EN falls back to the KR texture.
		switch (GameBase.e_LANGUAGE_TYPE)
		{
		case E_LANGUAGE_TYPE.KR:
			KR_Texture.SetActive(value: true);
			EN_Texture.SetActive(value: false);
			break;
		case E_LANGUAGE_TYPE.EN:
			KR_Texture.SetActive(value: false);
			EN_Texture.SetActive(value: true);
			break;
		default:
			KR_Texture.SetActive(value: true);
			EN_Texture.SetActive(value: false);
			break;
		}
	}
}
