/*
 * Drives the title screen from splash to Game scene load as a chain of steps, each started from
 * the callback of the previous UI or network call. Start readies shared systems, then the CI
 * splash, background and touch-to-start screens play; the public In_TouchToStart_Next resumes the
 * chain with a server version check. Login then follows the stored LoginMode, or terms of use and
 * login selection for a new player, and creates a Google or guest account when needed. Server
 * login merges the local and server saves, then branches to a ban message, username entry or the
 * greeting, the local-save caution and the notice before loading the Game scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class TitleScene : MonoBehaviour {
  #region Singleton
  public static TitleScene ins { get; private set; }
  #endregion

  private const string DOWNLOAD_FORMAT = "{0}...{1}MB / {2}MB";

  /// <summary>
  /// Set true in Awake; GameScene reads it to choose between direct init and its own login.
  /// </summary>
  public static bool passedTitleScene { get; set; }

  private string mCurrentDownloadFileName = string.Empty;
  private int mCurrentDownloadFileSize;

  public void Awake() {
    ins = this;
    // Set as early as possible so GameScene later skips its own login path.
    passedTitleScene = true;
  }

  void Start() {
    // A SaveManager left over from an earlier scene is stopped from saving while the title flow
    // runs.
    if (SaveManager.ins != null) {
      SaveManager.ins.SetCanSave(false);
    }

    GameBase.Init_Msg();
    GameBase.Init();
    PGoogleGame.Ready();
    PUnityInApp.Ready();
    SaveManager.Ready();
    PTotalPlayTime.Ready();
    PSoundManager.Create();
    PUi.Create();
    PBackKey.Create();
    PAdsManager.Ready();
    PUiRoot.ins.PreLoadUis();
    ResourcesManager.ins.InitFromLocal();

    // All setup above is synchronous; from here on every step waits for a UI or network callback.
    In_FenbeniaCI();
  }

  private void In_FenbeniaCI() {
    UiLanroTorCI.ins.BringIn(() => {
      In_Background();
    });
  }

  private void In_Background() {
    UiTitleBackground.ins.BringIn(() => {
      In_TouchToStart();
    });
  }

  private void In_TouchToStart() {
    UiTouchToStart.ins.BringIn();
  }

  /// <summary>
  /// Public entry that continues the chain after touch-to-start; it dismisses the prompt before the
  /// version check.
  /// </summary>
  public void In_TouchToStart_Next() {
    UiTouchToStart.ins.DissMiss();
    In_VersionCheck_Start();
  }

  private void In_VersionCheck_Start() {
    UiTitleInfo.ins.SetMessage(DicMsg.ToMsg(20269));
    // A failed request shows the server message and retries the whole check once the box is
    // answered.
    NetManager2.Get().Send_GetVersion("market_google", (_resultServer) => {
      UiTitleInfo.ins.SetMessage(string.Empty);
      if (!_resultServer.isSuccess) {
        UiAsk.ins.SetInfo_Yes(_resultServer.GetMessage());
        UiAsk.ins.BringIn((_askResult) => {
          In_VersionCheck_Start();
        });
      } else {
        var dataGetVersion = _resultServer.extraData as ServerData_GetVersion;
        // The server's version code must be at most 49: 49 passes, 50 shows the update message.
        var isPassVesionCheck = dataGetVersion.versionCode_int <= 49;

        if (!isPassVesionCheck) {
          UiAsk.ins.SetInfo_Yes(DicMsg.ToMsg(20272));
          // Any answer opens the link from the server data; the login flow does not continue from
          // here.
          UiAsk.ins.BringIn(_askResultMove => {
            Application.OpenURL(dataGetVersion.link);
          });
        } else {
          // Purchase codes are stored only when the version check passes.
          GameSetting.purchase_codes = dataGetVersion.purchase_code_array;
          // NONE means no stored login, so a new player goes through terms of use first.
          switch (LoginHelper.Mode) {
            case LoginMode.NONE:
              In_TermsOfUse();
              break;
            default:
              In_Login_By(LoginHelper.Mode);
              break;
          }
        }
      }
    });
  }

  /// <summary>
  /// DataManager.gameId must already be set by In_Login_By, since it is sent as the login id.
  /// </summary>
  private void In_Login_ServerLogin() {
    UiTitleInfo.ins.SetMessage(DicMsg.ToMsg(20270));
    NetManager2.Get().Send_ServerLogin(DataManager.gameId, In_Login_ServerLogin_Result);
  }

  private void In_Login_ServerLogin_Result(PResult _serverResult) {
    if (_serverResult.isSuccess) {
      ServerData_ServerLogin serverData = _serverResult.extraData as ServerData_ServerLogin;
      // Server time is applied before the save data is compared.
      PRealDate.SetTimeFromServer(serverData.serverTime);
      UiNotice.ins.SetData(serverData.noticeList);
      DataManager.userName = serverData.userName;
      // The local copy was held in In_Login_By, so both copies are held when AutoCompare runs.
      SaveManager.ins.HoldSavedDataFromServer(serverData.savedData);
      SaveManager.ins.LoadOnce_AutoCompare();

      // The ban check runs after the saves are merged; a banned user can only quit.
      if (IxvedexETC.IsBanUser_Cheat()) {
        UiAsk.ins.SetInfo_Yes(DicMsg.ToMsg(20368));
        UiAsk.ins.BringIn(_banAskResult => {
          Application.Quit();
        });
      } else if (serverData.userName == string.Empty) {
        In_MakeUserName();
      } else {
        In_HelloPlayer();
      }
    } else {
      UiAsk.ins.SetInfo_Yes(_serverResult.GetMessage());
      UiAsk.ins.BringIn((_askResult) => {
        In_Login_ServerLogin();
      });
    }
  }

  /// <summary>
  /// Login selection opens only after the terms-of-use UI completes.
  /// </summary>
  private void In_TermsOfUse() {
    UiTermsOfUse.Ins.BringIn(() => {
      In_Login_Select();
    });
  }

  private void In_Login_Select() {
    UiTitleInfo.ins.SetMessage(string.Empty);
    // Guarded so a repeated call, such as after a failed Google sign-in, does not open the
    // selection twice.
    if (!UiLoginSelect.ins.gameObject.activeSelf) {
      UiLoginSelect.ins.BringIn(On_LoginSelect_Result);
    }
  }

  /// <summary>
  /// Only Google Play and guest start account creation; any other mode does nothing here.
  /// </summary>
  private void On_LoginSelect_Result(LoginMode _type) {
    if (_type == LoginMode.GOOGLE_PLAY) {
      In_Create_Google_Start();
    } else if (_type == LoginMode.GUEST) {
      In_Create_Guest_Start();
    } else {
      // iOS game center
    }
  }

  private void In_Create_Google_Start() {
    UiSuperBlind.ins.BringIn(gameObject);
    PGoogleGame.Ins.Login((_result) => {
      if (_result.isSuccess) {
        // A successful sign-in without a player id is treated as failure: sign out, show the
        // message and stay on the selection screen.
        if (string.IsNullOrEmpty(PGoogleGame.Ins.PlayerId)) {
          UiSuperBlind.ins.DissMiss(gameObject);
          PGoogleGame.Ins.SignOut();
          UiAsk.ins.SetInfo_Yes(DicMsg.ToMsg(20212));
          UiAsk.ins.BringIn();
        } else {
          var playerId = PGoogleGame.Ins.PlayerId;
          // The Google player id becomes the account key; the mode is stored only after the server
          // confirms creation.
          NetManager2.Get().Send_Create_User("google", playerId, (_resultServer) => {
            UiSuperBlind.ins.DissMiss(gameObject);
            if (_resultServer.isSuccess) {
              var data_CreateUser = _resultServer.extraData as ServerData_CreateUser;
              LoginHelper.SetModeGoogle();
              UiTitleInfo.ins.SetMessage(string.Empty);
              In_Login_By(LoginHelper.Mode);
            } else {
              UiAsk.ins.SetInfo_Yes(_resultServer.GetMessage());
              UiAsk.ins.BringIn();
            }
          });
        }
      } else {
        //실패
        UiSuperBlind.ins.DissMiss(gameObject);
        UiAsk.ins.SetInfo_Yes(_result.GetMessage());
        UiAsk.ins.BringIn();
      }
    });
  }

  /// <summary>
  /// Creates a guest account with no id; the server returns the login id to use.
  /// </summary>
  private void In_Create_Guest_Start() {
    UiSuperBlind.ins.BringIn(gameObject);
    UiTitleInfo.ins.SetMessage("Create guest");
    NetManager2.Get().Send_Create_User("guest", string.Empty, (_result) => {
      UiSuperBlind.ins.DissMiss(gameObject);
      if (_result.isSuccess) {
        var data_CreateUser = _result.extraData as ServerData_CreateUser;
        // The server-issued login id is stored as the guest id, which In_Login_By then uses as
        // DataManager.gameId.
        LoginHelper.SetModeGuest(data_CreateUser.loginId);
        UiTitleInfo.ins.SetMessage(string.Empty);
        In_Login_By(LoginHelper.Mode);
      } else {
        UiAsk.ins.SetInfo_Yes(_result.GetMessage());
        UiAsk.ins.BringIn();
      }
    });
  }

  /// <summary>
  /// 재로그인해서 구글아이디 가져오기
  /// </summary>
  private void In_Login_By_GoogleSignFirst() {
    // Used when the stored mode is Google but no session is active; after a sign-in with a player
    // id it re-enters In_Login_By.
    UiTitleInfo.ins.SetMessage(DicMsg.ToMsg(20044));
    UiSuperBlind.ins.BringIn(gameObject);
    PGoogleGame.Ins.Login((_resultLogin) => {
      UiSuperBlind.ins.DissMiss(gameObject);
      if (_resultLogin.isSuccess) {
        if (string.IsNullOrEmpty(PGoogleGame.Ins.PlayerId)) {
          PGoogleGame.Ins.SignOut();
          UiAsk.ins.SetInfo_Yes(DicMsg.ToMsg(20212));
          UiAsk.ins.BringIn();
          In_Login_Select();
        } else {
          In_Login_By(LoginHelper.Mode);
        }
      } else {
        UiAsk.ins.SetInfo_Yes(_resultLogin.GetMessage());
        UiAsk.ins.BringIn((_askResult) => {
          In_Login_Select();
        });
      }
    });
  }


  private void In_Login_By(LoginMode _mode) {
    switch (_mode) {
      case LoginMode.GOOGLE_PLAY:
        // An active session without a player id is handled like a failed sign-in and returns to
        // login selection.
        if (PGoogleGame.Ins.IsLogin) {
          if (string.IsNullOrEmpty(PGoogleGame.Ins.PlayerId)) {
            PGoogleGame.Ins.SignOut();
            UiAsk.ins.SetInfo_Yes(DicMsg.ToMsg(20212));
            UiAsk.ins.BringIn();
            In_Login_Select();
          } else {
            // The Google player id is the game id sent to the server.
            DataManager.gameId = PGoogleGame.Ins.PlayerId;
            // The local save is held before server login so it can be compared with the server
            // copy.
            SaveManager.ins.HoldSavedDataFromLocal();
            In_Login_ServerLogin();
          }
        } else {
          In_Login_By_GoogleSignFirst();
        }
        break;
      // Game Center mode stops the flow here with no further step.
      case LoginMode.GAME_CENTER:
        break;
      case LoginMode.GUEST:
        // Guests use the id stored at account creation.
        DataManager.gameId = LoginHelper.guestID;
        SaveManager.ins.HoldSavedDataFromLocal();
        In_Login_ServerLogin();
        break;
      default: break;
    }
  }

  /// <summary>
  /// Greets the player by the name received at server login, then continues to the save caution.
  /// </summary>
  public void In_HelloPlayer() {
    UiHello.ins.SetUserName(DataManager.userName);
    UiHello.ins.BringIn(() => {
      In_ShowCautionLocalSave();
    });
  }

  public void In_ShowCautionLocalSave() {
    // Google users and players who already saw it skip the caution.
    if ((LoginHelper.Mode == LoginMode.GOOGLE_PLAY) || (KitLocalSaveCaution.state == LocalSaveCautionState.CHECKED)) {
      In_Notice_Show();
    } else {
      // The state is marked checked before the caution shows, so it appears at most once.
      KitLocalSaveCaution.state = LocalSaveCautionState.CHECKED;
      UiCautionLocalSave.ins.BringIn(() => {
        In_Notice_Show();
      });
    }
  }

  /// <summary>
  /// The notice is shown only when UiNotice allows it; both paths end in In_GameScene.
  /// </summary>
  public void In_Notice_Show() {
    if (UiNotice.ins.canIshowNotice) {
      UiNotice.ins.BringIn(In_GameScene);
    } else {
      In_GameScene();
    }
  }


  private void In_MakeUserName() {
    UiTitleInfo.ins.SetMessage(string.Empty);
    // An open login-selection UI is dismissed first so the name prompt opens after it closes.
    if (UiLoginSelect.ins.gameObject.activeSelf) {
      UiLoginSelect.ins.DissMiss(() => {
        UiAskUserName.ins.BringIn();
      });
    } else {
      UiAskUserName.ins.BringIn();
    }
  }

  /// <summary>
  /// The three callbacks report the current file, its progress and completion.
  /// </summary>
  private void In_DownloadPackage() {
    ResourcesManager.ins.StartDownloadPackages(On_Download_ChangedFile, On_Download_Progress, On_Download_Done);
  }

  private void In_HoldResources() {
    string _errorMessage = ResourcesManager.ins.HoldAssetBundle();
    // An empty or null error string means the asset bundles were held successfully.
    if (string.IsNullOrEmpty(_errorMessage)) {
      UiTitleMessage.ins.SetText("complete");
    } else {
      UiTitleMessage.ins.SetText(_errorMessage);
    }
  }

  /// <summary>
  /// Scene loading starts only after the loading UI has fully appeared.
  /// </summary>
  private void In_GameScene() {
    UiLoading.ins.BringIn(OnFinish_BringIn_UiLoading);
  }

  private void On_CheckPackage(PResult _result) {
    if (_result.isSuccess && _result.isSuccess) {
      // The result carries the bundle info string, from which ResourcesManager decides between
      // download and holding bundles.
      ResourcesManager.ins.InitBundleInfo((string)_result.extraData);
      if (ResourcesManager.ins.NeedPackageDownload()) {
        In_DownloadPackage();
      } else {
        In_HoldResources();
      }
    }
  }

  /// <summary>
  /// Starts the coroutine that loads the Game scene.
  /// </summary>
  private void OnFinish_BringIn_UiLoading() {
    StartCoroutine(Co_GameScene());
  }

  /// <summary>
  /// Clears the static reference only if it still points at this instance.
  /// </summary>
  private void OnDestroy() {
    if (ins == this) {
      ins = null;
    }
  }

  /// <summary>
  /// The loop has no exit; it keeps the bar updated while the Game scene loads.
  /// </summary>
  System.Collections.IEnumerator Co_GameScene() {
    var _operation = SceneManager.LoadSceneAsync("Game");
    while (true) {
      // Scaled into 0 to 0.8; GameScene's init continues the bar from 0.8.
      UiLoading.ins.progress = _operation.progress * .8f;
      yield return null;
    }
  }

  /// <summary>
  /// Name and size are kept in fields so that the progress callback can format its text.
  /// </summary>
  private void On_Download_ChangedFile(string _packageName, int _fileSize) {
    mCurrentDownloadFileName = _packageName;
    mCurrentDownloadFileSize = _fileSize;
    // Each new file starts its display at 0 MB.
    UiTitleMessage.ins.SetText(
      string.Format(DOWNLOAD_FORMAT, mCurrentDownloadFileName, 0, mCurrentDownloadFileSize));
  }

  /// <summary>
  /// The value is used as a fraction of the file size: 0.4 with a 30 MB file shows 12MB / 30MB.
  /// </summary>
  private void On_Download_Progress(float _persent) {
    UiTitleMessage.ins.SetText(string.Format(DOWNLOAD_FORMAT, mCurrentDownloadFileName,
      (_persent * mCurrentDownloadFileSize).ToString("0"), mCurrentDownloadFileSize));
  }

  /// <summary>
  /// On success the downloaded bundles are held next; on failure the error text is shown and the
  /// flow stops.
  /// </summary>
  private void On_Download_Done(PResult _result) {
    if (_result.isSuccess) {
      UiTitleMessage.ins.SetText("Download Complete");
      In_HoldResources();
    } else {
      UiTitleMessage.ins.SetText((string)_result.extraData);
    }
  }
}
