/// <summary>
/// Kinds of field drops.
/// </summary>
public enum eItemType
{
	GOLD,
	JEM,
	GRADE_UP_STONE,
	PIECE,
}
