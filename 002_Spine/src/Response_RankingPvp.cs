/*
 * Serializable response wrapping an array of PvP ranking entries.
 */
using System;
using UnityEngine;

[Serializable]
public class Response_RankingPvp {
	
	public Data_RankingPvp[] listRanking;
	
	public Response_RankingPvp() { }
}
