/// <summary>
/// Which shot of a skill fires: FIRST and SECOND are indexes 0 and 1.
/// </summary>
public enum ESkillShot
{
	FIRST,
	SECOND,
	ALL,
}
