/*
 * Binds a widget to one hero id through updateType. Modes are the hero name, the hero level-up
 * gold cost in CATCHED mode, or a forTrue/forFalse pair for whether that cost is affordable or a
 * star upgrade is allowed. UpdateDisplay stores the id and draws once. The gold, level-up and star
 * modes also call Start_UpdateRoutine, but its coroutine only repeats the gold and level-up modes
 * every updateInterval real seconds. UpdateAll pushes one hero id to every LeafHero under a
 * transform.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public enum LeafHeroUpdateType
{
    HERO_NAME,
    CATCHED_LEVELUP_GOLD,
    ACTIVE_CAN_LEVELUP_CATCHED,
    ACTIVE_CAN_STARUP,
}

/// <summary>
/// Widget bound to one hero; heroId is set on each UpdateDisplay with a non-zero id.
/// </summary>
public class LeafHero : MonoBehaviour
{
    public int heroId;
    
    public UILabel lbText;
    bool mAttachedText = false;
    
    public UIProgressBar progressbarGauge;
    public LeafHeroUpdateType updateType;
    public float updateInterval = 1f;
    bool mStartedRoutine = false;

    public GameObject forTrue;
    public GameObject forFalse;
    
    void Awake()
    {
    }

    void AttachLabel()
    {
        if (mAttachedText == false)
        {
            mAttachedText = true;
            if (lbText == null)
            {
                lbText = GetComponent<UILabel>();
            }
        }
    }     
  
    void AttachProgressBar()
    {
        if (progressbarGauge == null)
        {
            progressbarGauge = GetComponent<UIProgressBar>();
        }
    }  
    
    /// <summary>
    /// Returning on 0 leaves the widget showing its previous hero and state.
    /// </summary>
    public void UpdateDisplay(int _heroId)
    {
        if (_heroId == 0)
            return;
        heroId = _heroId;

        switch (updateType)
        {
            case LeafHeroUpdateType.CATCHED_LEVELUP_GOLD:            
                AttachLabel();
                UpdateDisplay_CatchedLevelUpGold();
                Start_UpdateRoutine();
                break;
            
            case LeafHeroUpdateType.ACTIVE_CAN_LEVELUP_CATCHED:
                AttachLabel();
                UpdateDisplay_ActiveCanLevelUpCatched();
                Start_UpdateRoutine();
                break;
            
            case LeafHeroUpdateType.HERO_NAME:
                AttachLabel();
                UpdateDisplay_HeroName();
                break;
            
            case LeafHeroUpdateType.ACTIVE_CAN_STARUP:
                UpdateDisplay_ActiveCanStarUp();
                Start_UpdateRoutine();
                break;
        }
    }

    void OnDisable()
    {
        mStartedRoutine = false;
    }
    
    /// <summary>
    /// On an inactive object this returns before any refresh, because a coroutine cannot start
    /// there. On an active one it refreshes once, then starts the coroutine only if none has run
    /// since the last OnDisable.
    /// </summary>
    void Start_UpdateRoutine()
    {
        if (gameObject.activeInHierarchy == false)
            return;
        
        UpdateByRoutine();
        
        if (mStartedRoutine == false)
        {
            mStartedRoutine = true;
            StartCoroutine(Co_UpdateRoutine());            
        }
    }

    IEnumerator Co_UpdateRoutine()
    {
        while (true)
        {
            yield return new WaitForSecondsRealtime(updateInterval);
            UpdateByRoutine();
        }
    }

    void UpdateByRoutine()
    {
        switch (updateType)
        {
            case LeafHeroUpdateType.CATCHED_LEVELUP_GOLD:
                UpdateDisplay_CatchedLevelUpGold();
                break;
            
            case LeafHeroUpdateType.ACTIVE_CAN_LEVELUP_CATCHED:
                UpdateDisplay_ActiveCanLevelUpCatched();
                break;
        }
    }
    
    /// <summary>
    /// Outside GameMode.CATCHED the label keeps the text it already had.
    /// </summary>
    void UpdateDisplay_CatchedLevelUpGold()
    {
        if (GameInfo.gameMode == GameMode.CATCHED)
        {
            lbText.text = UpgradeGoldCatched.ins.GetHeroLevelUpGoldCatched(heroId).ToGameDisplay();
        }
    }
    
    /// <summary>
    /// Outside CATCHED mode neither object changes. Inside it, forTrue shows when
    /// IxvedexHero.CanUpgrade accepts the hero's level-up cost, otherwise forFalse shows.
    /// </summary>
    void UpdateDisplay_ActiveCanLevelUpCatched()
    {
        if (GameInfo.gameMode == GameMode.CATCHED)
        {
            if (IxvedexHero.CanUpgrade(UpgradeGoldCatched.ins.GetHeroLevelUpGoldCatched(heroId)))
            {
                ActiveForTrue(true);
                ActiveForFalse(false);
            }
            else
            {
                ActiveForTrue(false);
                ActiveForFalse(true);
            }
        }
    }

    /// <summary>
    /// Evaluated only when UpdateDisplay runs, because UpdateByRoutine has no case for this mode.
    /// </summary>
    void UpdateDisplay_ActiveCanStarUp()
    {
        if (IxvedexHero.CanUpgradeStar(heroId).isSuccess)
        {
            ActiveForTrue(true);
            ActiveForFalse(false);
        }
        else
        {
            ActiveForTrue(false);
            ActiveForFalse(true);
        }
    }

    /// <summary>
    /// The hero id itself is used as the message code for the name.
    /// </summary>
    void UpdateDisplay_HeroName()
    {
        if (lbText != null)
        {
            lbText.text = DicMsg.ToMsg(heroId);
        }
    }

    /// <summary>
    /// Skips SetActive when the object is already in the requested state.
    /// </summary>
    void ActiveForTrue(bool _a)
    {
        if(forTrue.activeSelf != _a)
            forTrue.SetActive(_a);
    }

    void ActiveForFalse(bool _a)
    {
        if(forFalse.activeSelf != _a)
            forFalse.SetActive(_a);
    }    
    
    /// <summary>
    /// Includes inactive children; an id of 0 leaves every one of them unchanged.
    /// </summary>
    public static void UpdateAll(Transform _tn, int _heroId)
    {
        LeafHero[] scripts = _tn.GetComponentsInChildren<LeafHero>(true);
        foreach (var item in scripts)
        {
            item.UpdateDisplay(_heroId);
        }
    }     
}
