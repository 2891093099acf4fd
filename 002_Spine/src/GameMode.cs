/// <summary>
/// The mode the game is in; NormalGame and SingleBattle (the stage campaign, as IxvedexCal names it) are the same as Normal.
/// </summary>
public enum GameMode
{
	None,
	Normal,
	NormalGame = Normal,
	Dungeon,
	PvP,
	SingleBattle = Normal,
	TimeAttack,
	LOBBY,
	CATCHED,
}
