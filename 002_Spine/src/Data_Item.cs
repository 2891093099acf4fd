/// <summary>
/// 옛날 데이터.
/// </summary>
public struct Data_Item {
	public ItemType itemType;
	public int id;
	public BigInt count;
	public int rating;

	/// <summary>
	/// Builds an item with type, id and count; rating is left at its default of 0.
	/// </summary>
	public static Data_Item Make(ItemType _type, int _id, BigInt _count) {
		Data_Item rt = new Data_Item();

		rt.itemType = _type;
		rt.id = _id;
		rt.count = _count;

		return rt;
	}
}
