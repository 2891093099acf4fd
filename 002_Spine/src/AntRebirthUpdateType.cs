/// <summary>
/// What an AntRebirth updates.
/// </summary>
public enum AntRebirthUpdateType
{
	DescStageReward,
	Guide_StoryRebirth,
}
