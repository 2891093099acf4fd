/// <summary>
/// The kind of a unit.
/// </summary>
public enum EUnitType
{
	Human,
}
