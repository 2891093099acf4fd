/// <summary>
/// A skill's cooldown state.
/// </summary>
public enum ESkillState
{
	Ready,
	Cooldown,
}
