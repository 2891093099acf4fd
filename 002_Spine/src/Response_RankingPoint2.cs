/*
 * Serializable response with only the inherited status fields.
 */
using System;
using UnityEngine;

[Serializable]
public class Response_RankingPoint2 : Response_BanInfo {
	
}
