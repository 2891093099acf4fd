/*
 * Drives a pop-up with three buttons that buy 1, 10 or 100 levels of an upgrade, priced by mode.
 * In_BringIn places the body, picks the mode and its panel depth, and fills the three items with
 * gold costs. It then starts two loops: one refreshes costs every second, and one closes the
 * pop-up 3 seconds after the last button hit. Items call HitItem, which resets that timer, sends
 * the count to the upgrade call for the current mode and refreshes the items. A PFSM component
 * tracks BRING_IN and DISS_MISS, and the exit callbacks of both states stop all coroutines on this
 * component.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UiLevelUpPack : MonoBehaviour
{
    /// <summary>
    /// Set in Awake to the instance that woke last; items reach the pop-up through it.
    /// </summary>
    public static UiLevelUpPack ins { get; private set; }
    /// <summary>
    /// Added in Awake; its currentState and preState decide whether open and close requests act.
    /// </summary>
    private PFSM fsm;

    public Transform body;
    public GameObject whiteBlind;

    public UiLevelUpPackItem item_1;
    public UiLevelUpPackItem item_10;
    public UiLevelUpPackItem item_100;

    public UIPanel uiPanel;
    Action mOnLevelUp;

    /// <summary>
    /// Caller-supplied value used as the hero index by the hero gold lookups and hero upgrades, and
    /// forwarded to each item.
    /// </summary>
    int mExtra1;
    LevelUpPackType mLevelUpPackType;
    public Animator anim;

    /// <summary>
    /// Real-time stamp of the last open or button hit, compared by AutoClose.
    /// </summary>
    float lastHitTime;

    public AudioClip clipUpgrade;
    /// <summary>
    /// Keeps the body child active but hides the whole pop-up, so it becomes visible only through
    /// In_BringIn.
    /// </summary>
    void Awake()
    {
        ins = this;
        fsm = gameObject.AddComponent<PFSM>();

        body.gameObject.SetActive(true);
        gameObject.SetActive(false);
        whiteBlind.SetActive(true);
    }

    #region BringIn, DissMiss
    /// <summary>
    /// Accepted from BRING_IN, DISS_MISS or NULL, so a call while already open reuses the pop-up
    /// with a new position, mode and costs instead of stacking a second one.
    /// </summary>
    public void In_BringIn(Vector3 _pos, LevelUpPackType _levelUpType, int _extra1, Action _onLevelup)
    {
        switch (fsm.currentState)
        {
            case EState.BRING_IN:
            case EState.DISS_MISS:
            case EState.NULL:
                // Registers Out_BringIn as the exit callback of BRING_IN; when the pop-up leaves
                // that state, the refresh and auto-close loops are stopped.
                fsm.ChangeState(EState.BRING_IN, Out_BringIn);

                mExtra1 = _extra1;
                gameObject.SetActive(true);
                mOnLevelUp = _onLevelup;

                AdjustPozition(_pos);
                // The mode must be set before UpdateItems, which reads mLevelUpPackType and
                // mExtra1 to choose prices.
                SetMode(_levelUpType);

                UpdateItems();

                // The open animation plays only on a first open; the update and auto-close coroutines
                // restart either way, since ChangeState ran Out_BringIn, which stopped them.
                if(fsm.preState != EState.BRING_IN){
                    StartCoroutine(BringInRoutine());
                }
                StartCoroutine(AutoUpdate());
                StartCoroutine(AutoClose());
                break;
        }
    }

    void SetMode(LevelUpPackType _type)
    {
        mLevelUpPackType = _type;
        ChangeUiDepth(mLevelUpPackType);
    }

    /// <summary>
    /// Skill-level mode draws at depth 710 with render queue 3710, above the 100 and 3100 used by
    /// the gold modes; enum values without a case leave the panel unchanged.
    /// </summary>
    void ChangeUiDepth(LevelUpPackType _levelUpPackType)
    {
        switch (_levelUpPackType)
        {
            case LevelUpPackType.SkillLevel:
                uiPanel.depth = 710;
                uiPanel.startingRenderQueue = 3710;
                break;

            case LevelUpPackType.AllUpgrade:
            case LevelUpPackType.HeroUpgrade:
            case LevelUpPackType.GaeBal:
                uiPanel.depth = 100;
                uiPanel.startingRenderQueue = 3100;
                break;
        }
    }

    /// <summary>
    /// Cost of one level in the current mode; SkillLevel and any other value fall through to 0.
    /// GetGold_10 and GetGold_100 use the same mapping for 10 and 100 levels.
    /// </summary>
    BigInt GetGold_1()
    {
        switch (mLevelUpPackType)
        {
            case LevelUpPackType.AllUpgrade:
                return LevelUpGoldCatchSystem.ins.GetAllUpgradeGold_1();

            case LevelUpPackType.HeroUpgrade:
                return LevelUpGoldCatchSystem.ins.GetHeroGold_1(mExtra1);

            case LevelUpPackType.GaeBal:
                return LevelUpGoldCatchSystem.ins.GetGaebalUpgrade_1();
        }

        return new BigInt(0);
    }

    BigInt GetGold_10()
    {
        switch (mLevelUpPackType)
        {
            case LevelUpPackType.AllUpgrade:
                return LevelUpGoldCatchSystem.ins.GetAllUpgradeGold_10();

            case LevelUpPackType.HeroUpgrade:
                return LevelUpGoldCatchSystem.ins.GetHeroGold_10(mExtra1);

            case LevelUpPackType.GaeBal:
                return LevelUpGoldCatchSystem.ins.GetGaebalUpgrade_10();
        }

        return new BigInt(0);
    }

    BigInt GetGold_100()
    {
        switch (mLevelUpPackType)
        {
            case LevelUpPackType.AllUpgrade:
                return LevelUpGoldCatchSystem.ins.GetAllUpgradeGold_100();

            case LevelUpPackType.HeroUpgrade:
                return LevelUpGoldCatchSystem.ins.GetHeroGold_100(mExtra1);

            case LevelUpPackType.GaeBal:
                return LevelUpGoldCatchSystem.ins.GetGaebalUpgrade_100();
        }

        return new BigInt(0);
    }

    /// <summary>
    /// Switches the visibility groups first, then gives each item its cost, and each item decides
    /// from that cost whether it looks active or disabled.
    /// </summary>
    void UpdateItems()
    {
        item_1.UpdateOnOff(mLevelUpPackType);
        item_10.UpdateOnOff(mLevelUpPackType);
        item_100.UpdateOnOff(mLevelUpPackType);

        item_1.SetGold(GetGold_1(), mExtra1);
        item_10.SetGold(GetGold_10(), mExtra1);
        item_100.SetGold(GetGold_100(), mExtra1);
    }

    /// <summary>
    /// Moves the body to a world point, then zeroes its local z so it stays on the panel plane; a
    /// point that maps to local (120, -40, 5) ends at (120, -40, 0).
    /// </summary>
    void AdjustPozition(Vector3 _pos)
    {
        body.position = _pos;
        Vector3 _posLocal = body.transform.localPosition;
        _posLocal.z = 0.0f;
        body.transform.localPosition = _posLocal;
    }

    void Out_BringIn()
    {
        StopAllCoroutines();
    }

    IEnumerator BringInRoutine()
    {
        anim.SetTrigger("open");
        yield return null;
    }

    /// <summary>
    /// Refreshes costs once per real second so affordability follows gold changes while the pop-up
    /// is open; it loops until a state exit stops it.
    /// </summary>
    IEnumerator AutoUpdate()
    {
        while (true)
        {
            yield return new WaitForSecondsRealtime(1.0f);
            UpdateItems();
        }

    }

    private void UpdateHitTime()
    {
        lastHitTime = Time.realtimeSinceStartup;
    }
    /// <summary>
    /// Polls every 0.1 real seconds; with the last hit at 10.0 s, the first poll at or after 13.0 s
    /// dismisses. Real time keeps the timeout independent of Time.timeScale.
    /// </summary>
    IEnumerator AutoClose()
    {
        UpdateHitTime();

        while (true)
        {
            yield return new WaitForSecondsRealtime(0.1f);

            if (Time.realtimeSinceStartup >= lastHitTime + 3.0f)
            {
                // Repeated calls do nothing once the state is DISS_MISS.
                In_DissMiss();
            }
        }
    }

    /// <summary>
    /// Only an open pop-up closes; calls while it is closing or before it has ever opened are
    /// ignored.
    /// </summary>
    public void In_DissMiss()
    {
        switch (fsm.currentState)
        {
            case EState.DISS_MISS:
            case EState.NULL:
                break;

            case EState.BRING_IN:
                fsm.ChangeState(EState.DISS_MISS, Out_DissMiss);
                // Started after ChangeState, so the exit callback of BRING_IN, which stops all
                // coroutines, cannot cancel it.
                StartCoroutine(DissMissRoutine());
                break;
        }
    }

    void Out_DissMiss()
    {
        StopAllCoroutines();
    }

    private IEnumerator DissMissRoutine()
    {
        anim.SetTrigger("close");
        // Waits for the length of the close clip in real time before hiding. A new In_BringIn
        // during this wait leaves DISS_MISS, and its exit callback stops this routine before the
        // hide.
        var _length = PUtil.GetAnimationLength(anim, "close");

        yield return new WaitForSecondsRealtime(_length);
        gameObject.SetActive(false);
    }
    #endregion

    /// <summary>
    /// Items call this with 1, 10 or 100. The hit time is reset first, so tapping or holding keeps
    /// the pop-up open. SkillLevel has no case here, so a hit in that mode only resets the timer.
    /// </summary>
    public void HitItem(int _id)
    {
        UpdateHitTime();

        switch (mLevelUpPackType)
        {
            case LevelUpPackType.AllUpgrade:
                TryAllUpgrade(_id);
                break;

            case LevelUpPackType.HeroUpgrade:
                TryHeroUpgrade(_id);
                break;

            case LevelUpPackType.GaeBal:
                TryGaebalUpgrade(_id);
                break;

        }

    }

    /// <summary>
    /// Each case requests that many levels and refreshes costs whether or not it succeeded; the
    /// sound plays only on success. Any other id changes nothing. The two methods below follow the
    /// same pattern.
    /// </summary>
    private void TryGaebalUpgrade(int _id)
    {
        bool _isOk = false;

        switch (_id)
        {
            case 1:
                _isOk = IxvedexGaeBal.UpgradeLevel(1);
                UpdateItems();
                break;

            case 10:
                _isOk = IxvedexGaeBal.UpgradeLevel(10);
                UpdateItems();
                break;

            case 100:
                _isOk = IxvedexGaeBal.UpgradeLevel(100);
                UpdateItems();
                break;
        }

        if(_isOk)
            PSoundManager.ins.PlayUiSound(clipUpgrade);
    }

    /// <summary>
    /// Upgrades the hero selected by mExtra1.
    /// </summary>
    private void TryHeroUpgrade(int _id)
    {
        bool _isOk = false;

        switch (_id)
        {
            case 1:
                _isOk = IxvedexHero.LevelUpgrade(mExtra1, 1);
                UpdateItems();
                break;

            case 10:
                _isOk = IxvedexHero.LevelUpgrade(mExtra1, 10);
                UpdateItems();
                break;

            case 100:
                _isOk = IxvedexHero.LevelUpgrade(mExtra1, 100);
                UpdateItems();
                break;
        }

        if(_isOk)
            PSoundManager.ins.PlayUiSound(clipUpgrade);
    }

    private void TryAllUpgrade(int _id)
    {
        bool _isOk = false;

        switch (_id)
        {
            case 1:
                _isOk = IxvedexHero.AllLevelUpgrade(1);
                UpdateItems();
                break;

            case 10:
                _isOk = IxvedexHero.AllLevelUpgrade(10);
                UpdateItems();
                break;

            case 100:
                _isOk = IxvedexHero.AllLevelUpgrade(100);
                UpdateItems();
                break;
        }
        
        if(_isOk)
            PSoundManager.ins.PlayUiSound(clipUpgrade);
    }
}
