/*
 * Runs a help popup: a top row of tabs built from DicHelp.dicData, a left list of entries rebuilt
 * by SetContentList, and a right pane showing the chosen entry's title and text. BringIn shows the
 * object, builds or reuses the tabs, clicks the first tab, then registers back-key and blind
 * handlers with PUi. DissMiss removes those handlers and hides the object.
 */
using System.Collections.Generic;
using UnityEngine;

public class UiHelp : MonoBehaviour
{
	private UIPanel uiPanel;
	private Transform mBody;

	public GameObject resItem;
	public UIGrid grid;

	public UIScrollView left_scrollView;
	public UIScrollView right_scrollView;

	public UILabel lbContent;
	public UILabel lbTitle;

	private List<Leaf_Help_Item> mItems;

	public static UiHelp ins { get; private set; }

	public GameObject resTabItem;
	public UIScrollView top_scrollView;
	public UIGrid top_grid;

	public List<Leaf_Help_Tab_Item> mTabItems;

	private void Awake()
	{
		ins = this;

		mBody = transform.Find("Body");
		mBody.gameObject.SetActive(true);

		uiPanel = gameObject.GetComponent<UIPanel>();

		// The popup starts hidden after storing the singleton, so BringIn must be called to show
		// it.
		gameObject.SetActive(false);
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
		gameObject.SetActive(true);

		MakeItem();

		BringInRoutine();
	}

	public void DissMiss()
	{
		DissMissRoutine();
	}

	public void MakeItem()
	{
		// Tabs are built only on the first open; later opens reuse them. DicHelp.dicData needs at
		// least one entry, because mTabItems[0] is read below.
		if (mTabItems == null || mTabItems.Count == 0)
		{
			mTabItems = new List<Leaf_Help_Tab_Item>();

			foreach (KeyValuePair<int, InfoHelp> temp in DicHelp.dicData)
			{
				var t = Instantiate(resTabItem, top_grid.transform);
				var tItem = t.GetComponent<Leaf_Help_Tab_Item>();

				tItem.SetItem(temp.Value);

				mTabItems.Add(tItem);
			}

			resTabItem.SetActive(false);
		}

		mTabItems[0].onClick();

		top_grid.Reposition();

		top_scrollView.ResetPosition();
	}

	public void BtnClose()
	{
		DissMiss();
	}

	private void BringInRoutine()
	{
		PUi.ins.PlayAudioUiOpen();

		PUi.ins.BackKeyOn(uiPanel.depth, BtnClose);
		PUi.ins.BackBlindOn(transform, BtnClose, true);

		UpdateDisplay();
	}

	private void DissMissRoutine()
	{
		PUi.ins.BackBlindOff(transform, true);
		PUi.ins.PlayAudioUiClose();

		PUi.ins.BackKeyOff(BtnClose);

		gameObject.SetActive(false);
	}

	public void UpdateDisplay()
	{
		grid.Reposition();

		left_scrollView.ResetPosition();
	}

	public void SetContentList(Dictionary<string, List<string>> _dicList)
	{
		if (mItems == null)
		{
			mItems = new List<Leaf_Help_Item>();
		}

		for (int i = 0; i < mItems.Count; i++)
		{
			// Destroy takes effect at the end of the frame, so detaching first keeps the old rows
			// out of grid.Reposition in UpdateDisplay, which runs later in this same call.
			mItems[i].transform.parent = null;
			Destroy(mItems[i].gameObject);
		}
		mItems.Clear();

		// The template is switched on only while cloning, so the clones start active and the
		// template stays hidden.
		resItem.SetActive(true);

		foreach (KeyValuePair<string, List<string>> item in _dicList)
		{
			var go = Instantiate(resItem, grid.transform);
			var leaf_help_item = go.GetComponent<Leaf_Help_Item>();
			leaf_help_item.SetItem(item.Key, item.Value);
			mItems.Add(go.GetComponent<Leaf_Help_Item>());
		}

		resItem.SetActive(false);

		mItems[0].onClick();

		UpdateDisplay();
	}

	public void SetContent(Leaf_Help_Item _item)
	{
		lbTitle.text = _item.title;
		lbContent.text = _item.content;

		// The label's collider is enabled only when its height is at least 410; for example, a
		// height of 300 leaves it off.
		if (lbContent.GetComponent<BoxCollider2D>().size.y >= 410)
		{
			lbContent.GetComponent<BoxCollider2D>().enabled = true;
		}
		else
		{
			lbContent.GetComponent<BoxCollider2D>().enabled = false;
		}

		right_scrollView.ResetPosition();
	}

	/// <summary>
	/// _index is 1-based into mTabItems and _index2 is 0-based into mItems, so SetContent(2, 3)
	/// clicks mTabItems[1] and mItems[3] and moves the toggles there from the first items.
	/// </summary>
	public void SetContent(int _index, int _index2)
	{
		mTabItems[_index - 1].onClick();
		mItems[_index2].onClick();

		mTabItems[0].toggle.value = false;
		mTabItems[_index - 1].toggle.value = true;

		mItems[0].toggle.value = false;
		mItems[_index2].toggle.value = true;
	}
}
