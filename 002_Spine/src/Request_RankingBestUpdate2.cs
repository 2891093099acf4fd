/*
 * Serializable request reporting a best stage with its play time, five hero slots and identifiers.
 * Any slot that is not set stays 0.
 */
using System;
using UnityEngine;

[Serializable]
public class Request_RankingBestUpdate2 {
	
	public string gameId	= string.Empty;
	public string userName	= string.Empty;
	
	public int bestStage	= 1;
	
	public long bestStagePlayTime	= 0;
	public int hero_1		= 0;
	public int hero_2		= 0;
	public int hero_3		= 0;
	public int hero_4		= 0;
	public int hero_5		= 0;
	public int whoIs		= 0;
	
	public string actionCode = string.Empty;
	public string market	= "market_google";

	public Request_RankingBestUpdate2() { }
}
