/*
 * Shows player data on a UILabel or UISprite, chosen by updateType: formatted gold, a leader guide
 * message, or a leader portrait picked by the leader's hero position. UpdateDisplay is the entry
 * point, and its first call marks the component initialized. For Gold with autoUpdate, it also
 * subscribes to DataManager's gold-change event, so later changes redraw the label without further
 * calls. OnDisable unsubscribes and resets the call count, and OnEnable subscribes again once the
 * component is initialized. With updateOnce, only the first UpdateDisplay after each enable draws,
 * and no subscription is made.
 */
using UnityEngine;

public class AntPlayer : MonoBehaviour, IUpdateDisplay {

	public AntPlayerUpdateType updateType;
    public bool autoUpdate;
    public bool updateOnce;

    /// <summary>
    /// Counts UpdateDisplay calls since the last disable; updateOnce uses it so that only the first
    /// call draws.
    /// </summary>
    int mUpdateCount;
    bool mInitlized;
    int mCatchedValue;
    /// <summary>
    /// True while subscribed to onChangedGold; it keeps the handler from being added twice and
    /// tells StopAutoUpdateValue to remove it.
    /// </summary>
    bool mActiveAutoUpdate;

    public UILabel lbTarget;
    public UISprite stTarget;

    public void OnEnable ()
    {
        TryAutoUpdateValue();
    }

    public void OnDisable()
    {
        mUpdateCount = 0;

        StopAutoUpdateValue();
    }

    void TryAutoUpdateValue()
    {
        // Subscribes only after UpdateDisplay has run once, so an enable that comes before the
        // first UpdateDisplay waits for that call.
        if (mInitlized == true && gameObject.activeSelf && autoUpdate && !updateOnce && !mActiveAutoUpdate)
        {
            mActiveAutoUpdate = true;

            switch (updateType)
            {
                case AntPlayerUpdateType.Gold:
                    DataManager.ins.onChangedGold += OnChangedGold;
                    break;

                default:
                    break;
            }
        }
    }

    void StopAutoUpdateValue()
    {
        if (mActiveAutoUpdate)
        {
            mActiveAutoUpdate = false;

            switch (updateType)
            {
                case AntPlayerUpdateType.Gold:
                    DataManager.ins.onChangedGold -= OnChangedGold;
                    break;

                default:
                    break;
            }
        }
    }

    public void UpdateDisplay(int _n)
    {
        mInitlized = true;
        // Counted before the updateOnce check. With updateOnce, the first call (count 1) draws and
        // a second call (count 2) returns here, until OnDisable resets the count.
        mUpdateCount++;
        mCatchedValue = _n;

        if (updateOnce && mUpdateCount > 1) 
            return;

        // Tried on every call; the mActiveAutoUpdate flag makes repeat calls do nothing.
        TryAutoUpdateValue();

        switch (updateType)
        {
            case AntPlayerUpdateType.Gold:
                UpdateDisplay_Gold();
                break;
            case AntPlayerUpdateType.LeaderBuffGuide1:
                UpdateDisplay_LeaderBuffGuide1();
                break;
            case AntPlayerUpdateType.LeaderSpriteBig:
                UpdateDisplay_LeaderSpriteBig();
                break;
            case AntPlayerUpdateType.LeaderSpriteBigWhite:
                UpdateDisplay_LeaderSpriteBigWhite();
                break;
        }
    }

    void UpdateDisplay_Gold()
    {
        AttachLabel();

        // The text comes from DataManager.ins.gold, not from the _n passed to UpdateDisplay.
        lbTarget.text = DataManager.ins.gold.ToGameDisplay();
    }

    void UpdateDisplay_LeaderBuffGuide1()
    {
        AttachLabel();

        if (IxvedexLeader.HasLeader())
        {
            lbTarget.text = string.Format(DicMsg.ToMsg(20244), IxvedexLeader.GetLeaderPositionName());
        }
        else
        {
            lbTarget.text = string.Empty;
        }
    }

    void UpdateDisplay_LeaderSpriteBig()
    {
        AttachSprite();

        // With no leader, the sprite keeps whatever name it already had.
        if (IxvedexLeader.HasLeader())
        {
            switch (DicLeader.dicData[DataManager.ins.leader].position)
            {
                case HeroPosition.STRATEGIST: stTarget.spriteName = "revive_cmd_portrait_chocho"; break;
                case HeroPosition.ASSASSIN: stTarget.spriteName = "revive_cmd_portrait_yubi"; break;
                case HeroPosition.DEEPCRAFTED: stTarget.spriteName = "revive_cmd_portrait_sonkwon"; break;
                case HeroPosition.STRATEGPIC: stTarget.spriteName = "revive_cmd_portrait_hunjei"; break;

                // Any other position falls back to the first portrait.
                default: stTarget.spriteName = "revive_cmd_portrait_chocho"; break;
            }
        }
    }

    void UpdateDisplay_LeaderSpriteBigWhite()
    {
        AttachSprite();

        if (IxvedexLeader.HasLeader())
        {
            switch (DicLeader.dicData[DataManager.ins.leader].position)
            {
                case HeroPosition.STRATEGIST: stTarget.spriteName = "revive_cmd_portrait_chocho_flash"; break;
                case HeroPosition.ASSASSIN: stTarget.spriteName = "revive_cmd_portrait_yubi_flash"; break;
                case HeroPosition.DEEPCRAFTED: stTarget.spriteName = "revive_cmd_portrait_sonkwon_flash"; break;
                case HeroPosition.STRATEGPIC: stTarget.spriteName = "revive_cmd_portrait_hunjei_flash"; break;

                default: stTarget.spriteName = "revive_cmd_portrait_chocho_flash"; break;
            }
        }
    }


    void OnChangedGold()
    {
        UpdateDisplay_Gold();
    }

    void AttachLabel()
    {
        // When no label is assigned, the one on this GameObject is used and kept for later calls.
        if (lbTarget == null)
            lbTarget = GetComponent<UILabel>();
    }

    void AttachSprite()
    {
        if (stTarget == null)
            stTarget = GetComponent<UISprite>();
    }

}
