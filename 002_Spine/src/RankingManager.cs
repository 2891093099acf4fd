/*
 * Stores the player's rank, computes the rank point sent for ranking, and throttles three kinds of
 * ranking refresh (normal, PVP and best), all sharing one 14400-unit interval measured with
 * Time.realtimeSinceStartup.
 */
using UnityEngine;

public class RankingManager : MonoBehaviour
{
    public static RankingManager ins { get; private set; }
    /// <summary>
    /// Reset to 0 in Awake; HasRank treats 0 as having no rank.
    /// </summary>
    public static int playerRank { get; private set; }
    public static bool HasRank()
    {
        return playerRank > 0;
    }

    public long GetRankPoint()
    {
        long pointScenario = RebirthScenarioManager.ins.GetScenarioWatchedCountForRanking(); // 클리어한 시나리오의 수가 곧 점수다.
        long pointStage = DataManager.ins.stage; // 현재 시작할 스테이지(가장 깊게 도전중인 스테이지)가 곧 점수다. (일반 유저와는 247 시스템이 있으므로 전혀 다르다.)

        // One watched scenario is worth ten stages. For example, 3 scenarios at stage 57 gives
        // 3*10 + 57 = 87.
        return pointScenario * 10 + pointStage; // 1 시나리오를 클리어 = 스테이지 10단계 분량의 점수다.
    }

    const float IntervalUpdateRank = 14400;
    /// <summary>
    /// -1 marks "never updated", which lets CanRankingUpdate pass at once.
    /// </summary>
    static float mLastRankingUpdateTime = -1;

    void Awake()
    {
        RankingManager.ins = this;
        RankingManager.playerRank = 0;
    }
    void OnDestroy()
    {
        if (RankingManager.ins == this)
            RankingManager.ins = null;
    }

    public void CatchMyRank(ServerData_Ranking _serverData)
    {
        if (_serverData == null)
            return;

        // If the player's id is not in the list, the previous playerRank is kept.
        foreach(var item in _serverData.listRanking)
        {
            if(item.id == DataManager.gameId)
            {
                RankingManager.playerRank = item.rank;
                break;
            }
        }
    }

    public static void SetLastRankingUpdateTime()
    {
        mLastRankingUpdateTime = Time.realtimeSinceStartup;
    }
    public static float remainRanking
    {
        get
        {
            // Before the first update the timestamp is -1, so after 100 seconds the remaining time
            // is 14400 - 101 = 14299; the result is clamped at 0.
            return Mathf.Max(0, IntervalUpdateRank - (Time.realtimeSinceStartup - mLastRankingUpdateTime));
        }
    }

    static float mLastPvpRankingUpdateTime = -1;
    public static float remainRankingPvp
    {
        get
        {
            return Mathf.Max(0, IntervalUpdateRank - (Time.realtimeSinceStartup - mLastPvpRankingUpdateTime));
        }
    }
    public static bool CanRankingUpdate()
    {
        if (mLastRankingUpdateTime < 0)
            return true;

        // The comparison is strict, so a refresh is allowed only after more than the full interval
        // has passed.
        if (Time.realtimeSinceStartup - mLastRankingUpdateTime > IntervalUpdateRank)
            return true;

        return false;
    }

    public static bool CanPvpRankingUpdate()
    {
        if (mLastPvpRankingUpdateTime < 0)
            return true;

        if (Time.realtimeSinceStartup - mLastPvpRankingUpdateTime > IntervalUpdateRank)
            return true;

        return false;
    }

    static float mLastBestRankingUpdateTime = -1;
    public static float remainBestRanking
    {
        get
        {
            return Mathf.Max(0, IntervalUpdateRank - (Time.realtimeSinceStartup - mLastBestRankingUpdateTime));
        }
    }
    public static void SetLastPvpRankingUpdateTime()
    {
        mLastPvpRankingUpdateTime = Time.realtimeSinceStartup;
    }
    public static void SetLastBestRankingUpdateTime()
    {
        mLastBestRankingUpdateTime = Time.realtimeSinceStartup;
    }

    public static bool CanBestRankingUpdate()
    {
        if (mLastBestRankingUpdateTime < 0)
            return true;

        if (Time.realtimeSinceStartup - mLastBestRankingUpdateTime > IntervalUpdateRank)
            return true;

        return false;
    }
}
