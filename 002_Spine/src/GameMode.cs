/// <summary>
/// The mode the game is in; NormalGame, SingleBattle (as IxvedexCal names it) and TimeAttack (as IxvedexHero.GiveHero
/// names it) are the stage campaign, the same as Normal. The names of their own come first, so that none shares a value.
/// </summary>
public enum GameMode
{
	None,
	Normal,
	Dungeon,
	PvP,
	LOBBY,
	CATCHED,
	NormalGame = Normal,
	SingleBattle = Normal,
	TimeAttack = Normal,
}
