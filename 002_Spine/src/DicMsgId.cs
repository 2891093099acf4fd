/// <summary>
/// Message ids of the hero list window (UiHeroPieces).
/// </summary>
public static class DicMsgId
{
	public const int UiHeroPace001 = 30011;
	public const int UiHeroPace002 = 30012;
	public const int UiHeroPace003 = 30013;
	public const int UiHeroPace004 = 30014;
	public const int UiHeroPace005 = 30015;
}
