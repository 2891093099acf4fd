/*
 * Plays dungeon and expedition flows through GameRun's text commands and direct calls on UI
 * objects, then checks managers, saved data and the screen dump. Do wraps GameRun.Do, and WaitFor
 * advances game time in one-second steps. ToDungeonList and ToExpedition build a player past the
 * tutorials with extra heroes and open the window a test starts from; PickHeroesAndGo carries a
 * dungeon pick into the Dungeon scene. Day changes come from PRealDate.DebugAddDay, and restarts
 * follow SaveManager.ins.Save, so saved state carries across them.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

// Dungeon battle, dungeon sweep, leaving the dungeon, and expeditions.
public class DungeonTests
{
    // The start's commands; a tap that reaches no button fails the test.
    static string Do(string commands)
    {
        var output = GameRun.Do(commands);
        // The check covers the output of the whole batch, so a missed click on any line of a
        // multi-command string fails; screen text that itself held "click:" would fail too.
        Assert.DoesNotContain("click:", output);
        return output;
    }

    static string Screen() { return Do("screen"); }

    /// <summary>
    /// Tests ins for null first, so before the result window exists this gives false instead of
    /// throwing.
    /// </summary>
    static bool ResultShown() { return UiDungeonResult.ins != null && UiDungeonResult.ins.gameObject.activeSelf; }

    static void WaitFor(Func<bool> done, int seconds)
    {
        // Tests done before each one-second wait, up to seconds waits (400 allows 400 s of game
        // time); nothing is returned, so a timeout passes silently and the caller's next
        // assertions catch it.
        for (int i = 0; i < seconds && !done(); i++) Do("wait 1");
    }

    // A player past the tutorials with seven more heroes (positions 1 to 4) at the given level, free for the dungeon (four
    // given before them take the field's empty slots, as new heroes do in the campaign), and the dungeon window open on a
    // dungeon open today.
    static UiDungeonItem ToDungeonList(string user, int level = 1)
    {
        GameRun.ToGamePastTutorials(user);
        foreach (var h in new[] { 20, 22, 23, 30 }) IxvedexHero.ins.GiveHero(h, 1);
        foreach (var h in new[] { 1, 43, 2, 6, 10, 18, 5 })
        {
            IxvedexHero.ins.GiveHero(h, 1);
            // Raises from level 1 one step at a time: level 150 makes 149 calls, the default 1
            // makes none.
            for (int i = 1; i < level; i++) DataManager.ins.PlusHeroLevel(h, 1);
        }
        Assert.Contains("[UiDungeon]", Do("click UiBtnDungeon/UiBtn.OnClick\nscreen"));
        // First throws if no listed dungeon is open today, so the helper needs an open day on the
        // test date.
        return UnityEngine.Object.FindObjectsOfType<UiDungeonItem>().First(i => DungeonManager.ins.IsOpenDayByID(i.dungeonId));
    }

    static void PickHeroesAndGo()
    {
        Do("click UiHeroSelectedBox.Btn_Hero_AutoFill\nclick UiHeroSelectedBox.BtnSelectEnd");
        if (UiAsk.ins.gameObject.activeSelf) Do("click UiAsk.BtnYes"); // fewer than five fit today's dungeon
        Do("wait 5");
        Assert.Equal(SceneType.Dungeon, SceneInfo.currentScene);
    }

    [Fact]
    public void DungeonRunSpendsATicketAndBringsRelicsBackToGame()
    {
        // With level 150 heroes the run is expected to get past grade 1.
        var item = ToDungeonList("Dun1", 150);
        int id = item.dungeonId;
        item.BtnIntoTicket();
        Assert.Contains("[UiHeroSelectedBox]", Screen());
        PickHeroesAndGo();
        Assert.Equal(4, DataManager.ins.dungeonTicket);
        int banned = DicDungeon.dicData[id][0].ban_position;
        Assert.NotEmpty(DungeonManager.selectedHeros);
        // No picked hero may hold the dungeon's barred position, read from the first entry of its
        // data.
        Assert.DoesNotContain(DungeonManager.selectedHeros, h => DicHero.dicData[h].position == banned);

        WaitFor(ResultShown, 400);
        // Read from DungeonManager's statics before the reward is taken and the scene changes
        // back.
        int grade = DungeonManager.currentDungeonGrade, relic = DungeonManager.rewardId, count = DungeonManager.rewardCount;
        Assert.True(grade > 1);
        // Relics are five per grade reached, e.g. grade 3 gives 15.
        Assert.Equal(5 * grade, count);
        Assert.Contains(relic, DicDungeon.dicData[id][0].dropRelics);
        int before = RelicManager.ins.GetCurrentPiece(relic);

        Do("click UiDungeonResult.BtnNormalGain\nwait 10");
        Assert.Equal(SceneType.Game, SceneInfo.currentScene);
        Assert.Contains("[UiTopInfo]", Screen());
        Assert.Equal(before + count, RelicManager.ins.GetCurrentPiece(relic));
        Assert.Equal(4, TicketManager.ins.GetDungunTicket());
        // The grade reached is stored as the dungeon's last grade, which a sweep pays out on.
        Assert.Equal(grade, DataManager.ins.Get_Dungeon_Last_Stage(id));
    }

    [Fact]
    public void JemEntryPaysJemAndTheJemChoiceDoublesTheRelics()
    {
        var item = ToDungeonList("Dun2");
        // Exactly the first jem entry's price, 150, so the balance reads 0 once it is paid.
        DataManager.ins.PlusJewel(150);
        item.BtnIntoJem();
        PickHeroesAndGo();
        Assert.Equal(0, DataManager.ins.jewel.value);
        Assert.Equal(1, DataManager.ins.dungeonIntoCountByJem);
        Assert.Equal(5, TicketManager.ins.GetDungunTicket());

        WaitFor(ResultShown, 400);
        int relic = DungeonManager.rewardId, count = DungeonManager.rewardCount, grade = DungeonManager.currentDungeonGrade;
        int before = RelicManager.ins.GetCurrentPiece(relic);
        // The result board: the grade reached, its reward, and the jem price of taking it twice.
        var board = Screen();
        Assert.Contains("grade/AntDungeon/lbTarget: " + string.Format(DicMsg.ToMsg(20334), grade), board);
        Assert.Contains("reward/AntDungeon/lbTarget: " + string.Format(DicMsg.ToMsg(20336), grade, IxvedexName.GetItemName(DungeonManager.rewardType, relic), count), board);
        // The doubling's label shows twice the reward count, e.g. 10 for 5 relics.
        Assert.Contains("x2/AntDungeon/lbTarget: " + 2 * count, board);
        // With 0 jem the doubling is refused with message 20153 and the result window stays open.
        Do("click UiDungeonResult.BtnJemGain\nwait 1");
        Assert.Contains(DicMsg.ToMsg(20153), Screen());
        Assert.True(ResultShown());
        Do("click UiAsk.BtnYes");
        // Exactly 2 × count jem, so taking the doubled reward leaves 0.
        DataManager.ins.PlusJewel(2 * count);
        Do("click UiDungeonResult.BtnJemGain\nwait 10");
        Assert.Equal(SceneType.Game, SceneInfo.currentScene);
        Assert.Equal(before + 2 * count, RelicManager.ins.GetCurrentPiece(relic));
        Assert.Equal(0, DataManager.ins.jewel.value);
    }

    [Fact]
    public void EntryIsRefusedWithoutTicketsOrJemAndACancelledPickSpendsNothing()
    {
        var item = ToDungeonList("Dun3");
        // With no tickets the ticket entry stops at message 20142 and no picker opens.
        TicketManager.ins.SetTicket(0);
        item.BtnIntoTicket();
        Assert.Contains(DicMsg.ToMsg(20142), Screen());
        Assert.DoesNotContain("[UiHeroSelectedBox]", Screen());
        Do("click UiAsk.BtnYes");
        // With no jem the jem entry stops at message 20153 instead.
        item.BtnIntoJem();
        Assert.Contains(DicMsg.ToMsg(20153), Screen());
        Assert.DoesNotContain("[UiHeroSelectedBox]", Screen());
        Do("click UiAsk.BtnYes");

        TicketManager.ins.SetTicket(5);
        item.BtnIntoTicket();
        // Confirming with no hero picked raises the UiHeroPace001 message; answering and
        // cancelling returns to the list with tickets untouched.
        Do("click UiHeroSelectedBox.BtnSelectEnd");
        Assert.Contains(DicMsg.ToMsg(DicMsgId.UiHeroPace001), Screen());
        Do("click UiAsk.BtnYes\nclick UiHeroPieces.BtnCancel\nwait 1");
        Assert.Contains("[UiDungeon]", Screen());
        Assert.Equal(5, TicketManager.ins.GetDungunTicket());
        Assert.Equal(SceneType.Game, SceneInfo.currentScene);

        // DayOfWeek counts Sunday as 0; mapping it to 7 gives Monday 1 to Sunday 7, the numbering
        // compared with openDays.
        int today = (int)PRealDate.Time.DayOfWeek == 0 ? 7 : (int)PRealDate.Time.DayOfWeek;
        foreach (var kv in DicDungeon.dicData)
            Assert.Equal(kv.Value[0].openDays.Contains(today), DungeonManager.ins.IsOpenDayByID(kv.Key));
    }

    [Fact]
    public void ANewDayRefillsTicketsAndResetsTheJemPriceAndLastGrades()
    {
        GameRun.ToGamePastTutorials("Dun6");
        // Same-day state: one ticket left, two jem entries made, last grade 3 for dungeon 1, saved
        // before the restart.
        TicketManager.ins.SetTicket(1);
        DataManager.ins.dungeonIntoCountByJem = 2;
        DataManager.ins.Set_Dungeon_Last_Stage(1, 3);
        SaveManager.ins.Save();
        GameRun.Restart();
        GameRun.ToGameAgain();
        Assert.Equal(1, TicketManager.ins.GetDungunTicket());
        // After two jem entries the price stands at 250 the same day, against 150 once reset.
        Assert.Equal(250, TicketManager.ins.GetDungeonTicketJem());

        // After a one-day shift of PRealDate and a restart, tickets return to 5, the price to 150
        // and the last grade to 0.
        PRealDate.DebugAddDay(-1);
        SaveManager.ins.Save();
        GameRun.Restart();
        GameRun.ToGameAgain();
        Assert.Equal(5, TicketManager.ins.GetDungunTicket());
        Assert.Equal(150, TicketManager.ins.GetDungeonTicketJem());
        Assert.Equal(0, DataManager.ins.Get_Dungeon_Last_Stage(1));
    }

    [Fact]
    public void SweepGivesTheLastGradesRelicsWithoutABattle()
    {
        var item = ToDungeonList("Dun4");
        // A last grade of 3 gives a sweep of 5 × 3 = 15 relics.
        DataManager.ins.Set_Dungeon_Last_Stage(item.dungeonId, 3);
        Assert.Equal(5, TicketManager.ins.GetDungunTicket());
        // The ticket sweep spends one ticket and shows the result at once, without the Dungeon
        // scene.
        item.BtnIntoSubjugation();
        Assert.Equal(4, TicketManager.ins.GetDungunTicket());
        Assert.True(ResultShown());
        Assert.Equal(15, DungeonManager.rewardCount);
        int relic = DungeonManager.rewardId, before = RelicManager.ins.GetCurrentPiece(relic);
        Do("click UiDungeonResult.BtnNormalGain\nwait 1");
        Assert.Equal(before + 15, RelicManager.ins.GetCurrentPiece(relic));
        Assert.Contains("[UiItemsGet]", Screen());
        Assert.Equal(SceneType.Game, SceneInfo.currentScene);

        Do("click UiItemsGet.BtnClose");
        // The first Yes confirms the jem sweep; with 0 jem it is then refused with message 20153
        // and no result opens.
        item.BtnIntoJem_Subjugation();
        Do("click UiAsk.BtnYes");
        Assert.Contains(DicMsg.ToMsg(20153), Screen());
        Assert.False(ResultShown());
        Do("click UiAsk.BtnYes");
        // 150 pays the jem sweep and the other 30 pays the doubling: 180 → 30 → 0, for 2 × 15 = 30
        // relics.
        DataManager.ins.PlusJewel(150 + 30);
        item.BtnIntoJem_Subjugation();
        Do("click UiAsk.BtnYes\nwait 1");
        Assert.Equal(30, DataManager.ins.jewel.value);
        Assert.Equal(4, TicketManager.ins.GetDungunTicket());
        relic = DungeonManager.rewardId;
        before = RelicManager.ins.GetCurrentPiece(relic);
        Do("click UiDungeonResult.BtnJemGain\nwait 1");
        Assert.Equal(before + 30, RelicManager.ins.GetCurrentPiece(relic));
        Assert.Equal(0, DataManager.ins.jewel.value);

        // A jem sweep refused for want of jem leaves the next ticket sweep paying its ticket.
        Do("click UiItemsGet.BtnClose");
        item.BtnIntoJem_Subjugation();
        // The first Yes confirms, the second dismisses the refusal.
        Do("click UiAsk.BtnYes\nclick UiAsk.BtnYes");
        item.BtnIntoSubjugation();
        Assert.Equal(3, TicketManager.ins.GetDungunTicket());
    }

    [Fact]
    public void LeavingTheDungeonCountsAsALoss()
    {
        var item = ToDungeonList("Dun5");
        item.BtnIntoTicket();
        PickHeroesAndGo();
        // Back during the run asks with message 20337; No keeps the run going without a result.
        Do("wait 3\nback");
        Assert.Contains(DicMsg.ToMsg(20337), Screen());
        Do("click UiAsk.BtnNo\nwait 2");
        Assert.False(ResultShown());
        // The scene's own button asks the same; Yes ends the run as a loss at grade 1, so 5 × 1 =
        // 5 relics.
        Assert.Contains(DicMsg.ToMsg(20337), Do("click UiBtn.OnClick\nscreen"));
        Do("click UiAsk.BtnYes\nwait 3");
        Assert.True(ResultShown());
        Assert.Equal(1, DungeonManager.currentDungeonGrade);
        Assert.Equal(5, DungeonManager.rewardCount);
    }

    // A player with five rebirths (one expedition open) and six more heroes, on that expedition's panel.
    static void ToExpedition(string user)
    {
        GameRun.ToGamePastTutorials(user);
        foreach (var h in new[] { 1, 43, 2, 6, 10, 18 }) IxvedexHero.ins.GiveHero(h, 1);
        DataManager.ins.rebirthCount = 5;
        Assert.Contains(DicMsg.ToMsg(34001), Do("click UiBtnExpedition/UiBtn.OnClick\nscreen"));
        // The panel's first item opens the info for expedition index 1.
        UiExpedition.ins.items[0].onClick();
        Assert.Contains("[UiExpeditionInfo]", Screen());
        Assert.Equal(1, UiExpeditionInfo.ins.index);
    }

    /// <summary>
    /// Joins both reward counters so one string comparison notices a change in either.
    /// </summary>
    static string Rewards() { return DataManager.ins.gradeStone + "/" + DataManager.ins.skillPoint; }

    [Fact]
    public void ExpeditionSlotUnlockSendAndFinishEarlyForJem()
    {
        ToExpedition("Exp1");
        DataManager.ins.PlusJewel(50);
        // With one slot unlocked, hitting the second and confirming spends the 50 jem to unlock
        // it.
        UiExpeditionInfo.ins.onClick(ExpeditionType.Can);
        Assert.Equal(1, UiHeroSelectedBox.ins.unlockCount);
        UiHeroSelectedBox.ins.mItems[1].BtnHit();
        Do("click UiAsk.BtnYes");
        Assert.Equal(0, DataManager.ins.jewel.value);
        Assert.Equal(2, UiHeroSelectedBox.ins.unlockCount);
        Do("click UiHeroSelectedBox.Btn_Hero_AutoFill\nclick UiHeroSelectedBox.BtnSelectEnd\nwait 1");
        Assert.Equal(2, DataManager.ins.GetExpedition(1).heros.Count);
        Assert.Contains("[UiExpeditionInfo]", Screen());

        int cost = IxvedexCal.Expedition_Immediately_Require_Jewl(1);
        Assert.Contains("Expedition_Require_Jewel/lbTarget: x" + cost, Screen());
        // Finishing early with 0 jem: the first Yes confirms, then the refusal text appears and
        // the next Yes closes it.
        UiExpeditionInfo.ins.onClick(ExpeditionType.Not);
        Do("click UiAsk.BtnYes");
        Assert.Contains("금자가 부족합니다.", Screen());
        Do("click UiAsk.BtnYes");
        UiHeroDetail.ins.SetHero(DataManager.ins.GetExpedition(1).heros[0]);
        UiHeroDetail.ins.BringIn();
        // Ending the expedition from the hero's detail is refused with message 20171 and the
        // expedition stays.
        UiHeroDetail.ins.OnExpeditionEnd();
        Do("click UiAsk.BtnYes");
        Assert.Contains(DicMsg.ToMsg(20171), Screen());
        Assert.NotNull(DataManager.ins.GetExpedition(1));
        Do("click UiAsk.BtnYes\nclick UiHeroDetail.BtnCancel");
        // Exactly the early-finish price, so the balance ends at 0 as the expedition is cleared
        // and pays out.
        DataManager.ins.PlusJewel(cost);
        string before = Rewards();
        UiExpeditionInfo.ins.onClick(ExpeditionType.Not);
        Do("click UiAsk.BtnYes\nwait 1");
        Assert.Null(DataManager.ins.GetExpedition(1));
        Assert.Equal(0, DataManager.ins.jewel.value);
        Assert.NotEqual(before, Rewards());
        Assert.Contains("[UiItemsGet]", Screen());
    }

    [Fact]
    public void ExpeditionsCompleteOrRestartOnlyOnceTheirTimeIsUp()
    {
        ToExpedition("Exp2");
        UiExpeditionInfo.ins.onClick(ExpeditionType.Can);
        Do("click UiHeroSelectedBox.Btn_Hero_AutoFill\nclick UiHeroSelectedBox.BtnSelectEnd\nwait 1");
        Assert.NotNull(DataManager.ins.GetExpedition(1));
        // Before its time is up, completing all only shows message 20422.
        UiExpedition.ins.All_CompleteExpedition();
        Assert.Contains(DicMsg.ToMsg(20422), Screen());
        Do("click UiAsk.BtnYes");
        // A day later, restarting all pays rewards and sends the expedition out again, ending
        // after the new now.
        PRealDate.DebugAddDay(1);
        string before = Rewards();
        UiExpedition.ins.All_RestartExpedition();
        Assert.NotEqual(before, Rewards());
        Assert.True(DataManager.ins.GetExpedition(1).end > PRealDate.Time);
        PRealDate.DebugAddDay(1);
        before = Rewards();
        UiExpeditionInfo.ins.onClick(ExpeditionType.Restart);
        Assert.NotEqual(before, Rewards());
        Assert.True(DataManager.ins.GetExpedition(1).end > PRealDate.Time);
        Assert.Contains("[UiItemsGet]", Screen());
        PRealDate.DebugAddDay(1);
        before = Rewards();
        UiExpedition.ins.All_CompleteExpedition();
        Assert.NotEqual(before, Rewards());
        Assert.Null(DataManager.ins.GetExpedition(1));
    }

    [Fact]
    public void DungeonRowsShowTheBarredPositionTheTicketsAndTheClosedDays()
    {
        ToDungeonList("Dun7");
        var rows = Screen();
        foreach (var item in UnityEngine.Object.FindObjectsOfType<UiDungeonItem>())
        {
            var pos = IxvedexDesc.PositionName(DicDungeon.dicData[item.dungeonId][0].ban_position);
            Assert.Contains("banPosition/lbTarget: " + string.Format(DicMsg.ToMsg(20331), pos), rows);
            // The goBlind2 cover is active exactly on rows whose dungeon is closed today.
            Assert.Equal(!DungeonManager.ins.IsOpenDayByID(item.dungeonId), item.transform.Find("closedDay/goBlind2").gameObject.activeSelf);
        }
        Assert.Contains("tickets/lbTarget: 5/5", rows);
    }
}
