/// <summary>
/// State of a quest.
/// </summary>
public enum QuestState
{
	Null,
	PLAYING,
	WAIT_GAIN,
	WAIT_RESET,
}
