/// <summary>
/// Where a skill effect is placed.
/// </summary>
public enum EEffectPositionType
{
	UNIT,
	BOTTOM,
	CHEST,
	HAND,
	ENEMY_BOTTOM,
	ENEMY_CENTER,
	LAST_TARGETRING,
}
