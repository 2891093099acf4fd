/// <summary>
/// How a skill picks its targets; the numbers are the skill order table's target_type.
/// </summary>
public enum ETargetting
{
	SELF = 1,
	NEAR_ENEMY = 2,
	FIRST_ENEMY = 3,
	LAST_ENEMY = 4,
	HP_LOWEST_ENEMY = 5,
	HP_MOST_ENEMY = 6,
	ALL_ENEMY = 7,
	DIST_BASED_ENEMY = 8,
	NEAR_ALLY = 11,
	FIRST_ALLY = 12,
	LAST_ALLY = 13,
	HP_LOWEST_ALLY = 14,
	HP_MOST_ALLY = 15,
	ALL_ALLY = 16,
}
