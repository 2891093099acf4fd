/// <summary>
/// Places on the UI that items fly to.
/// </summary>
public enum EUiPosition
{
	GOLD,
	HERO_PIECE,
}
