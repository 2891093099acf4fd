/// <summary>
/// Where a skill aims.
/// </summary>
public enum TargetBone
{
	Hand,
	Enemys,
}
