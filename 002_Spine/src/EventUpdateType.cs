/// <summary>
/// What a Leaf_Shop_Bonus shows.
/// </summary>
public enum EventUpdateType
{
	JEM,
	GRADESTONE,
}
