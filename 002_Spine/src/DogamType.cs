/// <summary>
/// What the hero list (dogam) is opened for.
/// </summary>
public enum DogamType
{
	Dogam,
	SelectHero_Dungeon,
	SelectHero_Expedition,
	SelectHero_Pvp,
}
