/*
 * Binds one NGUI widget to GaeBal.ins through updateType. Level and gold modes write their label
 * once per UpdateDisplay. Remaining-time text, remaining-time gauge and level-up toggle modes keep
 * refreshing through a coroutine every updateInterval seconds. mStartedRoutine allows one
 * coroutine per component and is cleared in OnDisable, because deactivating the GameObject stops
 * its coroutines; the next UpdateDisplay then starts a fresh one. UpdateAll refreshes every
 * LeafGaeBal under a transform.
 */
using UnityEngine;
using System.Collections;

public enum LeafGaeBalUpdateType
{
    LEVEL,
    REWARD_GOLD,
    UPGRADE_GOLD,
    NEXT_REWARD_GOLD,
    REMAIN_TIME_TEXT,
    REMAIN_TIME_GAUGE,
    ACTIVE_CAN_LEVELUP_1,
}

public class LeafGaeBal : MonoBehaviour
{
    public UILabel lbText;
    /// <summary>
    /// Set on the first AttachLabel call, so the GetComponent fallback is tried at most once.
    /// </summary>
    bool mAttachedText = false;
    public UIProgressBar progressbarGauge;
    public LeafGaeBalUpdateType updateType;
    public string preFix = string.Empty;
    /// <summary>
    /// Measured in unscaled real time through WaitForSecondsRealtime, so a changed Time.timeScale
    /// does not stretch the interval.
    /// </summary>
    public float updateInterval = 1f;
    bool mStartedRoutine = false;

    public GameObject forTrue;
    public GameObject forFalse;
    
    void Awake()
    {
        AttachLabel();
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
    
    public void UpdateDisplay()
    {
        switch (updateType)
        {
            case LeafGaeBalUpdateType.LEVEL:
                AttachLabel();
                lbText.text = Msg.Lv + GaeBal.ins.level;
                break;
            
            case LeafGaeBalUpdateType.REWARD_GOLD:
                AttachLabel();
                lbText.text = GaeBal.ins.rewardGold.ToGameDisplay();
                break;
            
            case LeafGaeBalUpdateType.UPGRADE_GOLD:
                AttachLabel();
                lbText.text = GaeBal.ins.upgradeGold.ToGameDisplay();
                break;
            
            case LeafGaeBalUpdateType.NEXT_REWARD_GOLD:
                AttachLabel();
                lbText.text = GaeBal.ins.nextRewardGold.ToGameDisplay();
                break;
            
            // Time-based modes draw immediately, then keep redrawing on the coroutine.
            case LeafGaeBalUpdateType.REMAIN_TIME_TEXT:                
                AttachLabel();
                Start_UpdateRoutine();
                break;
            
            case LeafGaeBalUpdateType.REMAIN_TIME_GAUGE:
                AttachProgressBar();
                Start_UpdateRoutine();
                break;
            
            case LeafGaeBalUpdateType.ACTIVE_CAN_LEVELUP_1:
                Start_UpdateRoutine();
                ActiveCanLevelUp();
                break;
        }
    }

    void OnDisable()
    {
        mStartedRoutine = false;
    }
    
    /// <summary>
    /// The immediate refresh runs even on an inactive object. The coroutine starts only on an
    /// active one, because StartCoroutine cannot run on an inactive GameObject.
    /// </summary>
    void Start_UpdateRoutine()
    {
        UpdateByRoutine();
        
        if (mStartedRoutine == false && gameObject.activeInHierarchy)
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
            case LeafGaeBalUpdateType.REMAIN_TIME_TEXT:
                lbText.text = PUtil.FloatToMinSec(GaeBal.ins.remainTime);
                break;
            
            case LeafGaeBalUpdateType.REMAIN_TIME_GAUGE:
                // The bar shows the complement of remainGauge: 0.25 gives a value of 0.75.
                progressbarGauge.value = 1f - GaeBal.ins.remainGauge;
                break;
            
            case LeafGaeBalUpdateType.ACTIVE_CAN_LEVELUP_1:
                ActiveCanLevelUp();
                break;
        }
    }

    void ActiveCanLevelUp()
    {
        if (IxvedexGaeBal.CanGaeBalLevelUp())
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
    /// SetActive is called only when the state actually changes, so each coroutine tick does no
    /// extra activation work.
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
    /// Passing true includes inactive children. Their labels are refreshed, but their time modes do
    /// not start a coroutine.
    /// </summary>
    public static void UpdateAll(Transform _tn)
    {
        LeafGaeBal[] scripts = _tn.GetComponentsInChildren<LeafGaeBal>(true);
        foreach (var item in scripts)
        {
            item.UpdateDisplay();
        }
    }     
}
