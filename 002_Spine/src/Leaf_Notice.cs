/*
 * Keeps a notice marker in step with a condition chosen by noticeType. Only ACHIEVEMENTS_FOR_BTN
 * has behavior: the marker shows while AchievementManager reports any completed item. Start
 * resolves the marker, subscribes to the completion and reward events, and sets the first state.
 * Each event reruns the same check, and OnDestroy unsubscribes. AllOff hides markers without
 * touching subscriptions, so a later event can show them again.
 */
using UnityEngine;

public class Leaf_Notice : MonoBehaviour
{
    public ENoticeType noticeType;
    bool mActiveEvent = false;
    public GameObject noticeObject;
    
    void Start()
    {
        if (noticeObject == null)
        {
            // GetComponentInChildren also searches this object, and a UISprite must exist there or
            // below when no marker is assigned.
            noticeObject = GetComponentInChildren<UISprite>().gameObject;
        }
        
        AddEvent();
        UpdateNotice();
    }

    void OnDestroy()
    {
        RevEvent();        
    }

    /// <summary>
    /// mActiveEvent prevents a double subscription. Subscribing expects AchievementManager.ins to
    /// exist at Start, whereas RevEvent checks it for null.
    /// </summary>
    void AddEvent()
    {
        if (mActiveEvent == false)
        {
            mActiveEvent = true;
            switch (noticeType)
            {
                case ENoticeType.ACHIEVEMENTS_FOR_BTN:
                    AchievementManager.ins.onCompleteSomeAchievement += OnCompleteSomeAchievement;
                    AchievementManager.ins.onGainedReward += OnGainedRewardAchievement;
                    break;
            }
        }
    }

    void RevEvent()
    {
        if (mActiveEvent == true)
        {
            mActiveEvent = false;

            switch (noticeType)
            {
                case ENoticeType.ACHIEVEMENTS_FOR_BTN:
                    if (AchievementManager.ins != null)
                    {
                        AchievementManager.ins.onCompleteSomeAchievement -= OnCompleteSomeAchievement;
                        AchievementManager.ins.onGainedReward -= OnGainedRewardAchievement;
                    }
                    break;
            }
        }
    }

    /// <summary>
    /// Both handlers ignore the achievement id and recheck the whole manager, since the marker
    /// depends on whether any completed item remains.
    /// </summary>
    void OnCompleteSomeAchievement(int _id)
    {
        UpdateNotice();
    }

    void OnGainedRewardAchievement(int _id)
    {
        UpdateNotice();
    }

    void UpdateNotice()
    {
        switch (noticeType)
        {
            case ENoticeType.ACHIEVEMENTS_FOR_BTN:
                UpdateNotice_Achievement();
                break;
        }
    }

    /// <summary>
    /// A missing manager counts as nothing to report, so the marker is hidden.
    /// </summary>
    void UpdateNotice_Achievement()
    {
        if (AchievementManager.ins != null)
        {
            if (AchievementManager.ins.HaveAnyCompleteItem() == true)
            {
                SetOn();
            }
            else
            {
                SetOff();
            }
        }
        else
        {
            SetOff();
        }
    }

    /// <summary>
    /// SetActive runs only when the state actually differs.
    /// </summary>
    void SetOn()
    {
        if (!noticeObject.activeSelf)
        {
            noticeObject.SetActive(true);
        }
    }

    void SetOff()
    {
        if (noticeObject.activeSelf)
        {
            noticeObject.SetActive(false);
        }
    }

    void OnOff()
    {
        SetOff();
    }

    /// <summary>
    /// 모든 놋티스 끄기
    /// </summary>
    public static void AllOff(Transform _tn)
    {
        // Passing true includes inactive notices, so they are forced off as well.
        var list = _tn.GetComponentsInChildren<Leaf_Notice>(true);
        foreach (var item in list)
        {
            item.SetOff();
        }
    }
}
