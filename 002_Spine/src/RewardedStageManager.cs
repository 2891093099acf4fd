/*
 * Stores the stage numbers recorded as rewarded in a list without duplicates, saved and loaded
 * under one PSaveKit key.
 */
using System.Collections.Generic;
using UnityEngine;

public class RewardedStageManager : MonoBehaviour
{
    public static RewardedStageManager ins { get; private set; }

    void OnDestroy()
    {
        ins = null;
    }

    /// <summary>
    /// The created object is not marked to survive scene loads, so it is destroyed with its scene
    /// and OnDestroy then clears the instance.
    /// </summary>
    public static RewardedStageManager Create()
    {
        if (ins == null)
        {
            GameObject go = new GameObject("RewardedStageManager");
            ins = go.AddComponent<RewardedStageManager>();
        }

        return ins;
    }

    private List<int> mRewardedStage = new List<int>();

    // 핫타임 이벤트 발동중여부,기본false
    bool mActiveEvent = false;

    public void Init()
    {
    }

    public void Save(PSaveKit _kit)
    {
        _kit.SetObject("REWARDEDSTAGE_LIST", mRewardedStage);
    }

    public void Load(PSaveKit _kit)
    {
        // Replaces the list outright; an absent key gives an empty list.
        mRewardedStage = _kit.GetObject("REWARDEDSTAGE_LIST", new List<int>());
    }

    public void AddRewardedStage(int _stage)
    {
        if (!mRewardedStage.Contains(_stage))
            mRewardedStage.Add(_stage);
    }

    public bool IsRewardedStage(int _stage)
    {
        if (mRewardedStage.Contains(_stage))
            return true;

        return false;
    }

    /// <summary>
    /// Empties memory only; the stored copy changes on the next Save.
    /// </summary>
    public void ClearRewardedStageData()
    {
        mRewardedStage = new List<int>();
    }
}
