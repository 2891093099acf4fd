/// <summary>
/// The mode the game is in; NormalGame is the same as Normal.
/// </summary>
public enum GameMode
{
	None,
	Normal,
	NormalGame = Normal,
	Dungeon,
	PvP,
	SingleBattle,
	TimeAttack,
	LOBBY,
	CATCHED,
}
