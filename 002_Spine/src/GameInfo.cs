/*
 * Holds the current game mode in a static field, which stays GameMode.None until SetMode is
 * called.
 */
using UnityEngine;

public class GameInfo {
	
	public GameInfo(){}

	public static GameMode gameMode = GameMode.None;

	public static void SetMode( GameMode _mode ){
		gameMode = _mode;
	}


}
