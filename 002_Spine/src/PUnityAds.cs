/*
 * Lazily creates a persistent ad object, initializes Unity Ads when it is created, and shows
 * rewarded video ads, passing each outcome to a stored callback.
 */
using System;
using UnityEngine;
using UnityEngine.Advertisements;

public class PUnityAds : MonoBehaviour
{
    const string PUAP_REWRD = "rewardedVideo";
    const string PUAP_CODE = "UNITY_ADS_GAME_ID";

    Action<PResult> mOnResult;

    public static PUnityAds ins { get; private set; }

    /// <summary>
    /// PUnityAds.Ready()로 생성 후 사용 필수
    /// </summary>
    public static PUnityAds Ready()
    {
        if (ins == null)
        {
            GameObject go = new GameObject("PUnityAds");
            DontDestroyOnLoad(go);
            ins = go.AddComponent<PUnityAds>();
            ins.InitlizeAds();
        }
        return ins;
    }

    public bool isReadyRewardedAd
    {
        // Reflects whether the rewarded placement is loaded right now.
        get => Advertisement.IsReady(PUAP_REWRD);
    }

    void InitlizeAds()
    {
        var gameId = PUAP_CODE;
        Advertisement.Initialize(gameId);
    }

    public void ShowRewardedAd2(Action<PResult> _onResult)
    {
        // Only one callback is kept, so a second call before the result arrives replaces the
        // first.
        mOnResult = _onResult;
        // FocusOffReward's rewardLock stays true from Show until HandleShowResult clears it.
        FocusOffReward.ins.rewardLock = true;
        ShowOptions options = new ShowOptions
        {
            resultCallback = HandleShowResult
        };
        Advertisement.Show(PUAP_REWRD, options);
    }

    /// <summary>
    /// 광고 시청이 끝났을 때
    /// </summary>
    void HandleShowResult(ShowResult result)
    {
        FocusOffReward.ins.rewardLock = false;
        // Finished, Skipped and Failed all leave r as a success, so the caller gets the same
        // result for each.
        PResult r = new PResult();
        r.SetSuccess();

        switch (result)
        {
            case ShowResult.Finished:
                break;
            case ShowResult.Skipped:
                break;
            case ShowResult.Failed:
                break;
        }

        PResult.Toss(mOnResult, r);
    }
}
