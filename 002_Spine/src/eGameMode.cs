/// <summary>
/// Names of the main stage mode, compared with GameInfo.gameMode.
/// </summary>
public static class eGameMode
{
	public const GameMode NORMAL = GameMode.Normal;
	public const GameMode Pve = GameMode.Normal;
}
