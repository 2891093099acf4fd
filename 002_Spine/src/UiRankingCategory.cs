/// <summary>
/// Ranking tabs.
/// </summary>
public enum UiRankingCategory
{
	Normal,
	Dungeon_1,
	Dungeon_2,
	Dungeon_3,
	Dungeon_4,
	Pvp,
	Best,
}
