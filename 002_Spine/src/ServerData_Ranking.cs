/*
 * Ranking response: an array of ranking entries plus the inherited status fields.
 */
using UnityEngine;
using LitJson;
using System;

[Serializable]
public class ServerData_Ranking : Response_BanInfo {
	
	public Data_Ranking[] listRanking;

	public ServerData_Ranking() { }
}
