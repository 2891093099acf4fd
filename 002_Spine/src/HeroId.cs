/// <summary>
/// Hero ids used by name.
/// </summary>
public static class HeroId
{
	public const int 황량이 = 14;
}
