/*
 * Each test drives the game as a player would. It starts a fresh phone past the tutorials, sets
 * gold, stones, jem, copies or points directly on DataManager, and then runs click/wait/screen
 * commands through GameRun.Do. It checks both the printed screen and the stored values. Start must
 * come first, because every singleton used here (DataManager.ins, UiHeroState.ins,
 * UiHeroPieces.ins, UiHeroDetail.ins) belongs to the scene it loads. OpenDetail and Listed are
 * shared steps over the hero book, and most tests reach the detail through OpenDetail.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// Heroes: the hero book, level, star, grade and skill upgrades, skill-point resets, training, placing and the leader bonus.
public class HeroTests
{
    const int Hwang = 14, Wall = 1; // the first hero (on the field, rank 4, position 1, class 2) and a second one (rank 3, class 1)

    /// <summary>
    /// A property, not a cached field, so each use reads DataManager.ins afresh; after
    /// GameRun.Restart it points at whatever instance is current then.
    /// </summary>
    static DataManager dm { get { return DataManager.ins; } }

    // A player past the tutorials, in the Game scene.
    static void Start(string user)
    {
        // The tutorials are done and saved before a restart, so no tutorial popup covers the hero
        // screens; a non-null UiHeroState.ins shows the Game scene was reached.
        GameRun.ToGamePastTutorials(user);
        Assert.NotNull(UiHeroState.ins);
    }

    static string Do(string cmds) { return GameRun.Do(cmds); }

    // The piece button (UiBtn BringIn_UiHeroPieces) opens the book; a tap on a hero opens its detail.
    static void OpenDetail(int heroId)
    {
        // Each half-second wait runs the game forward so the book, and then the detail, are
        // actually shown before the next step reads them.
        UiHeroPieces.ins.BringIn();
        Do("wait 0.5");
        UiHeroPieces.ins.GetItem(heroId).BtnSelected();
        Do("wait 0.5");
    }

    /// <summary>
    /// Only list items that carry an infoHero count; ids come back in the book's own order, so
    /// callers sort before comparing with the table.
    /// </summary>
    static int[] Listed() { return UiHeroPieces.ins.GetmItemHeros().Where(i => i.infoHero != null).Select(i => i.infoHero.id).ToArray(); }

    [Fact]
    public void HeroBookFiltersOpensTheDetailAndSwipes()
    {
        Start("Hero1");
        dm.PlusHero(Wall, 1);
        UiHeroPieces.ins.BringIn();
        Assert.Contains("[UiHeroPieces]", Do("wait 0.5\nscreen"));
        // The book lists every hero marked forUser, owned or not, so its length matches the
        // table's count even though only two are owned here.
        Assert.Equal(DicHero.dicData.Values.Count(h => h.forUser), Listed().Length);
        Assert.Equal(Listed().Length, UiHeroPieces.ins.GetmItemHeros().Count(i => i.gameObject.activeSelf));   // not owned too, greyed

        // The filter's class check boxes, one a class, named by class number as the popup's prefab holds them.
        Do("click UiHeroPieces.BtnCallFilter");
        // Checking a box only changes the popup; the filter applies on BtnOk, so the list then
        // holds exactly the class-2 heroes.
        UiDogamFilter.ins.checkBoxGroup_class.Select(new System.Collections.Generic.List<string> { "2" });
        Do("click UiDogamFilter.BtnOk");
        var classTwo = DicHero.dicData.Values.Where(h => h.forUser && h.unit_class == 2).Select(h => h.id).OrderBy(x => x).ToArray();
        Assert.Equal(classTwo, Listed().OrderBy(x => x).ToArray());
        Do("click UiHeroPieces.BtnCallFilter");
        UiDogamFilter.ins.checkBoxGroup_class.Select(new System.Collections.Generic.List<string> { "1" });
        // Cancel drops the unconfirmed "1" and keeps the last confirmed choice, "2".
        Do("click UiDogamFilter.BtnCancel");
        Assert.Equal(new[] { "2" }, UiDogamFilter.ins.checkBoxGroup_class.checkedItems);
        Do("click UiHeroPieces.BtnCallFilter");
        // Clearing the boxes and confirming removes the class filter, so the position tabs below
        // see every class.
        UiDogamFilter.ins.checkBoxGroup_class.Select(null);
        Do("click UiDogamFilter.BtnOk");
        // The position tabs: 2 lists that position's heroes, 0 all of them.
        Do("click 2/PRadio.BtnSelect");
        Assert.Equal(DicHero.dicData.Values.Where(h => h.forUser && h.position == 2).Select(h => h.id).OrderBy(x => x), Listed().OrderBy(x => x));
        Do("click 0/PRadio.BtnSelect");
        Assert.Equal(DicHero.dicData.Values.Count(h => h.forUser), Listed().Length);

        UiHeroPieces.ins.GetItem(Wall).BtnSelected();
        var screen = Do("wait 0.5\nscreen");
        Assert.Contains("[UiHeroDetail]", screen);
        Assert.DoesNotContain("[UiHeroPieces]", screen);
        Assert.Equal(Wall, UiHeroDetail.ins.mHeroId);
        // The field hero sorts first: the left arrow shows it, the right one comes back.
        Do("click AntSwipe.BtnLeft");
        Assert.Equal(Hwang, UiHeroDetail.ins.mHeroId);
        Do("click AntSwipe.BtnRight");
        Assert.Equal(Wall, UiHeroDetail.ins.mHeroId);
        Assert.Contains("[UiHeroPieces]", Do("click UiHeroDetail.BtnCancel\nwait 0.5\nscreen"));
    }

    [Fact]
    public void LevelUpOneHeroFromTheListAndTheDetail()
    {
        Start("Hero2");
        dm.SetGold(new BigInt(1000));
        // A press, a 0.1 s wait and a release give exactly one level, from 1 to 2.
        var item = UiHeroState.ins.GetItem(Hwang);
        item.HitUpgradePress();
        Do("wait 0.1");
        item.HitUpgradeRelease();
        Assert.Equal(2, dm.GetHeroLevel(Hwang));
        var screen = Do("screen");
        Assert.Contains("mLbLevel: Lv.2", screen);
        Assert.Contains("lbUpgradeGold: 108", screen); // 100 + 2·2²

        OpenDetail(Hwang);
        var before = dm.gold;
        // At level 2 the cost shown is 108, and the gold drop must equal it.
        Do("click UiHeroDetail.BtnLevelUp");
        Assert.Equal(3, dm.GetHeroLevel(Hwang));
        Assert.Equal("108", (before - dm.gold).ToString());
        // Held, it repeats every 0.2 s until the gold runs short: 118 + 132 + 150 + 172 + 198 more, not the 228 of level 8.
        dm.SetGold(new BigInt(118 + 132 + 150 + 172 + 198 + 100));
        Do("click UiHeroDetail.BtnPress\nwait 2\nclick UiHeroDetail.BtnRelease");
        Assert.Equal(8, dm.GetHeroLevel(Hwang));
        Do("click UiHeroDetail.BtnLevelUp");
        Assert.Equal(8, dm.GetHeroLevel(Hwang));

        // A relic that cuts the level-up cost takes its percent off: 228 at level 8.
        int relic = DicRelic.dicData.Values.First(r => r.option_1 == 105).id;
        RelicManager.ins.PlusPiece(relic, 5);
        RelicManager.ins.LevelUp(relic);
        int cut = RelicManager.ins.heroLevelUpCostDown;
        Assert.True(cut > 0);
        dm.SetGold(new BigInt(1000));
        Do("click UiHeroDetail.BtnLevelUp");
        // The cut is whole-number percent off 228; with a cut of 10, for instance, 228·10/100 = 22
        // comes off, so 206 is spent and 794 remains.
        Assert.Equal((1000 - (228 - 228 * cut / 100)).ToString(), dm.gold.ToString());
    }

    [Fact]
    public void LevelUpAllPlacedHeroesByHoldAndByTheQuickPack()
    {
        Start("Hero3");
        dm.PlusHero(Wall, 1);
        // Slot index 1 is next to Hwang's slot 0, which gives the order checked just below.
        IxvedexHero.PlaceHero_Field(Wall, 1);
        Do("wait 0.5");
        Assert.Equal(new[] { Hwang, Wall }, dm.equipHero1.Take(2).ToArray());
        Assert.NotNull(UiHeroState.ins.GetItem(Wall));   // the left list shows both
        // With no gold the hold levels nobody.
        dm.SetGold(new BigInt(0));
        Do("click UiHeroState_AllUpgrade.BtnAllUpgradePress\nwait 0.5\nclick UiHeroState_AllUpgrade.BtnAllUpgradeRelease");
        Assert.Equal(1, dm.GetHeroLevel(Wall));
        // Each hero's first level costs 100 + 2·1² = 102, so 204 goes on two levels and the 50
        // left is short of the 108 for the next, stopping both heroes at 2.
        dm.SetGold(new BigInt(102 * 2 + 50));
        Do("click UiHeroState_AllUpgrade.BtnAllUpgradePress\nwait 1\nclick UiHeroState_AllUpgrade.BtnAllUpgradeRelease");
        Assert.Equal(2, dm.GetHeroLevel(Hwang));
        Assert.Equal(2, dm.GetHeroLevel(Wall));

        // Fast repeats open the quick pack (x1, x10, x100); x10 levels every placed hero ten times.
        dm.SetGold(new BigInt(1000000));
        Do("click UiHeroState_AllUpgrade.BtnAllUpgradePress\nwait 0.5\nclick UiHeroState_AllUpgrade.BtnAllUpgradeRelease");
        Assert.Contains("[UiLevelUpPack]", Do("screen"));
        int lv = dm.GetHeroLevel(Wall);
        // The pack's x10 price is read before the click so the gold drop can be compared with what
        // was shown.
        BigInt gold = dm.gold, price = LevelUpGoldCatchSystem.ins.GetAllUpgradeGold_10();
        Do("click item_10/UiLevelUpPackItem.BtnHit");
        Assert.Equal(lv + 10, dm.GetHeroLevel(Wall));
        Assert.Equal(lv + 10, dm.GetHeroLevel(Hwang));
        // The x10 price the pack shows is what the ten levels cost.
        Assert.Equal((gold - price).ToString(), dm.gold.ToString());
    }

    [Fact]
    public void StarUpgradeTakesStarTimesTwoCopies()
    {
        Start("Hero4");
        OpenDetail(Hwang);
        // The copy count is set to exactly 2, the 1-star price of star × 2, so a successful
        // upgrade leaves 0.
        dm.PlusHeroCount(Hwang, 2 - dm.GetHeroCount(Hwang));
        Assert.Contains("[UiHeroDetail_Ask]", Do("click UiHeroDetail.BtnUpgradeStar\nscreen"));
        Do("click UiHeroDetail_Ask.BtnOk\nwait 2");
        Assert.Equal(2, dm.GetHeroStar(Hwang));
        Assert.Equal(0, dm.GetHeroCount(Hwang));
        Assert.Contains("mLbStar: 2", Do("screen"));

        // Star 2 needs 4 copies: with 3 it is refused; cancelling the question changes nothing.
        dm.PlusHeroCount(Hwang, 3);
        Do("click UiHeroDetail.BtnUpgradeStar\nclick UiHeroDetail_Ask.BtnOk\nwait 0.5");
        Assert.Contains("[UiAsk]", Do("screen"));
        Assert.Equal(2, dm.GetHeroStar(Hwang));
        Do("click UiAsk.BtnYes");
        dm.PlusHeroCount(Hwang, 1);
        Do("click UiHeroDetail.BtnUpgradeStar\nclick UiHeroDetail_Ask.BtnCancel\nwait 0.5");
        Assert.Equal(2, dm.GetHeroStar(Hwang));
        Assert.Equal(4, dm.GetHeroCount(Hwang));
    }

    [Fact]
    public void GradeUpSpendsStonesAndTheFirstTrySucceeds()
    {
        Start("Hero5");
        OpenDetail(Hwang);
        // The stones are set to exactly 300 so a success leaves "0" and the next try has none.
        dm.PlusGradeStone(300 - dm.gradeStone);
        Assert.Contains("[UiHeroDetail_Grade_Ask]", Do("click UiHeroDetail.BtnGradeUp\nscreen"));
        Do("click UiHeroDetail_Grade_Ask.BtnOk\nwait 5");
        Assert.Equal(2, dm.GetUnitRating(Hwang));
        Assert.Equal("0", dm.gradeStone.ToString());
        Assert.DoesNotContain("[UiHeroDetail_GradeUp_Panel]", Do("screen"));   // the rating-up panel has played and closed

        // Without stones it fails with nothing spent.
        Do("click UiHeroDetail.BtnGradeUp\nclick UiHeroDetail_Grade_Ask.BtnOk\nwait 5");
        Assert.Equal(2, dm.GetUnitRating(Hwang));
        Assert.Contains("[UiAsk]", Do("screen"));
        Do("click UiAsk.BtnYes");

        // A Google user's try waits for the server's ban check (BanInfo2), then spends the stones.
        LoginHelper.SetModeGoogle();
        dm.PlusGradeStone(300);
        Do("click UiHeroDetail.BtnGradeUp\nclick UiHeroDetail_Grade_Ask.BtnOk\nwait 5");
        Assert.Equal("0", dm.gradeStone.ToString());
    }

    [Fact]
    public void SkillLevelUpAndTheOneHeroReset()
    {
        Start("Hero6");
        OpenDetail(Hwang);
        // Levels cost 20, then 22, then 24: of these 52 points the first two clicks spend 42, and
        // the 10 left can't pay the third.
        dm.SetSkillPoint(20 + 22 + 10);
        Do("click LeafSkillLevelUp.BtnSkillLevelUp\nwait 0.5\nclick LeafSkillLevelUp.BtnSkillLevelUp\nwait 0.5\nclick LeafSkillLevelUp.BtnSkillLevelUp\nwait 0.5");
        Assert.Equal(3, dm.GetHeroSkillLevel(Hwang));   // the third costs 24 of the 10 left: refused
        Assert.Equal("10", dm.skillPoint.ToString());

        // With no jem the reset shows message 20153 and does nothing.
        dm.MinusJewel(dm.jewel);
        Do("click AntSkillPointReset.BtnSkillPointReset");
        Assert.Contains(DicMsg.ToMsg(20153), Do("screen"));
        Do("click UiAsk.BtnYes");
        dm.PlusJewel(300);
        // The question names the jem, the hero and the points back.
        Assert.Contains(GameRun.Filled(20402, 250, DicMsg.ToMsg(Hwang), 42), Do("click AntSkillPointReset.BtnSkillPointReset\nscreen"));
        Do("click UiAsk.BtnYes\nwait 0.5");
        Assert.Equal(1, dm.GetHeroSkillLevel(Hwang));
        Assert.Equal("52", dm.skillPoint.ToString());
        Assert.Equal(50, (int)dm.jewel);
        // With the hero back at skill level 1 there is nothing to reset, and message 20172 says
        // so, as it does for the all-reset at the start of the next test.
        Do("click AntSkillPointReset.BtnSkillPointReset");
        Assert.Contains(DicMsg.ToMsg(20172), Do("screen"));
    }

    [Fact]
    public void SkillPointResetAllByJemOrTicket()
    {
        Start("Hero7");
        dm.PlusHero(Wall, 1);
        // The shop's skill-point page adds this row from ui/AntSkillPointResetAll.
        UnityEngine.Object.Instantiate(Resources.Load<GameObject>("ui/AntSkillPointResetAll")).GetComponent<AntSkillPointResetAll>().UpdateDisplay();
        Do("click AntSkillPointResetAll.BtnResetSKillPointAll");
        Assert.Contains(DicMsg.ToMsg(20172), Do("screen"));
        Do("click UiAsk.BtnYes");

        // Points start at 0, so the 62 after the reset is exactly the 42 + 20 spent on the two
        // heroes.
        dm.SetSkillPoint(0);
        dm.PlusHeroSkillLevel(Hwang, 2);   // 20 + 22 spent
        dm.PlusHeroSkillLevel(Wall, 1);    // 20 spent
        dm.MinusJewel(dm.jewel);
        Do("click AntSkillPointResetAll.BtnResetSKillPointAll");
        Assert.Contains(DicMsg.ToMsg(20153), Do("screen"));
        Do("click UiAsk.BtnYes");
        // The all-reset costs 1000 jem, so 1200 leaves 200.
        dm.PlusJewel(1200);
        Assert.Contains(GameRun.Filled(20404, 1000, 62), Do("click AntSkillPointResetAll.BtnResetSKillPointAll\nscreen"));
        Do("click UiAsk.BtnYes\nwait 3");
        Assert.Contains(DicMsg.ToMsg(20174), Do("screen"));
        Assert.Equal(1, dm.GetHeroSkillLevel(Hwang));
        Assert.Equal(1, dm.GetHeroSkillLevel(Wall));
        Assert.Equal("62", dm.skillPoint.ToString());
        Assert.Equal(200, (int)dm.jewel);
        Do("click UiAsk.BtnYes");

        // With a reset ticket held, the ticket is used up instead of jem, so the jem stay at 200.
        dm.PlusHeroSkillLevel(Wall, 1);
        dm.Plus_Reset_Ticket(1);
        Do("click AntSkillPointResetAll.BtnResetSKillPointAll\nclick UiAsk.BtnYes\nwait 3");
        Assert.Equal(1, dm.GetHeroSkillLevel(Wall));
        Assert.Equal(0, dm.GetSkill_Reset_Ticket());
        Assert.Equal(200, (int)dm.jewel);
    }

    [Fact]
    public void TrainingStartsCancelsFinishesForJemAndCompletes()
    {
        Start("Hero8");
        dm.PlusHero(Wall, 1);
        OpenDetail(Wall);
        // With no jem, message 20171 appears and training doesn't start.
        dm.MinusJewel(dm.jewel);
        Do("click UiHeroDetail.BtnTraining\nclick UiAsk.BtnYes");
        Assert.Contains(DicMsg.ToMsg(20171), Do("screen"));
        Assert.False(dm.isTraining(Wall));
        Do("click UiAsk.BtnYes");
        dm.PlusJewel(100);
        // Rank 3, star 1: 72 + 48 = 120 minutes for 120·26/1000 = 3 jem.
        Assert.Contains(DicMsg.ToMsg(20398).Split('\n')[0].Replace("{0}", "3"), Do("click UiHeroDetail.BtnTraining\nscreen"));
        Do("click UiAsk.BtnYes");
        Assert.True(dm.isTraining(Wall));
        // Starting takes the 3 jem; cancelling gives all 3 back.
        Assert.Equal(97, (int)dm.jewel);
        Do("click UiHeroDetail.BtnTraining_OnCancel\nclick UiAsk.BtnYes");
        Assert.False(dm.isTraining(Wall));
        Assert.Equal(100, (int)dm.jewel);

        // Finishing at once costs more jem and still raises the star, from 1 to 2.
        Do("click UiHeroDetail.BtnTraining\nclick UiAsk.BtnYes\nclick UiHeroDetail.BtnTraining_ImmediatelyExit\nclick UiAsk.BtnYes\nwait 1");
        Assert.False(dm.isTraining(Wall));
        Assert.Equal(2, dm.GetHeroStar(Wall));
        Assert.True((int)dm.jewel < 97);

        Do("click UiHeroDetail.BtnTraining\nclick UiAsk.BtnYes");
        // The complete button stays hidden while time is left.
        Assert.False(UiHeroDetail.ins.BtnTrainingComplete.activeSelf);
        // While it trains, the detail counts down the time left (120 minutes).
        var left = System.Text.RegularExpressions.Regex.Escape(GameRun.Filled(20401, "D", "H", "M", "S"));
        foreach (var part in new[] { "D", "H", "M", "S" }) left = left.Replace(part, "[0-9]+");
        Assert.Matches("BtnTrainingProcessing/AntHero/lbTarget: " + left, Do("wait 2\nscreen"));
        // A day ahead is past the training time; the finally moves the clock back even if an
        // assertion fails.
        PRealDate.DebugAddDay(1);
        try
        {
            UiHeroDetail.ins.UpdateDisplay();
            Assert.True(UiHeroDetail.ins.BtnTrainingComplete.activeSelf);
            Do("click UiHeroDetail.BtnTraining_Complete\nwait 1");
        }
        finally { PRealDate.DebugAddDay(-1); }
        Assert.False(dm.isTraining(Wall));
        // Completing raises the star again, from 2 to 3.
        Assert.Equal(3, dm.GetHeroStar(Wall));
    }

    [Fact]
    public void PlaceAHeroInAFieldSlot()
    {
        Start("Hero9");
        dm.PlusHero(Wall, 1);
        OpenDetail(Wall);
        Assert.Contains("[UiHeroDetail_Place]", Do("click UiHeroDetail.BtnPlace\nscreen"));
        // The first slot with a playerUnit is Hwang's slot 0; a tap there swaps Wall in and takes
        // Hwang off the field.
        UiHeroDetail_Place.ins.GetComponentsInChildren<UiItemChangeSlot>().First(s => s.playerUnit != null).HitItem();
        Do("wait 1");
        Assert.Equal(Wall, dm.equipHero1[0]);
        Assert.NotNull(UnitManager.ins.GetPlayerHero(Wall));
        Assert.Null(UnitManager.ins.GetPlayerHero(Hwang));
        Assert.NotNull(UiHeroState.ins.GetItem(Wall));

        // Not during a duel, nor with a dead hero.
        UiHeroDetail.ins.SetHero(Hwang);
        Do("click UiHeroDetail.BtnPlace");
        var slot = UiHeroDetail_Place.ins.GetComponentsInChildren<UiItemChangeSlot>().First(s => s.playerUnit != null);
        // The duel flag is set only for this one tap and cleared straight after, so later steps
        // run outside a duel.
        GameManager.ins.isSingleBattle = true;
        slot.HitItem();
        GameManager.ins.isSingleBattle = false;
        Assert.Contains(DicMsg.ToMsg(20330), Do("screen"));
        Do("click UiAsk.BtnYes");
        // Forcing Wall's state machine into HERO_DEAD makes the next swap refused with message
        // 20329, and slot 0 still holds Wall.
        UnitManager.ins.GetPlayerHero(Wall).mainFSM.In(EState.HERO_DEAD);
        slot.HitItem();
        Assert.Contains(DicMsg.ToMsg(20329), Do("screen"));
        Assert.Equal(Wall, dm.equipHero1[0]);
    }

    [Fact]
    public void LeaderBonusRaisesTheAttackOfHeroesOfItsPosition()
    {
        Start("Hero10");
        // A rebirth chooses the leader and its attack bonus; leader 1 leads position 1, the field hero's.
        dm.leader = 1;
        RebirthManager.rebirthAtkUp = new BigInt(20);
        SaveManager.ins.Save();
        GameRun.Restart();
        GameRun.ToGameAgain();
        Assert.Contains("[UiLeaderFace]", Do("screen"));
        var bonus = UnitManager.ins.GetPlayerHero(Hwang).GetComponentInChildren<Skill_LeaderPositionBonusAtk>();
        var info = UnitManager.ins.GetPlayerHero(Hwang).unitInfo;
        // The bonus is atkBase · 20 / 100 in whole numbers: an atkBase of 150, for example, gives
        // 30.
        Assert.Equal((info.atkBase * 20 / 100).ToString(), bonus.mDamagePlus.ToString());
        Assert.True(bonus.mDamagePlus > 0);
        // finalAtk may hold further gains, so it is only required to reach base plus bonus.
        Assert.True(info.finalAtk >= info.atkBase + bonus.mDamagePlus);
        Assert.Contains("[UiLeaderBuffGuide]", Do("click UiLeaderFace.BtnOpenLeaderBonusGuide\nwait 0.5\nscreen"));
    }

    [Fact]
    public void PieceButtonOpensTheHeroBookAndClearsItsMark()
    {
        Start("Hero11");
        // The mark is shown first so the click can be seen clearing it.
        UiBtnPiece.ins.ShowNewMark();
        var screen = Do("click UiBtnPiece/UiBtn.OnClick\nwait 0.5\nscreen");
        Assert.Contains("[UiHeroPieces]", screen);
        Assert.Contains("mLbStar: 1", screen);
        Assert.False(UiBtnPiece.ins.mGoNotice.activeSelf);
    }

    [Fact]
    public void PlaceAThirdHeroOnTheSecondSlotOfThePicker()
    {
        Start("HeroPick");
        dm.PlusHero(Wall, 1);
        IxvedexHero.PlaceHero_Field(Wall, 1);
        // The first forUser hero in table order that is neither of the two placed ones.
        int third = DicHero.dicData.Values.First(h => h.forUser && h.id != Hwang && h.id != Wall).id;
        dm.PlusHero(third, 1);
        OpenDetail(third);
        // The picker's five slots, in the field's order: a tap on the empty third one does nothing.
        Assert.Contains("[UiHeroDetail_Place]", Do("click UiHeroDetail.BtnPlace\nclick UiHeroDetail_Place/UiItemChangeSlot#3.HitItem\nwait 1\nscreen"));
        // Slot 2 holds Wall, so the third hero replaces it, takes field slot index 1 and takes
        // Wall off the field.
        Do("click UiHeroDetail_Place/UiItemChangeSlot#2.HitItem\nwait 1");
        Assert.Equal(new[] { Hwang, third }, dm.equipHero1.Take(2).ToArray());
        Assert.NotNull(UnitManager.ins.GetPlayerHero(third));
        Assert.Null(UnitManager.ins.GetPlayerHero(Wall));
        Assert.DoesNotContain("[UiHeroDetail_Place]", Do("screen"));
    }
}
