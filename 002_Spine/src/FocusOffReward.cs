/*
 * Grants gold for time the app spends paused. Pausing stamps the time and sets the state to OUT.
 * Resuming computes the elapsed seconds, derives gold and a jewel price, and, if the gold is
 * positive, queues a popup. The popup's three claim callbacks all pay out through GainReward with
 * different multipliers. The caught gold and seconds are fields shared by the calculation, the
 * popup and the payout.
 */
using System;
using UnityEngine;

public class FocusOffReward : MonoBehaviour
{
	private enum FocusOfflineState
	{
		NULL,
		OUT,
		IN,
		HAVE_REWARD
	}

	private FocusOffReward.FocusOfflineState mFocusOfflineState;
	private DateTime mFocusLoseTime;
	private DateTime mFocusGetTime;
	private BigInt mFocusOffGold_catched = new BigInt(0L);
	private double mFocusOffTime_catched;

	public int jemForRewardGain
	{
		get;
		private set;
	}

	public bool activeFocusOffReward
	{
		get;
		set;
	}

	public bool rewardLock
	{
		get;
		set;
	}

	public static FocusOffReward ins
	{
		get;
		private set;
	}

	private void Awake()
	{
		rewardLock = false;
		ins = this;
	}

	private void OnDestroy()
	{
		ins = null;
	}

	private void CalculateCatch_FocusOffReward()
	{
		// Gold is the OfflineManager result divided by 10 in BigInt arithmetic, so a result of
		// 1000 gives 100, and the jewel price is derived from that reduced amount.
		mFocusOffGold_catched = OfflineManager.CalOfflineRewardGold(mFocusOffTime_catched, GameSpeed.ins.gameSpeed) / (BigInt)10;
		jemForRewardGain = OfflineManager.CalJemForRewardGain(mFocusOffGold_catched);
	}

	private bool HasFocusOffReward()
	{
		if (mFocusOffGold_catched > 0)
		{
			return true;
		}
		return false;
	}

	private void OnApplicationPause(bool _pauseStatus)
	{
		// A return from any of these guards skips the state change entirely, so an ignored pause
		// stamps no lose time.
		if (rewardLock)
		{
			return;
		}
		if (UiOfflineReward.ins.gameObject.activeSelf)
		{
			return;
		}
		if (!activeFocusOffReward)
		{
			return;
		}
		if (_pauseStatus)
		{
			mFocusOfflineState = FocusOffReward.FocusOfflineState.OUT;
			mFocusLoseTime = PRealDate.Time;
		}
		else
		{
			// Cancelling first drops any popup still queued from an earlier resume, before a new
			// one may be queued.
			PopupManager.ins.Cancel(ShowUiFocusOfflineReward);
			if (mFocusOfflineState == FocusOffReward.FocusOfflineState.OUT)
			{
				mFocusOfflineState = FocusOffReward.FocusOfflineState.IN;
				mFocusGetTime = PRealDate.Time;
				mFocusOffTime_catched = (mFocusGetTime - mFocusLoseTime).TotalSeconds;
				CalculateCatch_FocusOffReward();
				if (HasFocusOffReward())
				{
					mFocusOfflineState = FocusOffReward.FocusOfflineState.HAVE_REWARD;
					PopupManager.ins.ShowNext(ShowUiFocusOfflineReward);
				}
				else
				{
					mFocusOfflineState = FocusOffReward.FocusOfflineState.NULL;
				}
			}
		}
	}

	private void ShowUiFocusOfflineReward()
	{
		UiOfflineReward.ins.SetOfflineTime(PUtil.FloatToHourMinSec(mFocusOffTime_catched));
		UiOfflineReward.ins.SetOfflineRewardGold(mFocusOffGold_catched);
		UiOfflineReward.ins.SetOfflineRewardGainJem(jemForRewardGain);
		UiOfflineReward.ins.BringIn(OnGainByNormal, OnGainByAds, OnGainByJem);
	}

	private void OnGainByNormal()
	{
		GainReward(1);
	}

	private void OnGainByAds()
	{
		GainReward(2);
	}

	private void OnGainByJem()
	{
		DataManager.ins.PlusJewel(-jemForRewardGain);
		UiTopInfo.ins.ChangeAnimation_Jewel();
		GainReward(3);
	}

	private void GainReward(int _goldMulti)
	{
		// The multiplier is 1 for normal, 2 for ads and 3 for jewels, so 100 caught gold pays 100,
		// 200 or 300; zero or less pays nothing and skips the save.
		BigInt bigInt = mFocusOffGold_catched;
		if (bigInt > 0)
		{
			bigInt *= _goldMulti;
			IxvedexGold.GiveGold(bigInt, true);
			UiItemsGet.ins.In_BringIn(Data_Item.Make(ItemType.Gold, 0, bigInt));
			SaveManager.ins.Save(null, true);
		}
	}
}
