/// <summary>
/// Leader positions (DicLeader position, 1..4), as int constants for switch cases.
/// </summary>
public static class HeroPosition
{
	public const int STRATEGIST = 1;
	public const int ASSASSIN = 2;
	public const int DEEPCRAFTED = 3;
	public const int STRATEGPIC = 4;
}
