/// <summary>
/// Skill ids; each value is the id of its row in the skill table.
/// </summary>
public enum ESkill
{
	NORMAL_ATTACK = 1,
	COMBO_ATTACK = 2,
	ATK_CANCEL_CASTING = 3,
	CANCEL_CASTING = 4,
	LEADER_BONUS = 5,
	STUN = 6,
	FREEZING = 7,
	RECOVERY = 8,
	PLAY = 9,
	POISON = 10,
	BURN = 11,
	ATK_UP = 12,
	ATK_DOWN = 13,
	MATK_UP = 14,
	MATK_DOWN = 15,
	DEF_UP = 16,
	DEF_DOWN = 17,
	MDEF_UP = 18,
	MDEF_DOWN = 19,
	SHIELD = 20,
	HP_UP = 21,
	BLINDED = 22,
	SILENCE = 23,
	STATE_CURE_PHYSICS = 24,
	ELECTRIC_SHOCK = 25,
	HIT_RATE_UP = 26,
	HIT_RATE_DOWN = 27,
}
