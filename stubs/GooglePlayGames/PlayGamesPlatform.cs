// Stand-in for Google Play Games' PlayGamesPlatform: one local player (GOOGLE_PLAYER_ID), saved games in files, leaderboards in memory.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using GooglePlayGames.BasicApi;
using GooglePlayGames.BasicApi.SavedGame;

namespace GooglePlayGames
{
	public class PlayGamesPlatform : ISocialPlatform
	{
		static PlayGamesPlatform sInstance;
		// leaderboard id -> player id -> that player's best score, kept for the run
		static readonly Dictionary<string, Dictionary<string, PlayGamesScore>> boards = new Dictionary<string, Dictionary<string, PlayGamesScore>>();
		static readonly HashSet<string> knownPlayers = new HashSet<string>();

		readonly PlayGamesClientConfiguration config;
		readonly PlayGamesLocalUser user;
		internal string playerId;
		ISavedGameClient savedGame;

		PlayGamesPlatform(PlayGamesClientConfiguration config) { this.config = config; user = new PlayGamesLocalUser(this); }

		public static bool DebugLogEnabled { get; set; }

		public static PlayGamesPlatform Instance
		{
			get
			{
				if (sInstance == null) InitializeInstance(new PlayGamesClientConfiguration());
				return sInstance;
			}
		}

		public static void InitializeInstance(PlayGamesClientConfiguration configuration)
		{
			if (sInstance != null && sInstance.config.Equals(configuration)) return;
			sInstance = new PlayGamesPlatform(configuration);
		}

		public static PlayGamesPlatform Activate()
		{
			Social.Active = Instance;
			return Instance;
		}

		public ILocalUser localUser => user;
		public bool IsAuthenticated() => playerId != null;
		public ISavedGameClient SavedGame => savedGame;

		/// <summary>Signs in the player whose id GOOGLE_PLAYER_ID gives; fails when it is unset.</summary>
		internal void Authenticate(Action<bool, string> callback)
		{
			if (!IsAuthenticated())
			{
				string id = Environment.GetEnvironmentVariable("GOOGLE_PLAYER_ID");
				if (string.IsNullOrEmpty(id))
				{
					callback?.Invoke(false, "Authentication failed: no Google account on this device");
					return;
				}
				playerId = id;
				knownPlayers.Add(id);
				if (config.EnableSavedGames) savedGame = new FileSavedGameClient(id);
			}
			callback?.Invoke(true, string.Empty);
		}

		public void SignOut()
		{
			playerId = null;
			savedGame = null;
		}

		public string GetServerAuthCode()
		{
			if (!IsAuthenticated() || !config.IsRequestingAuthCode) return null;
			// A fresh random hex string on each call, not a code Google's servers can exchange, as
			// the plugin's is.
			return Guid.NewGuid().ToString("N");
		}

		public void LoadUsers(string[] userIDs, Action<IUserProfile[]> callback)
		{
			// Only ids signed in during this run come back, each named by its id; the plugin looks
			// up any player's profile.
			callback?.Invoke(userIDs.Where(knownPlayers.Contains).Distinct().Select(id => (IUserProfile)new PlayGamesUserProfile(id)).ToArray());
		}

		/// <summary>Keeps the player's best score on that leaderboard.</summary>
		public void ReportScore(long score, string board, Action<bool> callback)
		{
			if (!IsAuthenticated()) { callback?.Invoke(false); return; }
			if (!boards.TryGetValue(board, out var scores)) boards[board] = scores = new Dictionary<string, PlayGamesScore>();
			if (!scores.TryGetValue(playerId, out var best) || best.value < score)
				scores[playerId] = new PlayGamesScore { leaderboardID = board, value = score, userID = playerId, date = DateTime.Now };
			callback?.Invoke(true);
		}

		public void LoadScores(string leaderboardId, LeaderboardStart start, int rowCount, LeaderboardCollection collection,
			LeaderboardTimeSpan timeSpan, Action<LeaderboardScoreData> callback)
		{
			var data = new LeaderboardScoreData { Id = leaderboardId };
			if (!IsAuthenticated())
			{
				data.Status = ResponseStatus.NotAuthorized;
				callback?.Invoke(data);
				return;
			}
			DateTime since = timeSpan == LeaderboardTimeSpan.Daily ? DateTime.Now.AddDays(-1)
				: timeSpan == LeaderboardTimeSpan.Weekly ? DateTime.Now.AddDays(-7) : DateTime.MinValue;
			// The collection argument is ignored here, so every stored player is ranked.
			boards.TryGetValue(leaderboardId, out var all);
			var ranked = (all == null ? new List<PlayGamesScore>() : all.Values.Where(s => s.date >= since))
				.OrderByDescending(s => s.value).Select((s, i) => new PlayGamesScore
				{ leaderboardID = s.leaderboardID, value = s.value, userID = s.userID, date = s.date, rank = i + 1 }).ToList();
			int mine = ranked.FindIndex(s => s.userID == playerId);
			int first = start == LeaderboardStart.PlayerCentered && mine >= 0 ? Math.Max(0, mine - rowCount / 2) : 0;
			data.Status = ResponseStatus.Success;
			data.Scores = ranked.Skip(first).Take(rowCount).ToArray<IScore>();
			data.PlayerScore = mine >= 0 ? ranked[mine] : null;
			callback?.Invoke(data);
		}

		public void ShowLeaderboardUI()
		{
			// Only logs; the plugin opens Google's leaderboard screen.
			Debug.Log("Google Play Games: leaderboard UI");
		}
	}

	public class PlayGamesLocalUser : ILocalUser
	{
		readonly PlayGamesPlatform platform;
		internal PlayGamesLocalUser(PlayGamesPlatform platform) { this.platform = platform; }
		public bool authenticated => platform.IsAuthenticated();
		public string id => platform.playerId ?? "0";
		/// <summary>
		/// The id doubles as the name; the plugin gives the account's display name.
		/// </summary>
		public string userName => platform.playerId ?? string.Empty;
		public void Authenticate(Action<bool> callback) => platform.Authenticate((ok, msg) => callback?.Invoke(ok));
		public void Authenticate(Action<bool, string> callback) => platform.Authenticate(callback);
	}

	public class PlayGamesUserProfile : IUserProfile
	{
		public PlayGamesUserProfile(string id) { this.id = id; userName = id; }
		public string id { get; }
		public string userName { get; }
	}

	public class PlayGamesScore : IScore
	{
		public string leaderboardID { get; set; }
		public long value { get; set; }
		public DateTime date { get; set; }
		public string formattedValue => value.ToString();
		public string userID { get; set; }
		public int rank { get; set; }
		public void ReportScore(Action<bool> callback) => PlayGamesPlatform.Instance.ReportScore(value, leaderboardID, callback);
	}
}
