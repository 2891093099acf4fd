using System;
using UnityEngine;
using UnityEngine.Networking;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using GooglePlayGames.BasicApi.SavedGame;
#if UNITY_IOS
using UnityEngine.SocialPlatforms.GameCenter;
#endif

public class PGoogleGame : MonoBehaviour {

	public static PGoogleGame Ins { get; private set; }

	private Action<PResult> mOnLogin;

	//
	#region Awake
	public static void Ready() {
		if (Ins == null) {
			GameObject go = new GameObject("PGoogleGame");
			DontDestroyOnLoad(go);

			Ins = go.AddComponent<PGoogleGame>();
			Ins.InitGooglePlay();
		}
	}

	private void OnDestroy() {
		// Do nothing.
	}

	void InitGooglePlay() {
		var config = new PlayGamesClientConfiguration.Builder()
		.EnableSavedGames()
		.RequestServerAuthCode(false)
		.Build();
		PlayGamesPlatform.InitializeInstance(config);

		// recommended for debugging:
		PlayGamesPlatform.DebugLogEnabled = false;

		// Activate the Google Play Games platform
		PlayGamesPlatform.Activate();
	}
	#endregion

	public bool IsLogin {
		get {
			return PlayGamesPlatform.Instance.IsAuthenticated();
		}
	}

	public void SignOut() {
		if (IsLogin) {
			PlayGamesPlatform.Instance.SignOut();
		}
	}

	public void Login(Action<PResult> onLogin) {
		PResult rbox = new PResult();

		if (PlayGamesPlatform.Instance.IsAuthenticated() == true) {
			rbox.SetSuccess();
			PResult.Toss(onLogin, rbox);
		}
		else {
			Social.localUser.Authenticate((bool success, string resultMsg) => {
				if (success == true) {
					rbox.SetSuccess();
				}
				else {
					rbox.SetFail(PResultCode.GOOGLE_PLAY_SERVICE_ERROR, DicMsg.ToMsg(20043) + resultMsg);
				}
				PResult.Toss(onLogin, rbox);
			});
		}
	}

	public string PlayerId {
		get { return PlayGamesPlatform.Instance.localUser.id; }
	}

	public string GetServerAuthCode() {
		string code = PlayGamesPlatform.Instance.GetServerAuthCode();
		return code;
	}

	#region Save&Load
	public void LoadGameData(Action<PResult> onLoad) {
		PResult rbox = new PResult();
		rbox.SetSuccess();

		ISavedGameClient client = PlayGamesPlatform.Instance.SavedGame;

		if (client == null) {
			rbox.SetFail(PResultCode.GOOGLE_PLAY_SERVICE_ERROR, DicMsg.ToMsg(20043));
			PResult.Toss(onLoad, rbox);
			return;
		}

		client.OpenWithAutomaticConflictResolution("defaultSave", DataSource.ReadNetworkOnly,
			ConflictResolutionStrategy.UseUnmerged, (status, game) => {
				if (status == SavedGameRequestStatus.Success) {
					ReadSavedGameData(game, onLoad);
				}
				else {
					string resultMsg = String.Format(DicMsg.ToMsg(20046), status.ToString());
					rbox.SetFail(PResultCode.GOOGLE_PLAY_SERVICE_ERROR, resultMsg);
					PResult.Toss(onLoad, rbox);
				}
			});
	}

	void ReadSavedGameData(ISavedGameMetadata game, Action<PResult> onLoad) {
		PResult rbox = new PResult();

		ISavedGameClient client = PlayGamesPlatform.Instance.SavedGame;
		if (client == null || game == null || game.IsOpen == false) {
			rbox.SetFail(PResultCode.GOOGLE_PLAY_SERVICE_ERROR, DicMsg.ToMsg(20047));
			PResult.Toss(onLoad, rbox);
			return;
		}

		client.ReadBinaryData(game, (status, data) => {
			if (status == SavedGameRequestStatus.Success) {
				rbox.SetSuccess(data);
			}
			else {
				string resultMsg = String.Format(DicMsg.ToMsg(20048), status.ToString());
				rbox.SetFail(PResultCode.GOOGLE_PLAY_SERVICE_ERROR, resultMsg);
			}
			PResult.Toss(onLoad, rbox);
		});
	}

	public void SaveGameData(Action<PResult> onSaved, byte[] data, TimeSpan totalPlaytime) {
		PResult rbox = new PResult();

		ISavedGameClient client = PlayGamesPlatform.Instance.SavedGame;
		if (client == null) {
			rbox.SetFail(PResultCode.GOOGLE_PLAY_SERVICE_ERROR, DicMsg.ToMsg(20049));
			PResult.Toss(onSaved, rbox);
			return;
		}

		client.OpenWithAutomaticConflictResolution("defaultSave", DataSource.ReadNetworkOnly,
			ConflictResolutionStrategy.UseUnmerged, (status, game) => {
				if (status == SavedGameRequestStatus.Success) {
					SaveSavedGameData(game, data, totalPlaytime, onSaved);
				}
				else {
					string resultMsg = String.Format(DicMsg.ToMsg(20046), status.ToString());
					rbox.SetFail(PResultCode.GOOGLE_PLAY_SERVICE_ERROR, resultMsg);
					PResult.Toss(onSaved, rbox);
				}
			});
	}

	void SaveSavedGameData(ISavedGameMetadata game, byte[] savedData, TimeSpan totalPlaytime, Action<PResult> onSaved) {
		PResult rbox = new PResult();

		ISavedGameClient client = PlayGamesPlatform.Instance.SavedGame;
		if (client == null || game == null || game.IsOpen == false) {
			rbox.SetFail(PResultCode.GOOGLE_PLAY_SERVICE_ERROR, DicMsg.ToMsg(20049));
			PResult.Toss(onSaved, rbox);
			return;
		}

		SavedGameMetadataUpdate.Builder builder = new SavedGameMetadataUpdate.Builder();
		builder = builder
			.WithUpdatedPlayedTime(totalPlaytime)
			.WithUpdatedDescription("Saved game at " + PRealDate.Time)
			.WithUpdatedPngCoverImage(Screenshot().EncodeToPNG());

		SavedGameMetadataUpdate update = builder.Build();

		client.CommitUpdate(game, update, savedData, (status, savedGame) => {
			if (status == SavedGameRequestStatus.Success) {
				rbox.SetSuccess();
			}
			else {
				string resultMsg = String.Format(DicMsg.ToMsg(20050), status.ToString());
				rbox.SetFail(PResultCode.GOOGLE_PLAY_SERVICE_ERROR, resultMsg);
			}
			PResult.Toss(onSaved, rbox);
		});
	}
	#endregion

	Texture2D Screenshot() {
		int width = Screen.width;
		int height = Mathf.Min(width * 700 / 1024, Screen.height);	// width in 1024

		Texture2D tex = new Texture2D(width, height);
		tex.ReadPixels(new Rect(0, 0, Screen.width, height), 0, 0);
		return tex;
	}

	public void ShowLeaderBoardUI() {
		UpdateGoogleLeaderBoard();

		Social.ShowLeaderboardUI();
	}

	public void UpdateGoogleLeaderBoard() {
	}
}
