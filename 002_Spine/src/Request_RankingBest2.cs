/*
 * Serializable request carrying a game id and a default market value.
 */
using System;
using UnityEngine;

[Serializable]
public class Request_RankingBest2 {
	
	public string gameId	= string.Empty;
	public string market	= "market_google";

	public Request_RankingBest2() { }
	
}
