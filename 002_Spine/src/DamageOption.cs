/// <summary>
/// Extra flags on a DamageInfo.
/// </summary>
[System.Flags]
public enum DamageOption
{
	None = 0,
	KillTarget = 1,
	JustEffect = 2,
}
