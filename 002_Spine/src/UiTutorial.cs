/*
 * Drives the tutorial overlay as a singleton. Awake finds the text, blind, mask panel, hand and
 * touch-point children under mBody by path, then hides the root. Callers show text, fade the
 * blind, open a clipped hole in the mask panel with a pointing hand, and wait for a touch inside
 * it. They poll canNext, textClosed, blindClosed and touchedMaskPoint to learn when each step has
 * finished.
 */
using System.Collections;
using UnityEngine;

public class UiTutorial : MonoBehaviour
{
	/// <summary>
	/// In ONE mode only BtnTouchedPoint accepts the touch, and in DOUBLE mode only
	/// BtnDoubleTouchedPoint does.
	/// </summary>
	public enum eTouchMode
	{
		ONE,
		DOUBLE
	}

	public UIPanel uiPanel;

	public Transform mBody;

	private UILabel mLbDesc;

	private AnimationUnscaleTime mAnimationText;

	private AnimationUnscaleTime mAnimBlind;

	private UIPanel mPanelMask;

	private AnimationUnscaleTime mAnimHand;

	private UIWidget widgetTouchPoint;

	private eTouchMode mToucheMode;

	private Transform tnHandPoint;

	public static UiTutorial ins { get; private set; }

	public bool canNext { get; private set; }

	public bool blindClosed { get; private set; }

	public bool textClosed { get; private set; }

	public bool touchedMaskPoint { get; private set; }

	private void Awake()
	{
		ins = this;
		// The body is switched on while the root is switched off at the end of Awake, so BringIn
		// only has to reactivate the root.
		mBody.gameObject.SetActive(value: true);
		uiPanel = base.gameObject.GetComponent<UIPanel>();
		Link_Text();
		Link_Blind();
		Link_MaskPanel();
		Link_Hand();
		Link_TouchPoint();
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
		BringInRoutine();
	}

	public void DissMiss()
	{
		DissMissRoutine();
	}

	public void BtnClose()
	{
	}

	private void BringInRoutine()
	{
		// BtnClose is handed to PUi for the back key at this panel's depth, and its body is empty.
		PUi.ins.BackKeyOn(uiPanel.depth, BtnClose);
		UpdateDisplay();
	}

	private void DissMissRoutine()
	{
		PUi.ins.BackKeyOff(BtnClose);
		base.gameObject.SetActive(value: false);
	}

	public void UpdateDisplay()
	{
	}

	private void Link_Text()
	{
		if (mLbDesc == null)
		{
			mLbDesc = mBody.Find("AnimDesc/Desc/Label").GetComponent<UILabel>();
		}
		if (mAnimationText == null)
		{
			mAnimationText = mBody.Find("AnimDesc").GetComponent<AnimationUnscaleTime>();
		}
	}

	public void SetText(string _message)
	{
		mLbDesc.text = _message;
		mAnimationText.Play("setText");
		// Each new text clears canNext and textClosed, so a caller waiting on them waits for the
		// next BtnNext or HideText.
		canNext = false;
		textClosed = false;
	}

	public void SetText(string _message, Vector3 _pos)
	{
		mLbDesc.text = _message;
		mLbDesc.transform.localPosition = _pos;
		mAnimationText.Play("setText");
		canNext = false;
		textClosed = false;
	}

	public void TextPosReset()
	{
		mLbDesc.transform.localPosition = Vector3.zero;
	}

	public void HideText()
	{
		mAnimationText.Play("hideText");
		// textClosed turns true only after the hide animation stops, and the check runs once per
		// frame.
		StartCoroutine(Check_TextClosed());
	}

	private IEnumerator Check_TextClosed()
	{
		while (mAnimationText.isPlaying)
		{
			yield return null;
		}
		textClosed = true;
	}

	public void BtnNext()
	{
		canNext = true;
		// Tapping next also returns the label to local zero, undoing any position given to
		// SetText.
		TextPosReset();
	}

	private void Link_Blind()
	{
		if (mAnimBlind == null)
		{
			mAnimBlind = mBody.Find("MaskPanel/AnimBlind").GetComponent<AnimationUnscaleTime>();
		}
	}

	public void HideBlind()
	{
		mAnimBlind.Play("hideBlind");
		StartCoroutine(CheckBlindAnimation());
	}

	/// <summary>
	/// blindClosed turns true once the hide-blind animation stops playing, checked each frame.
	/// </summary>
	private IEnumerator CheckBlindAnimation()
	{
		while (mAnimBlind.isPlaying)
		{
			yield return null;
		}
		blindClosed = true;
	}

	public void ShowBlind()
	{
		mAnimBlind.Play("showBlind");
	}

	private void Link_MaskPanel()
	{
		mPanelMask = mBody.Find("MaskPanel").GetComponent<UIPanel>();
	}

	public void ShowMaskPoint(Vector3 _pos, float _size)
	{
		// The clip centre comes from _pos through worldToLocalMatrix, and _size fills z and w,
		// which are the width and height of the clip region.
		Vector4 baseClipRegion = default(Vector4);
		baseClipRegion = new Vector4(_pos.x, _pos.y, 0f, 0f);
		baseClipRegion = base.transform.worldToLocalMatrix * baseClipRegion;
		baseClipRegion.z = _size;
		baseClipRegion.w = _size;
		mPanelMask.baseClipRegion = baseClipRegion;
		PlayHand(_pos);
	}

	public void ShowMaskPoint(Vector3 _pos, Vector2 _size)
	{
		Vector4 baseClipRegion = default(Vector4);
		baseClipRegion = new Vector4(_pos.x, _pos.y, 0f, 0f);
		baseClipRegion = base.transform.worldToLocalMatrix * baseClipRegion;
		baseClipRegion.z = _size.x;
		baseClipRegion.w = _size.y;
		mPanelMask.baseClipRegion = baseClipRegion;
		PlayHand(_pos);
	}

	/// <summary>
	/// Hiding sets the clip region to 1 by 1 at x and y zero and deactivates the hand.
	/// </summary>
	public void HideShowMaskPoint()
	{
		Vector4 baseClipRegion = default(Vector4);
		baseClipRegion.z = 1f;
		baseClipRegion.w = 1f;
		mPanelMask.baseClipRegion = baseClipRegion;
		HideHand();
	}

	private void Link_Hand()
	{
		mAnimHand = mBody.Find("HandPoint").GetComponent<AnimationUnscaleTime>();
		// The hand starts inactive and is switched on only when a mask point is shown.
		mAnimHand.gameObject.SetActive(value: false);
	}

	private void PlayHand(Vector3 _pos)
	{
		mAnimHand.gameObject.SetActive(value: true);
		mAnimHand.Play("handPlay");
		mAnimHand.transform.position = _pos;
		PUtil.LocalPositionZ_Zero(mAnimHand.transform);
	}

	private void HideHand()
	{
		mAnimHand.gameObject.SetActive(value: false);
	}

	private void Link_TouchPoint()
	{
		widgetTouchPoint = mBody.Find("TouchPoint").GetComponent<UIWidget>();
	}

	public void WaitClickMaskPoint(Vector3 _pos, float _size, eTouchMode _touchMode = eTouchMode.ONE)
	{
		// Each wait clears touchedMaskPoint, which turns true once the touch matching the chosen
		// mode arrives.
		mToucheMode = _touchMode;
		touchedMaskPoint = false;
		widgetTouchPoint.gameObject.SetActive(value: true);
		// The touch area is a square of _size cut down to whole units, so 120.7 gives 120 by 120.
		widgetTouchPoint.SetDimensions((int)_size, (int)_size);
		widgetTouchPoint.transform.position = _pos;
		PUtil.LocalPositionZ_Zero(widgetTouchPoint.transform);
		RotateHand(_pos);
	}

	private void RotateHand(Vector3 _pos)
	{
		if (tnHandPoint == null)
		{
			tnHandPoint = base.transform.Find("Body/HandPoint");
		}
		// The hand turns according to the quadrant of the world position. Both x and y below zero
		// gives 150 degrees, x below with y above gives 50, and both above gives -50. Every other
		// case gives -150, including either coordinate being exactly zero.
		if (_pos.x < 0f && _pos.y < 0f)
		{
			tnHandPoint.localRotation = Quaternion.Euler(0f, 0f, 150f);
		}
		else if (_pos.x < 0f && _pos.y > 0f)
		{
			tnHandPoint.localRotation = Quaternion.Euler(0f, 0f, 50f);
		}
		else if (_pos.x > 0f && _pos.y > 0f)
		{
			tnHandPoint.localRotation = Quaternion.Euler(0f, 0f, -50f);
		}
		else
		{
			tnHandPoint.localRotation = Quaternion.Euler(0f, 0f, -150f);
		}
	}

	private void HideTouchPoint()
	{
		touchedMaskPoint = true;
		widgetTouchPoint.gameObject.SetActive(value: false);
	}

	public void BtnDoubleTouchedPoint()
	{
		if (mToucheMode == eTouchMode.DOUBLE)
		{
			HideTouchPoint();
		}
	}

	public void BtnTouchedPoint()
	{
		if (mToucheMode == eTouchMode.ONE)
		{
			HideTouchPoint();
		}
	}
}
