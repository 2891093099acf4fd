/// <summary>
/// What a Leaf_HeroInfo_Last updates.
/// </summary>
public enum Leaf_HeroInfo_UpdateType
{
	Null,
	RatingUpPersent,
}
