/*
 * Drives one Spine-animated hero or enemy in battle. Awake builds the main state machine, and Init
 * wires up the body bones, helper components, UI and stats. From then on, entering an EState calls
 * that state's In_ handler, and leaving it calls the Out_ handler. Those handlers start and stop
 * the helper components and coroutines. Incoming hits go through Damaged: filters, the registered
 * pre-process delegates, blocking, the defence subtraction, and then HP loss and the death
 * transition. Static counters and locks are shared by every hero, so moving, skill locking and
 * damage locking can be checked across all units at once.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Abstract base for battle heroes. It also serves enemies: the enemy branches cast this to
/// EnemyUnit to read isBoss.
/// </summary>
public abstract class HeroUnit : Unit, IGauge_SkillHolder_Notice
{
    /// <summary>
    /// When true, the first Damaged overload ignores every hit whose damageCode is not
    /// SingleBattle. In_Reset and In_Dead clear it.
    /// </summary>
    public bool isSingleBattleMode;

    protected HeroUnit()
    {

    }
    
    /// <summary>
    /// Set together with tn.position by SetPosition, or alone by SetStartPosition.
    /// In_StopForRebirth moves the hero back to this point.
    /// </summary>
    public Vector3 startPosition { get; private set; }
 
    /// <summary>
    /// HP gauge taken from UiField by InitUi and returned by ReleaseUi. Null means no gauge is
    /// bound, and the HP methods then skip the gauge update.
    /// </summary>
    private UiItemUnitHP mUiItemUnitHP;

    /// <summary>
    /// Added to the Spine body in Init_Body. It provides the red flash on hits and the white flash
    /// on blocks.
    /// </summary>
    public OBTADOR.Spine2DColor bodyColor;
    private bool mAdjustedParticleCounter;
    /// <summary>
    /// Created in InitAura. UpdateAura pushes unitRating into it.
    /// </summary>
    public HeroUnitAura unitAura;

    
    /// <summary>
    /// Runs before Init, so the state machine and unitInfo already exist when Init and its
    /// sub-steps use them.
    /// </summary>
    protected override void Awake()
    {
        base.Awake();

        // unitSelf simply points back at this instance.
        unitSelf = this;
        // UnitInfo must already sit on the same GameObject. The stat and skill setup in Init
        // writes into it.
        unitInfo = GetComponent<UnitInfo>();
        InitFSM();
    }

    /// <summary>
    /// Order matters here. Init_Body finds body, which InitBoneFollower searches for bones.
    /// Update_GaugePosition then needs boneHeadTop. Init_BlockingSystem parents its prefab under
    /// tnShield. InitGameEvent creates actionNotice before the later steps that may notify.
    /// unitRating is not set here, yet the blocking, damage-school and aura steps read it.
    /// </summary>
    public virtual void Init(int _id, int  _unitClass, EUnitSide _side)
    {
        unitCode = _id;
        unitClass = _unitClass;
        unitSide = _side;

        // Must come first, because every bone lookup below searches under body.
        Init_Body();
        InitBoneFollower();

        // Needs boneHeadTop from InitBoneFollower.
        Update_GaugePosition();

        InitGameEvent();
        InitAnimator();
        InitFsmFight();
        InitFsmMove();
        InitFsmMoveByEvent();
        InitFsmSkill();
        InitSkillHolder();
        InitSkillCasting();
        Init_AtkRange();
        Init_BaseDamageSchool();
        Init_BlockingSystem();
        InitUi();
        InitAura();
        AdjustParticle();
    }

    private void AdjustParticle()
    {
    }

    public Transform boneAura { get; private set; }

    /// <summary>
    /// Looks up the aura bone under the chest, then adds and binds the aura component. It shows the
    /// current rating right away.
    /// </summary>
    void InitAura()
    {
        boneAura = transform.Find("body/BoneChest/TnAura");
        
        unitAura = gameObject.AddComponent<HeroUnitAura>();
        unitAura.SetHero(this);
        UpdateAura();
    }

    /// <summary>
    /// Only player-side units, or any unit in PvP mode, get their aura refreshed. Enemy auras in
    /// other modes keep whatever was set before.
    /// </summary>
    public void UpdateAura()
    {
        if (unitSide == EUnitSide.Player ||
            GameInfo.gameMode == GameMode.PvP)
        {
            unitAura.UpdateAura(unitRating);
        }
    }
    
    /// <summary>
    /// Read-only view of mMainFSM, which InitFSM creates in Awake.
    /// </summary>
    public FSM mainFSM { get { return mMainFSM; } }
    
    public BlockingSystem blockingSystem { get; private set; }

    /// <summary>
    /// Reads block_rate for this code and rating from DicHero. It only instantiates the blocking
    /// prefab when that rate is above zero, so blockingSystem stays null for units that cannot
    /// block.
    /// </summary>
    void Init_BlockingSystem()
    {

        if (DicHero.dicData[unitCode].dicInfoByRating[unitRating].block_rate > 0)
        {
            GameObject prefabBlocking = PUtil.InstanceGameObject("Prefabs/Etc/BlockingSystem");
            // Parented at local zero under tnShield, so the effect follows the shield bone. That
            // bone falls back to the chest when no TnShield child exists.
            prefabBlocking.transform.SetParent(tnShield);
            prefabBlocking.transform.localPosition = Vector3.zero;
            blockingSystem = prefabBlocking.GetComponent<BlockingSystem>();
            blockingSystem.Init(this);
        }
    }
    
    void Init_BaseDamageSchool()
    {
        unitInfo.baseDamageSchool = IxvedexHero.GetBaseDamageSchool(unitCode, unitRating);
    }

    void Init_AtkRange()
    {
        unitInfo.attackRange1 = IxvedexHero.GetAtkRange(unitCode);
    }

    /// <summary>
    /// Finds the shadow child and the first SkeletonAnimation in the children, whose transform
    /// becomes body. It then attaches and initialises the colour helper on it.
    /// </summary>
    void Init_Body()
    {
        shadow = transform.Find("shadow").gameObject;
        body = gameObject.GetComponentInChildren<Spine.Unity.SkeletonAnimation>().transform;
        bodyColor = body.gameObject.AddComponent<OBTADOR.Spine2DColor>();
        bodyColor.Initilize();
    }

    /// <summary>
    /// Finds TnGauge on the first call only. It places the gauge 0.5 units above the head-top bone
    /// in world space, so a head top at y = 2.0 puts the gauge at y = 2.5.
    /// </summary>
    public void Update_GaugePosition()
    {
        if(boneGauge == null)
        {
            boneGauge = transform.Find("TnGauge");
        }

        boneGauge.position = boneHeadTop.position + new Vector3(0, 0.5f, 0);
    }
    
    void InitGameEvent()
    {
        actionNotice = gameObject.AddComponent<ActionNotice>();
    }

    void InitAnimator()
    {
        unitAnimator = gameObject.AddComponent<UnitAnimator>();
        unitAnimator.Init();
    }

    /// <summary>
    /// Fetches a gauge only when none is bound, so repeated calls from In_ReadyForStageStart keep
    /// the existing gauge.
    /// </summary>
    protected void InitUi()
    {
        if (mUiItemUnitHP == null)
        {
            mUiItemUnitHP = UiField.ins.GetUiItemUnitHP();
            mUiItemUnitHP.Initialize(this);
        }
    }

    /// <summary>
    /// Expects a child named UnitFight. It binds that child's component to this unit before Init.
    /// </summary>
    void InitFsmFight()
    {
        fsmFight = tn.Find("UnitFight").GetComponent<UnitFight>();
        fsmFight.unit = this;
        fsmFight.Init();
    }
    
    /// <summary>
    /// The UnitSkill child is optional, so fsmSkillPlayer may stay null; SetTargetForSkill guards
    /// against that. Every unit still gets a cooldown component seeded with the side's cooldown,
    /// plus an instance of the UnitSkillReady prefab.
    /// </summary>
    void InitFsmSkill()
    {
        Transform tnSkillPlayer = tn.Find("UnitSkill");
        if(tnSkillPlayer != null)
        {
            fsmSkillPlayer = tnSkillPlayer.GetComponent<UnitSkillPlayer>();
            fsmSkillPlayer.unit = this;
            fsmSkillPlayer.Init();
        }

        unitInfo.skillCooldown = gameObject.AddComponent<CooldownState>();
        unitInfo.skillCooldown.SetNextTime(IxvedexHero.GetCoolDownSkill(unitSide));
        
        GameObject tmpPrefab = ResourcesManager.ins.LoadFromMainAsset_FSM("UnitSkillReady");
        GameObject tmpInst = Object.Instantiate(tmpPrefab, transform);
        fsmSkillReady = tmpInst.GetComponent<UnitSkillReady>();
        fsmSkillReady.Init();
    }

    /// <summary>
    /// Reuses a UnitSkillCasting_A that is already in the hierarchy, including inactive ones
    /// because of the true argument. Otherwise it instantiates the shared prefab under this
    /// transform. Either way the component is initialised with this unit.
    /// </summary>
    void InitSkillCasting()
    {
        UnitSkillCasting_A existing = GetComponentInChildren<UnitSkillCasting_A>(true);
        if (existing == null)
        {
            GameObject tmpPrefab = ResourcesManager.ins.LoadFromMainAsset_FSM("UnitSkillCasting");
            GameObject tmpInst = Object.Instantiate(tmpPrefab, transform);
            fsmSkillCasting = tmpInst.GetComponent<UnitSkillCasting_A>();
        }
        else
        {
            fsmSkillCasting = existing;
        }
        
        fsmSkillCasting.Init(this);

    }

    void InitFsmMove()
    {
        fsmMove = gameObject.AddComponent<UnitMove>();
        fsmMove.unit = this;
    }

    void InitFsmMoveByEvent()
    {
        fsmMoveByEvent = gameObject.AddComponent<UnitMoveByEvent>();
        fsmMoveByEvent.unit = this;
    }

    void InitSkillHolder()
    {
        skillHolder = gameObject.AddComponent<SkillHolder>();
        skillHolder.Init(this);
    }

    /// <summary>
    /// Sets base attack from the player or enemy formula, and the enemy formula also takes isBoss.
    /// Any other side leaves the base as it was, but the final value is still recomputed. Pass
    /// _notice as false when batching, as CalculateAbility does, to avoid several
    /// ABILITY_RECALCULATE events.
    /// </summary>
    public void CalculateAtk(bool _notice)
    {
        switch (unitSide)
        {
            case EUnitSide.Player:
                unitInfo.ResetAtk( IxvedexCal.Hero_Atk_Player(unitCode, unitRating) );
                break;

            case EUnitSide.Enemy:

                EnemyUnit enemyUnit = this as EnemyUnit;
                unitInfo.ResetAtk( IxvedexCal.Hero_Atk_Enemy(unitCode, unitRating, enemyUnit.isBoss) );
                break;

            default:
                break;
        }
        unitInfo.CalculateFinalAtk();
        
        if(_notice)
        {
            actionNotice.Notify(EAction.ABILITY_RECALCULATE, this);
        }
    }

    /// <summary>
    /// Same pattern as CalculateAtk, but for defence. ReduceByDefOrMdef subtracts finalDef from
    /// physical hits.
    /// </summary>
    void CalculateDef(bool _notice)
    {
        switch (unitSide)
        {
            case EUnitSide.Player:
                unitInfo.ResetDef( IxvedexCal.Hero_Def_Player(unitCode, unitRating) );
                break;

            case EUnitSide.Enemy:
                EnemyUnit enemyUnit = this as EnemyUnit;
                unitInfo.ResetDef( IxvedexCal.Hero_Def_Enemy(unitCode, unitRating, enemyUnit.isBoss) );
                break;

            default:
                break;
        }
        unitInfo.CalculateFinalDef();
        if (_notice)
        {
            actionNotice.Notify(EAction.ABILITY_RECALCULATE, this);
        }
    }    
    
    /// <summary>
    /// Same pattern as CalculateAtk, but for magic attack.
    /// </summary>
    void CalculateMatk(bool _notice)
    {
        switch (unitSide)
        {
            case EUnitSide.Player:
                unitInfo.ResetMatk( IxvedexCal.Hero_Matk_Player(unitCode, unitRating) );
                break;

            case EUnitSide.Enemy:
                EnemyUnit enemyUnit = this as EnemyUnit;
                unitInfo.ResetMatk( IxvedexCal.Hero_Matk_Enemy(unitCode, unitRating, enemyUnit.isBoss) );
                break;

            default:
                break;
        }
        unitInfo.CalculateFinalMatk();
        if (_notice)
        {
            actionNotice.Notify(EAction.ABILITY_RECALCULATE, this);
        }
    }
    
    /// <summary>
    /// Same pattern as CalculateAtk, but for magic defence. ReduceByDefOrMdef subtracts finalMdef
    /// from magical hits.
    /// </summary>
    void CalculateMdef(bool _notice)
    {
        switch (unitSide)
        {
            case EUnitSide.Player:
                unitInfo.ResetMdef( IxvedexCal.Hero_Mdef_Player(unitCode, unitRating) );
                break;

            case EUnitSide.Enemy:
                EnemyUnit enemyUnit = this as EnemyUnit;
                unitInfo.ResetMdef( IxvedexCal.Hero_Mdef_Enemy(unitCode, unitRating, enemyUnit.isBoss) );
                break;

            default:
                break;
        }
        unitInfo.CalculateFinalMdef();
        if (_notice)
        {
            actionNotice.Notify(EAction.ABILITY_RECALCULATE, this);
        }
    }
    
    #region FSM
    
    #region ForInit
    FSM mMainFSM;
    
    /// <summary>
    /// Registers every state with its entry and exit callbacks. Transitions elsewhere go through
    /// mainFSM.In, so a state must be registered here before anything can enter it.
    /// </summary>
    protected virtual void InitFSM()
    {
        mMainFSM = gameObject.AddComponent<FSM>();
        mMainFSM.fsmName = "MainFsm";

        mainFSM.AddState(EState.HERO_THINK, In_Think, Out_Think);
        mainFSM.AddState(EState.HERO_IDLE, In_Idle, Out_Idle);
        mainFSM.AddState(EState.HERO_RESET, In_Reset, Out_Reset);
        mainFSM.AddState(EState.HERO_FIGHT, In_Fight, Out_Fight);
        mainFSM.AddState(EState.HERO_MOVE, In_Move, Out_Move);
        mainFSM.AddState(EState.HERO_DEAD, In_Dead, Out_Dead);

        mainFSM.AddState(EState.HERO_SKILL, In_Skill, Out_Skill);
        mainFSM.AddState(EState.HERO_SKILL_CASTING, In_SkillCasting, Out_SkillCasting);
        mainFSM.AddState(EState.HERO_SKILL_CASTING_LOOP, In_SkillCastingLoop, Out_SkillCastingLoop);
        
        mainFSM.AddState(EState.HERO_MOVE_TO_TARGET, In_MoveToTarget, Out_MoveToTarget);
        mainFSM.AddState(EState.HERO_MOVE_TO_POSITION, In_MoveToPosition, Out_MoveToPosition);
        
        mainFSM.AddState(EState.HERO_SINGLE_BATTLE, In_SingleBattle, Out_SingleBattle);

        mainFSM.AddState(EState.HERO_LOCK_ACTION, In_LockAction, Out_LockAction);

        
        mainFSM.AddState(EState.HERO_STOP_FOR_REBIRTH, In_StopForRebirth, Out_StopForRebirth);

        mainFSM.AddState(EState.HERO_SKILL_READY, In_SkillReady, Out_SkillReady);

        
        mainFSM.AddState(EState.KILL_RESOURCE, In_KillResource, Out_KillResource);
        mainFSM.AddState(EState.READY_FOR_STAGE_START, In_ReadyForStageStart, Out_ReadyForStageStart);
        mainFSM.AddState(EState.HERO_STAGE_END, In_StageEnd, Out_StageEnd);


        mainFSM.AddState(EState.HERO_DAMAGED, In_Damaged, Out_Damaged);
    }

    #endregion ForInit



    public Transform boneChest { get; private set; }
    
    public Transform tnShield { get; private set; }

    public Transform boneMainHand { get; private set; }

    public Transform boneHeadTop { get; private set; }

    public Transform boneHead { get; private set; }

    public Transform boneGauge { get; private set; }

    /// <summary>
    /// Looks up the named bones under body. When the chest has no TnShield child, tnShield falls
    /// back to the chest itself. Either one then gets z = -0.01 so the shield sits slightly in
    /// front along z.
    /// </summary>
    void InitBoneFollower()
    {
        boneChest = body.Find("BoneChest");
        tnShield = boneChest.Find("TnShield");
        if (tnShield == null)
        {
            tnShield = boneChest;
        }

        Vector3 temp = tnShield.localPosition;
        temp.z = -0.01f;
        tnShield.localPosition = temp;
        boneMainHand = body.Find("BoneMainHand");
        boneHead = body.Find("BoneHead");
        boneHeadTop = body.Find("BoneHead/BoneHeadTop");
    }
    
    /// <summary>
    /// True while at least one hero anywhere has isMoveByEvent set.
    /// </summary>
    public static bool anyUnitMovingByEvent
    {
        get { return anyUnitMovingCountByEvent > 0; }
    }

    /// <summary>
    /// Static, so it is shared by every HeroUnit. Only the isMoveByEvent setter changes it.
    /// </summary>
    public static int anyUnitMovingCountByEvent { get; private set; }

    bool mIsMoveByEvent;
    public bool isMoveByEvent
    {
        get
        {
            return mIsMoveByEvent;
        }
        // Returns early when the value does not change, so setting true twice adds only one to the
        // count. Each unit therefore adds at most one to the count at a time.
        set
        {
            if (mIsMoveByEvent == value)
            {
                return;
            }

            mIsMoveByEvent = value;

            if (mIsMoveByEvent)
            {
                anyUnitMovingCountByEvent++;
            }
            else
            {
                anyUnitMovingCountByEvent--;
            }
        }
    }
    
    
    /// <summary>
    /// True while any hero has isMove set. It uses the same counting scheme as
    /// anyUnitMovingByEvent.
    /// </summary>
    public static bool anyUnitMoving
    {
        get { return anyUnitMovingCount > 0; }
    }

    public static int anyUnitMovingCount { get; private set; }

    bool mIsMove;
    public bool isMove
    {
        get
        {
            return mIsMove;
        }
        // Same guard as isMoveByEvent: the shared count changes only on a real true/false change.
        set
        {
            if (mIsMove == value)
            {
                return;
            }

            mIsMove = value;

            if (mIsMove)
            {
                anyUnitMovingCount++;
            }
            else
            {
                anyUnitMovingCount--;
            }
        }
    }

    public Unit targetUnit;
    public BigInt hp { get { return unitHP.currentHp; } }
    public BigInt hpMax { get { return unitHP.finalHp; } }


    public float hpPersent { get { return unitHP.finalHpPersent; } }

    /// <summary>
    /// Hit effects and projectiles aim at the chest bone, not at the root transform.
    /// </summary>
    public override Vector3 hitPoint
    {
        get
        {
            return boneChest.position;
        }
    }
    #endregion FSM
    
    /// <summary>
    /// Static, so locking it blocks skills for every hero. CanUseSkill_WithOutTargetCheck checks it
    /// alongside the per-unit lockSkill_bySkill.
    /// </summary>
    public static PLock lockSkill = new PLock();

    /// <summary>
    /// Static switch: while true, both Damaged overloads return at once for every hero.
    /// </summary>
    public static bool lockDamageSystem;

    public bool isSkillProcess;

    /// <summary>
    /// Builds an outgoing hit from this unit's final damage for its base damage school. When the
    /// play-time bonus exists and is positive, the damage grows by that percentage. For example,
    /// 1000 damage with atkUp 20 becomes 1000 + 1000 * 20 / 100 = 1200.
    /// </summary>
    public DamageInfo CalDamage()
    {
        DamageInfo tempInfo;
        tempInfo = new DamageInfo();

        tempInfo.damage = unitInfo.GetFinalDamage_BySchool();

        //추가 공격력 반영
        if (AtkUpByStagePlayTime.ins != null
            && AtkUpByStagePlayTime.ins.atkUp > 0)
        {
            tempInfo.damage += tempInfo.damage * AtkUpByStagePlayTime.ins.atkUp / 100;
        }

        tempInfo.damageSchool = unitInfo.baseDamageSchool;

        tempInfo.hitRate = unitInfo.finalHitRate;

        tempInfo.onwer = this;

        return tempInfo;
    }

    
    /// <summary>
    /// Skill variant: takes the basic hit and adds _multi percent on top, then marks it as a skill.
    /// If the basic hit is 1200 and _multi is 150, the result is 1200 + 1800 = 3000. A _multi of 0
    /// keeps the basic damage.
    /// </summary>
    public DamageInfo CalDamage(int _multi)
    {
        DamageInfo tempInfo = CalDamage();

        tempInfo.damage += tempInfo.damage * _multi / 100;
        tempInfo.isSkill = true;
            
        return tempInfo;
    }

    /// <summary>
    /// Signature for damage hooks. They change the DamageInfo in place through ref.
    /// </summary>
    public delegate void DelegateDmgPreProcess(ref DamageInfo _damageInfo);

    /// <summary>
    /// Runs the registered hooks in the order they were added. It stops early once damage drops to
    /// zero or below, so later hooks do not run. reduceDamage records the total removed: 500 going
    /// in and 300 coming out gives 200.
    /// </summary>
    void PreProcessDamage(ref DamageInfo _dmgInfo)
    {
        BigInt _dmgBefore = _dmgInfo.damage;

        for (int i = 0; i < mDamagePreProcessList.Count; i++)
        {
            mDamagePreProcessList[i].Invoke(ref _dmgInfo);

            if (_dmgInfo.damage <=0)
            {
                break;
            }
        }

        _dmgInfo.reduceDamage = _dmgBefore - _dmgInfo.damage;
    }

    /// <summary>
    /// Мј КИСЖ УРРИЗЮ ИЗРЛДТМі РжАэ, ИИОр ИЗДТДйИщ ДЉАЁ ИЙРЬЧЯСд ЕЧОњДТСіИІ ЦФОЧЧЯДТЕЅДТ ИИОр ОјДйИщ Мі СЄЕЧРЯЙЎ
    /// </summary>
    public DamageInfo lastDamagedInfo { get; private set; }

    /// <summary>
    /// Order of checks: global lock, already dead, single-battle filter, effect-only hits (optional
    /// hit particle only), then lastDamagedInfo is recorded and misses get just the popup. Non-dot
    /// hits then go through the hooks. A hit flagged isKillTarget goes straight to death. Otherwise
    /// a positive hit may be blocked, then has defence subtracted and HP removed, and death or a
    /// hit animation follows.
    /// </summary>
    public override void Damaged(ref DamageInfo _dmgInfo, bool _playBaseDamagedEffect = true)
    {
        if (lockDamageSystem)
        {
            return;
        }

        if (isDead)
        {
            return;
        }

        // During single-battle mode only damage tagged DamageCode.SingleBattle gets through.
        if (isSingleBattleMode)
        {
            if (_dmgInfo.damageCode != DamageCode.SingleBattle)
            {
                return;
            }
        }

        if (_dmgInfo.isJustEffect)
        {
            if (_playBaseDamagedEffect)
            {
                CommonParticle.ins.PlayHitEffect(boneChest.position + new Vector3(0, 0, -0.01f));
            }

            return;
        }
        lastDamagedInfo = _dmgInfo;

        if (_dmgInfo.isMiss)
        {
            UiField.ins.GetUiItemUnitDamage().Play(this, directionByScaleX, _dmgInfo);
            return;
        }

        // Damage-over-time ticks skip the hooks. ReduceByDefOrMdef also returns early for them, so
        // dot damage reaches MinusHP unchanged.
        if (!_dmgInfo.isDot)
        {
            PreProcessDamage(ref _dmgInfo);    
        }
        
        // The reduction popup shows only when the hooks actually removed some damage.
        if (_dmgInfo.reduceDamage != null  && _dmgInfo.reduceDamage > 0)
        {
            UiField.ins.GetUiItemUnitDamage().PlayReduce(this, directionByScaleX, _dmgInfo);
        }

        // The kill flag skips blocking, defence and MinusHP entirely and enters HERO_DEAD
        // directly.
        if (_dmgInfo.isKillTarget)
        {
            bodyColor.Sparkle(Color.red, 0.2f);
            
            if (_playBaseDamagedEffect)
            {
                CommonParticle.ins.PlayHitEffect(boneChest.position + new Vector3(0, 0, -0.01f));
            }

            UiField.ins.GetUiItemUnitDamage().Play(this, directionByScaleX, _dmgInfo);
            mainFSM.In(EState.HERO_DEAD);
        }
        else
        {
            // A hit reduced to zero or below by the hooks ends here with no popup and no HP
            // change.
            if (_dmgInfo.damage > 0)
            {
                // Blocking is rolled only outside single battle, for hits that allow it and units
                // with a positive final block rate. A block shows the popup and effect, notifies,
                // and returns before any HP is lost.
                if (GameManager.ins != null && !GameManager.ins.isSingleBattle)
                {
                    if (_dmgInfo.canBlocking)
                    {
                        if (unitInfo.finalBlockRate > 0 &&
                            PUtil.IsChance100(unitInfo.finalBlockRate))
                        {
                            _dmgInfo.isBlocked = true;
                            
                            UiField.ins.GetUiItemUnitDamage().Play(this, directionByScaleX, _dmgInfo);
                            Effect_Blocked();
                            
                            actionNotice.Notify(EAction.HERO_DAMAGED, this);
                            return;
                        }
                    }
                }
                
                // Defence is applied after blocking and always leaves at least 1 damage for
                // non-dot hits.
                ReduceByDefOrMdef(ref _dmgInfo);
                
                MinusHP(_dmgInfo.damage);
                
                bodyColor.Sparkle(Color.red, 0.2f);
                
                if (_playBaseDamagedEffect)
                {
                    CommonParticle.ins.PlayHitEffect(boneChest.position + new Vector3(0, 0, -0.01f));
                }

                UiField.ins.GetUiItemUnitDamage().Play(this, directionByScaleX, _dmgInfo);

                actionNotice.Notify(EAction.HERO_DAMAGED, this);

                // Any remaining HP of zero or below enters the dead state. Otherwise the hit
                // animation plays unless a state has locked animations.
                if (unitHP.currentHp <= 0)
                {
                    mainFSM.In(EState.HERO_DEAD);
                }
                else
                {
                    if (!lockAnimation)
                    {
                        unitAnimator.AnimHitted();
                    }
                }
            }
        }
    }

    /// <summary>
    /// Variant that can play a specific hit particle. Unlike the other overload, it does not check
    /// single-battle mode, effect-only hits or dot before running the hooks. It does not record
    /// lastDamagedInfo, and it reads GameManager.ins without a null check. When the damage ends at
    /// zero or below, it still notifies and shows the popup.
    /// </summary>
    public override void Damaged(ref DamageInfo _dmgInfo, bool _playBaseDamagedEffect, GameObject _specificParticles = null)
    {
        if(lockDamageSystem)
        {
            return;
        }
        
        if (isDead)
        {
            return;
        }

        if (_dmgInfo.isMiss)
        {
            UiField.ins.GetUiItemUnitDamage().Play(this, directionByScaleX, _dmgInfo);
            return;
        }

        PreProcessDamage(ref _dmgInfo);

        // The hit particle plays before the damage is known, so even a blocked or zeroed hit shows
        // it.
        if (_playBaseDamagedEffect)
        {
            if (_specificParticles == null)
            {
                CommonParticle.ins.PlayHitEffect(boneChest.position + new Vector3(0, 0, -0.01f));
            }
            else
            {
                CommonParticle.ins.PlayHitEffect(boneChest.position + new Vector3(0, 0, -0.01f), _specificParticles);
            }
        }

        if (_dmgInfo.damage > 0)
        {
            if (!GameManager.ins.isSingleBattle)
            {
                if (_dmgInfo.canBlocking)
                {
                    if (unitInfo.finalBlockRate > 0 &&
                        PUtil.IsChance100(unitInfo.finalBlockRate))
                    {
                        _dmgInfo.isBlocked = true;
                        
                        UiField.ins.GetUiItemUnitDamage().Play(this, directionByScaleX, _dmgInfo);
                        Effect_Blocked();
                        
                        actionNotice.Notify(EAction.HERO_DAMAGED, this);
                        return;
                    }
                }
            }
            
            ReduceByDefOrMdef(ref _dmgInfo);

            MinusHP(_dmgInfo.damage);
            bodyColor.Sparkle(Color.red, 0.2f);
            UiField.ins.GetUiItemUnitDamage().Play(this, directionByScaleX, _dmgInfo);

            actionNotice.Notify(EAction.HERO_DAMAGED, this);

            if (unitHP.currentHp <= 0)
            {
                mainFSM.In(EState.HERO_DEAD);
            }
            else
            {
                if (!lockAnimation)
                {
                    unitAnimator.AnimHitted();
                }
            }
        }
        else
        {
            actionNotice.Notify(EAction.HERO_DAMAGED, this);
            UiField.ins.GetUiItemUnitDamage().Play(this, directionByScaleX, _dmgInfo);
        }
    }

    /// <summary>
    /// Plays the blocking-system effect only for units that created one in Init_BlockingSystem. The
    /// white flash plays in every case.
    /// </summary>
    private void Effect_Blocked()
    {
        if (blockingSystem != null)
        {
            blockingSystem.PlayBlockingEffect();
        }
        bodyColor.Sparkle(Color.white, 0.5f);
    }

    /// <summary>
    /// Subtracts finalDef from physical damage or finalMdef from magical damage, and leaves other
    /// schools untouched. The result is clamped to at least 1: 50 damage against 80 defence gives
    /// -30, which becomes 1. Dot damage returns before any change.
    /// </summary>
    void ReduceByDefOrMdef(ref DamageInfo _dmgInfo)
    {
        if (_dmgInfo.isDot)
        {
            return;
        }

        switch (_dmgInfo.damageSchool)
        {
            case eDamageSchool.Phycial:
                _dmgInfo.damage -= unitInfo.finalDef;
                break;

            case eDamageSchool.Magical:
                _dmgInfo.damage -= unitInfo.finalMdef;
                break;

            default:
                break;
        }

        if (_dmgInfo.damage < 1)
        {
            _dmgInfo.damage = 1;
        }
    }
    
    
    /// <summary>
    /// Both target helpers pass UnitManager's pick to SetTarget, so the change is announced. A null
    /// pick clears the target.
    /// </summary>
    public void SetTarget_FarEnemy_CanFight()
    {
        SetTarget(UnitManager.ins.GetFarEnemy_CanFight(this));
    }

    public void SetTarget_NearEnemy()
    {
        SetTarget(UnitManager.ins.GetNearEnemy(this));
    }
    
    /// <summary>
    /// Announces HERO_CHANGED_TARGET even when the new target equals the old one or is null.
    /// </summary>
    public void SetTarget(Unit _target)
    {
        targetUnit = _target;
        actionNotice.Notify(EAction.HERO_CHANGED_TARGET, this);
    }

    /// <summary>
    /// Same as SetTarget but with no notification.
    /// </summary>
    public void SetTargetWithOutEvent(Unit _target)
    {
        targetUnit = _target;
    }


    /// <summary>
    /// Sorting layer applied by SetChild. ChangeLayerToBase and ChangeLayerToSkill update it, but
    /// ChangeLayerToSingleBattle does not.
    /// </summary>
    LayerMask mCurrentLayerMask = GameSetting.SortingLayer_HeroBase;

    
    /// <summary>
    /// Attaches an object at this unit's root and copies the current sorting layer onto all of its
    /// renderers, including inactive ones, so the attachment draws on the same layer as the hero.
    /// </summary>
    public void SetChild(Transform _tn)
    {
        _tn.SetParent(tn);
        _tn.localPosition = Vector3.zero;
        
        Renderer[] allChildren = _tn.GetComponentsInChildren<Renderer>(true);
        for (int i = 0; i < allChildren.Length; i++)
        {
            allChildren[i].sortingLayerID = (int)mCurrentLayerMask;
        }
    }

    #region Transits

    #region StateMachines
    
    /// <summary>
    /// Makes the unit targetable again and starts the target search. Out_Think stops that
    /// coroutine.
    /// </summary>
    protected  void In_Think(EState _preState, object _o)
    {
        canTargetting = true;
        StartCoroutine(Co_Think());
    }

    /// <summary>
    /// Recomputes the base block rate from code and rating, then the final rate that the damage
    /// code rolls against.
    /// </summary>
    public void CalculateBlockRate(bool _notice)
    {
        unitInfo.blockRateBase = IxvedexCal.Hero_BlockRate(unitCode, unitRating);
        unitInfo.CalculateFinalBlockRate();
        if (_notice)
        {
            actionNotice.Notify(EAction.ABILITY_RECALCULATE, this);
        }
    }

    public void CalculateHitRate(bool _notice)
    {
        unitInfo.hitRateBase = IxvedexCal.Hero_HitRate(unitCode, unitRating);
        unitInfo.CalculateFinalHitRate();
        if (_notice)
        {
            actionNotice.Notify(EAction.ABILITY_RECALCULATE, this);
        }
    }

    /// <summary>
    /// Sets the base HP from the side-specific formula; the enemy formula receives this unit as
    /// EnemyUnit. Then it recomputes the final HP used as hpMax.
    /// </summary>
    public void CalculateHP(bool _notice)
    {
        switch (unitSide)
        {
            case EUnitSide.Player:
                unitHP.SetBaseHP(IxvedexCal.Hero_HP_Player(unitCode, unitRating));
                break;

            case EUnitSide.Enemy:
                unitHP.SetBaseHP(IxvedexCal.Hero_HP_Enemy(unitCode, unitRating, this as EnemyUnit));
                break;

            default:
                break;
        }

        unitHP.CalculateFinalHP();

        if (_notice)
        {
            actionNotice.Notify(EAction.ABILITY_RECALCULATE, this);
        }
    }

    /// <summary>
    /// Refills HP and, if a gauge is bound, draws it full straight away.
    /// </summary>
    public void ResetHP()
    {
        unitHP.SetHpFull();
        if(mUiItemUnitHP != null)
        {
            mUiItemUnitHP.SetFullAmount();
        }
    }

    public virtual void Out_Reset(EState _nextState)
    {
    }

    /// <summary>
    /// Stops movement, hides the body and clears the battle flags. It recomputes all stats before
    /// refilling HP, so the refill comes after the HP maximum has been recomputed. It then makes
    /// the skill ready immediately and announces the reset.
    /// </summary>
    public virtual void In_Reset(EState _preState,object _o)
    {
        fsmMove.Stop();
        HideBody();
        
        isSingleBattleMode = false;

        isLock_skill_byFsm = false;
        isLive1 = true;
        canTargetting = true;
        isOnField = true;
        body.localPosition = Vector3.zero;
        body.localRotation = Quaternion.identity;

        CalculateAbility();
        ResetHP();

        unitInfo.skillCooldown.SetReadyNow();
        actionNotice.Notify(EAction.HERO_RESET, this);
    }

    /// <summary>
    /// Releases the gauge, marks the unit dead and announces removal, then destroys the GameObject.
    /// OnDestroy therefore runs and clears isMoveByEvent.
    /// </summary>
    public void In_KillResource(EState _preState, object _o)
    {
        ReleaseUi();
        
        isLive1 = false;
        actionNotice.Notify(EAction.HERO_RESOURCE_KILL);
        
        DestroyImmediate(gameObject);
    }

    /// <summary>
    /// Shows the unit idle but untargetable until Out_ReadyForStageStart sets canTargetting back to
    /// true. The gauge is re-fetched only for units on the field.
    /// </summary>
    public void In_ReadyForStageStart(EState _preState, object _o)
    {
        isLive1 = true;
        canTargetting = false;
        unitAnimator.AnimIdle();
        ShowBody();

        if (isOnField)
        {
            InitUi();
        }
    }

    /// <summary>
    /// Freezes targeting and skills while idling. Out_StageEnd reverses both flags.
    /// </summary>
    public void In_StageEnd(EState _preState, object _o)
    {
        canTargetting = false;
        isLock_skill_byFsm = true;
        unitAnimator.AnimIdle();
    }

    protected  void In_Idle(EState _preState, object _o)
    {
        unitAnimator.AnimIdle();
    }

    /// <summary>
    /// Calls the dead entry handler directly with the current state, without changing mainFSM's
    /// state.
    /// </summary>
    public void In_DebugDead()
    {
        In_Dead(mainFSM.curState, this);
    }

    /// <summary>
    /// Gives back the gauge before the death animation so no HP bar is left over. Co_Dead hides the
    /// body three seconds later.
    /// </summary>
    protected void In_Dead(EState _preState, object _o)
    {
        ReleaseUi();
        
        isSingleBattleMode = false;
        isLive1 = false;
        StartCoroutine(Co_Dead());
        actionNotice.Notify(EAction.HERO_DEAD, this);
    }
    protected void In_Fight(EState _preState, object _o)
    {
        fsmFight.Play();
        actionNotice.Notify(EAction.HERO_ATTACK_START, this);
    }

    protected void In_Skill(EState _preState, object _o)
    {
        fsmSkillPlayer.Play();
    }

    /// <summary>
    /// Locks other animations while the hit animation plays. Co_Damaged or Out_Damaged releases the
    /// lock.
    /// </summary>
    protected void In_Damaged(EState _preState, object _o)
    {
        lockAnimation = true;
        
        StartCoroutine(Co_Damaged());
    }

    /// <summary>
    /// Restarts the cooldown from the side's full value as the skill begins, then hands control to
    /// the skill-ready component.
    /// </summary>
    protected void In_SkillReady(EState _preState, object _o)
    {
        unitInfo.skillCooldown.ResetCooldown(IxvedexHero.GetCoolDownSkill(unitSide));
        fsmSkillReady.Play();
    }

    protected void In_Move(EState _preState, object _o)
    {
        lockAnimation = true;
        fsmMove.Play();
    }

    protected void In_MoveToTarget(EState _preState, object _o)
    {
        lockAnimation = true;
        fsmMoveByEvent.Play();
    }

    /// <summary>
    /// The state argument must be a Vector3 destination, because it is unboxed directly.
    /// </summary>
    protected void In_MoveToPosition(EState _preState, object _o)
    {
        lockAnimation = true;
        fsmMoveByEvent.Play((Vector3)_o);
    }

    protected void In_SingleBattle(EState _preState, object _o)
    {
        lockAnimation = true;
        unitAnimator.AnimSingleBattle();
    }

    void In_LockAction(EState _preState, object _o)
    {
        lockAnimation = true;
        isLock_skill_byFsm = true;
    }

    /// <summary>
    /// Brings a unit back: shown, full HP, targetable, on the field and back at startPosition, with
    /// the body offset cleared.
    /// </summary>
    void In_StopForRebirth(EState _preState, object _o)
    {
        ShowBody();
        ResetHP();
        
        isLive1 = true;
        canTargetting = true;
        isOnField = true;
        tn.position = startPosition;
        body.localPosition = Vector3.zero;
        body.localRotation = Quaternion.identity;
    }

    /// <summary>
    /// Casting starts only when it follows HERO_SKILL_READY. Entering it from any other state
    /// leaves fsmSkillCasting idle.
    /// </summary>
    void In_SkillCasting(EState _preState, object _o)
    {
        if (_preState == EState.HERO_SKILL_READY)
        {
            fsmSkillCasting.Play();
        }
    }

    void In_SkillCastingLoop(EState _preState, object _o)
    {
        
    }

    
    public bool isRangeAttacker
    {
        get
        {
            if (unitClass == 3)
            {
                return true;
            }

            return false;
        }
    }

    /// <summary>
    /// Polls every 0.2 seconds until a nearest enemy exists. It then enters HERO_FIGHT when already
    /// in attack range, or HERO_MOVE otherwise, and ends.
    /// </summary>
    IEnumerator Co_Think()
    {
        unitAnimator.AnimIdle();

        while (true)
        {
            SetTarget_NearEnemy();

            if (targetUnit == null)
            {
                yield return new WaitForSeconds(0.2f);
            }
            else
            {
                if (IsBattleReadyRangeWithTarget())
                {
                    mainFSM.In(EState.HERO_FIGHT);
                }
                else
                {
                    mainFSM.In(EState.HERO_MOVE);
                }
                break;
            }
        }
    }

    /// <summary>
    /// Waits for the length of the hit animation that just started, then unlocks animations and
    /// goes back to thinking.
    /// </summary>
    IEnumerator Co_Damaged()
    {
        unitAnimator.AnimHitted();

        float _fullTime = unitAnimator.GetCurrentAnimationLength();
        yield return new WaitForSeconds(_fullTime);

        lockAnimation = false;
        mainFSM.In(EState.HERO_THINK);
    }

    /// <summary>
    /// Plays the death animation, hides the shadow, and checks every frame until 3 seconds after
    /// entry before hiding the body. The deadline lives in mDeadEndTime.
    /// </summary>
    IEnumerator Co_Dead()
    {
        unitAnimator.AnimDead();
        shadow.SetActive(false);

        mDeadEndTime = Time.time + 3f;
        while (mDeadEndTime > Time.time)
        {
            yield return null;
        }

        HideBody();
    }

    protected float mDeadEndTime;
    /// <summary>
    /// StopAllCoroutines in these exit handlers stops every coroutine on this component, not only
    /// the state's own one.
    /// </summary>
    protected void Out_Think(EState _next)
    {
        StopAllCoroutines();
    }

    protected void Out_Idle(EState _next)
    {
        StopAllCoroutines();
    }

    protected void Out_Skill(EState _next)
    {
        fsmSkillPlayer.Stop();
    }

    protected void Out_Damaged(EState _next)
    {
        lockAnimation = false;
        StopAllCoroutines();
    }

    protected void Out_SkillReady(EState _next)
    {
        fsmSkillReady.Stop();
    }

    protected void Out_KillResource(EState _next)
    {
    }

    protected void Out_ReadyForStageStart(EState _next)
    {
        canTargetting = true;
   }
    protected void Out_StageEnd(EState _next)
    {
        canTargetting = true;
        isLock_skill_byFsm = false;
    }

    protected void Out_MoveToTarget(EState _next)
    {
        lockAnimation = false;
        fsmMoveByEvent.Stop();
    }

    protected void Out_MoveToPosition(EState _next)
    {
        lockAnimation = false;
        fsmMoveByEvent.Stop();
    }
    
    protected void Out_SingleBattle(EState _next)
    {
        lockAnimation = false;
    }

    protected void Out_Move(EState _next)
    {
        lockAnimation = false;
        fsmMove.Stop();
    }

    protected void Out_Dead(EState _next)
    {
        StopAllCoroutines();
    }
    protected void Out_Fight(EState _next)
    {
        fsmFight.Stop();
    }

    /// <summary>
    /// Besides clearing both locks, it announces that the skill action lock was removed.
    /// </summary>
    void Out_LockAction(EState _next)
    {
        lockAnimation = false;
        isLock_skill_byFsm = false;
        actionNotice.Notify(EAction.DETACH_SKILL_HERO_ACTION_LOCK, this);
    }

    void Out_StopForRebirth(EState _next)
    {
    }

    void Out_SkillCasting(EState _next)
    {
        fsmSkillCasting.Stop();
    }

    void Out_SkillCastingLoop(EState _next)
    {
        
    }


    #endregion Transits
    


    #endregion
    
    
    /// <summary>
    /// HideBody does not clear this flag. It is set by In_Reset and In_StopForRebirth, and it gates
    /// InitUi on stage start, skill use and heal popups.
    /// </summary>
    public bool isOnField { get; protected set; } //ActiveЕЧОюРжОю UpdateЕЧАэ РжДТ АЭРЬАэ БзГЩ ФГИЏХЭРЬДй.
    
    public HeroUnit unitSelf { get; set; }
    public ActionNotice actionNotice { get; set; }
    public UnitInfo unitInfo { get; set; }
    public UnitMove fsmMove { get; set; }
    public UnitMoveByEvent fsmMoveByEvent { get; set; }
    public UnitFight fsmFight { get; set; }
    public UnitSkillPlayer fsmSkillPlayer { get; set; }
    public UnitSkillReady fsmSkillReady { get; set; }
    public UnitSkillCasting_A fsmSkillCasting { get; set; }
    public UnitAnimator unitAnimator { get; set; }
    public Transform body { get; private set; }
    public GameObject shadow { get; private set; }

    public SkillHolder skillHolder { get; private set; }

    public int unitClass = 1;

    public bool lockAnimation { get; set; }

    /// <summary>
    /// True only while the state machine is in HERO_DEAD. This differs from isDead, which comes
    /// from the base Unit.
    /// </summary>
    public bool stateDead
    {
        get
        {
            return mainFSM.curState == EState.HERO_DEAD;
        }
    }
    
    public bool targetDeadOrNull
    {
        get
        {
            if (targetUnit == null || targetUnit.isDead)
            {
                return true;
            }
            return false;
        }
    }

    /// <summary>
    /// Range check from root to root using attackRange1, without the target's body size.
    /// </summary>
    public bool IsBattleReadyRangeWithTarget()
    {
        if (targetUnit != null && targetUnit.isLive_canTarget)
        {
            return InRange(tn, targetUnit.tn, unitInfo.attackRange1);
        }
        return false;
    }

    /// <summary>
    /// Stricter than IsBattleReadyRangeWithTarget: the target must also have canTargetting set, and
    /// its bodySize is passed to the range check.
    /// </summary>
    public bool CanFight()
    {
        if (targetUnit != null && targetUnit.isLive_canTarget)
        {
            return CanHit();
        }
        return false;
    }
    
    /// <summary>
    /// Only checks that the target exists and can be targeted, and ignores distance.
    /// </summary>
    public bool CanFightWithOutCheckDist()
    {
        if (targetUnit != null && targetUnit.isLive_canTarget)
        {
            return true;
        }
        return false;
    }



    public Vector3 center
    {
        get { return boneChest.position; }
    }


    public Vector3 gaugePosition
    {
        get
        {
            return boneGauge.position;
        }
    }
    
    public Vector3 gaugeLocalPosition
    {
        get
        {
            return boneGauge.localPosition;
        }

        set
        {
            boneGauge.localPosition = value;
        }
    }



    bool CanHit()
    {
        if (targetUnit.canTargetting == false)
        {
            return false;
        }
        
        return InRange(tn, targetUnit.tn, unitInfo.attackRange1, targetUnit.bodySize);
    }

    InfoSkillOrder GetSkillDetail()
    {
        return DicSkillOrder.dicData[unitCode];
    }

    /// <summary>
    /// Set by the stage-end and lock-action states, and cleared on their exit and by In_Reset.
    /// </summary>
    public bool isLock_skill_byFsm
    {
        get; private set;
    }

    /// <summary>
    /// Per-unit skill lock. CanUseSkill_WithOutTargetCheck reports it as SkillFail_Silence.
    /// </summary>
    public PLock lockSkill_bySkill = new PLock();

    //НЧЦаРЯ АцПьДТ 0ForCooldown ИІ НЧЦаЧиМ­ 0ForCooldown СпДмИ№ОпЗЮ ЕЙОЦПРБт ЧбАЭРЬДй
    
    public eGameMessage CanUseSkill_WithOutTargetCheck(bool _checkCooldown = true)
    {
        //НЬБл РќХѕЕЂНКЧУЗЙРЬ УМХЉ
        if(GameManager.ins != null)
        {
            // Checks run in a fixed order and the first failure is returned. The order is: single
            // battle, silence lock, off field, dead, global lock, state-machine lock, stage not
            // started, cooldown when requested, and camera position. Only when all of them pass is
            // Success returned.
            if (GameManager.ins.isSingleBattle)
            {
                return eGameMessage.SkillFail_SingleBattle;
            }
        }


        if (lockSkill_bySkill.isLock)
        {
            return eGameMessage.SkillFail_Silence;
        }

        if (!isOnField)
        {
            return eGameMessage.Unknown;
        }
        
        if (isDead)
        {
            return eGameMessage.Unknown;
        }
        
        if (lockSkill.isLock)
        {
            return eGameMessage.Unknown;
        }

        if (isLock_skill_byFsm)
        {
            return eGameMessage.Unknown;
        }
        
        if (mainFSM.curState == EState.READY_FOR_STAGE_START)
        {
            return eGameMessage.SkillFail_BattleReadyNot;
        }
        
        if(_checkCooldown)
        {
            if (unitInfo.skillCooldown.skillState != ESkillState.Ready)
            {
                return eGameMessage.SkillFail_Cooldown;
            }
        }

        //ScrollCameraПЁ РЧЧб ПЙПм УГИЎ
        if (ScrollCamera.ins.CanUseSkill(tn.position.x) == false)
        {
            return eGameMessage.SkillFail_NotTarget;
        }

        return eGameMessage.Success;
    }
    
    /// <summary>
    /// Adds a target requirement in front of the checks above. It relies on fsmSkillPlayer having
    /// already chosen a target, which UseSkill does first.
    /// </summary>
    public eGameMessage CanUseSkill(bool _checkCooldown = true)
    {
        if (fsmSkillPlayer.hasTarget == false)
        {
            return eGameMessage.SkillFail_NotTarget;
        }
        return CanUseSkill_WithOutTargetCheck(_checkCooldown);
    }
    /// <summary>
    /// Moves the unit and also makes the adjusted point its rebirth position.
    /// </summary>
    public void SetPosition(Vector3 _pos)
    {
        tn.position = GameUtil.AdustPosition(_pos);
        startPosition = tn.position;
        
    }

    /// <summary>
    /// Changes only the rebirth position; the current position stays where it is.
    /// </summary>
    public void SetStartPosition(Vector3 _startPosition)
    {
        startPosition = GameUtil.AdustPosition(_startPosition);
    }

    /// <summary>
    /// Recomputes every stat quietly, then sends a single ABILITY_RECALCULATE.
    /// </summary>
    public void CalculateAbility()
    {
        CalculateBlockRate(false);
        CalculateHitRate(false);
        CalculateHP(false);
        CalculateAtk(false);
        CalculateMatk(false);
        CalculateDef(false);
        CalculateMdef(false);
        actionNotice.Notify(EAction.ABILITY_RECALCULATE, this);
    }
    
    /// <summary>
    /// When the player-death, enemy-death or global HP-down lock is on, the loss becomes 0. The
    /// call, the gauge refresh and the HP-changed event still happen.
    /// </summary>
    public void MinusHP(BigInt _hp)
    {
        if(unitSide == EUnitSide.Player && GameLock.ins.lock_playerDie.isLock)
        {
            _hp = 0;
        }
        else if (unitSide == EUnitSide.Enemy && GameLock.ins.lock_enemyDie.isLock)
        {
            _hp = 0;
        }

        if (GameLock.ins.lockHpDown.isLock)
        {
            _hp = 0;
        }

        
        unitHP.MinusHp(_hp);

        if(mUiItemUnitHP != null)
        {
            mUiItemUnitHP.ChangedGauge(true);
        }

        actionNotice.Notify(EAction.HERO_CHANGED_HP, this);
    }

    /// <summary>
    /// The heal popup appears only for units on the field, but the HP is raised either way.
    /// </summary>
    public void PlusHP(BigInt _hp)
    {
        if (isOnField)
        {
            UiField.ins.GetUiItemUnitDamage().PlayHeal(this, _hp);
        }
         
        unitHP.PlusHp(_hp);

        if (mUiItemUnitHP != null)
        {
            mUiItemUnitHP.ChangedGauge(true);
        }

        actionNotice.Notify(EAction.HERO_CHANGED_HP, this);
    }

    /// <summary>
    /// Refreshes the gauge and announces HP without changing it, for code that has changed unitHP
    /// directly.
    /// </summary>
    public void ChangedHp()
    {
        if (mUiItemUnitHP != null)
        {
            mUiItemUnitHP.ChangedGauge(true);
        }

        actionNotice.Notify(EAction.HERO_CHANGED_HP, this);
    }


    public HeroUnit targetToHuman
    {
        get
        {
            return (HeroUnit)targetUnit;
        }
    }

    /// <summary>
    /// True only when there is a target and its unitType is Human.
    /// </summary>
    public bool targetIsHuman
    {
        get
        {
            if (targetUnit != null)
            {
                return targetUnit.unitType == EUnitType.Human;
            }

            return false;
        }
    }

    #region Dead
    /// <summary>
    /// Player-side units exit toward the left dead-out point, and all others toward the right one.
    /// </summary>
    Vector3 CalDeadOutPosition()
    {
        Vector3 _endPosition;
        if (unitSide == EUnitSide.Player)
        {
            _endPosition = WorldPosition.ins.tnDeadOutLeft.position;
        }
        else
        {
            _endPosition = WorldPosition.ins.tnDeadOutRight.position;
        }
        return _endPosition;
    }

    #endregion Dead


    #region Directions

    /// <summary>
    /// Facing is stored as the sign of the root's x scale: 1 faces right and -1 faces left. It
    /// returns 1 when tn is missing.
    /// </summary>
    public float directionByScaleX
    {
        get
        {
            if (tn != null)
            {
                return tn.localScale.x;
            }

            return 1;
        }
    }

    public void ChangeDirectionToTarget()
    {
        
        ChangeDirection(targetUnit.tn.position);
    }


    /// <summary>
    /// Turns toward the point by its x coordinate. An equal x leaves the facing unchanged.
    /// </summary>
    public void ChangeDirection(Vector3 _target)
    {
        if (tn.position.x < _target.x)
        {
            DirectionRight();
        }
        else if (tn.position.x > _target.x)
        {
            DirectionLeft();
        }
    }

    public void DirectionRight()
    {
        tn.localScale = new Vector3(1, 1, 1);
    }

    public void DirectionLeft()
    {
        tn.localScale = new Vector3(-1, 1, 1);
    }

    public bool isRight
    {
        get
        {
            if (tn.localScale.x > 0)
            {
                return true;
            }

            return false;
        }
    }
    #endregion Directions

    public bool lockSkillTargetChange { get; private set; }
    
    int mLockSKillTargetChangeCount;

    /// <summary>
    /// Counted lock, so nested callers stack. Two locks and one unlock leave the count at 1 and the
    /// flag still set. Every lock needs a matching unlock.
    /// </summary>
    public void LockSkillTargetChange()
    {
        mLockSKillTargetChangeCount++;
        if (mLockSKillTargetChangeCount > 0)
        {
            lockSkillTargetChange = true;
        }
    }
    /// <summary>
    /// Clears the flag only when the count falls below 1.
    /// </summary>
    public void UnLockSkillTargetChange()
    {
        mLockSKillTargetChangeCount--;
        if (mLockSKillTargetChangeCount < 1)
        {
            lockSkillTargetChange = false;
        }
    }

    /// <summary>
    /// Nulls the reference after release, so a later InitUi fetches a fresh gauge.
    /// </summary>
    protected void ReleaseUi()
    {
        if (mUiItemUnitHP != null)
        {
            mUiItemUnitHP.Release();
            mUiItemUnitHP = null;
        }
    
    }
    
    /// <summary>
    /// Acts only while the body is active, so repeat calls do nothing. Besides hiding the visuals,
    /// it moves the root to x = -30 and keeps y and z.
    /// </summary>
    protected void HideBody()
    {
        if (body.gameObject.activeSelf)
        {
            shadow.SetActive(false);
            body.gameObject.SetActive(false);

            Vector3 _lastPosition = gameObject.transform.position;
            _lastPosition.x = -30;
            
            gameObject.transform.position = _lastPosition;
        }
    }

    /// <summary>
    /// Does not restore the position that HideBody changed; callers such as In_StopForRebirth set
    /// it themselves.
    /// </summary>
    protected void ShowBody()
    {
        shadow.SetActive(true);
        body.gameObject.SetActive(true);
    }

    /// <summary>
    /// Asks the skill player to pick a target, then reports whether it found one. It throws if
    /// fsmSkillPlayer is null, since only the setter call is guarded.
    /// </summary>
    public bool HasSkillTarget_With_SetTargetForSkill()
    {
        SetTargetForSkill();
        return fsmSkillPlayer.hasTarget;
    }

    public void SetTargetForSkill()
    {
        if(fsmSkillPlayer == null)
        {
            return;
        }
        fsmSkillPlayer.SetSkillTarget();
    }

    /// <summary>
    /// Picks a target, runs all the skill checks with cooldown, and enters HERO_SKILL_READY only on
    /// Success. The result code is returned either way, so callers can show why a skill failed.
    /// </summary>
    public eGameMessage UseSkill()
    {
        SetTargetForSkill();
        eGameMessage _gameMsg = CanUseSkill(true);
        if (_gameMsg == eGameMessage.Success)
        {
            mainFSM.In(EState.HERO_SKILL_READY);
        }

        return _gameMsg;
    }

    /// <summary>
    /// БзГЩ ОЧОР ЙйДкПЁ ЙцЧтЧиМ­ НюРЧ РЮНКХЯНЬ ЧиЕЮАэ ЧЪПфЧв ЖЇИЖДй ШАМКШ­ НУХАДТ АЯЗЮ ШАПыЧиКСОпЧЯДТЕЅ ОЧОРРЬ ЙйДкПЁ РжИщ ФЋИоЖѓ ЙпРќРЧ ПЉРњЕЕ ЙоОЦЧиОп ЧЯДЯБю РЯДм ЦфРЬЕх ОЦПєРЛ НУХВДй
    /// БзЗсМ­ 10АГРЧ ХИРЯРЬ ЙйДкПЁ РжРИИщ 10 * 0.3УЪРЧ ЦфРЬЕх АЩИЎДТАд СЄЛѓРЮЕЅ БзАХ ДйЖЇЙЎПЁ ЙоАэ РжДТ АХСіРг
    /// БзДЯБю БзАїРЛ ЙзАэ ШАМКШ­ НУХАДТ КАЕЕРЧ ХЉСп МђРИЗЮ ХЉБтИІ ГЊХИГЛАэ ЙйНХДЯАЁ УцЕ№ЧЯАд ЧиМ­ ЙйНХДЯИІ ПЉБтЗЮ ХРПьДТ АЧ ОЦДЯЙфОюЛѓ РгНУЗЮ ЙцЧтИИ ИТУчСЖСЄ
    /// </summary>
    public void ChangeLayerToBase()
    {
        // Records the base layer for later SetChild calls and applies it to every renderer under
        // this unit, including inactive ones.
        mCurrentLayerMask = GameSetting.SortingLayer_HeroBase;
        Renderer[] allChildren = transform.GetComponentsInChildren<Renderer>(true);
        for (int i = 0; i < allChildren.Length; i++)
        {
            allChildren[i].sortingLayerID = (int)mCurrentLayerMask;
            
        }
    }

    /// <summary>
    /// БзГЩ ОЧОР ЙйДкПЁ ЙцЧтЧиМ­ НюРЧ РЮНКХЯНЬ ЧиЕЮАэ ЧЪПфЧв ЖЇИЖДй ШАМКШ­ НУХАДТ АЯЗЮ ШАПыЧиКСОпЧЯДТЕЅ ОЧОРРЬ ЙйДкПЁ РжИщ ФЋИоЖѓ ЙпРќРЧ ПЉРњЕЕ ЙоОЦЧиОп ЧЯДЯБю РЯДм ЦфРЬЕх ОЦПєРЛ НУХВДй
    /// БзЗсМ­ 10АГРЧ ХИРЯРЬ ЙйДкПЁ РжРИИщ 10 * 0.3УЪРЧ ЦфРЬЕх АЩИЎДТАд СЄЛѓРЮЕЅ БзАХ ДйЖЇЙЎПЁ ЙоАэ РжДТ АХСіРг
    /// БзДЯБю БзАїРЛ ЙзАэ ШАМКШ­ НУХАДТ КАЕЕРЧ ХЉСп МђРИЗЮ ХЉБтИІ ГЊХИГЛАэ ЙйНХДЯАЁ УцЕ№ЧЯАд ЧиМ­ ЙйНХДЯИІ ПЉБтЗЮ ХРПьДТ АЧ ОЦДЯЙфОюЛѓ РгНУЗЮ ЙцЧтИИ ИТУчСЖСЄ
    /// </summary>
    public void ChangeLayerToSkill()
    {
        // Same as ChangeLayerToBase, but with the skill layer.
        mCurrentLayerMask = GameSetting.SortingLayerSkill;
        Renderer[] allChildren = transform.GetComponentsInChildren<Renderer>(true);
        for (int i = 0; i < allChildren.Length; i++)
        {
            allChildren[i].sortingLayerID = (int)mCurrentLayerMask;
        }
    }
    
    /// <summary>
    /// Applies the single-battle layer without updating mCurrentLayerMask, so a later SetChild
    /// still uses the previous base or skill layer.
    /// </summary>
    public void ChangeLayerToSingleBattle()
    {
        Renderer[] allChildren = transform.GetComponentsInChildren<Renderer>(true);
        for (int i = 0; i < allChildren.Length; i++)
        {
            allChildren[i].sortingLayerID = (int)GameSetting.SortingLayerSingleBattle;
            
        }
    }

    /// <summary>
    /// Ids of the opponents in a single battle. SetSingleBattleTargetList stores the caller's list
    /// itself, so RemoveSingleBattle also changes that caller's list.
    /// </summary>
    public List<int> mSingleBattleTargets = new List<int>();

    public void SetSingleBattleTargetList(List<int> _singleBattleTargets)
    {
        mSingleBattleTargets = _singleBattleTargets;
    }

    public bool IsSingleBattleTarget(int _id)
    {
        return mSingleBattleTargets.Contains(_id);
    }

    /// <summary>
    /// List.Remove drops only the first match, so a duplicated id needs one call per copy.
    /// </summary>
    public void RemoveSingleBattle(int _id)
    {
        if (mSingleBattleTargets.Contains(_id))
        {
            mSingleBattleTargets.Remove(_id);
        }
    }

    public virtual void ResetCooldown()
    {
        unitInfo.skillCooldown.ResetCooldown(IxvedexHero.GetCoolDownSkill(unitSide));
    }
    

    
    /// <summary>
    /// Hooks run by PreProcessDamage, in the order they were added. A delegate added twice runs
    /// twice, and each RevPipeDmgPreProcess call removes only one copy.
    /// </summary>
    List<DelegateDmgPreProcess> mDamagePreProcessList = new List<DelegateDmgPreProcess>();
    
    /// <summary>
    /// УЄГЮИЕРЛ МКАјЧпРЛ ЖЇ КнЕљЧЯДТ РЬКЅЦЎЕЈИЎАдРЬЦЎАЁ НЧЧрЕЧРжДйДТ АЁСЄ ЧЯПЁ..КнЕљЧЯДТ ЕПОШ РЬКЅЦЎПЁ УГИЎЕЧДТ ЧдМіАЁ ЕéОюЕхЗСОпЧи
    /// </summary>
    public void AddPipeDmgPreProcess(DelegateDmgPreProcess _fun)
    {
        mDamagePreProcessList.Add(_fun);
    }

    public void RevPipeDmgPreProcess(DelegateDmgPreProcess _fun)
    {
        mDamagePreProcessList.Remove(_fun);
    }

    public bool isCasting1;

    /// <summary>
    /// Interrupts a cast by moving a live, targetable casting unit into HERO_DAMAGED. That leaves
    /// the casting state and runs the hit recovery.
    /// </summary>
    public void CancelCasting()
    {
        if (isCasting1 && this.isLive_canTarget)
        {
            this.mainFSM.In(EState.HERO_DAMAGED);
        }
    }

    /// <summary>
    /// Copies the skill dictionary and each skill list before stopping, so Stop can change
    /// skillHolder.allSkills without breaking the loops.
    /// </summary>
    public void KillAllAttachedSkill()
    {
        //КвИЎЧЯАд FORБЧРЛ ЕЙИщМ­ ЙйВуЙіИаДйИщ ФУЗШМЧРЛ АЧЕхИБ МіАЁ ОјДй
        Dictionary<ESkill, List<Skill>> tmpAllSkills = new Dictionary<ESkill, List<Skill>>(skillHolder.allSkills);
        
        //key
        foreach (var objKey in tmpAllSkills)
        {
            //value
            List<Skill> tmpSkills = new List<Skill>(objKey.Value);
            foreach (Skill _skill in tmpSkills)
            {
                _skill.Stop();
            }
        }
        
    }

    /// <summary>
    /// Same copying loop as KillAllAttachedSkill, but it stops only skills flagged
    /// isStopBySingleBattle.
    /// </summary>
    public void KillSkillBySingleBattle()
    {
        //КвИЎЧЯАд FORБЧРЛ ЕЙИщМ­ ЙйВуЙіИаДйИщ ФУЗШМЧРЛ АЧЕхИБ МіАЁ ОјДй
        Dictionary<ESkill, List<Skill>> tmpAllSkills = new Dictionary<ESkill, List<Skill>>(skillHolder.allSkills);
        
        //key
        foreach (var objKey in tmpAllSkills)
        {
            //value
            List<Skill> tmpSkills = new List<Skill>(objKey.Value);
            foreach (Skill _skill in tmpSkills)
            {
                if(_skill.isStopBySingleBattle)
                {
                    _skill.Stop();
                }
            }
        }
        
    }
    /// <summary>
    /// Clears the event-move flag so the shared count loses this unit's share when it is destroyed
    /// mid-move.
    /// </summary>
    private void OnDestroy()
    {
        isMoveByEvent = false;
    }
}
