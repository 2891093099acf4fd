/// <summary>
/// The game's scenes.
/// </summary>
public enum SceneType
{
	Game,
	Dungeon,
	PvP,
}
