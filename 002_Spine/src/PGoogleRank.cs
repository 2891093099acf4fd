/*
 * Fetches one page of weekly public leaderboard scores from Google Play Games and attaches player
 * names to them. Get makes a fresh GameObject that carries the component. DownloadSocialRank
 * stores the callback and requests the scores. The result handler then either loads user profiles
 * for the returned ids and reports the scores with an id-to-name map, or reports a failure code.
 * The GameObject is destroyed at the end of the handler, so each instance serves one request.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.SocialPlatforms;
using GooglePlayGames;
using GooglePlayGames.BasicApi;

public class PGoogleRank : MonoBehaviour {

    private const string LEADERBOARD_ID = "YOUR_LEADERBOARD_ID";

    private Action<PResult> mOnLoadScore;

    public static PGoogleRank Get() {

        GameObject go = new GameObject("GoogleRankingDownloader");
		PGoogleRank result = go.AddComponent<PGoogleRank>();

		return result;
	}

	//
	public void DownloadSocialRank(LeaderboardStart _leaderboardStart, int _readCount, Action<PResult> onLoadScore,
		int _editorModeTest = 0) {
		mOnLoadScore = onLoadScore;

		// 구글 플레이스토어 점수 다운로드 업데이트
		PlayGamesPlatform.Instance.LoadScores(LEADERBOARD_ID, _leaderboardStart, _readCount,
									LeaderboardCollection.Public, LeaderboardTimeSpan.Weekly, DownloadSocialRank_Result);
	}

	//
	void DownloadSocialRank_Result(LeaderboardScoreData _data) {
		PResult _result = new PResult();

        if (_data.Status == ResponseStatus.Success) {

            CatchMyRanking(_data.Scores);
            
            List<string> _listID = new List<string>();
            foreach (var score in _data.Scores) {
				_listID.Add(score.userID);
			}

			Social.LoadUsers(_listID.ToArray(), delegate (IUserProfile[] _listUserName) {
				Dictionary<string, string> _listUserNameByID = new Dictionary<string, string>();
				foreach (var userName in _listUserName) {
					// Add throws if two returned profiles share an id.
					_listUserNameByID.Add(userName.id, userName.userName);
				}

				// The success payload is an object array holding the score array and then the
				// id-to-name dictionary, with 0 as the extra argument.
				_result.SetSuccess(new object[] { _data.Scores, _listUserNameByID }, 0);
				PResult.Toss(mOnLoadScore, _result);
			});
		}
        else {
			// Stale data is still reported as a failure, under the network-failure message. Both
			// failure paths pass the raw status as an int.
			if (_data.Status == ResponseStatus.SuccessWithStale) {
				string resultMsg = String.Format(DicMsg.ToMsg(Msg.NETWORK_CONNECTION_FAIL), _data.Status);
				_result.SetFail(PResultCode.GAME_ERROR, resultMsg, (int)_data.Status);
			}
			else {
				_result.SetFail(PResultCode.GOOGLE_PLAY_SERVICE_ERROR, _data.Status.ToString(), (int)_data.Status);
			}

			PResult.Toss(mOnLoadScore, _result);
        }

		DestroyImmediate(gameObject);
	}
		
	private void CatchMyRanking(IScore[] _allScore) {
		for (int _cnt = 0; _cnt < _allScore.Length; _cnt++) {
			if (PGoogleGame.Ins.PlayerId.Equals(_allScore[_cnt].userID)) {
				break;
			}
		}
	}
}
