/*
 * Shows the jewel, gold and stage labels of the top bar as a singleton. Init fills gold and jewel
 * from DataManager and refreshes localized text under this transform. The Changed methods update a
 * label and can pulse its icon, growing it to 1.5 times in 0.1 seconds and shrinking it back in
 * another 0.1. UpdateDisplay asks each non-null notice in listNotice to refresh.
 */
using DG.Tweening;
using UnityEngine;

public class UiTopInfo : MonoBehaviour
{
	public UILabel lbJewel;

	public Transform tnJewelIcon;

	private Sequence mSeqJewelIcon;

	public UILabel lbGold;

	public Transform tnGoldIcon;

	private Sequence mSeqGoldIcon;

	public UILabel lbStage;

	public AntNotice[] listNotice;

	public static UiTopInfo ins { get; private set; }

	private void Awake()
	{
		ins = this;
	}

	public void Init()
	{
		ChangedGold(DataManager.ins.gold);
		ChangedJewl((int)DataManager.ins.jewel);
		UpdateLanguage();
	}

	private void OnDestroy()
	{
		if (ins == this)
		{
			ins = null;
		}
	}

	public void ChangedJewl(int _jewel, bool _animation = false)
	{
		lbJewel.text = _jewel.ToString();
		if (_animation)
		{
			ChangeAnimation_Jewel();
		}
	}

	public void ChangeAnimation_Jewel()
	{
		PUtil.KillSeq(ref mSeqJewelIcon);
		// The scale is reset to one before the new sequence, so a pulse started during another
		// pulse grows from normal size rather than a partly grown one.
		tnJewelIcon.localScale = Vector3.one;
		mSeqJewelIcon = DOTween.Sequence();
		// SetRelative(false) makes 1.5 an absolute target scale, not an amount added to the
		// current scale.
		mSeqJewelIcon.Append(tnJewelIcon.DOScale(new Vector3(1.5f, 1.5f, 1f), 0.1f).SetRelative(isRelative: false));
		mSeqJewelIcon.Append(tnJewelIcon.DOScale(Vector3.one, 0.1f).SetRelative(isRelative: false));
	}

	public void ChangedGold(BigInt displayGold, bool _animation = false)
	{
		// Without an assigned gold label the call does nothing, and a null amount shows "0".
		if (lbGold == null)
		{
			return;
		}
		if (displayGold != null)
		{
			lbGold.text = displayGold.ToGameDisplay();
		}
		else
		{
			lbGold.text = "0";
		}
		if (_animation)
		{
			ChangeAnimation_Gold();
		}
	}

	public void ChangeAnimation_Gold()
	{
		PUtil.KillSeq(ref mSeqGoldIcon);
		tnGoldIcon.localScale = Vector3.one;
		mSeqGoldIcon = DOTween.Sequence();
		mSeqGoldIcon.Append(tnGoldIcon.DOScale(new Vector3(1.5f, 1.5f, 1f), 0.1f).SetRelative(isRelative: false));
		mSeqGoldIcon.Append(tnGoldIcon.DOScale(Vector3.one, 0.1f).SetRelative(isRelative: false));
	}

	public void UpdateStage(int _stage)
	{
		// For example, stage 12 shows "STAGE 12".
		lbStage.text = "STAGE " + _stage;
	}

	public void UpdateStage()
	{
		UpdateStage(DataManager.ins.stage);
	}

	public void UpdateLanguage()
	{
		Leaf_Message.UpdateAll(base.transform);
	}

	public void UpdateDisplay()
	{
		AntNotice[] array = listNotice;
		foreach (AntNotice antNotice in array)
		{
			if (antNotice != null)
			{
				antNotice.BehaveUpdateDisplay();
			}
		}
	}
}
