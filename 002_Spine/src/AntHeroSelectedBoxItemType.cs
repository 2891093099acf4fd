/// <summary>
/// What an AntHeroSelectedBoxItem updates.
/// </summary>
public enum AntHeroSelectedBoxItemType
{
	SWITCH_SETTING_HERO,
}
