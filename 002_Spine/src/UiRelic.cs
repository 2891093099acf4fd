/*
 * Relic panel that lists five UiRelicItem rows for one position tab. The rows are cloned once from
 * mResItem on the first BringIn and reused afterwards. Each UpdateDisplay fetches that position's
 * relics from DicRelic and rebinds the rows by index. mShowPosition defaults lazily to the
 * leader's position, or 2 when there is no leader, and the tab buttons set it to 1 to 4. Level-ups
 * go through RelicManager, and ItemSort moves the upgradable rows to the front.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class UiRelic : MonoBehaviour
{
	public static UiRelic ins { get; private set; }

	private UIPanel mUiPanel;
	public Transform mBody;
	[Header("화이트 블라인드")]
	public GameObject whiteBlind;
	/// <summary>
	/// Starts as an empty delegate so invoking it never hits null.
	/// </summary>
	public event Action onDissMiss = delegate {};

	public GameObject mResItem;
	public UIGrid mGrid;
	private List<UiRelicItem> mItems;

	[Header("군벌탭 관련")]
	public Transform tnTab;
	public AntOnOff onOff_Wi;
	public AntOnOff onOff_Chok;
	public AntOnOff onOff_Oh;
	public AntOnOff onOff_Huhan;
	private int pShowPosition;
	[Header("스크롤뷰")]
	public UIScrollView scrollView;

	private void Awake()
	{
		ins = this;
		mUiPanel = GetComponent<UIPanel>();

		mBody = transform.Find ("Body");
		mBody.gameObject.SetActive (true);
		whiteBlind.SetActive (true);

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
		PUi.ins.BackKeyOn (mUiPanel.depth, BtnClose);
		PUi.ins.PlayAudioUiOpen ();
		
		MakeItems ();
		UpdateDisplay ();
	}

	public void DissMiss()
	{
		// The guard keeps a repeated call from unhooking the back key twice or firing onDissMiss
		// twice.
		if (gameObject.activeSelf) {
			PUi.ins.BackKeyOff (BtnClose);
			PUi.ins.PlayAudioUiClose ();
			gameObject.SetActive (false);
			onDissMiss ();
		}
	}
	
	private void MakeItems()
	{
		if (mItems == null) {
			// The template is hidden and moved under the panel, so the grid does not lay it out
			// alongside its clones.
			mResItem.gameObject.SetActive (false);
			mResItem.transform.SetParent (transform);

			mItems = new List<UiRelicItem> ();
			for (int i = 0; i < 5; i++) {
				GameObject go = Instantiate<GameObject> (mResItem, mGrid.transform);
				go.SetActive (true);
				UiRelicItem item = go.GetComponent<UiRelicItem> ();
				// Clone names "00" to "04" make alphabetic grid sorting follow creation order.
				go.name = i.ToString ("00");
				mItems.Add (item);
			}
			mGrid.Reposition ();
		}
	}

	private void UpdateDisplay()
	{
		List<InfoRelic> relicList;
		relicList = DicRelic.GetRelicByPosition (mShowPosition);

		for (int i = 0; i < mItems.Count; i++) {
			// The position must have at least five relics, or the index goes out of range.
			mItems [i].Init (relicList [i].id);
			mItems [i].UpdateDisplay ();
		}
		Update_Tab ();
	}

	int mShowPosition
	{
		get {
			// 0 means unset; the position is resolved on first read and kept, even across
			// reopening the panel.
			if (pShowPosition == 0) {
				if (IxvedexLeader.HasLeader ()) {
					pShowPosition = IxvedexLeader.GetPosition ();
				} else {
					pShowPosition = 2;
				}
			}
			return pShowPosition;
		}
		set {
			pShowPosition = value;
		}
	}

	private void Update_Tab()
	{
		PUi.UpdateDisplay (tnTab, 0);
		onOff_Wi.SetOnOff (mShowPosition == 2);
		onOff_Chok.SetOnOff (mShowPosition == 1);
		onOff_Oh.SetOnOff (mShowPosition == 3);
		onOff_Huhan.SetOnOff (mShowPosition == 4);
	}

	public void BtnPositionWi()
	{
		mShowPosition = 2;
		UpdateDisplay ();
	}

	public void BtnPositionChok()
	{
		mShowPosition = 1;
		UpdateDisplay ();
	}

	public void BtnPositionOh()
	{
		mShowPosition = 3;
		UpdateDisplay ();
	}

	public void BtnPositionHuhan()
	{
		mShowPosition = 4;
		UpdateDisplay ();
	}

	/// <summary>
	/// After a level-up, only that row and the tabs are redrawn.
	/// </summary>
	private void UpdateDisplay(UiRelicItem _item)
	{
		_item.UpdateDisplay ();
		Update_Tab ();
	}

	public void UpdateItem(int _relicId)
	{
		foreach (var it in mItems) {
			if (it.relicId == _relicId) {
				it.UpdateDisplay ();
			}
		}
	}

	/// <summary>
	/// Claims the achievement reward for the item's id, then redraws that item.
	/// </summary>
	public void HitItem(UiAchievementItem _item)
	{
		AchievementManager.ins.GainReward (_item.id);
		_item.UpdateDisplay ();
	}

	public void BtnClose()
	{
		DissMiss ();
	}

	public void TestGive(int _id)
	{
	}

	public void LevelUp(UiRelicItem _item)
	{
		eGameMessage _msgCode = RelicManager.ins.LevelUp (_item.relicId);
		if (_msgCode == eGameMessage.Success) {
			UpdateDisplay (_item);
		} else {
			UiAsk.ins.SetInfo_Yes (IxvedexGameMessage.ToMessage (_msgCode));
			UiAsk.ins.BringIn (null);
		}
	}

	public void ItemSort()
	{
		bool bBack = false;

		// Iterating backwards while moving each upgradable row to the front keeps their relative
		// order; with rows 01 and 03 upgradable, 03 moves first and then 01, giving 01, 03, then
		// the rest. Sorting is set to None so Reposition follows sibling order.
		for (int i = mItems.Count - 1; i >= 0; i--) {
			eGameMessage _msgCode = RelicManager.ins.CanLevelUp (mItems [i].relicId);
			if (_msgCode == eGameMessage.Success) {
				mItems[i].transform.SetAsFirstSibling ();
				bBack = true;
			}
		}

		if (bBack) {
			mGrid.sorting = UIGrid.Sorting.None;
			mGrid.Reposition ();
		} else {
			// With nothing upgradable, all rows return to creation order, and alphabetic sorting
			// on the "00" to "04" names keeps that order.
			for (int i = mItems.Count - 1; i >= 0; i--) {
				mItems [i].transform.SetAsFirstSibling ();
			}

			mGrid.sorting = UIGrid.Sorting.Alphabetic;
			mGrid.Reposition ();
		}

		if (scrollView == null) {
			// If no scroll view is assigned, it falls back to a child of mBody found by that exact
			// name.
			scrollView = mBody.Find ("[52] ScrollView").GetComponent<UIScrollView> ();
		}
		if (scrollView != null) {
			scrollView.ResetPosition ();
		}
	}
}
