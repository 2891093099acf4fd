/// <summary>
/// What a level-up pack raises.
/// </summary>
public enum LevelUpPackType
{
	GaeBal,
	HeroUpgrade,
	SkillLevel,
	AllUpgrade,
}
