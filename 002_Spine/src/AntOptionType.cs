/// <summary>
/// What an AntOption updates.
/// </summary>
public enum AntOptionType
{
	FPSLimit,
}
