/// <summary>
/// State of the PvP reward check.
/// </summary>
public enum PvpRewardCheckerState
{
	Null,
	Checking,
}
