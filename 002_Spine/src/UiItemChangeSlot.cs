/*
 * Represents one slot in the hero change grid, showing a PlayerUnit's life, star count, grade
 * face, emblem and dead icon. Hits on the slot are forwarded to UiHeroDetail_Place. SetHero
 * unsubscribes from the old unit, stores the new unit and slot index, subscribes to its
 * actionNotice and redraws. After that, HP, death and reset notices update only the parts they
 * affect. Holding the upgrade button runs a coroutine that levels the unit every 0.2 real seconds
 * while IxvedexHero allows it. Other members handle select and move tweens, the upgrade guide
 * animation and a cached upgrade cost.
 */
using DG.Tweening;
using System.Collections;
using UnityEngine;

public class UiItemChangeSlot : MonoBehaviour
{
    /// <summary>
    /// Found by path in Awake; UpdateDisplay_HeroOnOff keeps exactly one of the two active.
    /// </summary>
    GameObject goHeroOn;
    GameObject goHeroNull;

    int mIndexOfSlot;
    /// <summary>
    /// Records whether OnChangedHeroState is registered, so it is never added twice or removed
    /// without having been added.
    /// </summary>
    bool mActiveListener;

    [Header("죽음 아이콘")]
    public GameObject mDead;
    public UIProgressBar mProgressLife;

    [Header("별")]
    public UILabel mLbStar;

    [Header("등급_얼굴")]
    public Leaf_Grade_Face mLeafGradeFace;

    [Header("엠블렘")]
    public Leaf_Emblem mLeafEmblem;

    public UILabel mLbLevel;

    public UiItemHeroState_SkillUpdater mSkillUpdater;

    Tweener mTwSelect;
    Tweener mTwMove;

    public Transform body;

    bool mIsMoving;

    bool mAutoUpgrade;

    public AudioClip clipUpgrade;

    void Awake()
    {
        // The dead icon stays hidden until UpdateDead finds the unit not alive.
        this.mDead.SetActive(false);
        this.goHeroOn = transform.Find("Body/hero_on").gameObject;
        this.goHeroNull = transform.Find("Body/hero_null").gameObject;
    }

    void OnDestroy()
    {        
        // Unsubscribes so the unit does not keep notifying a destroyed slot.
        RevEvent();
    }


    #region 업데이트

    void UpdateDisplay_HeroOnOff()
    {
        // With no unit, the slot shows its empty-state object.
        if (this.playerUnit != null)
        {
            this.goHeroOn.SetActive(true);
            this.goHeroNull.SetActive(false);
        }
        else
        {
            this.goHeroOn.SetActive(false);
            this.goHeroNull.SetActive(true);
        }
    }

    /// <summary>
    /// Full redraw; the level label and upgrade cost are not part of it and are refreshed by
    /// UpdateByUpgrade or UpdateByAllUpgrade.
    /// </summary>
    public void UpdateDisplay()
    {
        UpdateDisplay_HeroOnOff();

        UpdateLife();

        UpdateStar();

        UpdateDead();

        UpdateGrade_Face();

        UpdateEmblem();
    }

    public void UpdateByUpgrade()
    {
        UpdateLevel();
    }


    #endregion

    #region 셋업 -> Ui_Unit를 통함

    /// <summary>
    /// 포지션을 표시하지 않는 생성
    /// </summary>
    /// <param name="_playerUnit"></param>
    public void SetHero(HeroUnit _playerUnit, int _index)
    {
        // Must run before playerUnit is replaced so the listener is removed from the old unit;
        // swapping the order would leave the old unit subscribed.
        RevEvent();

        // The 'as' cast turns a HeroUnit that is not a PlayerUnit into null, which shows the slot
        // as empty.
        this.playerUnit = _playerUnit as PlayerUnit;
        this.mIndexOfSlot = _index;

        AddEvent();

        UpdateDisplay();
    }

    public PlayerUnit playerUnit
    {
        get;
        private set;
    }

    void AddEvent()
    {
        // Subscribes only when there is a unit and no listener is registered yet.
        if (this.playerUnit != null && mActiveListener == false)
        {
            mActiveListener = true;
            this.playerUnit.actionNotice.Add(this.OnChangedHeroState);
        }
    }

    void AddEvent_SkillPlayer()
    {
        if (this.playerUnit != null)
        {
            this.playerUnit.fsmSkillPlayer.onNotice_SkillUsingNow += OnSkillUsingNow;
        }
    }

    void RevEvent()
    {
        if (mActiveListener)
        {
            // The flag is cleared even when the unit is already null, so the next AddEvent can
            // subscribe again.
            mActiveListener = false;
            if (this.playerUnit != null)
            {
                this.playerUnit.actionNotice.Rev(this.OnChangedHeroState);
            }
        }
    }

    void RevEvent_SkillPlayer()
    {
        if (this.playerUnit != null)
        {
            this.playerUnit.fsmSkillPlayer.onNotice_SkillUsingNow -= OnSkillUsingNow;
        }
    }

    void OnChangedHeroState(EAction _e, object _o)
    {
        switch (_e)
        {
            // A reset refreshes both life and the dead icon; notices not listed here are ignored.
            case EAction.HERO_RESET:
                UpdateLife();
                UpdateDead();
                break;
            case EAction.HERO_CHANGED_HP:
                UpdateLife();
                break;
            case EAction.HERO_DEAD:
                UpdateDead();
                break;
        }
    }

    void UpdateDead()
    {
        if (this.playerUnit != null)
        {
            if (this.playerUnit.isLive1)
            {
                // Compares activeSelf first so SetActive is called only on a real change; a null
                // unit leaves the icon as it is.
                if (mDead.activeSelf == true)
                {
                    this.mDead.SetActive(false);
                }
            }
            else
            {
                if (mDead.activeSelf == false)
                {
                    this.mDead.SetActive(true);
                }
            }
        }
    }

    void UpdateLife()
    {
        if (this.playerUnit != null)
        {
            this.mProgressLife.value = this.playerUnit.unitHP.finalHpPersent;
        }
    }

    void UpdateStar()
    {
        if (this.playerUnit != null)
        {
            // The star count comes from DataManager by unit code, not from the unit object.
            this.mLbStar.text = DataManager.ins.GetHeroStar(this.playerUnit.unitCode).ToString();
        }
    }

    public void UpdateGrade_Face()
    {
        if (this.playerUnit != null)
        {
            int tempUnitCode = this.playerUnit.unitCode;
            this.mLeafGradeFace.ChangeGradeFrace(tempUnitCode);

        }
    }

    void UpdateEmblem()
    {
        if (this.playerUnit != null)
        {
            int tempUnitCode = this.playerUnit.unitCode;
            this.mLeafEmblem.ChangeEmblemByHero(tempUnitCode);
        }
    }

    void UpdateLevel()
    {
        if (this.playerUnit != null)
        {
            int tempUnitCode = this.playerUnit.unitCode;
            // Shown as "Lv." followed by the level DataManager returns for the unit code.
            this.mLbLevel.text = "Lv." + DataManager.ins.GetHeroLevel(tempUnitCode);
        }
    }

    

    void UpdateSkill()
    {
        this.mSkillUpdater.UpdateDisplay();
    }

    #endregion

    #region 선택을 통한 셋업

    public static UiItemHeroState selectedItem
    {
        get;
        set;
    }

    /// <summary>
    /// 타격이 성공할 때 불림
    /// </summary>
    public void HitItem()
    {
        if (playerUnit != null)
        {
            // A hit on a filled slot asks the place panel to swap in the selected hero at this
            // slot's unit; a hit on an empty slot does nothing.
            UiHeroDetail_Place.ins.PlaceHero(this.playerUnit.unitCode, this.mIndexOfSlot);
        }
        else
        {

        }
    }

    #endregion

    #region 이동 및 셀럭트

    /// <summary>
    /// 본래 포지션
    /// </summary>
    public Vector3 itemPosition
    {
        get;
        private set;
    }

    /// <summary>
    /// 포지션 최초 기억
    /// </summary>
    public void CatchItemPosition()
    {
        // Saves the current world position as the slot's home position.
        this.itemPosition = this.transform.position;
    }

    /// <summary>
    /// 객체 반환
    /// </summary>
    public void UnSelect()
    {
        if (selectedItem == this)
        {
            //꺼지는 이벤트 발생
            selectedItem = null;
        }


        // The running select tween is killed first so select and unselect never move the body at
        // the same time; each lasts 0.3 unscaled seconds.
        PUtil.KillTween(ref mTwSelect);
        mTwSelect = body.DOLocalMove(new Vector3(0, 0), 0.3f).SetRelative(false).SetUpdate(true).SetEase(Ease.OutBack);
    }

    /// <summary>
    /// 연출 실행
    /// </summary>
    public void Select()
    {
        PUtil.KillTween(ref mTwSelect);
        // Raises the body to local (0, 50); UnSelect returns it to (0, 0).
        mTwSelect = body.DOLocalMove(new Vector3(0, 50), 0.3f).SetRelative(false).SetUpdate(true).SetEase(Ease.OutBack);
    }

    /// <summary>
    /// 객체 이동
    /// </summary>
    /// <param name="_target"></param>
    public void Move(Vector3 _target)
    {
        // The target becomes the new home position before the tween starts.
        itemPosition = _target;
        mIsMoving = true;
        // The collider stays off for the whole move so the slot cannot be hit mid-tween; the
        // completion callback turns it back on and clears mIsMoving.
        PUtil.EnableCollider2D(gameObject, false);
        PUtil.KillTween(ref mTwMove);
        mTwMove = this.transform.DOMove(itemPosition, 0.3f).SetRelative(false).SetUpdate(true).SetEase(Ease.OutSine).OnComplete(delegate ()
        {
            PUtil.EnableCollider2D(gameObject, true);
            mIsMoving = false;
        });

        mSkillUpdater.UpdateDisplay();
    }

    #endregion

    #region 업그레이드 버튼

    void OnDisable()
    {
        // Disabling the object stops its coroutines, so the flag is reset to let the next press
        // start a new run.
        mAutoUpgrade = false;
        RevEvent();
    }

    public void HitUpgradePress()
    {
        // Starts the auto-upgrade only when none is running and CanUpgrade accepts the cached
        // cost.
        if (mAutoUpgrade == false)
            if (IxvedexHero.CanUpgrade(mCatchedUpgradeGold))
            {
                mAutoUpgrade = true;
                StartCoroutine(AutoUpgrade());
            }
    }

    public void HitUpgradeRelease()
    {
        if (mAutoUpgrade)
        {
            mAutoUpgrade = false;
            // StopAllCoroutines ends AutoUpgrade, the only coroutine this class starts.
            StopAllCoroutines();
        }

    }

    IEnumerator AutoUpgrade()
    {
        while (true)
        {
            if (playerUnit != null)
            {
                // Each pass tries one level-up. On success it plays the sound and refreshes
                // UiHeroState and this slot's level. The loop ends when the upgrade fails, the
                // unit is gone, or CanUpgrade rejects the cached cost; otherwise it waits 0.2 real
                // seconds.
                if (IxvedexHero.LevelUpgrade(playerUnit.unitCode))
                {
                    PSoundManager.ins.PlayEffect_Mix(clipUpgrade);
                    UiHeroState.ins.UpdateByUpgrade();
                    this.UpdateByUpgrade();
                    if (IxvedexHero.CanUpgrade(mCatchedUpgradeGold) == false)
                    {
                        mAutoUpgrade = false; //자동 업그레이드 종료
                        yield break;
                    }
                    else
                    {
                        yield return new WaitForSecondsRealtime(0.2f);
                    }
                }
                else
                {
                    mAutoUpgrade = false;
                    yield break;
                }
            }
            else
            {
                mAutoUpgrade = false;
                yield break;
            }
        }

    }


    #endregion

    #region 업그레이드 안내 이펙트

    /// <summary>
    /// Remembers which trigger was last sent, so each animator trigger fires only when
    /// affordability changes.
    /// </summary>
    bool activeUpgradeGuide;


    public Animator mAnimUpgradeGuide;
    public UILabel lbUpgradeGold;

    public void UpdateDisplay_UpgradeGuide()
    {
        if (IxvedexHero.CanUpgrade(mCatchedUpgradeGold))
        {
            if (activeUpgradeGuide == false)
            {
                this.activeUpgradeGuide = true;
                this.mAnimUpgradeGuide.SetTrigger("active");
            }
        }
        else
        {
            if (activeUpgradeGuide == true)
            {
                this.activeUpgradeGuide = false;
                this.mAnimUpgradeGuide.SetTrigger("init");
            }
        }
    }

    BigInt mCatchedUpgradeGold = new BigInt(0);

    public BigInt catchedUpgradeCost
    {
        get
        {
            return mCatchedUpgradeGold;
        }
    }

    void UpdateUpgradeGoldWithCatch()
    {
        if (playerUnit != null)
        {
            // The cost is recomputed only here, for the current unit, and then shown; with no unit
            // the previous value is kept.
            mCatchedUpgradeGold = IxvedexHero.CalLevelUpgradeCost(playerUnit.unitCode);
            UpdateUpgradeGoldByCatched();
        }
    }

    void UpdateUpgradeGoldByCatched()
    {
        // The label shows the cached cost formatted by ToGameDisplay.
        lbUpgradeGold.text = mCatchedUpgradeGold.ToGameDisplay();
    }

    public void UpdateByAllUpgrade()
    {
        UpdateUpgradeGoldWithCatch();
        UpdateLevel();
    }

    public Leaf_SkillIcon leafSkillIcon;
    public Animation animFocusing;
    void OnSkillUsingNow(bool _b)
    {
        // true plays "focus_in" and false plays "focus_out".
        if (_b)
            animFocusing.Play("focus_in");
        else
            animFocusing.Play("focus_out");
    }


    #endregion
}
