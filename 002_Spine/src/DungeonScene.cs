/*
 * Runs one dungeon visit as a state machine. Awake registers the scene and Start adds a PFSM, then
 * runs a staged setup coroutine. After that, each round goes from ready to start and then to
 * either a win or a loss. A win raises the dungeon grade and loops back to ready with the same
 * heroes. A loss, a timeout or a confirmed exit settles the reward, shows the result screen and
 * loads the Game scene. Each In_ method changes the PFSM state and checks the previous or current
 * state before acting. Each Out_ callback stops every coroutine on this component.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using DG.Tweening;

public class DungeonScene : MonoBehaviour
{
    /// <summary>
    /// Set in Awake and cleared in OnDestroy only when it still points at this instance.
    /// </summary>
    public static DungeonScene ins { get; private set; }

    PFSM mFsm;
    public AudioClip bgmBattle;

    private void Awake()
    {
        SceneInfo.CurrentScene(SceneType.Dungeon);
        ins = this;

        // Arriving from any scene other than Game sends the player straight to the Game scene, so
        // the dungeon is only set up when entered from there.
        if (SceneInfo.previousScene != SceneType.Game)
        {
            SceneManager.LoadScene("Game");
        }
    }

    // Use this for initialization
    void Start ()
    {
        // The PFSM must exist before In_Initlize, because In_Initlize makes its first ChangeState
        // call.
        mFsm = gameObject.AddComponent<PFSM>();
        In_Initlize();

    }//void Start()

    void In_Initlize()
    {
        mFsm.ChangeState(EState.DUNGEON_SCENE_INITLIZE, this.Out_Initlize);
        // Setup runs only when the state before this change was EState.NULL, so a repeated call
        // does not start setup again.
        if (mFsm.preState != EState.NULL)
            return;

        base.StartCoroutine(Co_Initlize());
    }

    IEnumerator Co_Initlize()
    {
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        // 게임 모드 설정
        GameInfo.SetMode(GameMode.Dungeon);
        SkillResourcesHolder.ins.Initlize();

        // 카메라 셋업
        PGameCam.ins.Init();

        GameLock.Create();
        GameEvent.Create();
        PBackKey.Create();
        PUi.Create();
        PUiRoot.ins.PreLoadUis();
        GameSpeed.Create();
        IxvedexHero.Create();

        // 오브젝트 풀 생성
        UnitManager.ins.Init();
        // 스크린 매니저 초기화
        ScreenManager.ins.Init();

        // The loading bar moves 0.8, 0.9, 1.0 across setup; each yield return null lets a frame
        // render so the bar can show the new value.
        UiLoading.ins.BringInWithSavedProgress();
        UiLoading.ins.progress = 0.8f;

        yield return null;
        // Every Load call below reads from the same SaveManager.ins.data object.
        GameSpeed.ins.Load(SaveManager.ins.data);
        PTotalPlayTime.Ins.Load_Once(SaveManager.ins.data);

        ShopItem_BuffAtkUp10.ins.Load(SaveManager.ins.data);
        ShopItem_SkillCooldown2.ins.Load(SaveManager.ins.data);
        ShopItem_Auto_SkipAds.ins.Load(SaveManager.ins.data);

        ResourcesManager.ins.InitFromLocal();

        AchievementManager.ins.Load(SaveManager.ins.data);
        AchievementManager.ins.Init();

        GameSpeed.ins.Initlize();

        // BackGround 생성
        GameBackground.ins.Init(DataManager.ins.stage);

        // Initlize_Before_Battle

        HeroPlayManager.ins.Init();
        ShopItem_BuffAtkUp10.ins.In_Play();
        ShopItem_SkillCooldown2.ins.In_Play();

        UiLoading.ins.progress = 0.9f;

        yield return null;

        UiField.ins.Init();
        UiSystemMessage.ins.Init();
        UiGameSpeedRemain.ins.Initlized();
        UiGameSpeedRemain.ins.Try_In_BringIn();
        UiShopItemRemain.ins.Initlize();
        UiShopItemRemain.ins.TryShowRemain();
        PBackKey.ins.SetOnQuit(this.TryExit);

        UiLoading.ins.progress = 1.0f;
        UiDungeonTopInfo.ins.dungeonPlayTime.SetFull();
        yield return null;

        CommonParticle.ins.Init();

        // Game_Ready_2_Play
        UiLoading.ins.DissMiss();
        // Saving is turned on only once setup has finished; In_DungeonResult_GiveItem turns it off
        // again before leaving the scene.
        SaveManager.ins.SetCanSave(true);

        In_BattleReady();

    }//void Co_Initlize()

    void In_BattleReady()
    {
        // Ready is reachable only from the end of setup or from a won round; from any other state
        // the call does nothing.
        if (mFsm.currentState == EState.DUNGEON_SCENE_INITLIZE || mFsm.currentState == EState.DUNGEON_SCENE_BATTLE_WIN)
        {/*Ready*/ }
        else
        {
            return;
        }

        mFsm.ChangeState(EState.DUNGEON_SCENE_BATTLE_READY, this.Out_BattleReady);

        base.StartCoroutine(Co_BattleReady());
    }

    void In_BattleStart()
    {
        mFsm.ChangeState(EState.DUNGEON_SCENE_BATTLE_START, this.Out_BattleStart);
        // Start goes ahead only right after ready; it releases the skill locks this component took
        // in the win or lose path, then starts the timer and the end check.
        if (mFsm.preState != EState.DUNGEON_SCENE_BATTLE_READY)
            return;

        HeroUnit.lockSkill.UnLockBy(this);

        UnitManager.ins.Play();
        ScrollCamera.ins.Start_FocusBattle();
        GameLock.ins.lock_ui_skillUse.UnLockBy(this);
        StageTimeManager.ins.In_Play();
        UiDungeonTopInfo.ins.StartTimer();

        base.StartCoroutine(Co_Battle_CheckEnd());
    }

    IEnumerator Co_Battle_Lose()
    {
        // An open dialog, such as the exit question from TryExit, is closed first so it does not
        // stay on screen into the result.
        CloseUiAsk();
        StageTimeManager.ins.In_Stop();
        UiDungeonTopInfo.ins.StopTimer();
        HeroPlayManager.ins.Stop();
        // Unlike the win path, which calls Kill_Enemy, a loss ends the enemies through
        // Enemy_Stage_End.
        UnitManager.ins.Enemy_Stage_End();
        ScrollCamera.ins.Stop_FocusBattle();
        GameLock.ins.lock_ui_skillUse.LockBy(this);
        HeroUnit.lockSkill.LockBy(this);

        UnitManager.ins.KillAttachedSkillAll();
        UnitManager.ins.AllLiveHero_ToIdle();

        // wait all idle or dead
        while (UnitManager.ins.IsAllPlayer_IdleOrDead() == false)
        {
            yield return new WaitForSeconds(1.0f);
        }

        IxvedexETC.TryUnloadUnsedAssets();
        // The reward is decided and the last stage saved before the result screen opens, since
        // that screen's choice uses DungeonManager's reward fields.
        DungeonManager.DicideDungeonReward();
        DungeonManager.SaveLastStage();
        In_DungeonResult();
    }

    void In_Battle_Lose()
    {
        mFsm.ChangeState(EState.DUNGEON_SCENE_BATTLE_LOSE, this.Out_BattleLose);

        // Only a battle that was running starts the loss sequence; from another state the state
        // still changes but nothing starts.
        if (mFsm.preState != EState.DUNGEON_SCENE_BATTLE_START)
            return;

        base.StartCoroutine(Co_Battle_Lose());
    }

    /// <summary>
    /// Passed to ChangeState with the lose state; it stops every coroutine on this component,
    /// including the end check.
    /// </summary>
    void Out_BattleLose()
    {
        StopAllCoroutines();
    }

    void Out_BattleWin()
    {
        StopAllCoroutines();
    }

    void In_Battle_Win()
    {
        mFsm.ChangeState(EState.DUNGEON_SCENE_BATTLE_WIN, Out_BattleWin);

        if (mFsm.preState != EState.DUNGEON_SCENE_BATTLE_START)
            return;

        base.StartCoroutine(Co_Battle_Win());
    }

    IEnumerator Co_Battle_Win()
    {
        CloseUiAsk();
        // 스테이지 시간 정지
        StageTimeManager.ins.In_Stop();
        UiDungeonTopInfo.ins.StopTimer();

        HeroPlayManager.ins.Stop();
        UnitManager.ins.Kill_Enemy();
        ScrollCamera.ins.Stop_FocusBattle();
        GameLock.ins.lock_ui_skillUse.LockBy(this);
        HeroUnit.lockSkill.LockBy(this);

        UnitManager.ins.KillAttachedSkillAll();
        UnitManager.ins.AllLiveHero_ToIdle();

        // Wait all idle or dead
        while (UnitManager.ins.IsAllPlayer_IdleOrDead() == false)
        {
            yield return new WaitForSeconds(1.0f);
        }

        // After the heroes settle they walk off screen, and the next round waits, checking once a
        // second, until all of them are out.
        GameManager.AllPlayerMoveToOutOfScreen();
        while (GameManager.IsAllPlayer_OutOfScreen() == false)
        {
            yield return new WaitForSeconds(1.0f);
        }
        Resources.UnloadUnusedAssets();

        // The grade is raised before In_BattleReady, so Co_BattleReady places enemies from the
        // next grade's dungeon info.
        NextDungeonGrade();
        ScrollCamera.ins.ResetPosition();
        GameBackground.ins.ChangeBackground(DataManager.ins.stage);
        In_BattleReady();
    }

    void In_DungeonResult()
    {
        // The result screen opens only after a win or a loss; the player's choice comes back
        // through In_DungeonResult_SelectReward.
        if (mFsm.currentState != EState.DUNGEON_SCENE_BATTLE_WIN && mFsm.currentState != EState.DUNGEON_SCENE_BATTLE_LOSE)
            return;
        mFsm.ChangeState(EState.DUNGEON_SCENE_DUNGEON_RESULT, Out_DungeonResult);

        UiDungeonResult.ins.BringIn(this.In_DungeonResult_SelectReward);
    }

    void In_DungeonResult_GiveItem()
    {
        UiDungeonResult.ins.DissMiss();
        IxvedexReward.GiveItem(DungeonManager.rewardType, DungeonManager.rewardId, (BigInt)DungeonManager.rewardCount);
        // The run is saved once, then saving is turned off so nothing is written while the Game
        // scene loads.
        SaveManager.ins.Save(null, true);
        SaveManager.ins.SetCanSave(false);

        In_GameScene();
    }

    void In_DungeonResult_SelectReward(UiDungeonResult.ResultType _resultType)
    {
        CloseUiAsk();

        switch (_resultType)
        {
            case UiDungeonResult.ResultType.Normal:
                In_DungeonResult_GiveItem();
                break;
            case UiDungeonResult.ResultType.UseJem:
                // Doubling costs rewardGain2MultiJem jewels. With 30 jewels and a cost of 50, only
                // a message is shown and the result screen stays. With 80 jewels, 50 are spent,
                // the reward is doubled and then given.
                if (DataManager.ins.jewel < DungeonManager.rewardGain2MultiJem)
                {
                    UiAsk.ins.SetInfo_Yes(DicMsg.ToMsg(20153));
                    UiAsk.ins.BringIn();
                }
                else
                {
                    DataManager.ins.MinusJewel(DungeonManager.rewardGain2MultiJem);
                    DungeonManager.MakeRewardDouble();
                    In_DungeonResult_GiveItem();
                }
                break;
        }
    }

    void In_GameScene()
    {
        base.StartCoroutine(In_GameScene_Loading_Routine());
    }

    IEnumerator In_GameScene_Loading_Routine()
    {
        UiLoading.ins.BringIn();

        // A real-time wait, so the pause lasts the same whatever the time scale is.
        yield return new WaitForSecondsRealtime(0.5f);

        UiHeroState.ins.AllItemClean();
        // Tweens are killed before the load so none keep running on objects of this scene.
        DOTween.KillAll();

        AsyncOperation _operation = SceneManager.LoadSceneAsync("Game");
        while (true)
        {
            // Scene progress from 0 to 1 is scaled into 0 to 0.8 of the bar, so 0.5 shows as 0.4.
            // The loop keeps running until the new scene replaces this one and destroys this
            // component.
            UiLoading.ins.progress = _operation.progress * 0.8f;
            yield return null;
        }
    }

    void Out_DungeonResult()
    {
    }

    void NextDungeonGrade()
    {
        DungeonManager.MoveNextGradeDungeon();
    }

    IEnumerator Co_BattleReady()
    {
        // On the first round after setup, this starts the battle music, places the heroes in
        // DungeonManager.selectedHeros and wires up the hero status UI. Later rounds only reset
        // the units already on the field.
        if (mFsm.preState == EState.DUNGEON_SCENE_INITLIZE)
        {
            UiLeaderFace.ins.BringIn();

            PSoundManager.ins.PlayBgmFade(bgmBattle);
            UnitManager.ins.PlacePlayerUnit_Dungeon(DungeonManager.selectedHeros.ToArray());
            UnitManager.ins.ReadyForStageStart_Player();

            // 자동 스킬 초기화
            UnitManager.ins.AutoSkill_ValueChanged();

            UiHeroState.ins.Init();
            UiHeroState.ins.ConnectHeroToItem();
            UiHeroState.ins.UpdateDisplay();
        }
        else
        {
            UnitManager.ins.ResetUnits_Dungeon();
            UnitManager.ins.ReadyForStageStart_Player();
        }

        // enemy place
        UnitManager.ins.PlaceEnemyUnit_Dungeon(DungeonManager.GetCurrentDungeonInfo());
        // Enemies are placed for the current dungeon grade on every round.
        UnitManager.ins.ReadyForStageStart_Enemy();

        UiDungeonTopInfo.ins.UpdateDisplay();

        PGameCam.ins.FocusOutFromAll();

        // Battle start
        yield return null;
        // One frame passes between placement and In_BattleStart.
        In_BattleStart();
    }

    IEnumerator Co_Battle_CheckEnd()
    {
        while (true)
        {
            // While lock_stageEndCheck is held, no outcome is judged at all, including the
            // timeout.
            if (GameLock.ins.lock_stageEndCheck.isLock == false)
            {
                // No one alive on either side counts as a loss, and only heroes alive is a win.
                // Only enemies alive is a loss, and with both sides alive the round is lost once
                // GetRemainTime reaches zero.
                bool _player = UnitManager.ins.SomeoneLive_Player();
                bool _enemy = UnitManager.ins.SomeoneLive_Enemy();

                // Player Loss
                if (_player == false && _enemy == false)
                {
                    In_Battle_Lose();
                    yield break;
                }
                //Player Win
                if (_player == true && _enemy == false)
                {
                    In_Battle_Win();
                    yield break;
                }
                // Player Loss
                if (_enemy == true && _player == false)
                {
                    In_Battle_Lose();
                    yield break;
                }

                // time over
                if (GetRemainTime() <= 0)
                {
                    In_Battle_Lose();
                    yield break;
                }
            }

            yield return new WaitForSeconds(1.0f);

        }
    }

    float GetRemainTime()
    {
        // The limit is 180 less the elapsed stage time. At a processTime of 175.5 this returns
        // 4.5, and any value of 0 or below ends the round as a loss.
        return 180f - StageTimeManager.ins.processTime;
    }

    void Out_BattleReady()
    {
        StopAllCoroutines();
    }

    void Out_Initlize()
    {
        StopAllCoroutines();
    }

    void Out_BattleStart()
    {
        StopAllCoroutines();
    }

    void OnDestroy()
    {
        // Clears the static reference only if no newer instance has replaced it. It also releases
        // the skill lock this instance may hold, so the lock does not outlast the scene.
        if (ins == this)
        {
            ins = null;
        }

        HeroUnit.lockSkill.UnLockBy(this);
        DOTween.KillAll();
    }

    public void TryExit()
    {
        // Outside a running battle the question is shown with no result callback, so answering it
        // changes nothing here.
        if (mFsm.currentState != EState.DUNGEON_SCENE_BATTLE_START)
        {
            UiAsk.ins.SetInfo_YesNo(DicMsg.ToMsg(20338));
            UiAsk.ins.BringIn();
            return;
        }
        UiAsk.ins.SetInfo_YesNo(DicMsg.ToMsg(20337));
        UiAsk.ins.BringIn(this.TryExit_Result);

    }

    public void TryExit_Result(eAskResult _result)
    {
        // The state is checked again because the battle can end while the dialog is open; a late
        // Yes then does nothing.
        if (mFsm.currentState != EState.DUNGEON_SCENE_BATTLE_START)
            return;

        if (_result == eAskResult.Yes)
        {
            In_Battle_Lose();
        }
    }

    void CloseUiAsk()
    {
        // Only an active dialog is dismissed.
        if (UiAsk.ins.gameObject.activeSelf == true)
        {
            UiAsk.ins.DissMissWithOutEvent();
        }
    }
}//public class DungeonScene : MonoBehaviour
