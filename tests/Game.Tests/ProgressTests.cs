/*
 * Drives the game the way a player would, through GameRun script commands ("click", "wait",
 * "screen"), lobby actions and direct manager calls. It then checks the result in DataManager,
 * GaeBal, RelicManager and QuestManager and in the text printout of the visible windows. Each test
 * starts its own player under a distinct name through ToGamePastTutorials, so every test runs on a
 * fresh save. Where a value must persist, the test saves, then calls Restart followed by
 * ToGameAgain and reads the value back.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// Progression: the castle (GaeBal) and its gold, relics, rebirth, daily quests and achievements, in the Game scene.
public class ProgressTests
{
    /// <summary>
    /// Each call adds a new UiBtn object and sets its action before OnClick, so the click
    /// dispatches exactly that action without needing a lobby button in the scene.
    /// </summary>
    static void Press(EUiBtn action) { var b = new GameObject("UiBtn").AddComponent<UiBtn>(); b.action = action; b.OnClick(); }
    /// <summary>
    /// First throws when nothing matches, so a row that isn't on screen fails the test here rather
    /// than later. FindObjectsOfType only sees active objects, so the right relic tab must be open
    /// first.
    /// </summary>
    static T Row<T>(System.Func<T, bool> match) where T : Object { return Object.FindObjectsOfType<T>().First(match); }

    [Fact]
    public void CastlePaysGoldOnItsTimerAndLevelsUpForGold()
    {
        GameRun.ToGamePastTutorials("Prog1");
        int paid = 0;
        // Only GAEBAL_GIVE_GOLD messages are counted. Payouts made before this subscription are
        // not counted.
        GaeBal.ins.onMessage += m => { if (m == EState.GAEBAL_GIVE_GOLD) paid++; };
        GameRun.Do("wait 30.5");
        // The window allows one extra payout, for a timer tick that lands on the edge of the 30.5
        // s.
        Assert.InRange(paid, 3, 4);
        // At level 1 each payout shows +10, the base reward that the upgrade below doubles.
        Assert.Contains("lbGold: +10", GameRun.Do("screen"));

        DataManager.ins.PlusGold(new BigInt(1000), false);
        var before = DataManager.ins.gold;
        GameRun.Do("click UiGaeBal.BtnUpgrade");
        Assert.Equal(2, GaeBal.ins.level);
        // The first upgrade costs exactly 50, the price the castle label shows at level 1.
        Assert.Equal(before - new BigInt(50), DataManager.ins.gold);
        // The reward goes from 10 at level 1 to 20 at level 2.
        Assert.Equal(new BigInt(20), GaeBal.ins.rewardGold);

        // The level is kept in the save.
        SaveManager.ins.Save();
        // The reload rebuilds the castle from the save, so the two asserts below read restored
        // state and not the values held in memory.
        GameRun.Restart();
        GameRun.ToGameAgain();
        Assert.Equal(2, GaeBal.ins.level);
        // The price of the next upgrade is 55, so the cost grows from 50 to 55 per level.
        Assert.Equal(new BigInt(55), GaeBal.ins.upgradeGold);
    }

    [Fact]
    public void CastleUpgradeRefusesWithoutGoldAndBuysInPacks()
    {
        GameRun.ToGamePastTutorials("Prog2");
        DataManager.ins.SetGold(new BigInt(10));
        // Both a tap and a 1 s hold are tried with 10 gold, which is below the 50 an upgrade
        // costs. Neither may buy a level or spend any gold.
        GameRun.Do("click UiGaeBal.BtnUpgrade\nclick UiGaeBal.HitUpgradePress\nwait 1\nclick UiGaeBal.HitUpgradeRelease");
        Assert.Equal(1, GaeBal.ins.level);
        Assert.Equal(new BigInt(10), DataManager.ins.gold);

        // Fast taps open the 1/10/100 pack; x10 costs what its item shows, x100 buys what the gold covers.
        DataManager.ins.SetGold(new BigInt(100000));
        // The three taps run with no waits between them, so they count as fast taps. Each tap also
        // buys a level, which takes the castle from 1 to 4 before the pack opens.
        GameRun.Do("click UiGaeBal.BtnUpgrade\nclick UiGaeBal.BtnUpgrade\nclick UiGaeBal.BtnUpgrade");
        Assert.Contains("[UiLevelUpPack]", GameRun.Do("screen"));
        var before = DataManager.ins.gold;
        // The x10 price is read before buying, because it depends on the current level.
        var cost10 = LevelUpGoldCatchSystem.ins.GetGaebalUpgrade_10();
        GameRun.Do("click UiLevelUpPack.HitItem 10");
        // The castle is at 4 after the three taps, and 4 + 10 = 14.
        Assert.Equal(14, GaeBal.ins.level);
        Assert.Equal(before - cost10, DataManager.ins.gold);
        GameRun.Do("click UiLevelUpPack.HitItem 100");
        Assert.InRange(GaeBal.ins.level, 15, 112);
        // The gold left is below the next price, which shows the x100 item stopped when the gold
        // ran out.
        Assert.True(DataManager.ins.gold < GaeBal.ins.upgradeGold);
        GameRun.Do("wait 4.5"); // 3 s, then the close clip
        Assert.DoesNotContain("[UiLevelUpPack]", GameRun.Do("screen"));

        // Holding the button buys a level every 0.2 s until it is released.
        DataManager.ins.PlusGold(new BigInt(10000000), false);
        int level = GaeBal.ins.level;
        // The button is held 0.9 s and gains five levels. The trailing one-second wait after the
        // release checks that buying stops once the button is let go.
        GameRun.Do("click UiGaeBal.HitUpgradePress\nwait 0.9\nclick UiGaeBal.HitUpgradeRelease\nwait 1");
        Assert.Equal(level + 5, GaeBal.ins.level);
    }

    [Fact]
    public void RelicOpensWithFivePiecesAndSpeedsUpTheCastle()
    {
        GameRun.ToGamePastTutorials("Prog3");
        Press(EUiBtn.RELIC_SHOW);
        // The Wi tab lists only its own relics, and Row can find only the rows that are shown.
        GameRun.Do("click UiRelic.BtnPositionWi");
        Assert.Contains("[UiRelic]", GameRun.Do("screen"));
        Assert.Equal(new[] { 3, 4, 12, 13, 14 }, Object.FindObjectsOfType<UiRelicItem>().Select(i => i.relicId).OrderBy(i => i));

        // Five pieces is exactly the cost of level 0 to 1, so the level-up spends them all.
        IxvedexReward.GiveItem(ItemType.Relic, 4, new BigInt(5));
        Row<UiRelicItem>(i => i.relicId == 4).BtnLevelUp();
        Assert.Equal(1, RelicManager.ins.GetCurrentLevel(4));
        Assert.Equal(0, RelicManager.ins.GetCurrentPiece(4));
        // Level 1 of relic 4 sets gaebalTimeDown to 50.
        Assert.Equal(50, RelicManager.ins.gaebalTimeDown);
        int paid = 0;
        // This handler counts every castle message, not only the gold ones.
        GaeBal.ins.onMessage += m => paid++;
        GameRun.Do("wait 10.1");
        // The castle pays 2 or 3 times in 10.1 s here, against 3 or 4 times in 30.5 s without the
        // relic, so its timer runs faster.
        Assert.InRange(paid, 2, 3);

        // No pieces: refused with a message; then level 1 -> 2 takes level x 5 = 5 pieces.
        Row<UiRelicItem>(i => i.relicId == 4).BtnLevelUp();
        Assert.Contains("[UiAsk]", GameRun.Do("screen"));
        Assert.Equal(1, RelicManager.ins.GetCurrentLevel(4));
        // The message must be dismissed before the next tap can reach the relic row.
        GameRun.Do("click UiAsk.BtnYes");
        IxvedexReward.GiveItem(ItemType.Relic, 4, new BigInt(7));
        Row<UiRelicItem>(i => i.relicId == 4).BtnLevelUp();
        Assert.Equal(2, RelicManager.ins.GetCurrentLevel(4));
        // Seven pieces were given and the level-up took five, which leaves 2.
        Assert.Equal(2, RelicManager.ins.GetCurrentPiece(4));
        // The step from level 2 to 3 takes 2 × 5 = 10 pieces.
        Assert.Equal(10, RelicManager.ins.GetUpgradePiece(4));
        // Its row tells the pieces the next level needs and those held.
        Assert.Contains("needed/lbTarget: " + GameRun.Filled(20295, 10) + "\n  held/lbTarget: " + GameRun.Filled(20296, 2), GameRun.Do("screen"));
    }

    [Fact]
    public void RelicBonusesCutCastleCostAndRaiseItsReward()
    {
        GameRun.ToGamePastTutorials("Prog4");
        Press(EUiBtn.RELIC_SHOW);
        IxvedexReward.GiveItem(ItemType.Relic, 10, new BigInt(5));
        IxvedexReward.GiveItem(ItemType.Relic, 13, new BigInt(5));
        // Relic 10 sits under the Chok tab and relic 13 under the Wi tab. Each tab must be open
        // before Row can find its relic's row.
        GameRun.Do("click UiRelic.BtnPositionChok");
        Row<UiRelicItem>(i => i.relicId == 10).BtnLevelUp();
        GameRun.Do("click UiRelic.BtnPositionWi");
        Row<UiRelicItem>(i => i.relicId == 13).BtnLevelUp();
        // With both relics at level 1, the upgrade cost falls from 50 to 25 and the reward rises
        // from 10 to 15.
        Assert.Equal(new BigInt(25), GaeBal.ins.upgradeGold);
        Assert.Equal(new BigInt(15), GaeBal.ins.rewardGold);

        // Exactly 25 gold is left in the purse. The zero balance afterwards shows the lowered
        // price is what the upgrade actually charges.
        DataManager.ins.SetGold(new BigInt(25));
        GameRun.Do("click UiRelic.BtnClose\nclick UiGaeBal.BtnUpgrade");
        Assert.Equal(2, GaeBal.ins.level);
        Assert.Equal(new BigInt(0), DataManager.ins.gold);
    }

    /// <summary>
    /// The loop calls PlusStage 39 times, so a player who starts at stage 1 ends at stage 40.
    /// </summary>
    static void ReachStage40()
    {
        for (int i = 1; i < 40; i++) DataManager.ins.PlusStage();
    }

    [Fact]
    public void RebirthResetsTheRunForRewardsAndReloadsTheGame()
    {
        GameRun.ToGamePastTutorials("Prog5");
        ReachStage40();
        var sp = DataManager.ins.skillPoint;
        // The castle is bought up to level 2 here, so the reset back to level 1 can be seen after
        // rebirth. The purchase leaves 0 gold.
        DataManager.ins.SetGold(new BigInt(50));
        GameRun.Do("click UiGaeBal.BtnUpgrade");
        Press(EUiBtn.ReBirth);
        GameRun.Do("wait 1");
        var screen = GameRun.Do("screen");
        Assert.Contains("[UiRebirthTry]", screen);
        // Before confirming, the window previews the rewards: 8.00K gold and 20 skill points.
        Assert.Contains("antItem1/lbCount: 8.00K", screen);
        Assert.Contains("antItem2/lbCount: 20", screen);

        // The scene is kept so the test can later show that a new GameScene instance replaced it.
        var scene = GameScene.ins;
        GameRun.Do("click UiRebirthTry.BtnRebirth\nwait 2");
        Assert.Contains("[UiRebirthComplete]", GameRun.Do("screen"));
        Assert.Equal(1, DataManager.ins.rebirthCount);
        Assert.Equal(1, DataManager.ins.stage);
        Assert.Equal(sp + new BigInt(20), DataManager.ins.skillPoint);
        // The gold was 0 before rebirth, so the 8000 here matches the previewed 8.00K.
        Assert.Equal(new BigInt(8000), DataManager.ins.gold);
        Assert.Equal(1, GaeBal.ins.level);
        // The rebirth has picked a leader.
        Assert.NotEqual(0, DataManager.ins.leader);

        // After BtnOK and the 10 s wait, the game reloads.
        GameRun.Do("click UiRebirthComplete.BtnOpen\nwait 3\nclick UiRebirthComplete.BtnOK\nwait 10");
        Assert.NotSame(scene, GameScene.ins);
        Assert.NotNull(GameScene.ins);
        Assert.Equal(1, DataManager.ins.rebirthCount);
        Assert.Contains("lbStage: STAGE 1", GameRun.Do("screen"));
    }

    [Fact]
    public void RebirthWithMoreRewardNeedsFiftyJemAndDoublesSkillPoints()
    {
        GameRun.ToGamePastTutorials("Prog6");
        ReachStage40();
        var sp = DataManager.ins.skillPoint;
        Press(EUiBtn.ReBirth);
        // The player has no jem, so confirming the 50-jem option only shows message 20153 and the
        // rebirth count stays 0.
        GameRun.Do("wait 1\nclick UiRebirthTry.BtnRebirthWithMoreReward\nclick UiAsk.BtnYes\nwait 1");
        Assert.Equal(0, DataManager.ins.rebirthCount);
        Assert.Contains(DicMsg.ToMsg(20153), GameRun.Do("screen"));

        DataManager.ins.PlusJewel(60);
        // The first BtnYes closes the earlier message. The rebirth then goes through.
        GameRun.Do("click UiAsk.BtnYes\nclick UiRebirthTry.BtnRebirthWithMoreReward\nclick UiAsk.BtnYes\nwait 2");
        Assert.Equal(1, DataManager.ins.rebirthCount);
        // The 20 base skill points are doubled to 40.
        Assert.Equal(sp + new BigInt(40), DataManager.ins.skillPoint);
        // The 60 jem minus the 50 spent leaves 10.
        Assert.Equal(10, (int)DataManager.ins.jewel);

        // The leader reroll costs 5 jem, then 6: with 5 left the second one asks to go to the jem shop.
        GameRun.Do("click UiRebirthComplete.BtnOpen\nwait 3\nclick UiRebirthComplete.BtnAgainByJem\nwait 3");
        // The first reroll takes 5 of the 10 jem.
        Assert.Equal(5, (int)DataManager.ins.jewel);
        GameRun.Do("click UiRebirthComplete.BtnAgainByJem");
        // The second reroll costs 6, and only 5 are left, so nothing is spent.
        Assert.Equal(5, (int)DataManager.ins.jewel);
        Assert.Contains(DicMsg.ToMsg(20056), GameRun.Do("screen"));
    }

    [Fact]
    public void RebirthWithAnAdDoublesSkillPointsForFree()
    {
        GameRun.ToGamePastTutorials("Prog7");
        ReachStage40();
        var sp = DataManager.ins.skillPoint;
        Press(EUiBtn.ReBirth);
        GameRun.Do("wait 1\nclick UiRebirthTry.BtnRebirthWithAdsForSP\nwait 2");
        Assert.Equal(1, DataManager.ins.rebirthCount);
        // The ad option also gives 40 skill points, twice the base 20, and spends no jem.
        Assert.Equal(sp + new BigInt(40), DataManager.ins.skillPoint);
        Assert.Contains("[UiRebirthComplete]", GameRun.Do("screen"));
    }

    [Fact]
    public void DailyQuestCountsEventsAndPaysOnGain()
    {
        GameRun.ToGamePastTutorials("Prog8");
        Press(EUiBtn.QuestShow);
        var screen = GameRun.Do("screen");
        Assert.Contains("[UiQuest]", screen);
        var quest = QuestManager.ins.GetQuestItem(2);
        Assert.Equal(QuestState.PLAYING, quest.questState);
        // Its row: title, progress and reward; in progress, it shows the instant complete's jem price, not the gain button.
        var row = GameRun.Window(screen, "resItem(Clone)02");
        Assert.Contains("title/target1: " + DicQuest.GetTitle(2), row);
        Assert.Contains("(0 / 10)", row);
        Assert.Contains("reward/target1: x" + QuestManager.ins.GetRewardCount(2), row);
        // While the quest is in progress, the row shows target2, the jem price for finishing at
        // once. Target1, the gain state, is absent.
        Assert.Contains("state/target2/complete/target1: x " + QuestManager.ins.GetCompleteJam(2), row);
        Assert.DoesNotContain("state/target1/", row);

        int hero = DataManager.ins.equipHero1[0];
        DataManager.ins.PlusGold(new BigInt(1000000), false);
        // Ten level-ups of the first equipped hero fill the 0 / 10 goal. The gold added above pays
        // for them.
        for (int i = 0; i < 10; i++) IxvedexHero.LevelUpgrade(hero);
        Assert.Equal(QuestState.WAIT_GAIN, quest.questState);
        row = GameRun.Window(GameRun.Do("screen"), "resItem(Clone)02");
        Assert.Contains("(10 / 10)", row);
        Assert.Contains("state/target1/gain/target1: x" + QuestManager.ins.GetRewardCount(2), row);
        Assert.DoesNotContain("state/target2/", row);

        var sp = DataManager.ins.skillPoint;
        var stone = DataManager.ins.gradeStone;
        GameRun.Do("click UiQuest.TryGainAll\nwait 1");
        Assert.Equal(QuestState.WAIT_RESET, quest.questState);
        // After the gain, the row counts down from 23:59. Only the hours and minutes are matched,
        // so the seconds can vary.
        Assert.Contains("state/target3/timer/target1: 23:59:", GameRun.Window(GameRun.Do("screen"), "resItem(Clone)02"));
        // The reward may be paid as either of two kinds, so the test accepts 10 skill points or 30
        // grade stones.
        Assert.True(DataManager.ins.skillPoint == sp + new BigInt(10) || DataManager.ins.gradeStone == stone + new BigInt(30));
        Assert.Contains("[UiItemsGet]", GameRun.Do("screen"));

        // Nothing left to gain: a message, no reward.
        GameRun.Do("click UiQuest.TryGainAll");
        Assert.Contains(IxvedexGameMessage.ToMessage(eGameMessage.QUEST_GAIN_NOTHING), GameRun.Do("screen"));
    }

    [Fact]
    public void QuestCompleteAndResetCostJem()
    {
        GameRun.ToGamePastTutorials("Prog9");
        Press(EUiBtn.QuestShow);
        var quest = QuestManager.ins.GetQuestItem(9);
        // With no jem, confirming the instant complete only shows message 20153 and leaves the
        // quest PLAYING.
        Row<UiQuestItem>(i => i.index == 9).BtnCompleteJem();
        GameRun.Do("click UiAsk.BtnYes");
        Assert.Equal(QuestState.PLAYING, quest.questState);
        Assert.Contains(DicMsg.ToMsg(20153), GameRun.Do("screen"));

        GameRun.Do("click UiAsk.BtnYes");
        // The player is given exactly final_complete_jam. The 0 left afterwards shows that this
        // amount is the whole price.
        DataManager.ins.PlusJewel(quest.final_complete_jam);
        Row<UiQuestItem>(i => i.index == 9).BtnCompleteJem();
        GameRun.Do("click UiAsk.BtnYes");
        Assert.Equal(QuestState.WAIT_GAIN, quest.questState);
        Assert.Equal(0, (int)DataManager.ins.jewel);

        // A gained quest waits 24 h; skipping the wait costs the remaining time / 2160 s in jem (40).
        Row<UiQuestItem>(i => i.index == 9).BtnGainReward();
        Assert.Equal(QuestState.WAIT_RESET, quest.questState);
        // With 39 jem the player is one short of the 40 the wait costs (86400 s / 2160 s = 40), so
        // the reset is refused.
        DataManager.ins.PlusJewel(39);
        Row<UiQuestItem>(i => i.index == 9).BtnResetQuest();
        GameRun.Do("click UiAsk.BtnYes");
        Assert.Equal(QuestState.WAIT_RESET, quest.questState);
        // This closes the refusal message before trying again with 40 jem.
        GameRun.Do("click UiAsk.BtnYes");
        DataManager.ins.PlusJewel(1);
        Row<UiQuestItem>(i => i.index == 9).BtnResetQuest();
        GameRun.Do("click UiAsk.BtnYes");
        Assert.Equal(QuestState.PLAYING, quest.questState);
        Assert.Equal(0, (int)DataManager.ins.jewel);
    }

    [Fact]
    public void AchievementCompletesWithNoticeAndPaysJem()
    {
        GameRun.ToGamePastTutorials("Prog10");
        int hero = DataManager.ins.equipHero1[0];
        DataManager.ins.PlusGold(new BigInt(1000000), false);
        // Ten hero levels complete achievement 4.
        IxvedexHero.LevelUpgrade(hero, 10);
        Assert.True(AchievementManager.IsComplete(4));
        // The complete notice is read after a 0.5 s wait and must show the achievement's complete
        // title.
        Assert.Contains("Leaf_Achievement/mLb: " + Ixvedex.IxvedexAchievement.GetCompleteTitle(4), GameRun.Window(GameRun.Do("wait 0.5\nscreen"), "UiAchievementCompleteNotice"));

        Press(EUiBtn.ACHIEVEMENT);
        var screen = GameRun.Do("screen");
        Assert.Contains("[UiAchievements(Clone)]", screen);
        var row = GameRun.Window(screen.Substring(screen.IndexOf("[UiAchievements(Clone)]")), "04"); // its row, after the hero list's
        Assert.Contains("title/mLb: " + Ixvedex.IxvedexAchievement.GetTitle(4), row);
        Assert.Contains("process/mLb: " + Ixvedex.IxvedexAchievement.GetProcessText(4), row);
        Assert.Contains("reward/mLb: " + Ixvedex.IxvedexAchievement.GetRewardValueText(4), row);
        // Tapping the completed row pays 10 jem and clears the complete state.
        Row<UiAchievementItem>(i => i.id == 4).HitItem();
        Assert.Equal(10, (int)DataManager.ins.jewel);
        Assert.False(AchievementManager.IsComplete(4));

        // Nothing more complete: gain-all shows a message and pays nothing.
        GameRun.Do("click UiAchievements.TryAllGain");
        // The jem stay at 10, so gain-all paid nothing more.
        Assert.Equal(10, (int)DataManager.ins.jewel);
        Assert.Contains(IxvedexGameMessage.ToMessage(eGameMessage.QUEST_GAIN_NOTHING), GameRun.Do("screen"));
    }

    [Fact]
    public void TheQuickPackClosesByItselfThreeSecondsAfterTheLastOfFourFastTaps()
    {
        GameRun.ToGamePastTutorials("Prog11");
        DataManager.ins.SetGold(new BigInt(100000));
        // The taps are 0.1 s apart, so each one counts as a fast tap.
        GameRun.Do("click UiGaeBal.BtnUpgrade\nwait 0.1\nclick UiGaeBal.BtnUpgrade\nwait 0.1\nclick UiGaeBal.BtnUpgrade\nwait 0.2");
        Assert.Contains("[UiLevelUpPack]", GameRun.Do("screen")); // the third fast tap opens it
        // The fourth tap lands while the pack is open. The window is still up 2.7 s later.
        GameRun.Do("click UiGaeBal.BtnUpgrade\nwait 2.7"); // the fourth opens it again where it is
        Assert.Contains("[UiLevelUpPack]", GameRun.Do("screen"));
        GameRun.Do("wait 1.5"); // closing at 3 s, then its close clip
        Assert.DoesNotContain("[UiLevelUpPack]", GameRun.Do("screen"));
    }

    [Fact]
    public void SideButtonsOpenQuestsAchievementsAndRelicsAndTheCastleShowsItsLevelAndCost()
    {
        GameRun.ToGamePastTutorials("Prog12");
        var castle = GameRun.Do("screen");
        // At level 1 the castle label reads Lv.1 and its upgrade button shows the price 50.
        Assert.Contains("  LeafGaeBal/lbText: Lv.1", castle);
        Assert.Contains("  btnUpgrade/LeafGaeBal/lbText: 50", castle);
        DataManager.ins.PlusGold(new BigInt(1000), false);
        castle = GameRun.Do("click UiGaeBal.BtnUpgrade\nscreen");
        Assert.Contains("  LeafGaeBal/lbText: Lv.2", castle);
        Assert.Contains("  btnUpgrade/LeafGaeBal/lbText: 55", castle);

        // The side buttons are tapped through their UiBtn paths in the scene, not through Press.
        Assert.Contains("[UiQuest]", GameRun.Do("click UiBtnQuest/UiBtn.OnClick\nwait 1\nscreen"));
        GameRun.Do("click UiQuest.BtnClose\nwait 1");
        Assert.Contains("[UiAchievements", GameRun.Do("click UiBtnAchieve/UiBtn.OnClick\nwait 1\nscreen"));
        GameRun.Do("click UiAchievements.BtnClose\nwait 1");

        IxvedexReward.GiveItem(ItemType.Relic, 4, new BigInt(3));
        var relics = GameRun.Do("click UiBtnRelic/UiBtn.OnClick\nwait 1\nclick UiRelic.BtnPositionWi\nscreen");
        Assert.Contains("[UiRelic]", relics);
        Assert.Contains("name/lbTarget: " + DicRelic.GetName(4), relics);
        // With 3 pieces given, relic 4 shows level 0 and 3 of the 5 pieces needed.
        Assert.Contains("level/lbTarget: Lv.0\n  pieces/lbTarget: (3 / 5)", relics);
    }

    [Fact]
    public void OneFinishedQuestIsTakenFromItsOwnRow()
    {
        GameRun.ToGamePastTutorials("ProgRow");
        Press(EUiBtn.QuestShow);
        // Quest 2 finished by play (ten hero levels), quest 9 for its jem; the rows are named by their quest's index.
        int hero = DataManager.ins.equipHero1[0];
        DataManager.ins.PlusGold(new BigInt(1000000), false);
        for (int i = 0; i < 10; i++) IxvedexHero.LevelUpgrade(hero);
        DataManager.ins.PlusJewel(QuestManager.ins.GetQuestItem(9).final_complete_jam);
        // The click goes to row 09 by its path, so it finishes only quest 9.
        GameRun.Do("click resItem(Clone)09/UiQuestItem.BtnCompleteJem\nclick UiAsk.BtnYes");
        Assert.Equal(QuestState.WAIT_GAIN, QuestManager.ins.GetQuestItem(9).questState);
        var sp = DataManager.ins.skillPoint;
        var stone = DataManager.ins.gradeStone;
        // Gaining from row 02 takes only quest 2.
        GameRun.Do("click resItem(Clone)02/UiQuestItem.BtnGainReward\nwait 1");
        Assert.Equal(QuestState.WAIT_RESET, QuestManager.ins.GetQuestItem(2).questState);
        Assert.True(DataManager.ins.skillPoint == sp + new BigInt(10) || DataManager.ins.gradeStone == stone + new BigInt(30));
        // Quest 9 is still WAIT_GAIN, so the row button gains only its own quest and not every
        // finished one.
        Assert.Equal(QuestState.WAIT_GAIN, QuestManager.ins.GetQuestItem(9).questState);
    }
}
