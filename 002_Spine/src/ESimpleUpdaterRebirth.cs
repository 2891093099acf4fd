/// <summary>
/// What a Leaf_SimpleUpdater_Rebirth updates.
/// </summary>
public enum ESimpleUpdaterRebirth
{
	REBIRTH_COUNT,
	REBIRTH_WITH_JEM_COST,
}
