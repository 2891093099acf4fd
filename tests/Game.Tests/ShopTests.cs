/*
 * Plays the game's shop, offline reward, login reward, coupon and event flows end to end. Each
 * test enters the game under its own user name and drives the UI with GameRun.Do scripts: click,
 * wait, type, pause, quit and screen commands, one per line. It then checks the singletons' data
 * (DataManager, OfflineManager, the shop item managers) and the text dump that the screen command
 * returns. The helpers build shared starting points: BackAfterTwoHours for an offline return,
 * PastTutorials and InShop for a player past the login popup, and TapPack for reaching a Package
 * row. Tests that need a new start save, call Restart, then ToGameAgain, in that order.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

public class ShopTests
{
    // A player past the tutorials who quit two hours ago starts the game again (a new process: the static turn-off flag is clear).
    static void BackAfterTwoHours(string user)
    {
        // A new phone followed by ToGame gives a player with no earlier save, so the sixteen
        // tutorial steps below start from the first.
        GameRun.NewPhone();
        GameRun.ToGame(user);
        // The steps are completed in ascending order, 1 through 16, before the save so the
        // restarted game finds the tutorials done.
        for (int step = 1; step <= 16; step++) GameTutorial.ins.CompleteTutorialStep(step);
        // Saving before Restart is what puts the progress into PlayerPrefs; the backdating below
        // edits that saved copy.
        SaveManager.ins.Save();
        // The game id is read before Restart so the same player's PlayerPrefs can be found after
        // it.
        var id = DataManager.gameId;
        GameRun.Restart();
        var kit = new PSaveKit();
        kit.LoadFromPlayerPrefs(id);
        // The offline timestamp is rewritten between Restart and ToGameAgain, so the new session
        // reads a quit time two hours back and computes its offline reward from that gap.
        kit.SetString("OFFLINETIME_OFFTIME", DateTime.Now.AddHours(-2).ToString());
        kit.SaveToPlayerPrefs(id);
        GameRun.ToGameAgain();
    }

    // Past the tutorials, the day's login reward claimed and its popup closed.
    static void PastTutorials(string user)
    {
        GameRun.ToGamePastTutorials(user);
        // Closing the login reward claims it and opens the items popup, which is then closed too;
        // each wait lets the popup's animation finish before the next click.
        GameRun.Do("click UiLoginReward.BtnClose\nwait 1\nclick UiItemsGet.BtnClose\nwait 1");
    }

    // The same, with the shop open.
    static void InShop(string user)
    {
        PastTutorials(user);
        UiShop.In_BringIn();
        GameRun.Do("wait 1");
    }

    /// <summary>
    /// Jewel counts in these tests stay small, so the cast to int is what lets them be compared
    /// with Assert.Equal against plain numbers.
    /// </summary>
    static int Jewel { get { return (int)DataManager.ins.jewel; } }

    [Fact]
    public void OfflineRewardGivesGoldInTheItemsPopup()
    {
        BackAfterTwoHours("Shop1");
        // The reward is read from OfflineManager after the restart, so every check below is
        // relative to what the game itself computed for the two hours.
        var gold = OfflineManager.ins.offlineGold_catched;
        Assert.True(gold > 0);
        Assert.Contains("lbRewardGold: +" + gold.ToGameDisplay(), GameRun.Do("screen"));
        var before = DataManager.ins.gold;
        var screen = GameRun.Do("click UiOfflineReward.BtnGainNormal\nwait 1\nscreen");
        Assert.Equal(before + gold, DataManager.ins.gold);
        Assert.DoesNotContain("[UiOfflineReward]", screen);
        // Carriage returns are stripped so the expected line break after the popup header matches
        // whichever line ending the dump uses.
        Assert.Contains("[UiItemsGet]\n  grid/resItem(Clone)/lbCount: " + gold.ToGameDisplay(), screen.Replace("\r", ""));
    }

    [Fact]
    public void OfflineRewardByAdDoublesAndByJewelTriplesForFifteen()
    {
        BackAfterTwoHours("Shop2");
        var gold = OfflineManager.ins.offlineGold_catched;
        var before = DataManager.ins.gold;
        GameRun.Do("click UiOfflineReward.BtnGainByAds\nwait 1");
        // Watching the ad is expected to pay exactly twice the computed offline gold.
        Assert.Equal(before + gold * 2, DataManager.ins.gold);

        BackAfterTwoHours("Shop3");
        gold = OfflineManager.ins.offlineGold_catched;
        before = DataManager.ins.gold;
        // The first jewel attempt is expected to fail for want of jewels: gold stays as it was and
        // the offline popup stays open behind the question.
        var screen = GameRun.Do("click UiOfflineReward.BtnGainJewel\nwait 1\nclick UiAsk.BtnYes\nwait 1\nscreen");
        Assert.Equal(before, DataManager.ins.gold);
        Assert.Contains("[UiOfflineReward]", screen);
        GameRun.Do("click UiAsk.BtnNo\nwait 1");
        // Twenty jewels are added, and 5 are expected to remain after the x3 choice, which is the
        // fifteen in the test's name if the balance was empty before.
        DataManager.ins.PlusJewel(20);
        GameRun.Do("click UiOfflineReward.BtnGainJewel\nwait 1\nclick UiAsk.BtnYes\nwait 1");
        Assert.Equal(before + gold * 3, DataManager.ins.gold);
        Assert.Equal(5, Jewel);
    }

    [Fact]
    public void ShopOpensItsTabsAndCloses()
    {
        PastTutorials("Shop4");
        // Opening through the main shop button lands on the Package tab, whose pack rows include
        // row3.
        Assert.Contains("[row3]", GameRun.Do("click UiBtnShop/UiBtn.OnClick\nwait 1\nscreen")); // the first open shows the packages
        GameRun.Do("click MenuJem/UiShopMenu.BtnHit");
        Assert.True(UiShopJem.ins.gameObject.activeInHierarchy);
        Assert.Equal(DicShopJem.dicData.Count + 1, UiShopJem.ins.grid.GetComponentsInChildren<UiShopJemItem>().Length); // and the ad row
        var screen = GameRun.Do("click MenuPackage/UiShopMenu.BtnHit\nscreen");
        // The dump is matched line by line, so this checks the labels of pack row 3 in their
        // on-screen order as well as their values.
        Assert.Contains("[row3]\n  lbDungeonTicket: 0\n  lbSkillPoint: 30\n  lbGradeUpStone: 50\n  lbJem: 0\n  lbCost2: 200", screen);
        Assert.Contains("[row10]", screen);
        // SetMenu is called directly here instead of by a click, and the asserts that follow check
        // that the tabs switch their panels' active state.
        UiShop.ins.SetMenu(UiShopMenuType.Resource);
        Assert.False(UiShopJem.ins.gameObject.activeInHierarchy);
        Assert.True(UiShopResource.ins.gameObject.activeInHierarchy);
        GameRun.Do("click UiShop.BtnPlusJewel");
        // The plus-jewel button is expected to take the balance from the tutorial-free player's
        // zero to exactly 100.
        Assert.Equal(100, Jewel);
        GameRun.Do("click UiShop.BtnClose\nwait 1");
        // After the close animation the shop's singleton reference is expected to be cleared, not
        // just hidden.
        Assert.True(UiShop.ins == null);
    }

    [Fact]
    public void JewelPurchaseFailsUnpaidAndAPaidOneGivesJewels()
    {
        InShop("Shop5");
        UiShop.ins.SetMenu(UiShopMenuType.Jem);
        // With no real store behind the test, the buy button's purchase ends in a declined payment
        // that the screen shows, and no jewels are given.
        var screen = GameRun.Do("wait 1\nclick UiShopJemItem.BtnBuy\nwait 1\nscreen");
        Assert.Contains("PaymentDeclined", screen);
        Assert.Equal(0, Jewel);
        GameRun.Do("click UiAsk.BtnYes\nwait 1");
        // A product for the jem_1200 id is built here with a receipt and a transaction id and
        // handed straight to ProcessPurchase, so the game's reward path runs as it would for a
        // completed payment.
        var paid = new Product(new ProductDefinition("jem_1200", "jem_1200", ProductType.Consumable), null, "receipt", "GPA.1234-5678");
        PUnityInApp.ins.ProcessPurchase(new PurchaseEventArgs(paid));
        GameRun.Do("wait 1");
        Assert.Equal(1440, Jewel); // the table's "0" dates leave the event window open: reward_event_count
        Assert.True(DataManager.ins.dataFirstPurchase.paidAnythingUser);
        // The paid purchase earns a free normal pack (#5).
        GameRun.Do("click UiItemsGet.BtnClose");
        // Pack 5 is expected to cost nothing after the paid purchase: its question is answered Yes
        // and the jewel balance stays at 1440.
        TapPack(5);
        screen = GameRun.Do("click UiAsk.BtnYes\nwait 5\nscreen");
        Assert.Equal(1440, Jewel);
        Assert.False(DataManager.ins.dataFirstPurchase.hasFreeNormalPack);
        Assert.Contains("[UiItemsGet]", screen);
    }

    [Fact]
    public void GoldForAnAdGivesTwoMillionThenWaitsThreeHours()
    {
        InShop("Shop6");
        UiShop.ins.SetMenu(UiShopMenuType.Resource);
        var before = DataManager.ins.gold;
        var screen = GameRun.Do("click UiShopResourceAdsGold.HitItem\nscreen");
        // BigInt is compared by value here, so the gold must rise by exactly two million.
        Assert.Equal(before + new BigInt(2000000), DataManager.ins.gold);
        Assert.Contains("lbCount: 2.00M", screen);
        // The ad cooldown is kept in seconds; the 60-second range allows for time passing between
        // the ad and this check.
        Assert.InRange(DataManager.ins.remainAds_gold, 3 * 3600 - 60, 3 * 3600);
        // A second tap within the cooldown is expected to leave gold unchanged and show the
        // message with id 20235.
        screen = GameRun.Do("click UiItemsGet.BtnClose\nclick UiShopResourceAdsGold.HitItem\nscreen");
        Assert.Equal(before + new BigInt(2000000), DataManager.ins.gold);
        Assert.Contains(DicMsg.ToMsg(20235), screen);
    }

    [Fact]
    public void JewelsForAnAdGiveFiftyThenWaitFiveHours()
    {
        InShop("Shop7");
        UiShop.ins.SetMenu(UiShopMenuType.Jem);
        var ad = UiShopJem.ins.grid.GetComponentsInChildren<UiShopJemItem>().First(r => r.itemType == ItemType.Ads);
        ad.BtnBuy();
        Assert.Equal(50, Jewel);
        // The next free jewel ad is expected five hours after the current real date, within a
        // 36-second tolerance (0.01 hours).
        Assert.InRange((DataManager.ins.Get_Ads_Jem_Gain_Time() - PRealDate.Time).TotalHours, 4.99, 5);
        Assert.Contains("lbCount: 50", GameRun.Do("screen"));
        // A second tap before those five hours must not pay again, so the balance stays at 50.
        ad.BtnBuy();
        Assert.Equal(50, Jewel);
    }

    // A tap on a pack row of the Package tab (a fresh shop skips its first Package tab, so by way of the Jem tab).
    static string TapPack(int index)
    {
        // Tapping Jem and then Package reaches the Package tab through a normal tab switch, after
        // which the indexed pack row can be tapped.
        return GameRun.Do("click MenuJem/UiShopMenu.BtnHit\nclick MenuPackage/UiShopMenu.BtnHit\nclick Pack" + index + "/UiShopPackItem.BtnHit\nwait 1\nscreen");
    }

    [Fact]
    public void PackForJewelsAsksThenGivesItsItemsAndRefusesWithoutJewels()
    {
        InShop("Shop8");
        var sp = DataManager.ins.skillPoint;
        var stones = DataManager.ins.gradeStone;
        var screen = TapPack(3);
        Assert.Contains("[UiShopAsk", screen);
        // Without jewels the buy in the question window is expected to give nothing and open a
        // generic UiAsk instead.
        screen = GameRun.Do("click UiShopAsk.BtnBuy\nwait 1\nscreen");
        Assert.Equal(sp, DataManager.ins.skillPoint);
        Assert.Contains("[UiAsk]", screen);
        GameRun.Do("click UiAsk.BtnYes\nwait 1");
        // 250 jewels are added and 50 are expected left, so pack 3 is expected to cost 200, which
        // matches the lbCost2: 200 label checked in the tabs test.
        DataManager.ins.PlusJewel(250);
        TapPack(3);
        screen = GameRun.Do("click UiShopAsk.BtnBuy\nwait 1\nscreen");
        Assert.Contains("[UiShop_Open_Panel]", screen);
        Assert.True(UiShop_Open_Panel.ins.ratingEffects[2].activeSelf); // the myth box
        // The open panel's animation runs for a few seconds before the items popup appears, hence
        // the four-second wait.
        screen = GameRun.Do("wait 4\nscreen");
        Assert.Equal(50, Jewel);
        // The gains of 30 skill points and 50 grade-up stones match the lbSkillPoint and
        // lbGradeUpStone labels of pack row 3.
        Assert.Equal(sp + 30, DataManager.ins.skillPoint);
        Assert.Equal(stones + 50, DataManager.ins.gradeStone);
        Assert.Contains("[UiItemsGet]", screen);
    }

    [Fact]
    public void ThirdStoryPresentGivesAFreeHeroPack()
    {
        PastTutorials("Shop10");
        // Recording the stage-30 boss kill and then setting the stage back to 1 before the save
        // leads the next start to tell that stage's story and give its present.
        BossManager.AddKillBossScenarioStage(30);
        DataManager.ins.SetStage(1);
        SaveManager.ins.Save();
        GameRun.Restart();
        GameRun.ToGameAgain();
        // The stage-30 story (boss.txt, rebirth_scenario.txt) is told first, then the present comes.
        Assert.Contains("[UiRebirthScenario]\n  lbScenario: " + DicMsg.ToMsg(37030), GameRun.Do("wait 3\nscreen"));
        var screen = GameRun.Do("click UiRebirthScenario.BtnOk\nwait 3\nscreen");
        Assert.Contains("[UiPresent_StoryRebirth3", screen);
        // The present is expected to set the free hero pack flag, which the tap on pack 4 then
        // spends without jewels.
        Assert.True(DataManager.ins.HasFree_Package_HeroGet());
        GameRun.Do("click UiPresent_StoryRebirth3.BtnClose\nwait 1");
        UiShop.In_BringIn();
        TapPack(4);
        screen = GameRun.Do("click UiAsk.BtnYes\nwait 5\nscreen");
        Assert.False(DataManager.ins.HasFree_Package_HeroGet());
        Assert.Equal(0, Jewel);
        Assert.Contains("[UiItemsGet]", screen);
    }

    [Fact]
    public void ResumeFromTheBackgroundOffersATenthOfTheOfflineRate()
    {
        PastTutorials("Shop11");
        // Pausing for 3600 seconds stands for an hour in the background; on resume the offline
        // popup is expected.
        var screen = GameRun.Do("pause 3600\nwait 1\nscreen");
        Assert.Contains("[UiOfflineReward]", screen);
        // The time away follows its label, and the x3 question names the jem and the gold; No leaves the popup.
        Assert.Matches(Regex.Escape("lbOfflineTime: " + DicMsg.ToMsg(20053)) + @"\d\d:\d\d:\d\d\n", screen);
        Assert.DoesNotContain("{", screen);
        // The question's text is taken from the lbMessage line of the dump, so both the jewel
        // price and the gold amount must appear in it with no placeholder braces left.
        var ask = Regex.Match(GameRun.Do("click UiOfflineReward.BtnGainJewel\nwait 1\nscreen"), "lbMessage: (.*)").Groups[1].Value;
        Assert.Contains(FocusOffReward.ins.jemForRewardGain.ToString(), ask);
        Assert.Contains(Regex.Match(screen, @"lbRewardGold: \+(\S+)").Groups[1].Value, ask);
        Assert.DoesNotContain("{", ask);
        GameRun.Do("click UiAsk.BtnNo\nwait 1");
        // A tenth of the offline gold for the hour (the float clock may make it a hair short of it: one castle interval less).
        var gold = OfflineManager.CalOfflineRewardGold(3600, 1) / (BigInt)10;
        var least = OfflineManager.CalOfflineRewardGold(3599, 1) / (BigInt)10;
        var before = DataManager.ins.gold;
        GameRun.Do("click UiOfflineReward.BtnGainNormal");
        var given = DataManager.ins.gold - before;
        // The failure message shows the gold given next to the upper bound, which helps to tell a
        // rounding gap from a wrong rate.
        Assert.True(given >= least && given <= gold, given + " for " + gold);
        // The label shown before the claim must already carry the amount that was paid, in the
        // game's display format.
        Assert.Contains("lbRewardGold: +" + given.ToGameDisplay(), screen);
    }

    [Fact]
    public void DailyLoginRewardClaimsTheDayOnClose()
    {
        GameRun.ToGamePastTutorials("Shop12");
        var before = DataManager.ins.gold;
        var screen = GameRun.Do("click UiLoginReward.BtnClose\nwait 1\nscreen");
        // The day's login reward is expected to be exactly 1000 gold, shown as 1.00K.
        Assert.Equal(before + 1000, DataManager.ins.gold);
        Assert.Contains("lbCount: 1.00K", screen);
        // A second close after the claim is expected to leave no login popup, and HasReward
        // confirms the day counts as claimed.
        screen = GameRun.Do("click UiItemsGet.BtnClose\nclick UiLoginReward.BtnClose\nwait 1\nscreen");
        Assert.DoesNotContain("[UiLoginReward]", screen);
        Assert.False(LoginRewardManager.ins.HasReward());
    }

    [Fact]
    public void CouponGivesItsRewardsOnceAndRefusesBadCodes()
    {
        GameRun.ToGamePastTutorials("Shop13");
        UiOption.ins.BringIn(); // the options button (a UiBtn of action Option)
        // The coupon box: a UIInput in the options window that hands itself to OnChangeValue and OnSubmitValue.
        Func<string, string> submit = code => GameRun.Do("type UiOption.coupon " + code +
            "\nclick UiOption.OnChangeValue coupon\nclick UiOption.OnSubmitValue coupon\nwait 1\nscreen\nclick UiAsk.BtnYes\nclick UiItemsGet.BtnClose\nwait 1");
        var stones = DataManager.ins.gradeStone;
        // A valid code is expected to give 100 jewels and 50 grade-up stones at once.
        var screen = submit("welcome2026a");
        Assert.Equal(100, Jewel);
        Assert.Equal(stones + 50, DataManager.ins.gradeStone);
        Assert.Contains("[UiItemsGet]", screen);
        // The same code in upper case gets message 20537 and no second payment, unlike unknown
        // codes, which get 20535; the test thus expects codes to be matched regardless of case.
        Assert.Contains(DicMsg.ToMsg(20537), submit("WELCOME2026A"));
        Assert.Equal(100, Jewel);
        Assert.Contains(DicMsg.ToMsg(20535), submit("WELCOME"));
        Assert.Contains(DicMsg.ToMsg(20535), submit("NOSUCHCOUPON1"));
        // An empty code gets its own message, 20536, distinct from an unknown one.
        Assert.Contains(DicMsg.ToMsg(20536), submit(""));
        // Eighty years of days are added to the clock before the last code is expected to get
        // message 20538.
        PRealDate.DebugAddDay(365 * 80);
        Assert.Contains(DicMsg.ToMsg(20538), submit("HEROGIFT0043"));
    }

    [Fact]
    public void ResourcesForJewelsAskThenGiveGold()
    {
        InShop("Shop14");
        UiShop.ins.SetMenu(UiShopMenuType.Resource);
        var row = UiShopResource.ins.GetComponentsInChildren<UiShopResourcesPackItem>()[0];
        Assert.Equal(ItemType.Gold, row.mInfo.item_type);
        // Exactly the row's cost is added, so a successful buy leaves zero jewels and a second buy
        // cannot be afforded.
        DataManager.ins.PlusJewel(row.mInfo.cost);
        var reward = new BigInt(row.mInfo.reward_count);
        var before = DataManager.ins.gold;
        row.BtnHitItem();
        var screen = GameRun.Do("wait 1\nclick UiShopAsk.BtnBuy\nscreen");
        Assert.Equal(0, Jewel);
        // The gain may exceed the reward by under 100, which leaves room for gold earned elsewhere
        // during the one-second wait.
        Assert.True(DataManager.ins.gold - before >= reward && DataManager.ins.gold - before < reward + 100);
        Assert.Contains("lbCount: " + reward.ToGameDisplay(), screen);
        before = DataManager.ins.gold;
        row.BtnHitItem();
        screen = GameRun.Do("wait 1\nclick UiShopAsk.BtnBuy\nscreen");
        // With zero jewels the second buy must give less than a full reward and show the UiAsk
        // instead.
        Assert.True(DataManager.ins.gold - before < reward);
        Assert.Contains("[UiAsk]", screen);
    }

    [Fact]
    public void AutoLevelUpBoughtForJewelsCyclesItsModes()
    {
        InShop("Shop15");
        UiShop.ins.SetMenu(UiShopMenuType.Auto);
        var row = UiShopAuto.ins.GetComponentsInChildren<UiShopAutoPackItem>()[0];
        Assert.Equal(ItemType.Auto_LevelUp, row.mInfo.item_type);
        DataManager.ins.PlusJewel(row.mInfo.cost_value);
        row.BtnHitItem();
        // The shop is closed after the purchase so the auto level-up button on the main screen can
        // be clicked.
        GameRun.Do("wait 1\nclick UiShopAsk.BtnBuy\nwait 1\nclick UiItemsGet.BtnClose\nclick UiShop.BtnClose\nwait 1");
        Assert.Equal(0, Jewel);
        Assert.True(ShopItem_Auto_LevelUp.ins.isPlaying);
        var modes = "";
        // Four clicks are expected to step through the three modes and back to OFF, each label
        // read after its click.
        for (int i = 0; i < 4; i++) { GameRun.Do("click UiAuto_Levelup.BtnHit"); modes += UiAuto_Levelup.ins.lbOnOffToggle.text + " "; }
        Assert.Equal("CASTLE HERO ALL OFF ", modes);
    }

    [Fact]
    public void AbilityUpBoostsForAnAdOrForJewels()
    {
        InShop("Shop16");
        GameRun.Do("click MenuAbilityUp/UiShopMenu.BtnHit");
        var packs = UiShopAbilityUp.ins.listPack;
        // Every row of the ability data table must appear as exactly one item across all the
        // packs' grids.
        Assert.Equal(DicShopAbilityUp.dicData.Count, packs.Sum(p => p.grid.GetComponentsInChildren<UiShopAbilityUpPackItem>().Length));
        var speedAd = packs.First(p => p.itemType == ItemType.GameSpeed).grid.GetComponentsInChildren<UiShopAbilityUpPackItem>()[0];
        var atkJewel = packs.First(p => p.itemType == ItemType.BuffAtkUp10).grid.GetComponentsInChildren<UiShopAbilityUpPackItem>()[0];
        speedAd.BtnHit();
        // A speed ad is expected to start a boost of 30 minutes, less up to a minute for time
        // passing, and to mark the ad as used.
        Assert.InRange(GameSpeed.ins.remainTime, 29 * 60, 30 * 60);
        Assert.False(DataManager.ins.isReadyAds_gameSpeed2);
        speedAd.BtnHit();
        // A second tap while the ad is not ready must not restart the boost, so its remaining time
        // stays in the same range.
        Assert.InRange(GameSpeed.ins.remainTime, 29 * 60, 30 * 60);
        Assert.Contains(DicMsg.ToMsg(20235), GameRun.Do("screen"));
        GameRun.Do("click UiAsk.BtnYes\nclick UiItemsGet.BtnClose");
        DataManager.ins.PlusJewel(50);
        atkJewel.BtnHit();
        // The attack boost costs the 50 jewels just added, leaving zero, and is expected to run
        // for about an hour.
        GameRun.Do("wait 1\nclick UiShopAsk.BtnBuy\nwait 1");
        Assert.Equal(0, Jewel);
        Assert.InRange(ShopItem_BuffAtkUp10.ins.remainTime, 59 * 60, 60 * 60);
    }

    [Fact]
    public void StarterPackOpensItsOfferAndItsPurchaseFailsUnpaid()
    {
        InShop("Shop17");
        var screen = TapPack(1);
        Assert.Contains("[UiStarterPack", screen);
        screen = GameRun.Do("click UiStarterPack.BtnBuyStarterPack\nwait 1\nscreen");
        Assert.Contains("[UiAsk]", screen);
        // The starter pack's buy goes through the store like the jewel purchase and is declined,
        // so nothing is marked purchased and no jewels arrive.
        Assert.Contains("PaymentDeclined", screen);
        Assert.False(StarterPackManager.IsPurchased());
        Assert.Equal(0, Jewel);
    }

    [Fact]
    public void StoryBossPresentGivesHeroPiecesOnceItsGoalsAreMet()
    {
        PastTutorials("Shop18");
        // Before its goals are met, claiming the present must give no pieces of hero 43.
        GameRun.Do("click UiStoryBossPresent.Btn_GainReward");
        Assert.Equal(0, DataManager.ins.GetHeroCount(43));
        BossManager.AddKillBossScenarioStage(10);
        // Watched scenarios 0 and 10, together with the stage-10 boss kill, make up the goals the
        // present checks on the next start.
        RebirthScenarioManager.ins.AddWatchedScenario(0);
        RebirthScenarioManager.ins.AddWatchedScenario(10);
        SaveManager.ins.Save();
        GameRun.Restart();
        GameRun.ToGameAgain();
        var pieces = DataManager.ins.GetHeroCount(43);
        var screen = GameRun.Do("click UiStoryBossPresent.Btn_GainReward\nwait 1\nscreen");
        Assert.Equal(pieces + 5, DataManager.ins.GetHeroCount(43));
        Assert.Contains("[UiItemsGet]", screen);
        // A second claim must not pay again, so the count stays five above what it was.
        GameRun.Do("click UiStoryBossPresent.Btn_GainReward");
        Assert.Equal(pieces + 5, DataManager.ins.GetHeroCount(43));
    }

    [Fact]
    public void HotTimeShowsItsEventsAndRaisesTheGradeUpChance()
    {
        GameRun.ToGamePastTutorials("Shop19");
        Assert.True(UiHotTimeEvent.ins.icon.activeSelf); // today's row of hottime.txt
        Assert.Equal("expedition x2", UiHotTimeEvent.ins.getResource.lbstr);
        var chance = IxvedexHero.GetRatingUpPersent_Float(43);
        // The cast to int truncates the day difference, so the clock lands within a day of the
        // target day; HotTime_Check then re-reads the event rows for that day.
        PRealDate.DebugAddDay((int)(new DateTime(2020, 1, 3) - PRealDate.Time).TotalDays);
        UiHotTimeEvent.ins.HotTime_Check();
        Assert.True(UiHotTimeEvent.ins.icon.activeSelf);
        Assert.Equal("hero drop x2\nexpedition x2", UiHotTimeEvent.ins.getResource.lbstr);
        // On that day the grade-up chance for hero 43 is expected to rise by exactly 2 percentage
        // points.
        Assert.Equal(chance + 2, IxvedexHero.GetRatingUpPersent_Float(43));
    }

    [Fact]
    public void AutoButtonsOpenTheAutoTabAndBoughtAdSkipsReplaceAds()
    {
        PastTutorials("Shop20");
        foreach (var button in new[] { "UiAuto_Levelup", "UiAuto_RndItem", "UiAuto_SingleBattle", "UiAuto_SkipAds" })
        {
            // Each of the four main-screen auto buttons must open the shop on the Auto tab; the
            // button's name is passed as the failure message.
            GameRun.Do("click " + button + ".BtnHit\nwait 1");
            Assert.True(UiShopAuto.ins.gameObject.activeInHierarchy, button);
            GameRun.Do("click UiShop.BtnClose\nwait 1");
        }
        GameRun.Do("click UiAuto_SkipAds.BtnHit\nwait 1");
        var row = UiShopAuto.ins.GetComponentsInChildren<UiShopAutoPackItem>().First(r => r.mInfo.item_type == ItemType.Auto_SkipAds);
        DataManager.ins.PlusJewel(row.mInfo.cost_value);
        row.BtnHitItem();
        GameRun.Do("wait 1\nclick UiShopAsk.BtnBuy\nwait 1\nclick UiItemsGet.BtnClose");
        // The skip row's time field is read as a count of skips, which must equal the skips
        // granted.
        Assert.Equal(row.mInfo.time, ShopItem_Auto_SkipAds.ins.skipCount);
        UiShop.ins.SetMenu(UiShopMenuType.Resource);
        GameRun.Do("click UiShopResourceAdsGold.HitItem");
        // Watching the gold ad with skips bought uses up one skip, so the count drops by one.
        Assert.Equal(row.mInfo.time - 1, ShopItem_Auto_SkipAds.ins.skipCount);
    }

    [Fact]
    public void AutoTreasureBoxRunsForTheDaysItsTitleTells()
    {
        PastTutorials("Shop28");
        var screen = GameRun.Do("click UiAuto_RndItem.BtnHit\nwait 1\nscreen");
        Assert.DoesNotContain("lbTitle: " + string.Format(DicMsg.ToMsg(20223), 0), screen);
        var row = UiShopAuto.ins.GetComponentsInChildren<UiShopAutoPackItem>().Last(r => r.mInfo.item_type == ItemType.Auto_RndItem);
        // The row's time is in minutes: for example, 4320 minutes gives 4320 / 60 / 24 = 3 days.
        var days = row.mInfo.time / 60 / 24;
        Assert.Contains("lbTitle: " + string.Format(DicMsg.ToMsg(20223), days), screen);
        DataManager.ins.PlusJewel(row.mInfo.cost_value);
        row.BtnHitItem();
        GameRun.Do("wait 1\nclick UiShopAsk.BtnBuy\nwait 1\nclick UiItemsGet.BtnClose\nclick UiShop.BtnClose");
        // With 3 days the timer is expected to start with 71:59:, one second or more below 72
        // hours.
        Assert.StartsWith((days * 24 - 1) + ":59:", UiAuto_RndItem.ins.lbTime.text);
    }

    [Fact]
    public void ThanksgivingCheckInGivesStonesOncePerEventDay()
    {
        PastTutorials("Shop21");
        // The clock is moved to a fixed event day; the cast to int truncates the difference toward
        // zero, so the target noon keeps the move within that day.
        PRealDate.DebugAddDay((int)(new DateTime(2018, 9, 23, 12, 0, 0) - PRealDate.Time).TotalDays);
        var stones = DataManager.ins.gradeStone;
        UiLoginReward.ins.In_BringIn(true);
        var screen = GameRun.Do("wait 1\nclick UiLoginReward.BtnClose\nwait 1\nscreen");
        Assert.Contains("[UIEventList]", screen);
        // The first check-in of the event pays 300 grade-up stones along with the login reward.
        Assert.Equal(stones + 300, DataManager.ins.gradeStone);
        Assert.Contains("lbCount: 300", screen);
        GameRun.Do("click UiItemsGet.BtnClose\nclick UIEventList.BtnClose");
        UiLoginReward.ins.In_BringIn(true);
        // A second check-in on the same day is expected to pay nothing more.
        GameRun.Do("wait 1\nclick UiLoginReward.BtnClose\nwait 1\nclick UIEventList.BtnClose");
        Assert.Equal(stones + 300, DataManager.ins.gradeStone);
        // The next day pays 300 for each day checked in so far.
        PRealDate.DebugAddDay(1);
        UiLoginReward.ins.In_BringIn(true);
        GameRun.Do("wait 1\nclick UiLoginReward.BtnClose\nwait 1");
        // On the second day 300 × 2 = 600 is paid, bringing the total to 900 from the start.
        Assert.Equal(stones + 300 + 600, DataManager.ins.gradeStone);
        // A claimed login reward's pop-up holds the stones back; closing the list first loses none.
        GameRun.Do("click UiItemsGet.BtnClose\nclick UIEventList.BtnClose");
        PRealDate.DebugAddDay(1);
        UiLoginReward.ins.In_BringIn();
        GameRun.Do("wait 1\nclick UiLoginReward.BtnClose\nwait 1");
        stones = DataManager.ins.gradeStone;
        // Here the event list is closed before the login items popup; on the third day 300 × 3 =
        // 900 is still paid in full.
        screen = GameRun.Do("click UIEventList.BtnClose\nclick UiItemsGet.BtnClose\nwait 1\nscreen");
        Assert.Equal(stones + 900, DataManager.ins.gradeStone);
        Assert.Contains("lbCount: 900", screen);
    }

    [Fact]
    public void ShortcutsOpenTheLoginRewardsAndTheJemAndResourceTabsAndABoughtCooldownCountsDown()
    {
        PastTutorials("Shop22");
        var rewards = GameRun.Do("click BtnAttendCheck/UiBtn.OnClick\nwait 1\nscreen");
        Assert.Contains("[UiLoginReward]", rewards);
        // The login window opened by the attendance button shows its rows up to day 7.
        Assert.Contains("lbDay: 7", rewards);
        GameRun.Do("click UiLoginReward.BtnClose\nwait 1");
        Assert.Contains("[UiShopJem]", GameRun.Do("click BtnShopJem/UiBtn.OnClick\nwait 1\nscreen"));
        GameRun.Do("click UiShop.BtnClose\nwait 1");
        Assert.Contains("[UiShopResource]", GameRun.Do("click BtnShopResource/UiBtn.OnClick\nwait 1\nscreen"));

        // The boost rows show their hours or minutes, the ad row its button.
        var boosts = GameRun.Do("click MenuAbilityUp/UiShopMenu.BtnHit\nscreen");
        // The boost titles are the messages 20522 and 20523 filled in with 2 and 30, and no
        // placeholder braces may remain in the tab.
        Assert.Contains("lbTitle: " + GameRun.Filled(20522, 2) + "\n", boosts);
        Assert.Contains("lbTitle: " + GameRun.Filled(20523, 30) + "\n", boosts);
        Assert.Contains("lbAdsText: " + DicMsg.ToMsg(20234) + "\n", boosts);
        Assert.DoesNotContain("{", boosts);
        DataManager.ins.PlusJewel(50);
        UiShopAbilityUp.ins.listPack.First(p => p.itemType == ItemType.SkillCoolDown2).grid.GetComponentsInChildren<UiShopAbilityUpPackItem>()[0].BtnHit();
        GameRun.Do("wait 1\nclick UiShopAsk.BtnBuy\nwait 1\nclick UiItemsGet.BtnClose\nclick UiShop.BtnClose\nwait 1");
        // The cooldown's label, read on the main screen after the purchase, is expected to show
        // just under an hour.
        Assert.Contains("[SkillCoolDown2]\n  lbTime: 00:59:5", GameRun.Do("screen"));
    }

    [Fact]
    public void AStartAMinuteAfterQuittingALongPlayOffersThatMinutesGold()
    {
        // Ten minutes of play run the phone's clock ten minutes ahead of the wall clock; the next start keeps that lead.
        GameRun.ToGamePastTutorials("ShopClk");
        // The quit command ends the session ten minutes of game time after it began, and
        // GameRun.Later moves time on by another 60 seconds.
        GameRun.Do("click UiLoginReward.BtnClose\nwait 1\nclick UiItemsGet.BtnClose\nwait 600\nquit");
        GameRun.Later(60);
        GameRun.Restart();
        GameRun.ToGameAgain();
        // The offline time caught must be the minute away, within 60 to 90 seconds, so the
        // ten-minute lead of the play clock is not paid as time away.
        Assert.InRange(OfflineManager.ins.offlineTime_catched, 60, 90);
        var gold = OfflineManager.ins.offlineGold_catched;
        Assert.True(gold > 0);
        Assert.Contains("lbRewardGold: +" + gold.ToGameDisplay(), GameRun.Do("screen"));
    }

    [Fact]
    public void TheShopButtonsMarkShowsWhileAnAdOrAFreePackIsReady()
    {
        InShop("ShopMark");
        // The button checks every 2.5 s of real time (twice the game's at the speed ad's 2x).
        Func<string> shopButton = () => { var s = GameRun.Do("wait 6\nscreen"); int i = s.IndexOf("[UiBtnShop]\n"); return s.Substring(i, s.IndexOf("\n[", i + 1) - i); };
        // Right after entering the shop the free jewel, gold and speed ads are ready, so the mark
        // is expected.
        Assert.Contains("notice: (mark)", shopButton());
        // The jewels, gold and speed ads watched, and no free pack: no mark.
        GameRun.Do("click MenuJem/UiShopMenu.BtnHit\nclick AdsRow/UiShopJemItem.BtnBuy\nwait 1\nclick UiItemsGet.BtnClose\n" +
            "click MenuResource/UiShopMenu.BtnHit\nclick UiShopResourceAdsGold.HitItem\nwait 1\nclick UiItemsGet.BtnClose\n" +
            "click MenuAbilityUp/UiShopMenu.BtnHit\nclick packGameSpeed/UiShopAbilityUpPackItem#1.BtnHit\nwait 1\nclick UiItemsGet.BtnClose\nclick UiShop.BtnClose");
        // Of the three ads watched, only the jewel ad pays jewels, giving 50.
        Assert.Equal(50, Jewel);
        Assert.False(DataManager.ins.isReadyAds_gold || DataManager.ins.isReadyAds_gameSpeed2 || DataManager.ins.dataFirstPurchase.hasFreeNormalPack);
        Assert.DoesNotContain("(mark)", shopButton());
        // Three hours later the gold ad is ready again.
        GameRun.Do("pause 10800");
        Assert.Contains("notice: (mark)", shopButton());
    }
}
