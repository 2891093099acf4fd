/*
 * Runs the all-heroes level-up button. While it is held, a coroutine raises every hero one level
 * every 0.2 realtime seconds until gold runs short or an upgrade fails. Each step refreshes the
 * UiHeroState cards and counts as a touch, and a fast-touch reading opens the level-up pack popup.
 * The cost label follows a GameEvent that is subscribed once, on the first PlayAutoGoldUpdate.
 */
using UnityEngine;
using System.Collections;

public class UiHeroState_AllUpgrade : MonoBehaviour
{
    public static UiHeroState_AllUpgrade ins { get; private set; }
    
    public GameObject isLock;
    public GameObject mGoSelf;
    private bool mAutoUpgrade;
    public AudioClip clipUpgrade;
    public ActiveDisablePaire activeDisablePaire;
    
    private bool mActiveEvent;
    public UILabel lbCatchedGold;

    public TouchCounter touchCounter;
    public UILabel mLbAllUpgradeGold;

    //------------------------------------------------------------------
    void Awake()
    {
        ins = this;

        // Requires a child named "Lock"; the field is overwritten here and hidden regardless of
        // the inspector value.
        Transform lockT = transform.Find("Lock");
        isLock = lockT.gameObject;

        isLock.SetActive(false);
    }
    //------------------------------------------------------------------
    void LabelStyleActive()
    {
        lbCatchedGold.color = PUtil.MakeColorFromHex("F2F2F2FF");
        lbCatchedGold.effectStyle = UILabel.Effect.Outline;
    }
    //------------------------------------------------------------------
    void LabelStyelDisable()
    {
        lbCatchedGold.color = PUtil.MakeColorFromHex("969696FF");
        lbCatchedGold.effectStyle = UILabel.Effect.None;
    }
    //------------------------------------------------------------------
    public void SetActive()
    {
        LabelStyleActive();
        activeDisablePaire.SetActive();
    }
    //------------------------------------------------------------------
    public void SetDisable()
    {
        LabelStyelDisable();
        activeDisablePaire.SetDisable();
    }
    //------------------------------------------------------------------
    public void Intilize()
    {
        // Each call adds another handler, so this is meant to run once; UiHeroState.Init calls it.
        touchCounter.onTouched += CheckHitSpeed;
    }
    //------------------------------------------------------------------
    void AddEvent()
    {
        // The flag stops the repeated PlayAutoGoldUpdate calls made by every
        // UiHeroState.UpdateDisplay from stacking handlers.
        if(mActiveEvent == false)
        {
            mActiveEvent = true;
            GameEvent.ins.onChanged_AllUpgradeCatchedGold += OnChanged_AllUpgradeCatchedGold;
        }
    }
    //------------------------------------------------------------------
    void RevEvent()
    {
        if(mActiveEvent)
        {
            mActiveEvent = false;
            // Skips the unsubscribe when GameEvent.ins is null.
            if(GameEvent.ins != null)
                GameEvent.ins.onChanged_AllUpgradeCatchedGold -= OnChanged_AllUpgradeCatchedGold;
        }
    }
    //------------------------------------------------------------------
    void OnChanged_AllUpgradeCatchedGold()
    {
        lbCatchedGold.text = LevelUpGoldCatchSystem.ins.GetAllUpgradeGold_1().ToGameDisplay();
    }
    //------------------------------------------------------------------
    void CheckHitSpeed()
    {
        if(touchCounter.isFastTouch)
        {
            UiLevelUpPack.ins.In_BringIn(transform.position, LevelUpPackType.AllUpgrade, 0, null);
        }
    }
    //------------------------------------------------------------------
    public void PlayAutoGoldUpdate()
    {
        AddEvent();
        OnChanged_AllUpgradeCatchedGold();
    }
    //------------------------------------------------------------------
    void OnDisable()
    {
        // Unity stops this object's coroutines when its GameObject is deactivated; clearing the
        // flag lets the next press start the loop again.
        mAutoUpgrade = false;
    }
    //------------------------------------------------------------------
    void OnDestroy()
    {
        if(touchCounter != null)
            touchCounter.onTouched -= CheckHitSpeed;
        RevEvent();

        if (ins != null)
            ins = null;
    }

    //=========================================================================
    public void BtnAllUpgradePress()
    {
        // Starts only when no loop is running and the gold covers one step.
        if(mAutoUpgrade == false && IxvedexGold.HasGold(LevelUpGoldCatchSystem.ins.GetAllUpgradeGold_1()))
        {
            mAutoUpgrade = true;
            StartCoroutine(AutoUpgrade());
        }
    }

    public void BtnAllUpgrade()
    {

    }

    public void BtnAllUpgradeRelease()
    {
        if(mAutoUpgrade == true)
        {
            mAutoUpgrade = false;
            StopAllCoroutines();
        }
    }

    /// <summary>
    /// The first step runs at once and then every 0.2 s, so holding for one second gives about six
    /// steps if the gold lasts. The loop ends when the gold check fails or AllLevelUpgrade returns
    /// false, and either way it clears the flag.
    /// </summary>
    IEnumerator AutoUpgrade()
    {
        while(true)
        {
            if(IxvedexHero.AllLevelUpgrade(1))
            {
                PSoundManager.ins.PlayEffect_Mix(clipUpgrade);
                UiHeroState.ins.UpdateByUpgrade();

                if(IxvedexGold.HasGold(LevelUpGoldCatchSystem.ins.GetAllUpgradeGold_1()) == false)
                {
                    mAutoUpgrade = false;
                    yield break;
                }

                // Auto steps feed the touch counter too, so a long hold can count as fast touching
                // and open the pack popup through CheckHitSpeed.
                touchCounter.Touched();
                yield return new WaitForSecondsRealtime(0.2f);
            }
            else
            {
                mAutoUpgrade = false;
                yield break;
            }
        }
    }
}
