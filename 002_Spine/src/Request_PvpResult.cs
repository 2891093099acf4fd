/*
 * Builds a PvP result request. FillAuto fills winner and loser from the last battle's winning side
 * and leaves both empty for any other side. FillAutoLoseForce records the player as loser against
 * a fixed winner id.
 */
using System;
using UnityEngine;

[Serializable]
public class Request_PvpResult {
	
	public string id = string.Empty;
	public string winnerId = string.Empty;
	public string loserId = string.Empty;
	
	
	public Request_PvpResult() { }
	
	public void FillAuto() {
		// id
		id = DataManager.gameId;
		
		if(PvpData.lastWinner == EUnitSide.Player) {
			winnerId	= DataManager.gameId;
			loserId		= PvpData.enemyId;
		} else if(PvpData.lastWinner == EUnitSide.Enemy) {
			winnerId	= PvpData.enemyId;
			loserId		= DataManager.gameId;
		}
	}

	public void FillAutoLoseForce() {
		
		id			= DataManager.gameId;
		winnerId	= "dumi";
		loserId		= DataManager.gameId;
	}
	
}
