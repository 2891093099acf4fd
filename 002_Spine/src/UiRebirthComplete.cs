/*
 * Result screen shown after a rebirth: it lists the gold, skill points and any hero pieces
 * recorded in IxvedexRebirth.ins, then reveals the new leader. processCount is 0 before the reveal
 * and 1 once CoOpen starts, so the back key (BtnNUll) either starts the reveal or confirms through
 * onOK. CoOpen holds UiSuperBlind for about 2.1 real-time seconds before the close and retry
 * buttons appear. A retry spends jewels on a random leader change; its cost starts at 5 and rises
 * by one after each paid retry until the next BringIn.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UiRebirthComplete : MonoBehaviour
{
	public static UiRebirthComplete ins { get; private set; }

	public Transform mBody;

	[Header("-아이템")]
	public AntItem2 item1;
	public AntItem2 item2;
	public AntItem2 item3;
	public UIGrid itemGrid;
	

	[Header("-영웅오픈")]
	public GameObject goMent;
	public GameObject goFace;
	public GameObject goDesc;
	public GameObject btnOpen;
	public GameObject btnClose;
	/// <summary>
	/// 0 means the reveal has not started, and 1 means CoOpen has run; BtnOK resets it to 0.
	/// </summary>
	public int processCount;
	public System.Action onOK;
	public UILabel lbMain;

	[Header("리더교체 관련")]
	public UILabel lbJemLeaderChange;
	public GameObject btnAgainByJem;
	/// <summary>
	/// Cost of the next paid leader change; BringIn resets it to 5.
	/// </summary>
	private int jem_leaderChange = 5;


	private void Awake()
	{
		ins = this;
		mBody.gameObject.SetActive (true);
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
		goMent.SetActive (false);
		goFace.SetActive (false);
		goDesc.SetActive (false);
		btnOpen.SetActive (true);
		btnClose.SetActive (false);
		btnAgainByJem.SetActive (false);
		gameObject.SetActive (true);
		
		jem_leaderChange = 5;
		// Registered two depths above UiRebirthTry's panel, so UiRebirthTry.ins must exist when
		// this opens.
		PUi.ins.BackKeyOn (UiRebirthTry.ins.uiPanel.depth + 2,BtnNUll);

		UpdateDisplay ();
	}

	public void DissMiss()
	{
		PUi.ins.BackKeyOff (BtnNUll);
		gameObject.SetActive (false);
	}

	public void BtnOpen()
	{
		StartCoroutine( CoOpen ());
	}

	public void BtnAgainByJem()
	{
		PResultCode check = CanChangeLeader ();
		
		// JEM_LACK offers the jewel shop, and any other code apart from SUCCESS is ignored.
		if (check == PResultCode.JEM_LACK) {
			AskGoJemShop ();
		}else if (check == PResultCode.SUCCESS) {
			ChangeLeader ();
		} else
		{

		}
	}

	private void ChangeLeader ()
	{
		// Charges the current cost before raising it: the first retry costs 5, and the next is
		// priced at 6. The revealed widgets are hidden again so CoOpen can replay the reveal.
		DataManager.ins.MinusJewel (jem_leaderChange);
		PlusJem_LeaderChange ();
		
		IxvedexRebirth.ChangeLeaderByRandom ();
		btnAgainByJem.gameObject.SetActive (false);
		btnClose.SetActive (false);
		goFace.SetActive (false);
		goMent.SetActive (false);
		goDesc.SetActive (false);
		StartCoroutine (CoOpen ());
	}

	private void PlusJem_LeaderChange()
	{
		jem_leaderChange++;
	}

	private PResultCode CanChangeLeader() {
		if (DataManager.ins.jewel < jem_leaderChange) {
			return PResultCode.JEM_LACK;
		}
		return PResultCode.SUCCESS;
	}
	
	private void AskGoJemShop ()
	{
		UiAsk.ins.SetInfo_YesNo (DicMsg.ToMsg (20056));
		UiAsk.ins.BringIn ((eAskResult _r)=>{
			if (_r == eAskResult.Ok) {
				UiShop.currentMenuType = UiShopMenuType.Jem;
				UiShop.In_BringIn ();
			}
		});
	}

	//Button Event

	public void BtnNUll()
	{
		// Any processCount other than 0 or 1 makes the back key do nothing.
		switch (processCount) {
		case 0:
			StartCoroutine( CoOpen ());
			break;
		case 1:
			BtnOK ();
			break;
		}
	}
	public void BtnOK()
	{
		processCount = 0;
		if (onOK != null)
			onOK ();
	}

	IEnumerator CoOpen()
	{
		processCount = 1;
		btnOpen.SetActive (false);
		UiSuperBlind.ins.BringIn (gameObject);
		// Realtime waits keep the reveal timing independent of Time.timeScale.
		yield return new WaitForSecondsRealtime (0.1f);
		lbMain.text = GetDescRebirthState();
		Update_ChangeLeaderByJem ();
		PUi.UpdateDisplay (transform,0);
		goFace.SetActive (true);
		

		yield return new WaitForSecondsRealtime (2f);
		goMent.SetActive (true);
		goDesc.SetActive (true);
		btnClose.SetActive (true);
		btnAgainByJem.SetActive (true);

		UiSuperBlind.ins.DissMiss(gameObject);
	}

	public void UpdateDisplay()
	{
		lbMain.text = GetDescRebirthState();
		PUi.UpdateDisplay (transform, 0);
		UpdateItem();
		Update_ChangeLeaderByJem ();
	}

	private void Update_ChangeLeaderByJem()
	{
		lbJemLeaderChange.text = "x" + jem_leaderChange.ToString();
	}

	private void UpdateItem ()
	{
		item1.UpdateItem (ItemType.Gold, 0, IxvedexRebirth.ins.lastGetGold);
		// When there is a bonus, the count becomes text with an NGUI color tag, e.g. 10 and 3 give
		// "x10[27FF29FF]+3".
		if (IxvedexRebirth.ins.lastGetSkillPointBonus > 0) {
			
			string _text = string.Format ("x{0}[27FF29FF]+{1}",IxvedexRebirth.ins.lastGetSkillPoint,IxvedexRebirth.ins.lastGetSkillPointBonus);
			item2.UpdateItem(ItemType.SkillPoint, 0, _text);
		} else {
			item2.UpdateItem (ItemType.SkillPoint, 0, IxvedexRebirth.ins.lastGetSkillPoint);
		}

		// The grid's x position depends on whether the third (hero piece) item is visible.
		if (IxvedexRebirth.ins.lastGetHeroCount > 0) {
			item3.gameObject.SetActive (true);
			item3.UpdateItem (ItemType.HeroPiece, IxvedexRebirth.ins.lastGetHeroId, IxvedexRebirth.ins.lastGetHeroCount);
			itemGrid.transform.localPosition = new Vector3 (-305.694f, 0, 0);
		} else {
			item3.gameObject.SetActive (false);
			itemGrid.transform.localPosition = new Vector3 (-161f, 0, 0);
		}

	}

	private string GetDescRebirthState()
	{
		// Fills the message with the leader's name, the leader's position name, and
		// RebirthManager.rebirthAtkUp.
		return string.Format (DicMsg.ToMsg(Msg.DESC_REBIRTH_STATE),IxvedexName.GetLeaderName(DataManager.ins.leader),IxvedexName.GetLeaderPositionName(DataManager.ins.leader),RebirthManager.rebirthAtkUp.ToString());
	}
}
