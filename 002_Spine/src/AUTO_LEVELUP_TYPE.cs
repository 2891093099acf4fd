/// <summary>
/// State (OFF/ON) or target (HERO/CASTLE) of the auto level-up shop item.
/// </summary>
public enum AUTO_LEVELUP_TYPE
{
	OFF,
	ON,
	HERO,
	CASTLE,
}
