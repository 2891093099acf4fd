/// <summary>
/// What an AntHero updates.
/// </summary>
public enum AntHeroUpdateType
{
	/// <summary>
	/// Values count from 0 in this order; adding a name in the middle renumbers every name after
	/// it.
	/// </summary>
	Name,
	Level,
	LevelUpCan,
	LevelUpCost,
	FaceSmall,
	RankIcon,
	Emblem,
	StarCount,
	StarUpCan,
	NextStarCount,
	NextStarTime,
	SkillLevel,
	CurrentSkillPersent,
	SkillPersent_NextUp,
	HeroIntroduce,
	TrainingMark,
	TrainingMarkLabel,
	Training_Require_Jewel,
	ExpeditionMark,
	ExpedtionMarkLabel,
	Expedition_Recommend,
	Expedition_Recommend_Label,
	Expedition_Require_Jewel,
	ACTIVE_CANNOT_INTO_DUNGEON,
	ACTIVE_CANNOT_INTO_EXPEDITION,
}
