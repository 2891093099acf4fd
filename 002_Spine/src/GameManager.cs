/*
 * Runs the stage battle loop as a state machine: Awake registers six states, and each enter
 * handler starts a coroutine that ends by entering the next state. The usual cycle is
 * battle-ready, then battle, then win or lose, then battle-ready again. A battle can turn into a
 * one-on-one single battle that returns to battle, and rebirth rest can be entered from any state.
 * Enter handlers look at the previous state to decide whether and how to act. Leave handlers stop
 * coroutines so an interrupted sequence cannot make a later transition, and locks taken with
 * LockBy(this) are released with UnLockBy(this) across handlers.
 */
using DG.Tweening;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GameManager : FSM
{
    /// <summary>
    /// Set in Awake and cleared in OnDestroy, so it is null before this component wakes and after
    /// it is destroyed.
    /// </summary>
    public static GameManager ins { get; private set; }

    /// <summary>
    /// Played with a fade only on the first battle-ready after startup.
    /// </summary>
    [SerializeField] public AudioClip bgmBattle;
    /// <summary>
    /// One-shot sound played once per GiveGold call, after all drop pieces are launched.
    /// </summary>
    [SerializeField] public AudioClip clipDropMoney;

    void Awake()
    {
        ins = this;
        // No state is entered here; In_BattleReady treats a previous state of NONE as the first
        // run.
        InitFsm();
    }
    private void OnDestroy()
    {
        ins = null;
        // Releases the hero skill lock this manager may still hold, so skills are not left locked
        // once it is gone.
        HeroUnit.lockSkill.UnLockBy(this);
    }

    void InitFsm()
    {
        // Each state pairs an enter handler (previous state, argument) with a leave handler (next
        // state).
        AddState(EState.GM_BATTLE, In_Battle, Out_Battle);
        AddState(EState.GM_BATTLE_READY, In_BattleReady, Out_BattleReady);
        AddState(EState.GM_BATTLE_WIN, In_Battle_Win, Out_Battle_Win);
        AddState(EState.GM_BATTLE_LOSE, In_Battle_Lose, Out_Battle_Lose);
        AddState(EState.GM_SINGLE_BATTLE, In_SingleBattle, Out_SingleBattle);
        AddState(EState.GM_REST_BY_REBIRTH, In_RestByRebirth, Out_RestByRebirth);
    }

    void In_BattleReady(EState _preState, System.Object _o)
    {
        // Entry is accepted only at startup (NONE) or after a win or loss; from any other previous
        // state nothing happens, so no coroutine starts and skills stay unlocked.
        if(_preState != EState.NONE && 
            _preState != EState.GM_BATTLE_WIN &&
            _preState != EState.GM_BATTLE_LOSE)
            return;

        // Skills stay locked for the whole preparation; Out_BattleReady and then Co_Battle release
        // the lock.
        HeroUnit.lockSkill.LockBy(this);
        StartCoroutine(In_BattleReady_1());
    }
    /// <summary>
    /// Prepares a stage in a fixed order: refresh UI, place or reset players, show pending story
    /// and reward panels one at a time, then place enemies and enter battle. Each panel loop polls
    /// every 0.1 s until the panel deactivates, so the next step never starts while one is open.
    /// </summary>
    IEnumerator In_BattleReady_1()
    {
        UiTopInfo.ins.UpdateStage(DataManager.ins.stage);
        PGameCam.ins.FocusOutFromAll();
        UiGameBlind.ins.BringIn(gameObject);

        // A previous state of NONE means first run, so placing players, subscribing OnHeroEvent,
        // starting music and hooking the hero-state UI happen once, not every stage.
        if(preState == EState.NONE)
        {
            UnitManager.ins.PlacePlayerUnit();
            UnitManager.ins.AddEventForPlayer(OnHeroEvent);
            UnitManager.ins.ReadyForStageStart_Player();
            UnitManager.ins.AutoSkill_ValueChanged();

            UiLeaderFace.ins.BringIn();

            PSoundManager.ins.PlayBgmFade(bgmBattle);
            UiHeroState.ins.ConnectHeroToItem();
            UiHeroState.ins.UpdateDisplay();

            // Holds all later panels until the offline reward panel is closed.
            while(UiOfflineReward.ins.gameObject.activeSelf)
                yield return new WaitForSeconds(0.1f);
        }
        else
        {
            // After a win or loss the existing player units are reset instead of placed again.
            UnitManager.ins.ResetUnits_NormalGame();
            UnitManager.ins.ReadyForStageStart_Player();
        }

        //========================================================
        //---------------------기본 처리
        //========================================================
        if(DataManager.ins.stage == 1 && 
	    RebirthScenarioManager.ins.HasRebirthScenario(BossManager.lastKillBossSccenario))
        {
            // On stage 1 with a rebirth scenario for the last scenario boss killed, the scenario
            // is marked watched before it is shown, then the coroutine waits for its panel to
            // close.
            RebirthScenarioManager.ins.AddWatchedScenario(BossManager.lastKillBossSccenario);
            UiRebirthScenario.ins.BringIn(BossManager.lastKillBossSccenario);
            while(UiRebirthScenario.ins.gameObject.activeSelf)
                yield return new WaitForSeconds(0.1f);
        }

        // The super blind covers the screen while the server request coroutine runs; a reward is
        // granted and shown only if the request reported one.
        if(!UiRankingReward.ins.gameObject.activeSelf &&
	    RankingRewardManager.ins.RewardGainAbleDay())
        {
            UiSuperBlind.ins.BringIn(gameObject);
            yield return RankingRewardManager.ins.StartGetRewardFromServer();
            UiSuperBlind.ins.DissMiss(gameObject);

            if(RankingRewardManager.ins.HasReward())
            {
                RankingRewardManager.ins.GainReward();
                UiRankingReward.ins.BringIn();
            }
        }

        // Boss stage intro: a half-second pause, then the scenario panel for this stage's boss
        // index, blocking until dismissed.
        if(BossManager.HasBossScenarioStage())
        {
            yield return new WaitForSeconds(0.5f);

            UiBossScenario.ins.BringIn(BossManager.GetBossIndex(DataManager.ins.stage));
            while(UiBossScenario.ins.gameObject.activeSelf)
                yield return new WaitForSeconds(0.1f);
        }

        //========================================================
        //---------------------보상 처리
        //========================================================
        if(LoginRewardManager.ins.HasReward() && UiLoginReward.ins.IsClosed())
        {
            // Either condition opens the login reward panel the same way; this panel is not waited
            // on, so setup continues while it may still be open.
            UiLoginReward.ins.In_BringIn(false);
        }
        else if(LoginRewardManager.ins.HasReward() &&
            UiLoginReward.ins.UiBtnClose.activeSelf)
        {
            UiLoginReward.ins.In_BringIn(false);
        }

        UiGameBlind.ins.DissMiss(gameObject);

        //========================================================
        //---------------------게임 세팅
        //========================================================
        Process_3StoryRebirthPresent();

        // Enemies are placed and subscribed to OnEnemyEvent only after every blocking panel has
        // closed, and readied right before battle starts.
        UnitManager.ins.PlaceEnemyUnit();
        AddEnemyEvent();

        UnitManager.ins.ReadyForStageStart_Enemy();
        // Nothing follows this call, so Out_BattleReady stopping this coroutine here loses no
        // work.
        In(EState.GM_BATTLE, null);
    }

    /// <summary>
    /// On stage 1, if the boss of the given stage is recorded dead and the present flag is still
    /// off, hands the give step to PopupManager.ShowNext. The flag is set only when the give step
    /// runs, so this check can fire again on a later stage 1 until then.
    /// </summary>
    void Process_3StoryRebirthPresent()
    {
        // Stage number whose boss kill is checked with BossManager.IsBossDeadStage.
        int bossStage3Story_stage = 30;

        int stage = DataManager.ins.stage;
        if (stage == 1 && BossManager.IsBossDeadStage(bossStage3Story_stage))
        {
            if (DataManager.ins.IsPlagOff_3StoryRebirthPresent())
            {
                PopupManager.ins.ShowNext(Process_3StoryRebirthPresent_Give);
            }
        }
    }

    void Process_3StoryRebirthPresent_Give()
    {
        // Hero id granted by this present.
        int heroIdForPresent = 1;

        // Setting the flag first makes later calls to Process_3StoryRebirthPresent skip.
        DataManager.ins.SetPlagOn_3StoryRebirthPresent();
        DataManager.ins.AddFree_Package_HeroGet(heroIdForPresent);
        UiPresent_StoryRebirth3.In_BringIn();
    }

    void In_Battle(EState _preState, System.Object _o)
    {
        // Battle starts only from battle-ready or from a finished single battle; Co_Battle uses
        // the previous state to choose between a fresh start and resuming.
        if(_preState != EState.GM_BATTLE_READY
            && _preState != EState.GM_SINGLE_BATTLE)
            return;

        StartCoroutine(Co_Battle(_preState));
    }
    void In_Battle_Win(EState _preState, System.Object _o)
    {
        // Stops stage timers and hero play before the win sequence; In_Battle_Lose does the same
        // before its own sequence.
        AtkUpByStagePlayTime.ins.In_Stop();
        StageTimeManager.ins.In_Stop();
        isPlayingBattle = false;
        HeroPlayManager.ins.Stop();
        StartCoroutine(Co_Battle_Win());
    }
    void In_Battle_Lose(EState _preState, System.Object _o)
    {
        AtkUpByStagePlayTime.ins.In_Stop();
        StageTimeManager.ins.In_Stop();
        isPlayingBattle = false;
        HeroPlayManager.ins.Stop();
        StartCoroutine(Co_Battle_Lose());
    }
    void In_SingleBattle(EState _preState, System.Object _o)
    {
        // The isSingleBattle setter also blinds the hero state panel. Locking stage-end checks
        // keeps Co_Battle_CheckEnd from deciding a result during the duel, and recording the stage
        // stops CheckSingleCombat from starting a second duel on it.
        isSingleBattle = true;
        GameLock.ins.lock_stageEndCheck.LockBy(this);
        DataManager.ins.AddSingleBattleStage(DataManager.ins.stage);
        StartCoroutine(Co_SingeBattle());
    }
    void In_RestByRebirth(EState _preState, System.Object _o)
    {
        // Rebirth can interrupt any state, so after common steps the cleanup is chosen by the
        // previous state; a previous state not listed gets no cleanup.
        PSoundManager.ins.StopBGM();
        UiLeaderFace.ins.DissMiss();

        HeroUnit.lockSkill.LockBy(this);
        switch (_preState)
        {
            case EState.GM_BATTLE_WIN:
                Clean_BattleWin_ByRebirth();
                return;
            case EState.GM_BATTLE_LOSE:
                Clean_BattleLose_ByRebirth();
                return;
            case EState.GM_BATTLE_READY:
                Clean_BattleReady_ByRebirth();
                return;
            case EState.GM_BATTLE:
                Clean_Battle_ByRebirth();
                return;
            case EState.GM_SINGLE_BATTLE:
                Clean_SingleBattle_ByRebirth();
                return;
            default:
                return;
        }
    }

    /// <summary>
    /// A single battle is cleaned up the same way as a normal battle.
    /// </summary>
    void Clean_SingleBattle_ByRebirth()
    {
        Clean_Battle_ByRebirth();
    }
    void Clean_BattleReady_ByRebirth()
    {

    }
    /// <summary>
    /// Resets battle flags, camera focus and stage timers left running by Co_Battle.
    /// </summary>
    void Clean_Battle_ByRebirth()
    {
        HeroUnit.lockSkill.LockBy(this);
        isSingleBattle = false;
        PGameCam.ins.FocusOutFromAll();
        isPlayingBattle = false;
        AtkUpByStagePlayTime.ins.In_Stop();
        StageTimeManager.ins.In_Stop();
    }
    /// <summary>
    /// Leaving the lose state stops Co_Battle_Lose wherever it was, so this undoes what it may have
    /// started: super blind, camera focus, lose guide and the remaining enemies.
    /// </summary>
    void Clean_BattleLose_ByRebirth()
    {
        HeroUnit.lockSkill.LockBy(this);

        AtkUpByStagePlayTime.ins.In_Stop();
        StageTimeManager.ins.In_Stop();
        isPlayingBattle = false;
        HeroPlayManager.ins.Stop();

        ScrollCamera.ins.Stop_FocusBattle();
        ScrollCamera.ins.ResetPosition();

        UiSuperBlind.ins.DissMiss(gameObject);

        UnitManager.ins.Enemy_Stage_End();
        UiGuideLose.ins.Hide();
        UnitManager.ins.Kill_Enemy();
    }
    /// <summary>
    /// Leaving the win state stops Co_Battle_Win midway; this stops hero play and battle camera
    /// focus it may have left active.
    /// </summary>
    void Clean_BattleWin_ByRebirth()
    {
        HeroUnit.lockSkill.LockBy(this);
        AtkUpByStagePlayTime.ins.In_Stop();
        StageTimeManager.ins.In_Stop();
        isPlayingBattle = false;
        HeroPlayManager.ins.Stop();

        HeroPlayManager.ins.Stop();
        ScrollCamera.ins.Stop_FocusBattle();
    }
    void Out_BattleReady(EState _nextState)
    {
        // Cancels In_BattleReady_1 if battle-ready is left early, such as by rebirth.
        StopAllCoroutines();
        HeroUnit.lockSkill.UnLockBy(this);
    }
    void Out_Battle(EState _nextState)
    {
        // Stops Co_Battle_CheckEnd so it cannot request a second transition after the state has
        // changed.
        isPlayingBattle = false;
        StopAllCoroutines();
    }
    void Out_Battle_Win(EState _nextState)
    {
        StopAllCoroutines();
    }
    void Out_Battle_Lose(EState _nextState)
    {
        StopAllCoroutines();
    }
    void Out_SingleBattle(EState _nextState)
    {
        // Undoes the duel setup from Co_SingeBattle: talk ids, the stage-end and skill locks,
        // render layers, unscaled animation, blinds and paused game speed. It also runs when the
        // duel is interrupted.
        StopAllCoroutines();
        isSingleBattle = false;
        singleBattleTalkId_a = 0;
        singleBattleTalkId_b = 0;

        GameLock.ins.lock_stageEndCheck.UnLockBy(this);
        HeroUnit.lockSkill.UnLockBy(this);
        mPlayerHeroForSingleBattle.ChangeLayerToBase();
        mEnemyHeroForSingleBattle.ChangeLayerToBase();
        mPlayerHeroForSingleBattle.unitAnimator.StopUnscaleAnimation();
        mEnemyHeroForSingleBattle.unitAnimator.StopUnscaleAnimation();

        SingleBattleBlind.ins.DissMiss(gameObject);
        UiHeroTalk.ins.DissMissNow();
        UiTouchFightSingleBattle.ins.DissMissForce();

        GameSpeed.ins.Resume(gameObject);
    }
    void Out_RestByRebirth(EState _nextState)
    {
        StopAllCoroutines();
    }


    /// <summary>
    /// True from battle start until a win, loss, leaving battle or rebirth cleanup.
    /// </summary>
    public bool isPlayingBattle { get; private set; }

    private bool mIsSingleBattle;
    public bool isSingleBattle
    {
        get{ return mIsSingleBattle; }
        // Every assignment also updates the hero state panel blind, so set this property rather
        // than the field.
        set
        {
            mIsSingleBattle = value;
            UiHeroState.ins.BlindPanel(mIsSingleBattle);
        }
    }
    /// <summary>
    /// Talk ids chosen by CheckSingleCombat from the single-battle event table; reset to 0 at fresh
    /// battle start and when leaving single battle.
    /// </summary>
    public int singleBattleTalkId_a;
    public int singleBattleTalkId_b;
    [SerializeField] public AudioClip clipSingleBattleStart;
    /// <summary>
    /// Duel participants kept so Out_SingleBattle and Co_SingeBattle_CheckEnd can restore them.
    /// </summary>
    private HeroUnit mPlayerHeroForSingleBattle = null;
    private HeroUnit mEnemyHeroForSingleBattle = null;

    /// <summary>
    /// Stages the duel: pauses game speed, puts both heroes in idle facing each other, raises them
    /// above the blind, plays the talk, moves them together and then hands over to
    /// Co_SingeBattle_CheckEnd with their original positions.
    /// </summary>
    IEnumerator Co_SingeBattle()
    {
        HeroUnit.lockSkill.LockBy(this);
        GameSpeed.ins.Stop(gameObject);

        //카메라가 처음에는 히어로유닛매니저쪽에 있기때문에 일단 전부포커싱 아웃을 시킨다.
        PGameCam.ins.FocusOutFromAll();

        HeroUnit _player = UnitManager.ins.playerForSingleBattle;
        HeroUnit _enemy = UnitManager.ins.enemyForSingleBattle;

        // Duel mode stays on until Co_SingeBattle_CheckEnd clears it.
        _player.isSingleBattleMode = true;
        _enemy.isSingleBattleMode = true;

        GameEvent.ins.EventStartSingleBattle(_player.unitCode, _enemy.unitCode);

        mPlayerHeroForSingleBattle = _player;
        mEnemyHeroForSingleBattle = _enemy;
        // Active skills on both heroes are ended before the duel.
        mPlayerHeroForSingleBattle.KillSkillBySingleBattle();
        mEnemyHeroForSingleBattle.KillSkillBySingleBattle();

        //공격하지 않는 idle상태로 일단 만들고
        _player.mainFSM.In(EState.HERO_IDLE, null);
        _enemy.mainFSM.In(EState.HERO_IDLE, null);

        //진영 대치를 위해 강제로 타겟을 만들어준다. 진행이끝나면 다시 타겟을 변경하도록하자.
        _player.SetTargetWithOutEvent(_enemy);
        _enemy.SetTargetWithOutEvent(_player);

        SingleBattleBlind.ins.BringIn(gameObject);

        //싱글배틀에서는 레이어링을 변경해서 블라인드위에 보이도록한다.
        _player.ChangeLayerToSingleBattle();
        _enemy.ChangeLayerToSingleBattle();

        _player.unitAura.AddUnscaleParticlePlayer();

        //돌아갈 포지션 값을 저장하고 
        Vector3 _playerReturnPosition = _player.tn.position;
        Vector3 _enemyReturnPosition = _enemy.tn.position;

        UiHeroTalk.ins.SetData(singleBattleTalkId_a, singleBattleTalkId_b);
        //드로우모션을 시작할 자리로 날아온다.
        bool  _wait = true;
        // The talk callback clears _wait, and WaitWhile checks it every frame.
        UiHeroTalk.ins.BringIn(() => { _wait = false; });
        yield return new WaitWhile(() => { return _wait; });
        //UI가뜨도록 Timescale은 건들기 전에 모션 진행.
        _player.unitAnimator.PlayUnscaleAnimation();
        _enemy.unitAnimator.PlayUnscaleAnimation();


        _player.mainFSM.In(EState.HERO_MOVE_TO_TARGET, null);
        _enemy.mainFSM.In(EState.HERO_MOVE_TO_TARGET, null);
        //모든 이동이 끝날 때까지 기다림.
        yield return new WaitWhile(() => HeroUnit.anyUnitMovingByEvent);

        // Duel state starts once HeroUnit.anyUnitMovingByEvent reports no unit moving.
        _player.mainFSM.In(EState.HERO_SINGLE_BATTLE, null);
        _enemy.mainFSM.In(EState.HERO_SINGLE_BATTLE, null);

        // Midpoint of the two heroes: player at x=0 and enemy at x=4 gives x=2, where the tap
        // prompt is shown in UI space.
        Vector3 _center = _player.tn.position + ((_enemy.tn.position - _player.tn.position)* 0.5f);
        UiTouchFightSingleBattle.ins.BringIn(PUiCam.ins.WorldToUi(_center));

        // WaitForSecondsRealtime counts real time regardless of Time.timeScale.
        yield return new WaitForSecondsRealtime(0.4f);

        PGameCam.ins.shakeBody.PlayShakeWorldLarge();
        PSoundManager.ins.PlayOneShot(clipSingleBattleStart);

        // Resolution runs as its own coroutine; this one ends here.
        StartCoroutine(Co_SingeBattle_CheckEnd(_playerReturnPosition, _enemyReturnPosition));
    }
    IEnumerator Co_Battle_Lose()
    {
        // Loss sequence: end event, lock skills, blind and lose animation, remove enemies, lower
        // the stage, save, then return to battle-ready, which accepts entry because the previous
        // state is a loss.
        GameEvent.ins.Event_Stage_End(eStageResult.Lose);
        HeroUnit.lockSkill.LockBy(this);

        ScrollCamera.ins.Stop_FocusBattle();
        UiSuperBlind.ins.BringIn(gameObject);
        UnitManager.ins.Enemy_Stage_End();
        UiGuideLose.ins.PlayBlind();
        // Enemies are removed only after the lose blind animation has finished.
        yield return new WaitWhile(() => { return UiGuideLose.ins.IsPlaying; });

        ScrollCamera.ins.ResetPosition();
        UnitManager.ins.Kill_Enemy();
        yield return new WaitForSeconds(1.0f);

        UiGuideLose.ins.PlayWhite();
        // StageFail lowers the stage before the save and background change, so both use the
        // lowered stage.
        StageFail();

        SaveManager.ins.Save(null, true);
        GameBackground.ins.ChangeBackground(DataManager.ins.stage);
        IxvedexETC.TryUnloadUnsedAssets();

        // Waits for the white animation before removing the lose guide and blind.
        yield return new WaitWhile(() => { return UiGuideLose.ins.IsPlaying; });

        UiGuideLose.ins.Hide();
        UiSuperBlind.ins.DissMiss(gameObject);

        In(EState.GM_BATTLE_READY, null);
    }
    /// <summary>
    /// Sends each living player hero to its current position with x moved off the right edge by
    /// ScreenManager; null and dead entries are skipped.
    /// </summary>
    public static void AllPlayerMoveToOutOfScreen()
    {
        HeroUnit[] heroUnits = UnitManager.ins.GetPlayerHeroOnField();
        for(int i = 0; i < heroUnits.Length; i++)
        {
            HeroUnit heroUnit = heroUnits[i];
            if (heroUnit == null)
                continue;

            if(heroUnit.isLive1)
            {
                Vector3 _moveTo = ScreenManager.ins.AdjustX_ScreenOut_Right(heroUnit.tn.position);
                heroUnit.mainFSM.In(EState.HERO_MOVE_TO_POSITION, _moveTo);
            }
        }
    }
    /// <summary>
    /// Reads only the static movement flag, not positions: it returns true as soon as no unit is
    /// moving.
    /// </summary>
    public static bool IsAllPlayer_OutOfScreen()
    {
        return !HeroUnit.anyUnitMovingByEvent;
    }
    IEnumerator Co_Battle_Win()
    {
        // Win sequence: record any boss scenario, lock skills, idle the heroes, raise the stage
        // and save, walk players off screen, then change the background and return to
        // battle-ready.
        GameEvent.ins.Event_Stage_End(eStageResult.Win);

        //==========================================
        //------보스 시나리오
        //==========================================
        if (BossManager.HasBossScenarioStage())
        {
            // The boss index of the current stage is marked watched before StageClear raises the
            // stage.
            int bossIndex = BossManager.GetBossIndex(DataManager.ins.stage);
            BossManager.AddWatchedBossScenarioStage(bossIndex);
            UiToastMessage.ins.BringIn();
        }

        ScrollCamera.ins.Stop_FocusBattle();
        // Both locks are released in Co_Battle when the next battle starts.
        GameLock.ins.lock_ui_skillUse.LockBy(this);
        HeroUnit.lockSkill.LockBy(this);
        
        UnitManager.ins.KillAttachedSkillAll();
        UnitManager.ins.AllLiveHero_ToIdle();


        // StageClear raises the stage before the save, so the saved stage is the next one.
        StageClear();
        SaveManager.ins.Save(null, true);

        // Polls once per second until every player is idle or dead, then again until movement
        // ends.
        while (UnitManager.ins.IsAllPlayer_IdleOrDead() == false)
            yield return new WaitForSeconds(1);

        AllPlayerMoveToOutOfScreen();


        while (IsAllPlayer_OutOfScreen() == false)
            yield return new WaitForSeconds(1);

        // The stage-change event and background use the already-raised stage.
        GameEvent.ins.EventChangedStage(DataManager.ins.stage);
        GameBackground.ins.ChangeBackground(DataManager.ins.stage);
        IxvedexETC.TryUnloadUnsedAssets();
        ScrollCamera.ins.ResetPosition();

        In(EState.GM_BATTLE_READY, null); 
    }
    /// <summary>
    /// Resolves the duel. With the auto-win item, one player hit marked KillTarget is applied at
    /// once. Otherwise the player has 3 unscaled seconds to tap outside UI, or a draw plays. After
    /// a tap, each later tap deals one hit until the enemy dies or 10 unscaled seconds pass, which
    /// also ends in a draw.
    /// </summary>
    IEnumerator Co_SingeBattle_CheckEnd(Vector3 _playerReturnPosition, Vector3 _enemyReturnPosition)
    {
        HeroUnit _player = mPlayerHeroForSingleBattle;
        HeroUnit _enemy = mEnemyHeroForSingleBattle;

        if(ShopItem_Auto_SingleBattle.ins.singleBattleAutoWin)
        {
            PGameCam.ins.shakeBody.PlayShakeForSingleBattle();
            UiTouchFightSingleBattle.ins.DissMiss();
            DamageInfo _dmgInfo = _player.CalDamage();
            _dmgInfo.AddOption(DamageOption.KillTarget);
            _dmgInfo.damageCode = DamageCode.SingleBattle;
            _enemy.Damaged(ref _dmgInfo);
        }
        else
        {
            // Counts down with unscaled time; at 60 fps that is about 180 frames.
            float _cancelTime = 3.0f;
            bool  _isCancel = false;
            while (true)
            {
                _cancelTime -= Time.unscaledDeltaTime;
                if (Input.GetMouseButtonDown(0))
                {
                    Vector2 _uiTouch2D = Input.mousePosition;
                    if (PUiCam.ins.IsUiTouch2D(_uiTouch2D) == false)
                    {
                        // Taps over UI are ignored and the countdown keeps running.
                        _isCancel = false;
                        break;
                    }
                }
                else if (_cancelTime <= 0.0f)
                {
                    _isCancel = true;
                    yield return PlayDrawAction_Routine(_player, _enemy);
                    break;
                }

                yield return null;
            }

            if (_isCancel == false)
            {
                // This loop starts in the same frame as the tap that ended the first one, so
                // GetMouseButtonDown is still true and that tap lands as the first hit.
                float _battleTime = 0;
                while (true)
                {
                    _battleTime += Time.unscaledDeltaTime;
                    if (Input.GetMouseButtonDown(0))
                    {
                        PGameCam.ins.shakeBody.PlayShakeForSingleBattle();
                        UiTouchFightSingleBattle.ins.DissMiss();
                        DamageInfo _dmgInfo = _player.CalDamage();
                        _dmgInfo.damageCode = DamageCode.SingleBattle;
                        _enemy.Damaged(ref _dmgInfo);
                    }

                    //키우는 쪽이 먼저 죽을 경우.
                    if (_enemy.isDead)
                        break;

                    // After 10 unscaled seconds without a kill, both heroes play the draw
                    // animation and the loop ends.
                    if (_battleTime >= 10.0f)
                    {
                        yield return PlayDrawAction_Routine(_player, _enemy);
                        break;
                    }

                    yield return null;
                }
            }
        }

        // The win event fires only on a kill; a draw leaves both heroes alive.
        if (_enemy.isDead)
        {
            GameEvent.ins.EventSingleBattleWin();
        }

        SingleBattleBlind.ins.DissMiss(gameObject);
        UiTouchFightSingleBattle.ins.DissMiss();

        // Reverses the flags, layers, aura and skill lock set in Co_SingeBattle.
        _player.isSingleBattleMode = false;
        _enemy.isSingleBattleMode = false;
        _player.ChangeLayerToBase();
        _enemy.ChangeLayerToBase();
        _player.unitAura.RevUnscaleParticlePlayer();
        HeroUnit.lockSkill.UnLockBy(this);

        // The player walks back; the enemy walks back only if it survived.
        _player.mainFSM.In(EState.HERO_MOVE_TO_POSITION, _playerReturnPosition);
        if (_enemy.isLive1)
            _enemy.mainFSM.In(EState.HERO_MOVE_TO_POSITION, _enemyReturnPosition);

        //모든 이동이 끝날 때까지 기다림.
        yield return new WaitWhile(() => HeroUnit.anyUnitMovingByEvent);

        _player.unitAnimator.StopUnscaleAnimation();
        _enemy.unitAnimator.StopUnscaleAnimation();

        // Living heroes go back to thinking, which resumes normal combat.
        if (_player.isLive1)
            _player.mainFSM.In(EState.HERO_THINK, null);
        if (_enemy.isLive1)
            _enemy.mainFSM.In(EState.HERO_THINK, null);

        GameSpeed.ins.Resume(gameObject);

        isSingleBattle = false;
        // This is the last line, so Out_SingleBattle stopping all coroutines loses nothing; its
        // cleanup also releases the stage-end lock so end checks can resume.
        In(EState.GM_BATTLE, null);
    }

    IEnumerator Co_Battle(EState _preState)
    {
        // Releases the locks taken in battle-ready or after a win before combat begins.
        GameLock.ins.lock_ui_skillUse.UnLockBy(this);
        HeroUnit.lockSkill.UnLockBy(this);

        // After a single battle only end checking resumes; guides, unit play, timers and stage
        // start events are not repeated.
        if (_preState == EState.GM_SINGLE_BATTLE)
        {
            isSingleBattle = false;
            isPlayingBattle = true;
            yield return Co_Battle_CheckEnd();
            yield break;
        }
        else
        {
            isSingleBattle = false;
            isPlayingBattle = true;
            singleBattleTalkId_a = 0;
            singleBattleTalkId_b = 0;

            // Boss stages play the boss guide; other stages play the start guide only while its
            // run count is 0 or less.
            if (IxvedexStage.IsBossStage(DataManager.ins.stage))
            {
                UiGuideStage.ins.PlayBoss(DataManager.ins.stage);
            }
            else if (UiGuideStart.ins.runCount <= 0)
                UiGuideStart.ins.Play();

            UnitManager.ins.Play();
            ScrollCamera.ins.Start_FocusBattle();
            StageTimeManager.ins.In_Play();
            AtkUpByStagePlayTime.ins.In_Play();
            GameEvent.ins.Event_Stage_Start();
            PvpRewardChecker.ins.CheckReward();

            yield return Co_Battle_CheckEnd();
            yield break;
        }
    }
    /// <summary>
    /// Checks the result every 2 s while the stage-end lock is off. No side alive or only enemies
    /// alive gives a loss, and only players alive gives a win. For example, players alive and no
    /// enemies enters GM_BATTLE_WIN. Both sides alive keeps polling.
    /// </summary>
    IEnumerator Co_Battle_CheckEnd()
    {
        while(true)
        {
            if (GameLock.ins.lock_stageEndCheck.isLock == false)
            {
                bool someoneLive_player = UnitManager.ins.SomeoneLive_Player();
                bool someoneLive_Enemy = UnitManager.ins.SomeoneLive_Enemy();

                if (someoneLive_player == false && someoneLive_Enemy == false)
                {
                    In(EState.GM_BATTLE_LOSE, null);
                    yield break;
                }

                if (someoneLive_player == true && someoneLive_Enemy == false)
                {
                    In(EState.GM_BATTLE_WIN, null);
                    yield break;
                }

                if (someoneLive_Enemy == true && someoneLive_player == false)
                {
                    In(EState.GM_BATTLE_LOSE, null);
                    yield break;
                }
            }

            // WaitForSeconds uses scaled time, so the check interval follows game speed.
            yield return new WaitForSeconds(2f);
        }
    }
    //히어로의 이벤트
    public void OnEnemyEvent(EAction _event, System.Object _o)
    {
        // Enemy deaths trigger a shake, scenario boss marking, rewards and kill events; attack
        // starts may begin a single battle; other events are ignored.
        EnemyUnit _enemy;

        switch (_event)
        {
            case EAction.DEAD:
                _enemy = (EnemyUnit)_o;

                PGameCam.ins.shakeBody.PlayShakeForKill();

                // A boss counts as a scenario boss only if this stage's boss is not yet recorded
                // dead and BossManager matches its unit code; the kill is then recorded for the
                // stage.
                if (BossManager.IsBossDeadStage(DataManager.ins.stage) == false
		    && _enemy.isBoss
		    && BossManager.IsBossScenarioBoss(DataManager.ins.stage, _enemy.unitCode))
                {
                    _enemy.isScenarioBoss = true;
                    BossManager.AddKillBossScenarioStage(DataManager.ins.stage);
                }
                else
                {
                    _enemy.isScenarioBoss = false;
                }

                // A kill counts as a duel kill when the last damage carried the code set in
                // Co_SingeBattle_CheckEnd.
                bool _fromSingleBattle = _enemy.lastDamagedInfo.damageCode == DamageCode.SingleBattle;
                Check_EnemyKillReward(_enemy, _fromSingleBattle);

                GameEvent.ins.Event_EnemyKill(_enemy.unitCode);
                GameEvent.ins.EventDeadHero(_enemy.unitCode);

                break;

            case EAction.HERO_ATTACK_START:
                HeroUnit _heroUnitA = (HeroUnit)_o;
                CheckSingleCombat(_heroUnitA);
                break;
        }
    }
    public void OnHeroEvent(EAction _event, System.Object _o)
    {
        // Player deaths raise the shake and the dead-hero event; attack starts go through the same
        // single-battle check as enemies.
        switch(_event)
        {
            case EAction.DEAD:
            {
                PGameCam.ins.shakeBody.PlayShakeForKill();

                PlayerUnit _heroA = (PlayerUnit)_o;

                GameEvent.ins.EventDeadHero(_heroA.unitCode);

                if(_heroA.isOnField == false)
                    return;
            }
            break;

            case EAction.HERO_ATTACK_START:
            {
                HeroUnit _heroUnitA = (HeroUnit)_o;
                CheckSingleCombat(_heroUnitA);
            }
            break;
        }
    }
    /// <summary>
    /// Subscribes OnHeroEvent to one player hero by id if UnitManager finds it.
    /// </summary>
    public void SetHeroEvent(int _heroId)
    {
        PlayerUnit _hero = UnitManager.ins.GetPlayerHero(_heroId);
        if(_hero != null)
            _hero.actionNotice.Add(OnHeroEvent);
        else
        {

        }
    }
    public void AddEnemyEvent()
    {
        UnitManager.ins.AddEventForEnemy(OnEnemyEvent);
    }

    /// <summary>
    /// 게임 상태 변화
    /// </summary>
    void StageClear()
    {
        // The best stage is read before SetNextStage so a rise can be detected; only then is a
        // ranking update sent, and on success the callback runs IxvedexETC.TryUserBan.
        int bestStage = DataManager.ins.bestStage;
        int bestStageStepRebirth = DataManager.ins.bestStageStepRebirth;

        SetNextStage(true);

        if (DataManager.ins.bestStage > bestStage)
        {
            NetManager2.Get().Request_RankingBestUpdate2(_r =>
            {
                if(_r.isSuccess)
                {
                    IxvedexETC.TryUserBan();
                }
            });
        }

        UnitManager.ins.Kill_Enemy();
    }
    void StageFail()
    {
        // Lowers the stage, removes enemies, readies players and announces the new stage.
        SetNextStage(false);

        UnitManager.ins.Kill_Enemy();
        UnitManager.ins.ReadyForStageStart_Player();
        GameEvent.ins.EventChangedStage(DataManager.ins.stage);
    }
    void SetNextStage(bool _isWin)
    {
        if (_isWin)
            DataManager.ins.PlusStage();
        else
            DataManager.ins.MinusStage();
    }

    /// <summary>
    /// Splits a gold amount into 5 to 10 flying pieces; Random.Range with int arguments excludes
    /// 11. With integer division, 23 gold and a count of 5 gives pieces of 4, and the loop sends 4
    /// five times and then the remainder 3, six pieces in all. A share below 1 is raised to 1, so 3
    /// gold across 8 pieces sends three pieces of 1, and 0 gold sends none.
    /// </summary>
    void GiveGold(Vector3 _startPos, BigInt _totalGiveGold)
    {
        GameEvent.ins.Event_Get_GoldFromField(_totalGiveGold);

        int itemCount = UnityEngine.Random.Range(5, 11);
        BigInt goldDivideCount = _totalGiveGold / itemCount;
        if (goldDivideCount <= 0)
            goldDivideCount = 1;

        UiItemFieldItem _uiItem = null;
        while (true)
        {
            FieldDropInfoGold _dropMoneyInfo = new FieldDropInfoGold();
            _dropMoneyInfo.itemType = eItemType.GOLD;

            _uiItem = UiFieldItem.ins.GetItemFieldItem();

            if (_totalGiveGold > goldDivideCount)
            {
                _totalGiveGold -= goldDivideCount;
                _dropMoneyInfo.dropGold = goldDivideCount;
                _uiItem.FlyTo(_dropMoneyInfo, _startPos, UiPosition.targetBtnGold);
            }
            else
            {
                if (_totalGiveGold > 0)
                {
                    _dropMoneyInfo.dropGold = _totalGiveGold;
                    _uiItem.FlyTo(_dropMoneyInfo, _startPos, UiPosition.targetBtnGold);
                }
                break;
            }
        }

        PSoundManager.ins.PlayOneShot(clipDropMoney);
    }

    void Check_EnemyKillReward(EnemyUnit _enemy, bool _fromSingleBattle)
    {
        // Checks run in order and the first match returns: reward lock, stage already rewarded,
        // then the tutorial heroes for stages 2 to 4. In each of these cases the enemy gives kill
        // gold and nothing else beyond the tutorial piece.
        InfoHero _jsonHero = DicHero.dicData[_enemy.unitCode];

        //픽 키적용일 시 보상 차단
        if (GameLock.ins.lock_givePieceOrGradeStone.isLock)
        {
            GiveGold(_enemy.center, IxvedexGold.CalKillGold(_jsonHero));
            return;
        }

        //초반 스테이지 영웅 보상.
        if (RewardedStageManager.ins.IsRewardedStage(DataManager.ins.stage))
        {
            GiveGold(_enemy.center, IxvedexGold.CalKillGold(_jsonHero));
            return;
        }
        // Each tutorial hero is recorded when given, so it is granted at most once; the stage is
        // also marked rewarded.
        if (DataManager.ins.stage == 2 && 
	    DataManager.ins.IsRewardedTutorialHero(43) == false)
        {
            RewardedStageManager.ins.AddRewardedStage(DataManager.ins.stage);
            DataManager.ins.AddRewardTutorialHero(43);
            GivePiece(43);
            GiveGold(_enemy.center, IxvedexGold.CalKillGold(_jsonHero));
            return;
        }
        else if (DataManager.ins.stage == 3 && 
	DataManager.ins.IsRewardedTutorialHero(1) == false)
        {
            RewardedStageManager.ins.AddRewardedStage(DataManager.ins.stage);
            DataManager.ins.AddRewardTutorialHero(1);
            GivePiece(1);
            GiveGold(_enemy.center, IxvedexGold.CalKillGold(_jsonHero));
            return;
        }
        else if (DataManager.ins.stage == 4 && 
	    DataManager.ins.IsRewardedTutorialHero(14) == false)
        {
            RewardedStageManager.ins.AddRewardedStage(DataManager.ins.stage);
            DataManager.ins.AddRewardTutorialHero(14);
            GivePiece(14);
            GiveGold(_enemy.center, IxvedexGold.CalKillGold(_jsonHero));
            return;
        }
            

        // Collects granted items for the summary popup; gold is shown by flying drops, not this
        // list.
        List<Data_Item> _acquireItemList = new List<Data_Item>();
        //보스 시나리오 스테이지, 클리어시 얻는 보상.
        if (_enemy.isScenarioBoss)
        {
            RewardedStageManager.ins.AddRewardedStage(DataManager.ins.stage);

            // Scenario boss: a possible hero piece plus fixed grade stones, skill points and gems,
            // and boss drop gold.
            if (PUtil.IsChance100(50))
            {
                int pieceHeroId = IxvedexHero.GetHeroByDropRate();

                GivePiece(pieceHeroId);
                _acquireItemList.Add(
                    Data_Item.Make(ItemType.HeroPiece,
                    pieceHeroId,
                    1));
            }

            int _gradeStoneValue = 100;
            IxvedexReward.GiveItem(ItemType.GradeUpStone, 0, _gradeStoneValue);
            _acquireItemList.Add(Data_Item.Make(ItemType.GradeUpStone, 0, _gradeStoneValue));

            int _skillPointValue = 100;
            IxvedexReward.GiveItem(ItemType.SkillPoint, 0, _skillPointValue);
            _acquireItemList.Add(Data_Item.Make(ItemType.SkillPoint, 0, _skillPointValue));

            int _jemValue = 50;
            IxvedexReward.GiveItem(ItemType.Jem, 0, _jemValue);
            _acquireItemList.Add(Data_Item.Make(ItemType.Jem, 0, _jemValue));

            GiveGold(_enemy.center, IxvedexGold.CalKillGold(_enemy.bossDropGold));
        }
        //일반 보스 처리.
        else if (_enemy.isBoss)
        {
            RewardedStageManager.ins.AddRewardedStage(DataManager.ins.stage);
            GiveGold(_enemy.center, IxvedexGold.CalKillGold(_enemy.bossDropGold));

            if (_fromSingleBattle)
            {
                if (PUtil.IsChance100(50))
                {
                    int _skillPoint = 50;
                    IxvedexReward.GiveItem(ItemType.SkillPoint, 0, _skillPoint);
                    _acquireItemList.Add(Data_Item.Make(ItemType.SkillPoint, 0, _skillPoint));
                }
                else
                {
                    int _gradeStone = 5;
                    IxvedexReward.GiveItem(ItemType.GradeUpStone, 0, _gradeStone);
                    _acquireItemList.Add(Data_Item.Make(ItemType.GradeUpStone, 0, _gradeStone));
                }
            }
            else
            {
                GivePiece(IxvedexHero.GetHeroByDropRate());
            }
        }
        else
        {
            //일반 몹 보상.
            GiveGold(_enemy.center, IxvedexGold.CalKillGold(_jsonHero));

            // A normal enemy of category 3 outside loop stages can also drop a field hero piece on
            // the IsChance1000(5) roll, which marks the stage rewarded.
            if (DicHero.dicData[_enemy.unitCode].hero_category_1 == 3 && 
		    IxvedexStage.IsLoopStage(DataManager.ins.stage) == false && 
		    PUtil.IsChance1000(5))
            {
                RewardedStageManager.ins.AddRewardedStage(DataManager.ins.stage);
                GivePiece(IxvedexHero.GetHeroRndForField());
            }
        }

        if(_acquireItemList.Count > 0)
        {
            UiItemsGet.ins.In_BringIn(_acquireItemList);
        }
    }

    /// <summary>
    /// Shows the hero get effect, then grants one piece of that hero.
    /// </summary>
    void GivePiece(int _heroId)
    {
        UiEffectHeroGet.ins.BringIn(_heroId);
        IxvedexReward.GiveItem(ItemType.HeroPiece, _heroId, 1);
    }

    void CheckSingleCombat(HeroUnit _heroUnitA)
    {
        // Guards stop a duel while one is running, while locked, when either unit cannot be
        // targeted, or when this stage already had a duel.
        if (_heroUnitA == null)
            return;

        if (isSingleBattle)
            return;

        if (GameLock.ins.lock_singleBattle.isLock)
            return;

        if (_heroUnitA.isLive_canTarget == false)
            return;

        if (_heroUnitA.targetUnit == null)
            return;

        if (_heroUnitA.targetUnit.isLive_canTarget == false)
            return;

        if (DataManager.ins.IsOccurredSingleBattleStage(DataManager.ins.stage) == true) 
            return; //1회만 발생하므로 2회차 방지.

        // heroIdA holds the unit code of the human target and heroIdB holds the attacker's own
        // code.
        HeroUnit _heroUnitB = _heroUnitA.targetToHuman;
        int heroIdA = _heroUnitB.unitCode;
        int heroIdB = _heroUnitA.unitCode;

        //target에 적용하고
        if (_heroUnitA.IsSingleBattleTarget(heroIdA))
        {
            // A duel needs both heroes to list each other; both entries are then removed. If only
            // the attacker lists the target, only its entry is removed.
            if (_heroUnitB.IsSingleBattleTarget(heroIdB))
            {
                _heroUnitA.RemoveSingleBattle(heroIdA);
                _heroUnitB.RemoveSingleBattle(heroIdB);
                // Player and enemy roles are assigned by the attacker's side, since either side
                // can raise the event.
                if (_heroUnitA.unitSide == EUnitSide.Player)
                {
                    UnitManager.ins.playerForSingleBattle = _heroUnitA;
                    UnitManager.ins.enemyForSingleBattle = _heroUnitB;
                }
                else
                {
                    UnitManager.ins.playerForSingleBattle = _heroUnitB;
                    UnitManager.ins.enemyForSingleBattle = _heroUnitA;
                }

                int _ownHeroId = UnitManager.ins.playerForSingleBattle.unitCode;
                int _targetHeroId = UnitManager.ins.enemyForSingleBattle.unitCode;

                // Finds the row for this pair to get the talk ids; with no matching row the
                // entries stay removed and no duel starts.
                List<InfoSingleBattleEvent> _infoSingleBattleEvents = DicSingleBattleEvent.dicData[_ownHeroId];
                foreach (InfoSingleBattleEvent _data in _infoSingleBattleEvents)
                {
                    if (_data.hero_b == _targetHeroId)
                    {
                        singleBattleTalkId_a = _data.talk_id_a;
                        singleBattleTalkId_b = _data.talk_id_b;
                        In(EState.GM_SINGLE_BATTLE, null);

						break;
                    }
                }
            }
            else
                _heroUnitA.RemoveSingleBattle(heroIdA);
        }
    }


    /// <summary>
    /// Plays the draw animation on both heroes and waits, in real time, the length of the enemy's
    /// current animation.
    /// </summary>
    IEnumerator PlayDrawAction_Routine(HeroUnit _player, HeroUnit _enemy)
    {
        _player.unitAnimator.AnimDraw();
        _enemy.unitAnimator.AnimDraw();
        PSoundManager.ins.PlayOneShot(clipSingleBattleStart);

        float _waitTime = _enemy.unitAnimator.GetCurrentAnimationLength();
        yield return new WaitForSecondsRealtime(_waitTime);
    }


    /// <summary>
    /// False when either side has no living hero, true otherwise.
    /// </summary>
    public bool anyUnitLiveEachSide
    {
        get
        {
            if (UnitManager.ins.IsAllEnemyHeroDead() ||
                UnitManager.ins.IsAllPlayerHeroDead())
            {
                return false;
            }

            return true;
        }
    }

    #region public static
    /// <summary>
    /// For a dungeon ticket, removes one ticket only if TicketManager reports having one; other
    /// item types do nothing here.
    /// </summary>
    public void TryIntoDungeon(int _dungeonId, ItemType _item)
    {
        if (_item == ItemType.DungeonTicket)
        {
            if(TicketManager.ins.HasTicket())
                TicketManager.ins.MinusDungeonTicket(1);
        }
    }
    #endregion
}
