// Stand-in for GooglePlayGames.BasicApi: the client configuration and the leaderboard types the game uses.
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames.BasicApi
{
	public enum ResponseStatus { Success = 1, SuccessWithStale = 2, NotAuthorized = -3 }
	public enum LeaderboardStart { PlayerCentered = 2 }
	public enum LeaderboardCollection { Public = 1 }
	public enum LeaderboardTimeSpan { Daily = 1, Weekly = 2 }

	/// <summary>
	/// Carries only the id, status and scores; the plugin's class also has the board's title,
	/// approximate count and paging tokens.
	/// </summary>
	public class LeaderboardScoreData
	{
		public string Id { get; internal set; }
		public ResponseStatus Status { get; internal set; }
		public IScore PlayerScore { get; internal set; }
		public IScore[] Scores { get; internal set; } = new IScore[0];
	}

	public struct PlayGamesClientConfiguration
	{
		public bool EnableSavedGames { get; private set; }
		public bool IsRequestingAuthCode { get; private set; }
		public bool IsForcingRefresh { get; private set; }

		public class Builder
		{
			bool savedGames, authCode, forceRefresh;
			public Builder EnableSavedGames() { savedGames = true; return this; }
			public Builder RequestServerAuthCode(bool forceRefresh) { authCode = true; this.forceRefresh = forceRefresh; return this; }
			public PlayGamesClientConfiguration Build() =>
				new PlayGamesClientConfiguration { EnableSavedGames = savedGames, IsRequestingAuthCode = authCode, IsForcingRefresh = forceRefresh };
		}
	}
}
