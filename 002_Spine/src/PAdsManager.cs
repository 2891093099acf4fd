/*
 * Decides how to satisfy a rewarded-ad request, checking a purchased skip count first, then Unity
 * Ads, then AdMob. Ready creates the persistent singleton and starts both ad backends. The
 * readiness check and the show method walk the same order, so a positive check leads to the
 * matching show.
 */
using System;
using UnityEngine;

public class PAdsManager : MonoBehaviour
{
	public static PAdsManager ins { get; private set; }

	public static void Ready()
	{
		if( ins == null)
		{
			GameObject go = new GameObject("PAdsManager");
			DontDestroyOnLoad(go);
			ins = go.AddComponent<PAdsManager>();
		}

		ins.Initlize();
	}

	void Initlize()
	{
		PUnityAds.Ready();
		PADMob.Create();
	}

	public bool IsReadyRewardedAd()
	{
		if( ShopItem_Auto_SkipAds.ins.hasSkipCount)
			return true;

		if( PUnityAds.ins.isReadyRewardedAd)
			return true;

		if( PADMob.ins.IsReadyRewardedVideoWithTryLoad())
			return true;

		return false;
	}

	public void ShowRewardedAd1( Action< PResult> _onFinish)
	{
		PResult pResult = new PResult();

		if( ShopItem_Auto_SkipAds.ins.hasSkipCount)
		{
			ShopItem_Auto_SkipAds.ins.UseSkipCount();
			pResult.SetSuccess( null, 0);
			PResult.Toss( _onFinish, pResult);
			return;
		}
		
		if( PUnityAds.ins.isReadyRewardedAd)
		{
			PUnityAds.ins.ShowRewardedAd2( _onFinish);
			return;
		}
		
		if( PADMob.ins.IsReadyRewardedVideoWithTryLoad())
		{
			PADMob.ins.ShowRewardedVideo( _onFinish);
			return;
		}

		// When no source is ready, the callback still gets success, so the player is rewarded
		// without watching an ad.
		pResult.SetSuccess( null, 0);
		PResult.Toss( _onFinish, pResult);
	}
}
