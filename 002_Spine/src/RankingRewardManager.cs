/*
 * Fetches the ranking from the server, finds the player's entry and turns the rank into a
 * grade-stone reward. The reward can be claimed once per day, and the claimed day is stored in
 * DataManager.
 */
using UnityEngine;
using System.Collections;

public class RankingRewardManager : MonoBehaviour
{
    public static RankingRewardManager ins { get; private set; }

    public bool hasRanking { get; private set; } = false;
    public int lastMyRanking { get; private set; } = 0;

    public int rewardCount { get; private set; } = 0;

    void Awake()
    {
        RankingRewardManager.ins = this;
    }
    void OnDestroy()
    {
        if (RankingRewardManager.ins == this)
            RankingRewardManager.ins = null;
    }

    void CalReward()
    {
        // Maps rank to a tier and then doubles it. Rank 15 falls in the 21 tier and gives 50*2 =
        // 100; rank 12000 gives 5*2 = 10.
        if (lastMyRanking == 1) rewardCount = 75;
        else if (lastMyRanking == 2) rewardCount = 70;
        else if (lastMyRanking == 3) rewardCount = 65;
        else if (lastMyRanking == 4) rewardCount = 60;
        else if (lastMyRanking <= 11) rewardCount = 55;
        else if (lastMyRanking <= 21) rewardCount = 50;
        else if (lastMyRanking <= 51) rewardCount = 45;
        else if (lastMyRanking <= 101) rewardCount = 40;
        else if (lastMyRanking <= 201) rewardCount = 35;
        else if (lastMyRanking <= 501) rewardCount = 30;
        else if (lastMyRanking <= 1001) rewardCount = 25;
        else if (lastMyRanking <= 2001) rewardCount = 20;
        else if (lastMyRanking <= 5001) rewardCount = 15;
        else if (lastMyRanking <= 10000) rewardCount = 10;
        else rewardCount = 5;

        rewardCount *= 2;
    }

    /// <summary>
    /// Polls every 0.1 seconds until the request callback clears _waiting. A failed request leaves
    /// hasRanking and rewardCount unchanged.
    /// </summary>
    public IEnumerator StartGetRewardFromServer()
    {
        bool _waiting = true;

        NetManager2.Get().Request_Ranking2(true, (PResult _r) =>
        {
            if (_r.isSuccess)
            {
                foreach (var item in NetManager2.lastest_ServerData_Ranking.listRanking)
                {
                    // 자신
                    if (item.HasData() && item.id.Equals(DataManager.gameId))
                    {
                        lastMyRanking = item.rank;
                        hasRanking = true;

                        CalReward();
                    }
                }
				// Runs on every successful reply, whether or not the player's entry was found.
				IxvedexETC.TryUserBan();
			}
			
            _waiting = false;
            return;
        });

        while (_waiting)
        {
            yield return new WaitForSeconds(0.1f);
        }

        yield return null;
    }

    public void GainReward()
    {
        DataManager.ins.PlusGradeStone(rewardCount);
        // Only the day of the month is stored, and RewardGainAbleDay compares only that number.
        DataManager.ins.SetLastRankingRewardGainDay(PRealDate.Time.Day);
    }

    public bool HasReward()
    {
        return hasRanking;
    }

    public bool RewardGainAbleDay()
    {
        if (DataManager.ins.lastRankingRewardGainDay != PRealDate.Time.Day)
        {
            return true;
        }

        return false;
    }
}
