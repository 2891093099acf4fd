/*
 * Confirmation popup for a rebirth that previews the gold, skill points and random hero pieces
 * computed by IxvedexRebirth. Its buttons start a plain rebirth, two ad-backed variants, or a
 * jewel-paid rebirth with more reward after a yes/no prompt, and failures are shown through UiAsk.
 * Opening and closing run as PInOutAnimation coroutines, with a front blind blocking input while
 * they play. BringIn_UiRebirthComplete saves and then opens UiRebirthComplete.
 */
using UnityEngine;
using System.Collections;

public class UiRebirthTry : MonoBehaviour
{
	public static UiRebirthTry ins { get; private set; }

	public UIPanel uiPanel;
	public Transform mBody;
	public PInOutAnimation mInOutAnimation;

	[Header("-보상1")]
	public AntItem2 antItem1;
	public AntItem2 antItem2;
	public AntItem2 antItem3;
	public Transform mSet;

	private void Awake()
	{
		ins = this;
		mBody.gameObject.SetActive (true);
		// Overrides any inspector value with this object's own UIPanel; its depth is read here and
		// by UiRebirthComplete.
		uiPanel = gameObject.GetComponent<UIPanel> ();

		gameObject.SetActive (false);
	}
	
	private void OnDestroy()
	{
		if (ins == this) {
			ins = null;
		}
	}

	public void BringIn()
	{
		gameObject.SetActive (true);
		StartCoroutine (BringInRoutine ());
	}

	public void DissMiss()
	{
		StartCoroutine (DissMissRoutine ());
	}

	public void BtnCancel()
	{
		DissMiss();
	}

	public void BtnRebirth()
	{
		TryRebirthUseJem (false);
	}

	public void BtnRebirthWithAdsForSP()
	{
		IxvedexRebirth.ins.RebirthWithAdsForSP (OnResult_RebirthWithAdsForSP);
	}

	public void BtnRebirthWithAdsForGradeStone()
	{
		// The grade stone variant shares the SP result handler.
		IxvedexRebirth.ins.RebirthWithAdsForGradeStone (OnResult_RebirthWithAdsForSP);
	}

	public void BtnRebirthWithMoreReward()
	{
		TryRebirthUseJem (true);
	}


	private void OnResult_RebirthWithAdsForSP(PResult _result) {
		// Only GAME_ERROR failures are reported; other failures pass silently.
		if (_result.isSuccess == false && _result.resultCode == PResultCode.GAME_ERROR) {
			UiAsk.ins.SetInfo_Yes (_result.GetMessage ());
			UiAsk.ins.BringIn (null);
		}
	}

	private void TryRebirthUseJem(bool _useJem)
	{
		if (_useJem) {
			string text = string.Format (DicMsg.ToMsg (20152),50);
			UiAsk.ins.SetInfo_YesNo (text);
			UiAsk.ins.BringIn ((eAskResult _r) => {
				if (_r == eAskResult.Ok) {
					// The paid rebirth runs only after Ok; cancelling the prompt does nothing.
					IxvedexRebirth.ins.RebirthWithMoreReward (TryRebirthUseJem_Result);
				}
			});
		} else {
			IxvedexRebirth.ins.Rebirth (TryRebirthUseJem_Result);
		}
	}

	private void TryRebirthUseJem_Result(PResult _r)
	{
		if (_r.isSuccess == false) {
			UiAsk.ins.SetInfo_Yes (_r.GetMessage ());
			UiAsk.ins.BringIn (null);
		}
	}

	private IEnumerator BringInRoutine()
	{
		PUi.ins.PlayAudioUiOpen();

		PUi.ins.BackKeyOn (uiPanel.depth, BtnCancel);
		PUi.ins.FrontBlindOn (uiPanel.depth, transform);
		PUi.ins.BackBlindOn (transform, BtnCancel, true);
		mSet.gameObject.SetActive (true);
		UpdateDisplay ();

		mInOutAnimation.ResetForBringIn();
		yield return null;	// 플레이 애니 바로 하는 학실

		mInOutAnimation.BringIn();

		// The front blind stays on until the animation stops, so taps during the transition are
		// blocked.
		yield return new WaitWhile(() => {return mInOutAnimation.isPlaying;});
		PUi.ins.FrontBlindOff (transform);
	}

	private IEnumerator DissMissRoutine()
	{
		PUi.ins.PlayAudioUiClose();

		PUi.ins.BackKeyOff (BtnCancel);
		PUi.ins.BackBlindOff (transform, true);
		PUi.ins.FrontBlindOn (uiPanel.depth, transform);
		mInOutAnimation.DissMiss();

		yield return new WaitWhile(() => {return mInOutAnimation.isPlaying;});
		PUi.ins.FrontBlindOff (transform);

		// The object is deactivated only after the close animation has finished.
		gameObject.SetActive (false);
	}

	private void UpdateRewardList()
	{
		antItem1.UpdateItem (ItemType.Gold, 0, IxvedexRebirth.CalRebirthGold ());
		antItem2.UpdateItem (ItemType.SkillPoint, 0, IxvedexRebirth.CalculateSkillPoint ());
		antItem3.UpdateItem (ItemType.HeroPieceRandom, 0, IxvedexRebirth.CalRebirthHeroCount());
	}

	public void UpdateDisplay()
	{
		PUi.UpdateDisplay(transform,0);
		UpdateRewardList();
		Leaf_SimpleUpdater_Rebirth.UpdateDisplay (transform);
		Leaf_Message.UpdateAll (transform);
	}

	public void BringIn_UiRebirthComplete()
	{
		// mSet is hidden while the save runs; UiRebirthComplete opens in the callback whatever the
		// save result is.
		mSet.gameObject.SetActive (false);

		UiNetworkIcon.ins.BringIn (DicMsg.ToMsg (20322));
		SaveManager.ins.Save ((PResult _result) => {
			UiNetworkIcon.ins.DissMiss ();
			UiRebirthComplete.ins.BringIn ();
		}, false);
	}
}
