/*
 * Boots and runs the main game scene and moves the player out of it into the PvP or Dungeon
 * scenes. Start either continues straight into the Co_InitGameScene coroutine after the title
 * flow, or first performs a server login itself when the scene was opened directly.
 * Co_InitGameScene creates the shared systems, feeds every manager from SaveManager.ins.data, then
 * initializes gameplay and UI while stepping the loading bar from 0.8 to 1. Saving stays switched
 * off across scene transitions and is re-enabled only once initialization has finished. Quitting
 * goes through a server save whose result decides whether the app closes.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameScene : MonoBehaviour {
  #region Singleton
  /// <summary>
  /// Set in Awake and cleared in OnDestroy only while it still points at this instance.
  /// </summary>
  public static GameScene ins { get; private set; }
  #endregion

  /// <summary>
  /// Marks the current scene as Game before anything else runs, and keeps the app running while it
  /// is in the background.
  /// </summary>
  public void Awake() {
    SceneInfo.CurrentScene(SceneType.Game);
    ins = this;
    Application.runInBackground = true;
  }

  private void OnDestroy() {
    // Stops every running DOTween tween, not only those started by this object, when the scene
    // object is destroyed.
    DOTween.KillAll();
    // The check keeps a newer GameScene's reference from being cleared by an older instance being
    // destroyed.
    if (ins == this) {
      ins = null;
    }
  }

  void Start() {
    In_InitGameScene();
  }

  private void In_InitGameScene() {
    // TitleScene.Awake sets this flag, so it is false only when the Game scene was started without
    // passing through the title scene.
    if (TitleScene.passedTitleScene) {
      StartCoroutine(Co_InitGameScene());
    } else {
      In_ServerLogin_Dev();
    }
  }

  /// <summary>
  /// Sets the flag first so a later pass through this scene takes the direct init path.
  /// </summary>
  private void In_ServerLogin_Dev() {
    TitleScene.passedTitleScene = true;
    SaveManager.Ready();
    // The local save is held before the login request so that the callback can compare it with the
    // server copy.
    SaveManager.ins.HoldSavedDataFromLocal();
    NetManager2.Get().Send_ServerLogin(DataManager.gameId, In_ServerLogin_Dev_CallBack);
  }

  /// <summary>
  /// Initialization starts only when the login succeeds; on failure this callback does nothing
  /// further.
  /// </summary>
  private void In_ServerLogin_Dev_CallBack(PResult _serverResult) {
    if (_serverResult.isSuccess) {
      ServerData_ServerLogin serverData = _serverResult.extraData as ServerData_ServerLogin;
      PRealDate.SetTimeFromServer(serverData.serverTime);
      // Server data is held after the local copy, and LoadOnce_AutoCompare then picks between the
      // two held copies.
      SaveManager.ins.HoldSavedDataFromServer(serverData.savedData);
      SaveManager.ins.LoadOnce_AutoCompare();
      StartCoroutine(Co_InitGameScene());
    }
  }


  public void Try_IntoPvP() {
    In_IntoPvP();
  }

  /// <summary>
  /// Order matters: the game is saved once and saving is then disabled, so no save runs while the
  /// scene unloads.
  /// </summary>
  public void In_IntoPvP() {
    PSoundManager.ins.StopBGM();
    SaveManager.ins.Save(null, true);
    SaveManager.ins.SetCanSave(false);
    GameManager.ins.In(EState.GM_REST_BY_REBIRTH);
    UiSuperBlind.ins.BringIn(gameObject);
    // The scene load starts only after the loading UI has finished appearing.
    UiLoading.ins.BringIn(() => {
      StartCoroutine(In_IntoPvP_Loading_Routine());
    });
  }

  IEnumerator In_IntoPvP_Loading_Routine() {
    // The loop has no exit condition; it keeps the bar updated while the PvP scene loads.
    var _operation = SceneManager.LoadSceneAsync("PvP");
    while (true) {
      // Progress is scaled into 0 to 0.8 so the remaining part of the bar is filled by the next
      // scene's own initialization.
      UiLoading.ins.progress = _operation.progress * .8f;
      yield return null;
    }
  }

  /// <summary>
  /// Stores the chosen cost type and dungeon id in DungeonManager; the checks below read them back
  /// from there.
  /// </summary>
  public void Try_IntoDungeon(ItemType _itemType, int _dungeonId) {
    DungeonManager.SetDungeonIntoInfo(_itemType, _dungeonId);
    Try_IntoDungeon_CheckItem();
  }

  void Try_IntoDungeon_CheckItem() {
    // Only ticket and jewel costs lead anywhere; any other cost type silently stops the entry
    // attempt.
    switch (DungeonManager.selectedDungeonCostType) {
      case ItemType.DungeonTicket:
        Try_IntoDungeon_CheckItem_Ticket();
        break;
      case ItemType.Jem:
        Try_IntoDungeon_CheckItem_Jem();
        break;
      default: break;
    }
  }

  private void Try_IntoDungeon_CheckItem_Jem() {
    // Entry needs jewels at least equal to the cost: with a cost of 100, 90 jewels shows the
    // message and 100 proceeds.
    if (DataManager.ins.jewel < TicketManager.ins.GetDungeonTicketJem()) {
      UiAsk.ins.SetInfo_Yes(DicMsg.ToMsg(20153));
      UiAsk.ins.BringIn();
    } else {
      Try_IntoDungeon_SelectHero();
    }
  }

  private void Try_IntoDungeon_CheckItem_Ticket() {
    int dungeonTicket = TicketManager.ins.GetDungunTicket();
    // A count of zero or less blocks entry with a message.
    if (dungeonTicket <= 0) {
      UiAsk.ins.SetInfo_Yes(DicMsg.ToMsg(20142));
      UiAsk.ins.BringIn();
    } else {
      Try_IntoDungeon_SelectHero();
    }
  }

  private void Try_IntoDungeon_SelectHero() {
    // The dungeon UI is dismissed here and reopened by the result handler if selection is
    // cancelled.
    UiDungeon.ins.DissMiss();
    UiHeroPieces.ins.BringInForHeroSelect(Try_IntoDungeon_SelectHero_Result, DogamType.SelectHero_Dungeon);
  }

  void Try_IntoDungeon_SelectHero_Result(List<int> _r) {
    // A null or empty list counts as cancel and returns to the dungeon UI without spending
    // anything.
    if (_r == null || _r.Count == 0) {
      UiDungeon.ins.BringIn();
    } else {
      DungeonManager.SetDungeonHeros(_r);
      In_IntoDungeon();
    }
  }

  /// <summary>
  /// Charges the cost of the currently selected dungeon; it is called from In_IntoDungeon only
  /// after heroes were chosen.
  /// </summary>
  public void SpendDungeonTicketOrJem() {
    switch (DungeonManager.selectedDungeonCostType) {
      case ItemType.DungeonTicket:
        TicketManager.ins.MinusDungeonTicket();
        break;
      case ItemType.Jem:
        SpendJemForDungeon(TicketManager.ins.GetDungeonTicketJem());
        break;
      default: break;
    }
  }

  /// <summary>
  /// Counts jewel-paid entries as well as deducting the jewels.
  /// </summary>
  public void SpendJemForDungeon(int _jem) {
    DataManager.ins.dungeonIntoCountByJem++;
    DataManager.ins.MinusJewel(_jem);
  }

  private void In_IntoDungeon() {
    // The cost is spent before the save below, so the saved data already reflects the spent ticket
    // or jewels.
    SpendDungeonTicketOrJem();
    PSoundManager.ins.StopBGM();
    SaveManager.ins.Save(null, true);
    SaveManager.ins.SetCanSave(false);
    GameManager.ins.In(EState.GM_REST_BY_REBIRTH);
    UiSuperBlind.ins.BringIn(gameObject);
    UiLoading.ins.BringIn(() => {
      StartCoroutine(In_Dungeon_Loading_Routine());
    });
  }

  /// <summary>
  /// Same loading pattern as the PvP route: endless loop, bar scaled into 0 to 0.8.
  /// </summary>
  IEnumerator In_Dungeon_Loading_Routine() {
    var _operation = SceneManager.LoadSceneAsync("Dungeon");
    while (true) {
      UiLoading.ins.progress = _operation.progress * .8f;
      yield return null;
    }
  }

  /// <summary>
  /// Runs in phases: create or ready the singletons, load each manager from the held save data,
  /// process offline time, initialize gameplay and UI, then re-enable saving, grant offline reward,
  /// start the tutorial and battle state, and begin auto-save.
  /// </summary>
  IEnumerator Co_InitGameScene() {
    Screen.sleepTimeout = SleepTimeout.NeverSleep;
    Resources.UnloadUnusedAssets();
    GameInfo.SetMode(GameMode.Normal);
    GameBase.Init_Msg();
    GameBase.Init();
    SkillResourcesHolder.ins.Initlize();
    PGameCam.ins.Init();
    SaveManager.Ready();
    PUnityInApp.Ready();
    PGoogleGame.Ready();
    PAdsManager.Ready();
    GameLock.Create();
    PTotalPlayTime.Ready();
    GameEvent.Create();
    PLocalPlag.Create();
    GameSetting.Init_Once();
    PBackKey.Create();
    PUi.Create();
    PUiRoot.ins.PreLoadUis();
    GameSpeed.Create();
    PSoundManager.Create();
    DataManager.Create();
    OfflineManager.Create();
    OneDayManager.Create();
    TicketManager.Create();
    RelicManager.Create();
    IxvedexRebirth.Create();
    IxvedexHero.Create();
    ScreenManager.ins.Init();
    RewardedStageManager.Create().Init();
    PTotalPlayTime.Ins.Play_Once();
    UiLoading.ins.BringInWithSavedProgress();
    // Continues the bar from the 0.8 at which the scene-loading routines stop.
    UiLoading.ins.progress = .8f;

    //SAVE ::
    PTotalPlayTime.Ins.Load_Once(SaveManager.ins.data);
    GameTutorial.ins.Load(SaveManager.ins.data);
    DataManager.ins.LoadOnce(SaveManager.ins.data);
    RelicManager.ins.LoadOnce(SaveManager.ins.data);
    RebirthManager.ins.Load(SaveManager.ins.data);
    OneDayManager.ins.LoadOnce(SaveManager.ins.data);
    QuestManager.ins.Load(SaveManager.ins.data);
    LoginRewardManager.ins.Load(SaveManager.ins.data);
    StarterPackManager.Load(SaveManager.ins.data);
    ShopItem_BuffAtkUp10.ins.Load(SaveManager.ins.data);
    ShopItem_Auto_LevelUp.ins.Load(SaveManager.ins.data);
    ShopItem_SkillCooldown2.ins.Load(SaveManager.ins.data);
    ShopItem_Auto_SingleBattle.ins.Load(SaveManager.ins.data);
    ShopItem_Auto_SkipAds.ins.Load(SaveManager.ins.data);
    ShopItem_Auto_RndItem.ins.Load(SaveManager.ins.data);
    PvpData.LoadOnce(SaveManager.ins.data);
    PvpRewardChecker.ins.Load(SaveManager.ins.data);
    StoryBossPresent.ins.Load(SaveManager.ins.data);
    HotTimeEventManager.ins.Load(SaveManager.ins.data);
    // The PvP ticket refill bot may not exist, so it is only loaded when an instance is present.
    if (PvpTicketRefillBot.ins != null) {
      PvpTicketRefillBot.ins.Load(SaveManager.ins.data);
    }

    // If the saved data says a PvP match was started, a forced loss is reported; the flag stays
    // true when the request fails.
    if (PvpData.isStartedPvp) {
      NetManager2.Get().Request_PvpResult_LoseForce(_result => {
        if (_result.isSuccess) {
          PvpData.isStartedPvp = false;
        }
      });
    }

    // Runs after DataManager has loaded, so an unfinished tutorial overrides the saved stage:
    // tutorial 1 incomplete forces stage 1, otherwise tutorial 2 incomplete forces stage 2.
    if (!GameTutorial.ins.IsComplete(1)) {
      DataManager.ins.SetStage(1);
    } else if (!GameTutorial.ins.IsComplete(2)) {
      DataManager.ins.SetStage(2);
    }
    // Loaded after the tutorial stage override, unlike the other save-backed managers above.
    RewardedStageManager.ins.Load(SaveManager.ins.data);
    //:: SAVE

    GaeBal.ins.Load(SaveManager.ins.data);
    GameSpeed.ins.Load(SaveManager.ins.data);
    OfflineManager.ins.Load(SaveManager.ins.data);
    // Offline time is captured right after loading, but the offline work itself runs later in
    // ProcessOfflineWOrk once GaeBal and GameSpeed are initialized.
    OfflineManager.ins.Catch_OfflineTime();
    LastStageGoldSystem.ins.Load(SaveManager.ins.data);
    AchievementManager.ins.Load(SaveManager.ins.data);

    ResourcesManager.ins.InitFromLocal();
    RelicManager.ins.Initlize_Once();
    ExpeditionManager.ins.TimerRoutine();
    UiBtnExpedition.ins.isExpeding_Check();
    TrainingManager.ins.TimerRoutine();
    UiBtnShop.ins.Start_Ads_Jewel_Check();
    GaeBal.ins.Initlize();
    GameSpeed.ins.Initlize();

    OfflineManager.ins.ProcessOfflineWOrk();

    GaeBal.ins.Play();
    AchievementManager.ins.Init();
    // The background is built from the stage value, which may have been forced by the tutorial
    // check above.
    GameBackground.ins.Init(DataManager.ins.stage, false);
    HeroPlayManager.ins.Init();


    OneDayManager.ins.Initlize_Once();
    TicketManager.ins.Initlize_Once();
    PvpData.CheckNewTicket();
    // Uses the same null check as during loading above.
    if (PvpTicketRefillBot.ins != null) {
      PvpTicketRefillBot.ins.Initlize();
    }

    LevelUpGoldCatchSystem.ins.CatchGoldAll();

    ShopItem_BuffAtkUp10.ins.In_Play();
    ShopItem_SkillCooldown2.ins.In_Play();
    ShopItem_Auto_LevelUp.ins.In_Start();
    ShopItem_Auto_SingleBattle.ins.In_Start();
    ShopItem_Auto_RndItem.ins.In_Start();
    // Gameplay systems are ready; the rest of the bar covers UI setup.
    UiLoading.ins.progress = .9f;

    UiGaeBal.ins.BringIn();
    UiField.ins.Init();
    UiTopInfo.ins.Init();
    UiAtkUpByStageTime.ins.Init();
    UnitManager.ins.Init();
    UiHeroState.ins.Init();
    UiAchievementCompleteNotice.ins.Init();
    UiSystemMessage.ins.Init();
    UiWave.ins.Initlize();

    if (UiPvpBtn.ins != null) {
      UiPvpBtn.ins.UpdateDisplay();
    }
    UiShopItemRemain.ins.Initlize();
    UiShopItemRemain.ins.TryShowRemain();

    UiAuto_Levelup.ins.In_Start();
    UiAuto_SingleBattle.ins.In_Start();
    UiAuto_SkipAds.ins.In_Start();
    UiAuto_RndItem.ins.In_Start();
    UiHotTimeEvent.ins.In_Start();

    // The back key now asks before quitting and exits through the server save path.
    PBackKey.ins.SetOnQuit(OnTryQuit);
    UiLoading.ins.progress = 1f;
    CommonParticle.ins.Init();
    LastStageGoldSystem.ins.Init();
    QuestManager.ins.Initlize();
    // Suspends one frame; the UI calls after this run on the next frame.
    yield return null;
    UiGameSpeedRemain.ins.Initlized();
    UiGameSpeedRemain.ins.Try_In_BringIn();
    UiStoryBossPresent.ins.In_Start();
    OneDayManager.ins.Play_Once();

    UiLoading.ins.DissMiss();
    //오프라인은 이후에 시작...


    UpdateNoticeMark();

    // Saving was disabled by the scene transitions; it is switched back on only after all managers
    // and UI have loaded.
    SaveManager.ins.SetCanSave(true);
    // Runs after saving is re-enabled, so a granted offline reward can be saved.
    Process_GetOfflineReward();
    UiTopInfo.ins.UpdateDisplay();

    RankingPointUpdaterManager.ins.In_Play();
    GameTutorial.ins.PlayTutorial();
    UserBanManager.ins.In_Play();
    GameManager.ins.In(EState.GM_BATTLE_READY);

    // Auto-save starts last, after the battle-ready state is entered.
    SaveManager.ins.PlayAutoSave();

    GameSetting.ChangeTargetFrame();
    IxvedexETC.TryUserBan();
  }

  /// <summary>
  /// The focus-off reward flag is set in every case, even when the tutorial checks return early.
  /// </summary>
  private void Process_GetOfflineReward() {
    FocusOffReward.ins.activeFocusOffReward = true;

    // No offline reward is granted or turned off until tutorials 1 and 2 are both complete.
    if (!GameTutorial.ins.IsComplete(1)) {
      return;
    }

    if (!GameTutorial.ins.IsComplete(2)) {
      return;
    }

    if (OfflineManager.ins.HasReward()) {
      OfflineManager.ins.TryGain();
    }

    // Reached only with both tutorials complete, whether or not a reward was gained.
    OfflineManager.ins.SetTurnOff();
  }

  /// <summary>
  /// Registered as the back-key quit handler; only a YES answer continues to the server save and
  /// exit.
  /// </summary>
  public void OnTryQuit() {
    UiAsk.ins.SetInfo_Exit();
    UiAsk.ins.BringIn((eAskResult _r) => {
      if (_r == eAskResult.YES) {
        ExitAppWithSaveServer();
      }
    });
  }

  public void ExitApp() {
    // Saves and quits only while saving is allowed; otherwise the message box is shown and the app
    // stays open.
    if (SaveManager.ins.canSave) {
      SaveManager.ins.Save(null, true);
      SaveManager.ins.SetCanSave(false);
      Application.Quit();
    } else {
      UiAsk.ins.SetInfo_Yes(DicMsg.ToMsg(20142));
      UiAsk.ins.BringIn();
    }
  }

  /// <summary>
  /// Shows the upload indicator, then saves with a callback; the app closes only from that
  /// callback.
  /// </summary>
  public void ExitAppWithSaveServer() {
    if (SaveManager.ins.canSave) {
      UiNetworkIcon.ins.BringIn(DicMsg.ToMsg(20322)); // 데이터 서버 업로드 중
      SaveManager.ins.Save(ExitAppWithSaveServer_Result, false);
    } else {
      UiAsk.ins.SetInfo_Yes(DicMsg.ToMsg(20142));
      UiAsk.ins.BringIn();
    }
  }

  /// <summary>
  /// The indicator is dismissed whatever the outcome; a failed save shows the server message and
  /// leaves the app running.
  /// </summary>
  private void ExitAppWithSaveServer_Result(PResult _r) {
    UiNetworkIcon.ins.DissMiss();
    if (_r.isSuccess) {
      // A banned user is sent to the ban handling instead of being quit here.
      if (IxvedexETC.IsBanUser_WithOutVersionCheck()) {
        IxvedexETC.TryUserBan();
      } else {
        SaveManager.ins.SetCanSave(false);
        Application.Quit();
      }
    } else {
      UiAsk.ins.SetInfo_Yes(_r.GetMessage());
      UiAsk.ins.BringIn();
    }
  }

  /// <summary>
  /// Each user hero whose star can be upgraded is registered with NoticeGuide, and the piece button
  /// shows its new mark when at least one qualifies.
  /// </summary>
  private void UpdateNoticeMark() {
    foreach (var hero in DicHero.allHerosForUser) {
      var starUps = IxvedexHero.CanUpgradeStar(hero.id);
      if (starUps.isSuccess) {
        NoticeGuide.ins.AddCanUpgradeStarHero(hero.id);
        UiBtnPiece.ins.ShowNewMark();
      }
    }
  }
}
