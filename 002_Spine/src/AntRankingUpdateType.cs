/// <summary>
/// What an AntRanking updates.
/// </summary>
public enum AntRankingUpdateType
{
	Null,
	RankingRemainTime,
	RankingPvpRemainTime,
	BestRankingRemainTime,
}
