/// <summary>
/// Item and currency kinds; the numbers are the ones the data tables hold.
/// </summary>
public enum ItemType
{
	Null = 0,
	Gold = 1,
	Jem = 2,
	GradeUpStone = 3,
	SkillPoint = 4,
	HeroPiece = 5,
	HeroPieceRandom = 6,
	Relic = 7,
	RelicRandom = 8,
	DungeonTicket = 9,
	GameSpeed = 10,
	GameSpeed3 = 11,
	BuffAtkUp10 = 12,
	SkillCoolDown2 = 13,
	Auto_LevelUp = 14,
	Auto_RndItem = 15,
	Auto_SingleBattle = 16,
	Auto_SkipAds = 17,
	LoginRewardHeros = 18,
	Ads = 19,
	Cash = 20,
}
