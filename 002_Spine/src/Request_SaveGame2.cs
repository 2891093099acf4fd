/*
 * Serializable save request pairing a game id with a save-data string, total play time and an
 * action code.
 */
using System;
using UnityEngine;

[Serializable]
public class Request_SaveGame2 {
	
	public double totalPlayTime;
	
	public string gameId = string.Empty;
	
	// 저장될 게임 데이터.
	public string savedData = string.Empty;

	public string actionCode = string.Empty;
	public string market = "market_google";
	
	
	public Request_SaveGame2() { }
	

}
