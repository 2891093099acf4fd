/// <summary>
/// How a stage ended; WIN is the same as Win.
/// </summary>
public enum eStageResult
{
	Win,
	WIN = Win,
	Lose,
}
