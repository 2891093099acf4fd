// Stand-in for UnityEngine.Social and the UnityEngine.SocialPlatforms interfaces the game's Google Play code uses.
using System;

namespace UnityEngine.SocialPlatforms
{
	public interface IUserProfile
	{
		string userName { get; }
		string id { get; }
	}

	public interface ILocalUser : IUserProfile
	{
		bool authenticated { get; }
		void Authenticate(Action<bool> callback);
		void Authenticate(Action<bool, string> callback);
	}

	public interface IScore
	{
		string leaderboardID { get; set; }
		long value { get; set; }
		DateTime date { get; }
		string formattedValue { get; }
		string userID { get; }
		int rank { get; }
		void ReportScore(Action<bool> callback);
	}

	public interface ISocialPlatform
	{
		ILocalUser localUser { get; }
		void LoadUsers(string[] userIDs, Action<IUserProfile[]> callback);
		void ReportScore(long score, string board, Action<bool> callback);
		void ShowLeaderboardUI();
	}
}

namespace UnityEngine
{
	using UnityEngine.SocialPlatforms;

	public static class Social
	{
		/// <summary>The platform that PlayGamesPlatform.Activate installs.</summary>
		public static ISocialPlatform Active { get; set; }
		/// <summary>
		/// Active starts null here, so these members throw until a platform is set; Unity's
		/// Social.Active falls back to a default platform instead.
		/// </summary>
		public static ILocalUser localUser => Active.localUser;
		public static void LoadUsers(string[] userIDs, Action<IUserProfile[]> callback) => Active.LoadUsers(userIDs, callback);
		public static void ShowLeaderboardUI() => Active.ShowLeaderboardUI();
	}
}
