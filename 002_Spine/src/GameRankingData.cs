/*
 * Implements IScore as a plain holder of ranking values. ReportScore returns without calling its
 * callback. date returns PRealDate.Time at the moment it is read, and formattedValue is always
 * empty.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;

public class GameRankingData : IScore {

	public GameRankingData(){}

	public void ReportScore (System.Action<bool> callback){}

	public string leaderboardID { get; set; }

	public long value { get; set; }

	public System.DateTime date { get {return PRealDate.Time;} }

	public string formattedValue { 
		get{ return string.Empty;}
	}

	public string userID { get; set; }

	public int rank { get; set; }

	public string displayName { get; set; }
}
