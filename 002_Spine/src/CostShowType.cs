/// <summary>
/// How Leaf_HeroInfo_Cost shows a cost.
/// </summary>
public enum CostShowType
{
	HAVE_NEED,
}
