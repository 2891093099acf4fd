/*
 * Request holding only the player's game id, which AutoFill sets.
 */
using UnityEngine;

public class Request_RankingPvp {
	
	public string id = string.Empty;
	
	public Request_RankingPvp() { }
	
	public void AutoFill() {
		id = DataManager.gameId;
	}
}
