/// <summary>
/// Result codes shown as game messages.
/// </summary>
public enum eGameMessage
{
	Success,
	Unknown,
	SkillFail_Cooldown,
	SkillFail_Silence,
	SkillFail_NotTarget,
	SkillFail_BattleReadyNot,
	SkillFail_SingleBattle,
	QUEST_GAIN_COMPLETE,
	QUEST_GAIN_NOTHING,
	RELIC_FAIL_NOT_ITEM,
	RELIC_UPGRADE_FAIL_MAX,
	RELIC_UPGRADE_FAIL_NEED_PIECE,
}
