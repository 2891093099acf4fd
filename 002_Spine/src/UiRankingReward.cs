/*
 * Popup that shows the ranking reward count read from RankingRewardManager.ins. Here the back key
 * and a blind tap route to BtnClose, so either one closes it; opening and closing also play the UI
 * sounds.
 */
using UnityEngine;

public class UiRankingReward : MonoBehaviour
{
	public static UiRankingReward ins { get; private set; }

	public UIPanel uiPanel;
	public Transform body;
	public UILabel lbCount;
	public UILabel lbDesc;

	private void Awake()
	{
		ins = this;
		body.gameObject.SetActive (true);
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
		PUi.ins.PlayAudioUiOpen ();
		PUi.ins.BackKeyOn (uiPanel.depth, BtnClose);
		PUi.ins.BackBlindOn (transform, BtnClose, true);
		UpdateDisplay ();
	}

	private void UpdateDisplay()
	{
		// Both labels read the count live from RankingRewardManager.ins at open time, so that
		// manager must exist before BringIn.
		lbCount.text = "x" + RankingRewardManager.ins.rewardCount;
		lbDesc.text = string.Format (DicMsg.ToMsg (20238), RankingRewardManager.ins.rewardCount);
	}

	public void BtnClose()
	{
		DissMiss ();
	}


	public void DissMiss()
	{
		PUi.ins.BackBlindOff (transform, true);
		PUi.ins.PlayAudioUiClose ();
		PUi.ins.BackKeyOff (BtnClose);
		gameObject.SetActive (false);
	}
}
