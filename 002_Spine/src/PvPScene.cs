/*
 * Runs one PvP battle as a chain of states on a PFSM component: initialization, battle-ready,
 * battle-start, then win, lose or draw, an optional result send, and the end. Every In_ method
 * calls ChangeState with a callback that stops all coroutines on this component, and then starts
 * that state's coroutine. Initialization spreads subsystem setup over three frames and moves the
 * loading bar to 0.8, 0.9 and 1. During battle, a coroutine checks the survivors and the
 * 180-second limit once per second. The outcome coroutines record PvpData.lastWinner, which later
 * picks the reward and decides whether the result is sent to the server before the scene returns
 * to Game.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

public class PvPScene : MonoBehaviour
{
    /// <summary>
    /// Added in Start, and every state method reads it, so no state method may run before Start.
    /// </summary>
    PFSM mFsm;

    public static PvPScene ins { get; private set; }
    void Awake()
    {
        SceneInfo.CurrentScene(SceneType.PvP);

        ins = this;

        // Any previous scene other than Game sends the player to the Game scene.
        if (SceneInfo.previousScene != SceneType.Game)
        {
            SceneManager.LoadScene("Game");
        }

    }
    private void OnDestroy()
    {
        // Clears the static only if it still points here, so a newer instance that has already
        // registered is not erased.
        if (ins == this) ins = null;

        // Releases the hero skill lock that the outcome coroutines take with this scene as owner,
        // so leaving the scene does not leave skills locked.
        HeroUnit.lockSkill.UnLockBy(this);
    }

    #region Canvas
    /// <summary>
    /// Faded in as background music when the battle-ready state begins.
    /// </summary>
    public AudioClip bgmBattle;
    #endregion

    // Start is called before the first frame update
    void Start()
    {
        // The state machine exists only from this point on, which is why initialization starts
        // here and not in Awake.
        mFsm = gameObject.AddComponent<PFSM>();
        In_Initlize();
    }

    #region EState.PVP_SCENE_INITLIZE
    void In_Initlize()
    {
        // In each In_ method, ChangeState comes before StartCoroutine, so the previous state's
        // stop-all callback cannot cancel the coroutine that is started next.
        mFsm.ChangeState(EState.PVP_SCENE_INITLIZE, Out_Initlize);
        StartCoroutine(Co_Initlize());
    }
    void Out_Initlize()
    {
        StopAllCoroutines();
    }
    IEnumerator Co_Initlize()
    {
        // Keeps the device screen awake for the whole scene.
        Screen.sleepTimeout = SleepTimeout.NeverSleep;

        GameInfo.SetMode(GameMode.PvP);

        SkillResourcesHolder.ins.Initlize();
        PGameCam.ins.Init();

        // The Create calls run in the first frame, before the later frames call .ins on the same
        // types, for example GameSpeed.ins.Load and PBackKey.ins.SetOnQuit.
        GameLock.Create();
        GameEvent.Create();
        PBackKey.Create();
        PUi.Create();
        PUiRoot.ins.PreLoadUis();
        GameSpeed.Create();
        IxvedexHero.Create();
        ScreenManager.ins.Init();

        UiLoading.ins.BringInWithSavedProgress();
        UiLoading.ins.progress = 0.8f;

        // Each yield ends the frame, so the loading screen can show the progress value set just
        // before it.
        yield return null;

        GameSpeed.ins.Load(SaveManager.ins.data);
        PTotalPlayTime.Ins.Load_Once(SaveManager.ins.data);
        ResourcesManager.ins.InitFromLocal();
        AchievementManager.ins.Load(SaveManager.ins.data);
        AchievementManager.ins.Init();
        UnitManager.ins.Init();
        GameSpeed.ins.Initlize();
        GameBackground.ins.Init(4, true);

        HeroPlayManager.ins.Init();

        UiLoading.ins.progress = 0.9f;

        yield return null;

        UiField.ins.Init();
        UiSystemMessage.ins.Init();
        UiGameSpeedRemain.ins.Initlized();
        UiGameSpeedRemain.ins.Try_In_BringIn();
        UiVsName.ins.UpdateDisplay();

        // The back key goes to TryExit, which acts only while the battle is running.
        PBackKey.ins.SetOnQuit(TryExit);

        UiLoading.ins.progress = 1f;

        yield return null;

        CommonParticle.ins.Init();

        UiLoading.ins.DissMiss();
        // Saving is turned on only after every system above has loaded.
        SaveManager.ins.SetCanSave(true);


        In_PvPReady();
    }
    #endregion

    #region EState.PVP_SCENE_BATTLE_READY
    void In_PvPReady()
    {
        mFsm.ChangeState(EState.PVP_SCENE_BATTLE_READY, Out_PvpReady);

        StartCoroutine(Co_BattleReady());
    }
    void Out_PvpReady()
    {
        StopAllCoroutines();
    }
    IEnumerator Co_BattleReady()
    {
        PSoundManager.ins.PlayBgmFade(bgmBattle);

        // The player side is placed and readied, and the hero state UI is linked to those heroes,
        // before the enemy side is placed.
        UnitManager.ins.PlacePlayerUnit_Dungeon(PvpData.myEquipHeros.ToArray());
        UnitManager.ins.ReadyForStageStart_Player();
        UnitManager.ins.AutoSkill_ValueChanged();

        UiHeroState.ins.Init();
        UiHeroState.ins.ConnectHeroToItem();
        UiHeroState.ins.UpdateDisplay();

        UnitManager.ins.PlaceEnemyUnit_Pvp();
        UnitManager.ins.ReadyForStageStart_Enemy();



        PGameCam.ins.FocusOutFromAll();

        // Marks PvP as running. Co_Pvp_End clears this flag.
        PvpData.isStartedPvp = true;

        UiPvpIntro.ins.Play();

        // Polls once per frame until the intro UI has switched itself off, then enters battle.
        while ( UiPvpIntro.ins.gameObject.activeSelf )
        {
            yield return null;
        }

        In_PvpStart();
    }
    #endregion

    #region EState.PVP_SCENE_BATTLE_START
    void In_PvpStart()
    {
        mFsm.ChangeState(EState.PVP_SCENE_BATTLE_START, Out_PvpBattleStart);

        // Cooldowns are reset and the skill locks owned by this scene are released before units
        // start to play.
        UnitManager.ins.ResetCooldown();
        HeroUnit.lockSkill.UnLockBy(this);

        UnitManager.ins.Play();

        ScrollCamera.ins.Start_FocusBattle();

        GameLock.ins.lock_ui_skillUse.UnLockBy(this);

        StageTimeManager.ins.In_Play();
        UiDungeonTopInfo.ins.StartTimer();


        // Outcome polling starts last, after the timer is running.
        StartCoroutine(Co_Battle_CheckEnd());
    }
    void Out_PvpBattleStart()
    {
        StopAllCoroutines();
    }
    IEnumerator Co_Battle_CheckEnd()
    {
        // The intro has already closed before this state is entered, so this wait passes at once
        // unless the intro becomes active again.
        yield return new WaitWhile(() => { return UiPvpIntro.ins.gameObject.activeSelf; });

        while (true)
        {
            // While lock_stageEndCheck is held, nothing is decided, not even the time limit.
            if (!GameLock.ins.lock_stageEndCheck.isLock)
            {
                bool hasPlayer = UnitManager.ins.SomeoneLive_Player();
                bool hasMonster = UnitManager.ins.SomeoneLive_Enemy();

                // Survivors are checked before time. If only players remain when time reaches
                // zero, the result is a win. A draw comes either when both sides are dead or when
                // both are alive at timeout.
                if (!hasPlayer && !hasMonster)
                {
                    In_PvpDraw(); // Stop mFsm check
                    yield break;
                }

                if (hasPlayer && !hasMonster)
                {
                    In_PvpWin(); // Stop mFsm check
                    yield break;
                }

                if (hasMonster && !hasPlayer)
                {
                    In_PvpLose(); // Stop mFsm check
                    yield break;
                }

                // With the 180-second limit, a draw is declared at the first check after
                // processTime reaches 180.
                if (GetRemainTime() <= 0f)
                {
                    In_PvpDraw();

                    yield break;
                }
            }

            // WaitForSeconds follows Time.timeScale, so the game speed changes how often this
            // check runs.
            yield return new WaitForSeconds(1f);
        }
    }
    #endregion

    #region EState.PVP_SCENE_BATTLE_DRAW
    void In_PvpDraw()
    {
        mFsm.ChangeState(EState.PVP_SCENE_BATTLE_DRAW, StopAllCoroutines);

        // The state is always changed first. The outcome sequence starts only if the previous
        // state was battle start, so a call from any other state starts no coroutine.
        if (mFsm.preState != EState.PVP_SCENE_BATTLE_START) return;

        // Dismisses any open UiAsk dialog, such as the exit prompt from TryExit, before the
        // outcome plays.
        CloseUiAsk();

        StartCoroutine(Co_Pvp_Draw());
    }
    #endregion

    #region EState.PVP_SCENE_BATTLE_WIN
    void In_PvpWin()
    {
        mFsm.ChangeState(EState.PVP_SCENE_BATTLE_WIN, Out_PvpWin);

        if (mFsm.preState != EState.PVP_SCENE_BATTLE_START) return;

        CloseUiAsk();

        StartCoroutine(Co_Pvp_Win());
    }

    /// <summary>
    /// A draw leaves lastWinner at Null, so it skips the network request and goes straight to the
    /// end state. A win or a loss is reported to the server first.
    /// </summary>
    public void In_PvpResultSend()
    {
        mFsm.ChangeState(EState.PVP_SCENE_RESULT_SEND, StopAllCoroutines);

        switch (mFsm.preState)
        {
            case EState.PVP_SCENE_BATTLE_WIN:
                break;
            case EState.PVP_SCENE_BATTLE_LOSE:
                break;
            case EState.PVP_SCENE_BATTLE_DRAW:
                break;
            case EState.PVP_SCENE_RESULT_SEND:
                break;
        }


        if(PvpData.lastWinner != EUnitSide.Null)
        {
            // The network icon stays up until the reply callback hides it.
            UiNetworkIcon.ins.BringIn(DicMsg.ToMsg(20322));
            NetManager2.Get().Request_PvpResult(In_PvpResultSend_Result);
        }
        else
        {
            In_PvpEnd();
        }
    }
    /// <summary>
    /// On failure, the message is shown with a Yes button and no callback, and the scene stays in
    /// RESULT_SEND.
    /// </summary>
    void In_PvpResultSend_Result(PResult _r)
    {
        UiNetworkIcon.ins.DissMiss();
        if (_r.isSuccess)
        {
            In_PvpEnd();
        }
        else
        {
            UiAsk.ins.SetInfo_Yes(_r.GetMessage());
            UiAsk.ins.BringIn(null);
        }
    }

    public void In_PvpEnd()
    {
        mFsm.ChangeState(EState.PVP_SCENE_END, StopAllCoroutines);

        switch (mFsm.preState)
        {
            case EState.PVP_SCENE_BATTLE_WIN:
                break;
            case EState.PVP_SCENE_BATTLE_LOSE:
                break;
            case EState.PVP_SCENE_BATTLE_DRAW:
                break;
            case EState.PVP_SCENE_RESULT_SEND:
                break;
        }

        StartCoroutine(Co_Pvp_End());
    }
    IEnumerator Co_Pvp_End()
    {
        PvpData.isStartedPvp = false;

        // Grade-up stone reward by outcome: 20 for a win, 4 for a loss, 10 for a draw. The same
        // count is shown in UiItemsGet.
        if (PvpData.lastWinner == EUnitSide.Player)
        {
            IxvedexReward.GiveItem(ItemType.GradeUpStone, 0, 20, false);
            Data_Item dataItem = Data_Item.Make(ItemType.GradeUpStone, 0, 20);
            UiItemsGet.ins.In_BringIn(dataItem);
        }
        else if (PvpData.lastWinner == EUnitSide.Enemy)
        {
            IxvedexReward.GiveItem(ItemType.GradeUpStone, 0, 4, false);

            Data_Item dataItem = Data_Item.Make(ItemType.GradeUpStone, 0, 4);
            UiItemsGet.ins.In_BringIn(dataItem);
        }
        else
        {
            IxvedexReward.GiveItem(ItemType.GradeUpStone, 0, 10, false);

            Data_Item dataItem = Data_Item.Make(ItemType.GradeUpStone, 0, 10);
            UiItemsGet.ins.In_BringIn(dataItem);
        }

        // Polls in real time, every 0.1 s, until the item popup closes, so game speed has no
        // effect on it.
        while(UiItemsGet.ins.gameObject.activeSelf)
        {
            yield return new WaitForSecondsRealtime(0.1f);
        }

        UiSuperBlind.ins.BringIn(gameObject);
        // The scene load starts only from the loading screen's callback.
        UiLoading.ins.BringIn(() => { StartCoroutine(Co_PvpEnd_NextScene()); });
    }
    IEnumerator Co_PvpEnd_NextScene()
    {
        // Kills every running tween without completing it before the scene is replaced.
        DG.Tweening.DOTween.KillAll(false);

        AsyncOperation _operation = SceneManager.LoadSceneAsync("Game");
        while (true)
        {
            // Maps load progress onto the first 80% of the bar, so an operation progress of 0.5
            // shows as 0.4. The loop ends when the scene change destroys this component.
            UiLoading.ins.progress = _operation.progress * 0.8f;
            yield return null;
        }
    }
    #endregion

    #region EState.PVP_SCENE_BATTLE_DRAW
    /// <summary>
    /// Co_Pvp_Lose and Co_Pvp_Win run the same freeze sequence, and only the recorded winner
    /// differs. Null here stands for a draw.
    /// </summary>
    IEnumerator Co_Pvp_Draw()
    {
        PvpData.lastWinner = EUnitSide.Null;


        UiSuperBlind.ins.BringIn(gameObject);

        // Stops the stage clock and the top timer, so GetRemainTime no longer counts down.
        StageTimeManager.ins.In_Stop();
        UiDungeonTopInfo.ins.StopTimer();

        ScrollCamera.ins.Stop_FocusBattle();

        // Both skill locks are taken with this scene as owner. They are released in In_PvpStart
        // and OnDestroy.
        GameLock.ins.lock_ui_skillUse.LockBy(this);

        HeroUnit.lockSkill.LockBy(this);

        UnitManager.ins.KillAttachedSkillAll_Pvp();

        UnitManager.ins.AllLiveHero_ToIdle();

        // Waits at least one real second, then checks again every second until all player units
        // are idle or dead, before showing the result UI.
        yield return new WaitForSecondsRealtime(1f);

        while (!UnitManager.ins.IsAllPlayer_IdleOrDead())
        {
            yield return new WaitForSecondsRealtime(1f);
        }

        UiSuperBlind.ins.DissMiss(gameObject);

        UiPvPResult.ins.BringIn();
    }
    #endregion

    #region EState.PVP_SCENE_BATTLE_LOSE
    IEnumerator Co_Pvp_Lose()
    {
        // A recorded Enemy winner gives the 4-stone reward in Co_Pvp_End.
        PvpData.lastWinner = EUnitSide.Enemy;


        UiSuperBlind.ins.BringIn(gameObject);

        StageTimeManager.ins.In_Stop();
        UiDungeonTopInfo.ins.StopTimer();

        ScrollCamera.ins.Stop_FocusBattle();

        GameLock.ins.lock_ui_skillUse.LockBy(this);

        HeroUnit.lockSkill.LockBy(this);

        UnitManager.ins.KillAttachedSkillAll_Pvp();

        UnitManager.ins.AllLiveHero_ToIdle();

        yield return new WaitForSecondsRealtime(1f);

        while (!UnitManager.ins.IsAllPlayer_IdleOrDead())
        {
            yield return new WaitForSecondsRealtime(1f);
        }

        UiSuperBlind.ins.DissMiss(gameObject);

        UiPvPResult.ins.BringIn();

    }
    #endregion

    #region EState.PVP_SCENE_BATTLE_WIN
    IEnumerator Co_Pvp_Win()
    {
        // A recorded Player winner gives the 20-stone reward in Co_Pvp_End.
        PvpData.lastWinner = EUnitSide.Player;


        UiSuperBlind.ins.BringIn(gameObject);

        StageTimeManager.ins.In_Stop();
        UiDungeonTopInfo.ins.StopTimer();

        ScrollCamera.ins.Stop_FocusBattle();

        GameLock.ins.lock_ui_skillUse.LockBy(this);

        HeroUnit.lockSkill.LockBy(this);

        UnitManager.ins.KillAttachedSkillAll_Pvp();

        UnitManager.ins.AllLiveHero_ToIdle();

        yield return new WaitForSecondsRealtime(1f);

        while (!UnitManager.ins.IsAllPlayer_IdleOrDead())
        {
            yield return new WaitForSecondsRealtime(1f);
        }

        UiSuperBlind.ins.DissMiss(gameObject);

        UiPvPResult.ins.BringIn();

    }
    void Out_PvpWin()
    {
        StopAllCoroutines();
    }
    #endregion

    #region EState.PVP_SCENE_BATTLE_LOSE
    /// <summary>
    /// Also reached from TryExit_Result when the player confirms leaving, so quitting counts as a
    /// loss.
    /// </summary>
    void In_PvpLose()
    {
        mFsm.ChangeState(EState.PVP_SCENE_BATTLE_LOSE, StopAllCoroutines);

        if (mFsm.preState != EState.PVP_SCENE_BATTLE_START) return;

        CloseUiAsk();

        StartCoroutine(Co_Pvp_Lose());
    }
    #endregion

    float GetRemainTime()
    {
        // For example, a processTime of 150 leaves 30 seconds. After 180, the value turns
        // negative.
        return 180f - StageTimeManager.ins.processTime;
    }

    public void TryExit()
    {
        // The exit prompt is offered only during an active battle.
        if ( mFsm.currentState != EState.PVP_SCENE_BATTLE_START ) return;

        UiAsk.ins.SetInfo_YesNo(DicMsg.ToMsg(20384));
        UiAsk.ins.BringIn(TryExit_Result);
    }
    public void TryExit_Result( eAskResult _result)
    {
        // Checked again because the battle may have ended while the prompt was open.
        if ( mFsm.currentState != EState.PVP_SCENE_BATTLE_START ) return;

        if(_result == eAskResult.yes)
        {
            // Set before In_PvpLose, so later code can tell a quit from a defeat.
            PvpData.isEndByUser = true;
            In_PvpLose();
        }
    }

    void CloseUiAsk()
    {
        if(UiAsk.ins.gameObject.activeSelf)
        {
            UiAsk.ins.DissMissWithOutEvent();
        }
    }
}
