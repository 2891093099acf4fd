/*
 * Serializable holder for an array of Data_RankingBest entries.
 */
using System;
using UnityEngine;
using LitJson;

[Serializable]			   
public class ServerData_RankingBest {
	
	public Data_RankingBest[] listRankingBest;
	
	
	public ServerData_RankingBest() { }
}
