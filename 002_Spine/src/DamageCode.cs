/// <summary>
/// Where a damage comes from; None is an ordinary hit.
/// </summary>
public enum DamageCode
{
	None,
	SingleBattle,
}
