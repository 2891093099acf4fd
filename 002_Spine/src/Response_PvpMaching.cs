/*
 * Matchmaking response. On top of the inherited status fields it adds the opponent's id, name and
 * leader data, the hero, star, rating and skill list-strings, both players' points and both
 * last-win values.
 */
using System;
using UnityEngine;

[Serializable]
public class Response_PvpMaching : Response_BanInfo {
	
	public string id = string.Empty;
	public string nickName = "dev";
	
	
	public int leader;
	public int leader_level = 1;
	public int leader_buff = 1;
	public string heros = string.Empty;
	public string star = string.Empty; // int 배열 스트링
	public string rating = string.Empty;
	public string skill = string.Empty;
	
	public int enemyPoint;
	public int myPoint;
	
	public int myLastWin = 0;
	public int enemyLastWin = 0;
	
	
	
	public Response_PvpMaching() { }
}
