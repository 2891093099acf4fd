/// <summary>
/// What a Leaf_Notice watches.
/// </summary>
public enum ENoticeType
{
	ACHIEVEMENTS_FOR_BTN,
}
