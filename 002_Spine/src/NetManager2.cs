/*
 * Sends HTTP POST requests to the game server, and one to an external OAuth token endpoint. Each
 * call runs ServerInterctionRoutine, which polls the request, wraps the outcome in a PResult for
 * the caller's callback and then destroys its own GameObject, so Get builds a fresh one-shot
 * instance for each request. Most requests serialize a request object to JSON under a single
 * "request_json" field. The parsers turn the response body into typed data, and many also update
 * static state (login data, ranking caches, ban, device and version values) that later requests
 * read. Save, ban-info and ranking-point requests copy response_serverLogin.actionCode, so a login
 * response must be parsed before they are built.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.SceneManagement;
public class NetManager2 : MonoBehaviour
{
    /// <summary>
    /// Seconds of real time a request may run before it fails with the timeout message.
    /// </summary>
    private const float TIME_OUT = 20f;

    private string server_url = "http://game-api.example/projectb/";
    /// <summary>
    /// Cached general ranking, set by Parser_Ranking2; Request_Ranking2 returns it without a
    /// network call unless forced, absent or allowed to refresh by RankingManager.
    /// </summary>
    public static ServerData_Ranking lastest_ServerData_Ranking { get; private set; }
    /// <summary>
    /// Cached best ranking, set by Parser_RankingBest and reused by Request_RankingBest2 under the
    /// same rule.
    /// </summary>
    public static ServerData_RankingBest lastest_ServerData_RankingBest { get; private set; }

    /// <summary>
    /// Set only by Parser_ServerLogin. While it is null, any request builder that reads its
    /// actionCode throws a NullReferenceException before anything is sent.
    /// </summary>
    public static ServerData_ServerLogin response_serverLogin { get; private set; }
    /// <summary>
    /// Last ban-info response, stored by Parser_BanInfo.
    /// </summary>
    public static Response_BanInfo response_banInfo { get; private set; }
    public static Response_PvpMaching response_pvpMatching { get; private set; }

    public static Response_RankingPvp response_rankingPvp { get; private set; }

    /// <summary>
    /// These three values are overwritten by SetBanInfo after every parsed response that carries
    /// them, so they reflect the most recent such response.
    /// </summary>
    public static int anotherDeviceOn { get; private set; }
    public static int userBan { get; private set; }

    public static int versionCode { get; private set; }

    /// <summary>
    /// Each call creates a new GameObject. Destroying that object at the end of a request also
    /// stops any other coroutine running on it, so each instance should carry a single request.
    /// </summary>
    public static NetManager2 Get()
    {
        GameObject _newObj = new GameObject("NetManager2");
        NetManager2 _newNetManager = _newObj.AddComponent<NetManager2>();

        return _newNetManager;
    }

    /// <summary>
    /// Joins the values with ';' and no trailing separator: [3, 7, 9] gives "3;7;9", [5] gives "5",
    /// and an empty list gives "".
    /// </summary>
    public static string ListToString(List<int> _list)
    {
        StringBuilder _builder = new StringBuilder();

        for (int i = 0; i < _list.Count; i++)
        {
            _builder.Append(_list[i]);
            if (i < _list.Count - 1)
            {
                _builder.Append(';');
            }
        }

        return _builder.ToString();
    }

    public void Send_Test(Action<PResult> _onFinish)
    {
    }

    public void Send_Notice(Action<PResult> _onFinish)
    {
        // Sends no form fields. The response parses into ServerData_Notice.
        StartCoroutine(
            ServerInterctionRoutine(server_url + "Notice"
            , null
            , _onFinish
            , Parser_Notice)
            );
    }

    /// <summary>
    /// No parser is passed, so a successful result carries null data.
    /// </summary>
    public void Request_GmSaveGame(string _userName, double _playTime, string _base64Data, Action<PResult> _onFinish)
    {
        var _request = new Request_GmSaveGame();
        _request.FillData(_userName, _playTime, _base64Data);
        
        WWWForm _form = new WWWForm();
        _form.AddField("request_json", JsonUtility.ToJson(_request));
         
        StartCoroutine(ServerInterctionRoutine(server_url + "GmSaveGame", _form, _onFinish, null));
    }

    /// <summary>
    /// Same endpoint and parser as Request_PvpResult; only the request filling differs
    /// (FillAutoLoseForce instead of FillAuto).
    /// </summary>
    public void Request_PvpResult_LoseForce(Action<PResult> _onFinish)
    {
        Request_PvpResult _request = new Request_PvpResult();

        _request.FillAutoLoseForce();

        WWWForm _form = new WWWForm();
        _form.AddField("request_json", JsonUtility.ToJson(_request));

        StartCoroutine(ServerInterctionRoutine(server_url + "PvpResult", _form, _onFinish, Parser_PvpResult));
    }
    public void Request_PvpResult(Action<PResult> _onFinish)
    {
        Request_PvpResult _request = new Request_PvpResult();

        _request.FillAuto();

        WWWForm _form = new WWWForm();
        _form.AddField("request_json", JsonUtility.ToJson(_request));

        StartCoroutine(ServerInterctionRoutine(server_url + "PvpResult", _form, _onFinish, Parser_PvpResult));
    }

    public void Request_PvpMatching(Action<PResult> _onFinish)
    {
        Request_PvpMatching _request = new Request_PvpMatching();

        _request.FillAuto();

        WWWForm _form = new WWWForm();
        _form.AddField("request_json", JsonUtility.ToJson(_request));

        // Parser_PvpMaching stores the response in response_pvpMatching and updates the ban,
        // device and version statics.
        StartCoroutine(ServerInterctionRoutine(server_url + "PvpMatching", _form, _onFinish, Parser_PvpMaching));
    }

    /// <summary>
    /// The game id comes from DataManager, while the target user name comes from the caller. No
    /// parser is passed, so a successful result carries null data.
    /// </summary>
    public void Request_TestPlay(string _targetUser, Action<PResult> _onFinish)
    {
        Request_GmTestPlay _request = new Request_GmTestPlay();
        _request.targetUserName = _targetUser;
        _request.gameId = DataManager.gameId;

        WWWForm _form = new WWWForm();        
        _form.AddField("request_json", JsonUtility.ToJson(_request));

        StartCoroutine(ServerInterctionRoutine(server_url + "GmTestPlay", _form, _onFinish, null));
    }

    /// <summary>
    /// Requires a prior login response for actionCode. The parsed Response_SaveGame2 refreshes the
    /// ban, device and version statics.
    /// </summary>
    public void Request_SaveGame2(double _playTime, string _base64Data, Action<PResult> _onFinish)
    {
        Request_SaveGame2 _request = new Request_SaveGame2();
        _request.gameId = DataManager.gameId;
        _request.totalPlayTime = _playTime;
        _request.savedData = _base64Data;
        _request.actionCode = response_serverLogin.actionCode;
        WWWForm _form = new WWWForm();
        _form.AddField("request_json", JsonUtility.ToJson(_request));
        
        StartCoroutine(ServerInterctionRoutine(server_url + "SaveGame2", _form, _onFinish, Parser_SaveGame));
    }

    /// <summary>
    /// Uses the caller's _gameId rather than DataManager.gameId. It still needs
    /// response_serverLogin for actionCode.
    /// </summary>
    public void Request_BanInfo(string _gameId, Action<PResult> _onFinish)
    {
        Request_BanInfo2 _request = new Request_BanInfo2();
        _request.gameId = _gameId;
        _request.actionCode = response_serverLogin.actionCode;

        
        WWWForm _form = new WWWForm();
        _form.AddField("request_json", JsonUtility.ToJson(_request));

        StartCoroutine(ServerInterctionRoutine(server_url + "BanInfo2", _form, _onFinish, Parser_BanInfo));
    }
    /// <summary>
    /// The market field is always "market_google". No parser is passed, so success carries null
    /// data.
    /// </summary>
    public void Request_PurchaseInfo(string _productId, int _cost, string _orderInfo, Action<PResult> _onFinish)
    {
        Request_PurchaseInfo _request = new Request_PurchaseInfo();

        _request.gameId = DataManager.gameId;
        _request.productId = _productId;
        _request.cost = _cost;
        _request.orderInfo = _orderInfo;
        _request.market = "market_google";

        WWWForm _form = new WWWForm();
        _form.AddField("request_json", JsonUtility.ToJson(_request));

        StartCoroutine(ServerInterctionRoutine(server_url + "PurchaseInfo", _form, _onFinish, null));
    }

    public void Request_RankingBestUpdate2(Action<PResult> _onFinish)
    {
        Request_RankingBestUpdate2 _request = Make_Request_RankingBestUpdate();

        WWWForm _form = new WWWForm();
        _form.AddField("request_json", JsonUtility.ToJson(_request));

        StartCoroutine(ServerInterctionRoutine(server_url + "RankingBestUpdate2", _form, _onFinish, Parser_RankinkBestUpdate2));
    }
    /// <summary>
    /// Posts the same body that Request_Ranking2 builds, but to RankingPoint2. Its parser updates
    /// only the ban, device and version statics, not the ranking cache.
    /// </summary>
    public void Request_RankingPoint2(Action<PResult> _onFinish)
    {
        Request_RankingPoint2 _request = Make_Request_RankingPoint();

        WWWForm _form = new WWWForm();

        _form.AddField("request_json", JsonUtility.ToJson(_request));
        

        StartCoroutine(ServerInterctionRoutine(server_url + "RankingPoint2", _form, _onFinish, Parser_RankingPoint2));
    }

    /// <summary>
    /// Snapshots current player state for the ranking server. equipHero1 must hold at least five
    /// entries (indices 0–4), and the play time is cast to long.
    /// </summary>
    private Request_RankingPoint2 Make_Request_RankingPoint()
    {
        return new Request_RankingPoint2()
        {
            gameId = DataManager.gameId,
            userName = DataManager.userName,
            bestStagePlayTime =(long) DataManager.ins.bestStagePlayTime,
            bestStage = DataManager.ins.bestStage,
            rebirthCount = RebirthScenarioManager.ins.GetScenarioWatchedCountForRanking(),
            stage = DataManager.ins.stage,
            rankPoint = RankingManager.ins.GetRankPoint(),
            hero_1 = DataManager.ins.equipHero1[0],
            hero_2 = DataManager.ins.equipHero1[1],
            hero_3 = DataManager.ins.equipHero1[2],
            hero_4 = DataManager.ins.equipHero1[3],
            hero_5 = DataManager.ins.equipHero1[4],
            actionCode = response_serverLogin.actionCode,
            whoIs = 0
        };
    }

    /// <summary>
    /// Same fields as the ranking-point body, minus rebirth count, stage and rank point.
    /// </summary>
    private Request_RankingBestUpdate2 Make_Request_RankingBestUpdate()
    {
        return new Request_RankingBestUpdate2()
        {
            gameId = DataManager.gameId,
            userName = DataManager.userName,
            bestStagePlayTime = (long)DataManager.ins.bestStagePlayTime,
            bestStage = DataManager.ins.bestStage,
            hero_1 = DataManager.ins.equipHero1[0],
            hero_2 = DataManager.ins.equipHero1[1],
            hero_3 = DataManager.ins.equipHero1[2],
            hero_4 = DataManager.ins.equipHero1[3],
            hero_5 = DataManager.ins.equipHero1[4],
            actionCode = response_serverLogin.actionCode,
            whoIs = 0
        };
    }
    private Request_RankingBest2 Make_Request_RankingBest()
    {
        return new Request_RankingBest2()
        {
            gameId = DataManager.gameId   
        };
    }
    /// <summary>
    /// Goes to the network only when there is no cached PvP ranking or RankingManager allows a
    /// refresh. Otherwise the callback runs synchronously, before this method returns, with the
    /// cached object and code 0.
    /// </summary>
    public void Request_RankingPvp(Action<PResult> _onFinish)
    {
        if (response_rankingPvp == null || RankingManager.CanPvpRankingUpdate())
        {
            Request_RankingPvp _request = new Request_RankingPvp();
            _request.AutoFill();

            WWWForm _form = new WWWForm();

            _form.AddField("request_json", JsonUtility.ToJson(_request));


            StartCoroutine(ServerInterctionRoutine(server_url + "RankingPvp", _form, _onFinish, Parser_RankingPvp));
        }
        else
        {
            PResult _result = new PResult();

            _result.SetSuccess(response_rankingPvp, 0);
            _onFinish(_result);
        }
    }

    /// <summary>
    /// The same cache-or-fetch rule as the PvP ranking, applied to lastest_ServerData_RankingBest.
    /// The cache stamp is renewed only when Parser_RankingBest runs.
    /// </summary>
    public void Request_RankingBest2(Action<PResult> _onFinish)
    {
        if (lastest_ServerData_RankingBest == null || RankingManager.CanBestRankingUpdate())
        {
            Request_RankingBest2 _request = Make_Request_RankingBest();

            WWWForm _form = new WWWForm();

            _form.AddField("request_json", JsonUtility.ToJson(_request));


            StartCoroutine(ServerInterctionRoutine(server_url + "RankingBest2", _form, _onFinish, Parser_RankingBest));
        }
        else
        {
            PResult _result = new PResult();

            _result.SetSuccess(lastest_ServerData_RankingBest, 0);
            _onFinish(_result);
        }
    }

    /// <summary>
    /// _force bypasses both the cache and the RankingManager timing check. A successful fetch
    /// refreshes the cache and the update time through Parser_Ranking2.
    /// </summary>
    public void Request_Ranking2(bool _force, Action<PResult> _onFinish)
    {
        if (_force || lastest_ServerData_Ranking == null || RankingManager.CanRankingUpdate())
        {
            Request_RankingPoint2 _request = Make_Request_RankingPoint();

            WWWForm _form = new WWWForm();
            _form.AddField("request_json", JsonUtility.ToJson(_request));


            StartCoroutine(ServerInterctionRoutine(server_url + "Ranking2", _form, _onFinish, Parser_Ranking2));
        }
        else
        {
            PResult _result = new PResult();
            _result.SetSuccess(lastest_ServerData_Ranking, 0);
            _onFinish(_result);
        }
    }
    /// <summary>
    /// Sends plain form fields instead of JSON. This is the call whose parser fills
    /// response_serverLogin for later requests.
    /// </summary>
    public void Send_ServerLogin(string _gameId, Action<PResult> _onFinish)
    {
        WWWForm _form = new WWWForm();
        _form.AddField("game_id", _gameId);

        StartCoroutine(ServerInterctionRoutine(server_url + "ServerLogin", _form, _onFinish, Parser_ServerLogin));
    }
    public void Send_SetUserName(string _gameId, string _userName, Action<PResult> _onFinish)
    {
        WWWForm _form = new WWWForm();
        _form.AddField("game_id", _gameId);
        _form.AddField("user_name", _userName);

        StartCoroutine(ServerInterctionRoutine(server_url + "SetUserName", _form, _onFinish, Parser_SetUserName));
    }

    public void Send_GuestToGoogle(string _guestId, string _googleId, Action<PResult> _onFinish)
    {
        WWWForm _form = new WWWForm();
        _form.AddField("guest_id", _guestId);
        _form.AddField("google_id", _googleId);

        StartCoroutine(ServerInterctionRoutine(server_url + "GuestToGoogle", _form, _onFinish,
            Parser_GuestToGoogle));
    }
    /// <summary>
    /// Parsed into ServerData_GetVersion. The version static is not touched here.
    /// </summary>
    public void Send_GetVersion(string _market, Action<PResult> _onFinish)
    {
        WWWForm _form = new WWWForm();
        _form.AddField("market", _market);

        StartCoroutine(ServerInterctionRoutine(server_url + "GetVersion", _form, _onFinish,
            Parser_GetVersion));
    }

    /// <summary>
    /// Posts an authorization-code grant straight to an external OAuth token URL instead of
    /// server_url. Its parser returns null, so the result carries no token data.
    /// </summary>
    public void Send_GetAccessToken_Google(string _authCode, string _clientID, string _clientSecret, string _redirect_uri, Action<PResult> _onFinish)
    {
        WWWForm _form = new WWWForm();
        _form.AddField("code", _authCode);
        _form.AddField("client_id", _clientID);
        _form.AddField("client_secret", _clientSecret);
        _form.AddField("redirect_uri", _redirect_uri);
        _form.AddField("grant_type", "authorization_code");

        StartCoroutine(ServerInterctionRoutine("https://accounts.google.com/o/oauth2/token", _form, _onFinish,
            Parser_GetAccessToken_Google));
    }
    /// <summary>
    /// Sends the creation mode and id as plain fields. The response parses into
    /// ServerData_CreateUser.
    /// </summary>
    public void Send_Create_User(string _createMode, string _createID, Action<PResult> _onFinish)
    {

        WWWForm _form = new WWWForm();
        _form.AddField("create_mode", _createMode);
        _form.AddField("create_id", _createID);


        StartCoroutine(ServerInterctionRoutine(server_url + "CreateUser", _form, _onFinish, Parser_CreateUser));

    }
    public void Send_CreateOrFindEmailId_Google(string _accessToken, Action<PResult> _onFinish)
    {
        WWWForm _form = new WWWForm();
        _form.AddField("access_token", _accessToken);
        
        StartCoroutine(ServerInterctionRoutine(server_url + "CreateOrFindEmailId_Google", _form, _onFinish, Parser_CreateOrFindEmailId_Google));
    }

    /// <summary>
    /// Signature shared by every parser: it takes the raw response body and returns the parsed
    /// object, which becomes the PResult data.
    /// </summary>
    delegate System.Object Parsing_Notice_Delegate(string _serverData);

    #region Parser
    private object Parser_GetVersion(string _serverData)
    {
        ServerData_GetVersion _data = JsonUtility.FromJson<ServerData_GetVersion>(_serverData);

        return _data;
    }

    /// <summary>
    /// Besides caching the login, it sets userBan from the response but writes fixed values 0 and
    /// 49 for the device and version statics, replacing whatever an earlier response set.
    /// </summary>
    private object Parser_ServerLogin(string _serverData)
    {
        ServerData_ServerLogin _serverLogin = JsonUtility.FromJson<ServerData_ServerLogin>(_serverData);

        response_serverLogin = _serverLogin;

        SetBanInfo(_serverLogin.user_ban, 0, 49);

        return _serverLogin;
    }

    private object Parser_PvpMaching(string _serverData)
    {
        Response_PvpMaching _data = JsonUtility.FromJson<Response_PvpMaching>(_serverData);
        response_pvpMatching = _data;
        SetBanInfo(_data.user_ban, _data.anotherDeviceOn, _data.versionCode);
        return _data;
    }

    private object Parser_PvpResult(string _serverData)
    {
        return null;
    }

    private object Parser_SaveGame(string _serverData)
    {
        Response_SaveGame2 _data = JsonUtility.FromJson<Response_SaveGame2>(_serverData);
        SetBanInfo(_data.user_ban, _data.anotherDeviceOn, _data.versionCode);
        return _data;
    }


    private object Parser_RankingPoint2(string _serverData)
    {
        Response_RankingPoint2 _rankingUpdate_Response = JsonUtility.FromJson<Response_RankingPoint2>(_serverData);

        SetBanInfo(_rankingUpdate_Response.user_ban, _rankingUpdate_Response.anotherDeviceOn, _rankingUpdate_Response.versionCode);
        return _rankingUpdate_Response;
    }

    private object Parser_RankinkBestUpdate2(string _serverData)
    {
        Response_RankingBestUpdate2 _rankingUpdate_Response = JsonUtility.FromJson<Response_RankingBestUpdate2>(_serverData);

        SetBanInfo(_rankingUpdate_Response.user_ban, _rankingUpdate_Response.anotherDeviceOn, _rankingUpdate_Response.versionCode);

        return _rankingUpdate_Response;
    }

    /// <summary>
    /// The single writer of userBan, anotherDeviceOn and versionCode.
    /// </summary>
    void SetBanInfo(int _userBan, int _anotherDeviceOn, int _versionCode)
    {
        userBan = _userBan;
        anotherDeviceOn = _anotherDeviceOn;
        versionCode = _versionCode;
    }
    private object Parser_SetUserName(string _serverData)
    {
        ServerData_SetUserName _data = JsonUtility.FromJson<ServerData_SetUserName>(_serverData);
        return _data;
    }

    private object Parser_GuestToGoogle(string _serverData)
    {
        ServerData_GuestToGoogle _data = JsonUtility.FromJson<ServerData_GuestToGoogle>(_serverData);
        return _data;
    }

    private object Parser_GetAccessToken_Google(string _serverData)
    {
        return null;
    }


    /// <summary>
    /// Caches the ranking, passes it to RankingManager.CatchMyRank and stamps the update time that
    /// RankingManager.CanRankingUpdate later checks. It then refreshes the ban, device and version
    /// statics.
    /// </summary>
    private object Parser_Ranking2(string _serverData)
    {
        lastest_ServerData_Ranking = JsonUtility.FromJson<ServerData_Ranking>(_serverData);

        RankingManager.ins.CatchMyRank(lastest_ServerData_Ranking);
        RankingManager.SetLastRankingUpdateTime();

        SetBanInfo(lastest_ServerData_Ranking.user_ban, lastest_ServerData_Ranking.anotherDeviceOn, lastest_ServerData_Ranking.versionCode);
        return lastest_ServerData_Ranking;
    }
    private object Parser_BanInfo(string _serverData)
    {
        Response_BanInfo _data = JsonUtility.FromJson<Response_BanInfo>(_serverData);
        response_banInfo = _data;
        SetBanInfo(_data.user_ban, _data.anotherDeviceOn, _data.versionCode);
        return _data;
    }

    /// <summary>
    /// Caches the PvP ranking and stamps its update time. It does not call SetBanInfo.
    /// </summary>
    private object Parser_RankingPvp(string _serverData)
    {

        response_rankingPvp = JsonUtility.FromJson<Response_RankingPvp>(_serverData);

        RankingManager.SetLastPvpRankingUpdateTime();
        return response_rankingPvp;
    }

    /// <summary>
    /// Caches the best ranking and stamps its update time. The ban, device and version statics are
    /// left unchanged.
    /// </summary>
    private object Parser_RankingBest(string _serverData)
    {
        lastest_ServerData_RankingBest = JsonUtility.FromJson<ServerData_RankingBest>(_serverData);

        RankingManager.SetLastBestRankingUpdateTime();

        return lastest_ServerData_RankingBest;
    }

    private object Parser_Notice(string _serverData)
    {
       
        ServerData_Notice _notice = JsonUtility.FromJson<ServerData_Notice>(_serverData);
        return _notice;
    }
    private object Parser_CreateUser(string _serverData)
    {
        ServerData_CreateUser _data = JsonUtility.FromJson<ServerData_CreateUser>(_serverData);

        return _data;
    }
    private ServerData_CreateOrFindEmailId Parser_CreateOrFindEmailId_Google(string _serverData)
    {
        return null;
    }
    #endregion

    /// <summary>
    /// Polls every half second of real time until the request is done or TIME_OUT has passed. The
    /// outcome goes into one PResult, then the callback runs, the request is disposed and this
    /// object is destroyed.
    /// </summary>
    IEnumerator ServerInterctionRoutine(string url, WWWForm _form,
        Action<PResult> _onFinish, Parsing_Notice_Delegate _parser)
    {
        UnityWebRequest _request = UnityWebRequest.Post(url, _form);

        // The returned operation is ignored; completion is detected by polling isDone below.
        _request.SendWebRequest();


        var _result = new PResult();
        // Real time is used both here and in the wait below, so time scaling (including a paused
        // timeScale of 0) neither stretches nor freezes the timeout. For example, a start at t =
        // 100 s times out after 120 s, about 40 polls later.
        float _endTime = Time.realtimeSinceStartup + TIME_OUT;
        while (true)
        {
            if (_request.isDone)
            {
                // Any HTTP status other than 200 fails with a message built by NetCode from the
                // code and the error text, and the body is never parsed.
                if (_request.responseCode != 200)
                {
                    _result.SetFail(PResultCode.SERVER_ERROR, NetCode.ToMsg(_request.responseCode, _request.error));
                }
                else
                {
                    // On status 200 the body goes to the parser. With a null parser, the success
                    // carries null data.
                    _result.SetSuccess(_parser?.Invoke(_request.downloadHandler.text));
                }
                break;
            }

            // Checked only after isDone, so a request that has finished by the time it is polled
            // still succeeds even if that is past the deadline.
            if (_endTime < Time.realtimeSinceStartup)
            {
                _result.SetFail(PResultCode.SERVER_ERROR, DicMsg.ToMsg(20256));
                break;
            }

            yield return new WaitForSecondsRealtime(0.5f);
        }

        // The callback runs before Dispose and Destroy, so it sees the PResult while this object
        // still exists.
        _onFinish?.Invoke(_result);
        _request.Dispose();
        Destroy(gameObject);
    }
}
