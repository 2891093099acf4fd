/// <summary>
/// The side a unit fights on; None is the same as Null.
/// </summary>
public enum EUnitSide
{
	Null,
	None = Null,
	Player,
	Enemy,
}
