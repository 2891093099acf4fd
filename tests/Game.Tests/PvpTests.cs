/*
 * Plays PvP matches, ticket refills and ranking boards against the game server, reading results
 * from PvpData, DataManager, the active scene and the screen printout. A match needs an opponent
 * held on the server, so StoredPlayer first saves a player and plays one match before the tested
 * player enters. The server time in PRealDate is moved with SetClock or DebugAddDay to test
 * hourly, daily and weekly timers. BigInt values are compared through their printed form.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class PvpTests
{
    /// <summary>
    /// Each call adds a fresh UiBtn with the given action and fires it.
    /// </summary>
    static void Btn(EUiBtn a) { var b = new GameObject("UiBtn").AddComponent<UiBtn>(); b.action = a; b.OnClick(); }
    static string Scene() { return SceneManager.GetActiveScene().name; }
    /// <summary>
    /// The result is compared with gradeStone.ToString(), so the check is on the printed value.
    /// </summary>
    static string Plus(BigInt a, int n) { return (a + new BigInt(n)).ToString(); }
    /// <summary>
    /// The time is formatted as "yyyy-MM-dd HH:mm:ss" before being handed to PRealDate.
    /// </summary>
    static void SetClock(DateTime t) { PRealDate.SetTimeFromServer(t.ToString("yyyy-MM-dd HH:mm:ss")); }

    // From the Game scene: the PvP button, the hero pick (auto fill, fewer than five confirmed) and the match.
    static void EnterPvp()
    {
        // The tickets are filled first, so after one match the count is exactly PVP_TICKET_MAX -
        // 1.
        PvpData.SetTicketFull();
        // The final 8 s wait gives the PvP scene time to load.
        GameRun.Do("click UiPvpBtn.BtnHit\nwait 1\nclick UiHeroSelectedBox.Btn_Hero_AutoFill\nclick UiHeroSelectedBox.BtnSelectEnd\nwait 1\nclick UiAsk.BtnYes\nwait 8");
    }

    // A player whose game and party the server holds (the auto save, then a match of its own).
    static void StoredPlayer(string name)
    {
        GameRun.ToGamePastTutorials(name);
        // The wait after the save gives the upload time to reach the server before the match.
        SaveManager.ins.Save(null, false);
        GameRun.Do("wait 1");
        EnterPvp();
    }

    [Fact]
    public void PvpWinAgainstAnotherPlayerGivesStonesAndPoints()
    {
        StoredPlayer("PvpFoe1");
        GameRun.ToGamePastTutorials("PvpMe1");
        var stones = DataManager.ins.gradeStone;
        EnterPvp();
        Assert.Equal("PvP", Scene());
        // Entering a match spends one ticket.
        Assert.Equal(PvpData.PVP_TICKET_MAX - 1, PvpData.pvpTicket);
        var vs = GameRun.Do("screen");
        Assert.Contains("lbMyName: PvpMe1", vs);
        // The opponent shown is another player, never the player themself.
        Assert.DoesNotContain("lbEnemyName: PvpMe1", vs);

        GameRun.Do("wait 10");
        // Killing the enemy side ends the battle as a win.
        UnitManager.ins.Kill_Enemy();
        Assert.Contains("lbWinMent: " + DicMsg.ToMsg(20380), GameRun.Do("wait 5\nscreen"));
        Assert.Contains("lbCount: 20", GameRun.Do("click UiPvPResult.BtnNext\nwait 3\nscreen"));
        GameRun.Do("click UiItemsGet.BtnClose\nwait 10");
        Assert.Equal("Game", Scene());
        // A win adds 20 grade stones.
        Assert.Equal(Plus(stones, 20), DataManager.ins.gradeStone.ToString());
        // One ticket is spent, so the counter reads x9.
        Assert.Contains("lbPvpTicket: x9", GameRun.Do("screen"));

        // The PvP board shows the winner with the points the server added.
        Btn(EUiBtn.Ranking);
        var board = GameRun.Do("wait 2\nclick UiRanking.BtnPvpRanking\nwait 2\nscreen");
        Assert.Contains("lbUserName: PvpMe1", board);
        var mine = Array.Find(NetManager2.response_rankingPvp.listRanking, x => x.id == DataManager.gameId);
        // The point the server lists for this player exceeds PvpData.myPoint.
        Assert.True(mine.point > PvpData.myPoint);
    }

    [Fact]
    public void PvpNeedsATicketAndLeavingIsALoss()
    {
        GameRun.ToGamePastTutorials("PvpOut1");
        PvpData.SetTicketFull();
        // Spending more tickets than the maximum leaves 0.
        PvpData.SpendTicket(PvpData.PVP_TICKET_MAX + 1);
        Assert.Equal(0, PvpData.pvpTicket);
        Assert.Contains(DicMsg.ToMsg(20387), GameRun.Do("click UiPvpBtn.BtnHit\nwait 1\nscreen"));
        // With no ticket, the button shows message 20387 and the ready screen stays closed.
        Assert.False(UiPvpReady.ins.gameObject.activeSelf);
        GameRun.Do("click UiAsk.BtnYes\nwait 1");

        // Backing out of the hero pick closes the ready screen: no match, no ticket spent.
        PvpData.SetTicketFull();
        GameRun.Do("click UiPvpBtn.BtnHit\nwait 1\nclick UiHeroPieces.BtnCancel\nwait 1");
        Assert.False(UiPvpReady.ins.gameObject.activeSelf);
        Assert.Equal(PvpData.PVP_TICKET_MAX, PvpData.pvpTicket);

        // Leaving the match through its exit button, once confirmed, is a loss: 4 stones and no result line.
        var stones = DataManager.ins.gradeStone;
        EnterPvp();
        GameRun.Do("wait 10");
        Assert.Contains(DicMsg.ToMsg(20384), GameRun.Do("click BtnPvpExit/UiBtn.OnClick\nwait 1\nscreen"));
        // A match left through the exit button shows no win line.
        Assert.DoesNotContain("lbWinMent", GameRun.Do("click UiAsk.BtnYes\nwait 5\nscreen"));
        GameRun.Do("click UiPvPResult.BtnNext\nwait 3\nclick UiItemsGet.BtnClose\nwait 10");
        Assert.Equal("Game", Scene());
        // A loss adds 4 grade stones.
        Assert.Equal(Plus(stones, 4), DataManager.ins.gradeStone.ToString());

        // The PvP menu button goes straight into the PvP scene: no matching, no ticket.
        int tickets = PvpData.pvpTicket;
        Btn(EUiBtn.PvP);
        GameRun.Do("wait 8");
        Assert.Equal("PvP", Scene());
        // The ticket count is unchanged after the menu button.
        Assert.Equal(tickets, PvpData.pvpTicket);
    }

    [Fact]
    public void TicketsComeBackOneAnHourAndAllAtSixPm()
    {
        GameRun.ToGamePastTutorials("PvpTkt1");
        PvpData.SetTicketFull();
        PvpData.SpendTicket(5);
        // With 5 tickets spent, the timer to the next ticket shows 00:59:5x.
        Assert.Contains("lbText: 00:59:5", GameRun.Do("wait 2\nscreen"));
        SetClock(PRealDate.Time.AddHours(1));
        // One hour later, one ticket has come back: 5 + 1 = 6.
        Assert.Contains("lbPvpTicket: x6", GameRun.Do("wait 2\nscreen"));
        SetClock(PRealDate.Time.AddDays(2));
        GameRun.Do("wait 2");
        // Two days on, the first check gives back only one ticket, bringing the count to 7.
        Assert.Equal(7, PvpData.pvpTicket);
        // After another 61 s the counter reads x10.
        Assert.Contains("lbPvpTicket: x10", GameRun.Do("wait 61\nscreen"));
    }

    [Fact]
    public void RankingBoardListsTheStoredPlayers()
    {
        GameRun.ToGamePastTutorials("RankA1");
        // RankA1 is set to stage 400 and opens the board. The later listing of RankA1 with 400
        // points depends on this visit.
        DataManager.ins.SetStage(400);
        Btn(EUiBtn.Ranking);
        GameRun.Do("wait 2");
        GameRun.ToGamePastTutorials("RankB1");
        Btn(EUiBtn.Ranking);
        var normal = GameRun.Do("wait 2\nscreen");
        Assert.Contains("lbUserName: RankA1", normal);
        Assert.Contains("lbRankPoint: 400", normal);
        Assert.Contains("lbUserName: RankB1", normal);
        var best = GameRun.Do("click UiRanking.BtnBestRanking\nwait 2\nscreen");
        Assert.Contains("lbUserName: RankB1", best);
        Assert.Contains("lbBestStage: " + DataManager.ins.bestStage, best);
        // The PvP tab lists only its own players: a row with no entry shows no name, not the Best tab's.
        Assert.DoesNotContain("lbUserName: RankB1", GameRun.Do("click UiRanking.BtnPvpRanking\nwait 2\nscreen"));

        // The dungeon tab only shows a message, which must be closed before the next tap.
        Assert.Contains("베타 버전에서는", GameRun.Do("click UiRanking.BtnDungeonRanking_1\nwait 1\nscreen"));
        GameRun.Do("click UiAsk.BtnYes\nwait 1");
        // BtnReadyUpdate shows message 20346.
        Assert.Contains(DicMsg.ToMsg(20346), GameRun.Do("click UiRanking.BtnReadyUpdate\nwait 1\nscreen"));
        GameRun.Do("click UiAsk.BtnYes\nwait 1\nclick UiRanking.BtnClose\nwait 1");
        Assert.False(UiRanking.ins.gameObject.activeSelf);
    }

    [Fact]
    public void RankingPointsAreUploadedEveryTwentyMinutes()
    {
        GameRun.ToGamePastTutorials("RankUp1");
        DataManager.ins.SetStage(500);
        // The 1210 s wait is longer than 20 minutes (1200 s), so one upload has run without the
        // board being opened.
        GameRun.Do("wait 1210");
        GameRun.ToGamePastTutorials("RankUp2");
        Btn(EUiBtn.Ranking);
        var board = GameRun.Do("wait 2\nscreen");
        // Another player sees RankUp1 on the board, which shows the upload reached the server.
        Assert.Contains("lbUserName: RankUp1", board);
    }

    [Fact]
    public void RankingRewardDailyAndPvpRewardWeekly()
    {
        // A stored player has a PvP record, which the weekly reward needs.
        StoredPlayer("RankRw1");
        GameRun.Restart();
        GameRun.ToGameAgain();
        var stones = DataManager.ins.gradeStone;
        int jewel = (int)DataManager.ins.jewel;
        // Eight days puts the clock past both a new day and a new week. The 60 s wait lets the
        // reward checks run.
        PRealDate.DebugAddDay(8);
        var screen = GameRun.Do("wait 60\nscreen");
        Assert.Contains("[UiRankingReward]", screen);
        Assert.Contains("lbCount: x" + RankingRewardManager.ins.rewardCount, screen);
        // The grade stones grow by exactly rewardCount.
        Assert.Equal(Plus(stones, RankingRewardManager.ins.rewardCount), DataManager.ins.gradeStone.ToString());
        Assert.Contains("[UiRankingPvpReward]", screen);
        Assert.True((int)DataManager.ins.jewel > jewel);
        // The jem counter shows exactly the jem gained.
        Assert.Contains("lbValue: x" + ((int)DataManager.ins.jewel - jewel), screen);
        // Each is given once: the day is marked, the next week starts over.
        Assert.False(RankingRewardManager.ins.RewardGainAbleDay());
        Assert.False(PvpRewardChecker.ins.IsNewWeek());
    }

    [Fact]
    public void RankingButtonOpensTheBoardAgainOnceClosed()
    {
        GameRun.ToGamePastTutorials("RankBtn1");
        // Two rounds show that the button still opens the board after it has been closed once.
        for (int i = 0; i < 2; i++)
        {
            Assert.Contains("lbUserName: RankBtn1", GameRun.Do("click UiBtnRanking/UiBtn.OnClick\nwait 2\nscreen"));
            GameRun.Do("click UiRanking.BtnClose\nwait 1");
            Assert.False(UiRanking.ins.gameObject.activeSelf);
        }
    }
}
