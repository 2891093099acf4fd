/// <summary>
/// What an AntPvp updates.
/// </summary>
public enum AntPvpType
{
	NickName,
	PvpPoint,
	PvpResultPoint,
	WinState,
	HeroState,
}
