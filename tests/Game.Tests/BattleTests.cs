using System.Collections.Generic;
using System.Net.Http;
using Xunit;

// The idle stage battle in the Game scene: GameManager's states, waves, kill drops, stage win/lose, duel, skills, speed.
public class BattleTests
{
    // A new player's first minutes after the title: the login reward and its popup, then tutorial 1's taps.
    const string Tutorial1 = "wait 5\nclick UiLoginReward.BtnClose\nwait 2\nclick UiItemsGet.BtnClose\nwait 2\nclick UiTutorial.BtnNext\n"
        + "wait 1\nclick UiTutorial.BtnNext\nwait 8\nclick UiTutorial.BtnNext\nwait 2\nclick UiTutorial.BtnTouchedPoint\n"
        + "wait 2\nclick UiTutorial.BtnTouchedPoint\nwait 2\nclick UiTutorial.BtnNext\nwait 2\nclick UiHeroPieces.BtnCancel\n"
        + "wait 5\nclick UiTutorial.BtnNext\nwait 1\nclick UiTutorial.BtnNext\nwait 2\nclick UiTutorial.BtnTouchedPoint\n"
        + "wait 3\nclick UiTutorial.BtnNext\nwait 6\nclick UiTutorial.BtnTouchedPoint\nwait 5\n";

    // Tutorial 2's taps on stage 2, up to its duel's tap prompt.
    const string Tutorial2 = "click UiTutorial.BtnNext\nwait 1\nclick UiTutorial.BtnNext\nwait 2\nclick UiTutorial.BtnTouchedPoint\nwait 4\n"
        + "click UiTutorial.BtnTouchedPoint\nwait 5\nclick UiTutorial.BtnNext\nwait 1\nclick UiTutorial.BtnNext\nwait 1\n"
        + "click UiTutorial.BtnNext\nwait 1\nclick UiTutorial.BtnNext\nwait 5\n";

    static HeroUnit Hero(EUnitSide side) { return UnitManager.ins.GetHeroUnitsOnField(side).Find(u => u != null); }

    static string Server(string endpoint, string json)
    {
        using (var http = new HttpClient())
            return http.PostAsync("http://game-api.example/projectb/" + endpoint,
                new FormUrlEncodedContent(new Dictionary<string, string> { { "request_json", json } })).Result.Content.ReadAsStringAsync().Result;
    }

    // A guest who has done every tutorial, back in the game on the given stage (where the player's heroes can't die, if asked).
    static void PastTutorialsAt(string userName, int stage, bool heroesCantDie = false)
    {
        GameRun.NewPhone();
        GameRun.ToGame(userName);
        for (int step = 1; step <= 16; step++) GameTutorial.ins.CompleteTutorialStep(step);
        DataManager.ins.SetStage(stage);
        SaveManager.ins.Save();
        GameRun.Restart();
        GameRun.Do("wait 10\nclick UiTouchToStart.BtnHit\nwait 3\nclick UiHello.DissMiss");
        Assert.True(WaitFor(() => GameManager.ins != null && GameLock.ins != null, 10));
        if (heroesCantDie) GameLock.ins.lock_playerDie.LockBy(GameManager.ins);
        GameRun.Do("wait 5");
    }

    [Fact]
    public void NewPlayerWinsTheFirstStageAndTheKillsGoldFliesToTheCounter()
    {
        GameRun.NewPhone();
        GameRun.ToGame("Bat1");
        GaeBal.ins.Stop(); // the castle's own payouts off: what comes now is the login reward and the kills
        var console = System.Console.Out;
        var log = new System.IO.StringWriter();
        System.Console.SetOut(log); // what the game logs (Debug.Log*, exceptions)
        try
        {
            GameRun.Do(Tutorial1);
            Assert.True(GameTutorial.ins.IsComplete(1));
            Assert.Equal(EState.GM_BATTLE, GameManager.ins.curState);
            Assert.Equal(EState.HERO_FIGHT, Hero(EUnitSide.Player).mainFSM.curState);
            BigInt gold = DataManager.ins.gold;
            var screen = GameRun.Do("wait 300\nscreen");
            Assert.Contains("lbStage: STAGE 2", screen);
            Assert.True(DataManager.ins.gold >= gold + IxvedexGold.CalKillGold(DicHero.dicData[20]));
            Assert.Contains("lbGold: " + DataManager.ins.gold.ToGameDisplay(), screen);

            // The win saved the new stage and sent the new best to the ranking.
            var kit = new PSaveKit();
            Assert.True(kit.LoadFromPlayerPrefs(DataManager.gameId));
            Assert.Equal(2, kit.GetInt(DataManager.KEY_PLAY_STAGE, 0));
            Assert.Equal(2, DataManager.ins.bestStage);
            var best = Server("RankingBest2", "{\"gameId\":\"" + DataManager.gameId + "\"}");
            Assert.Contains("\"userName\":\"Bat1\"", best);
            Assert.Contains("\"bestStage\":2", best);

            // Tutorial 2 on stage 2: the level-up taps, then the duel with the tutorial boss (taps hit it until it falls); the boss's
            // death gives hero 43.
            GameRun.Do(Tutorial2);
            Assert.Equal(EState.GM_SINGLE_BATTLE, GameManager.ins.curState);
            var boss = UnitManager.ins.enemyForSingleBattle;
            var hp = boss.hp;
            GameRun.Do("tap\nwait 0.3\ntap");
            Assert.True(boss.hp < hp);
            TapDown(boss);
            Assert.True(WaitFor(() => DataManager.ins.HasHero(43), 5));
            Assert.Equal(73, boss.unitCode);
        }
        finally { System.Console.SetOut(console); }
        Assert.DoesNotContain("Exception", log.ToString());
    }

    // Taps in the duel until its enemy falls (the duel's ten seconds at most).
    static void TapDown(HeroUnit enemy)
    {
        for (int i = 0; i < 90 && enemy.isLive1; i++) GameRun.Do("tap\nwait 0.1");
        Assert.True(enemy.isDead);
    }

    // Runs the game in steps of 0.1 s until the condition holds (at most the given seconds).
    static bool WaitFor(System.Func<bool> done, float seconds)
    {
        for (float t = 0; t < seconds; t += 0.1f) { if (done()) return true; GameRun.Do("wait 0.1"); }
        return done();
    }

    [Fact]
    public void ALostStageGoesBackOneAndTheNextIsReadied()
    {
        PastTutorialsAt("Bat2", 3);
        Assert.Contains("lbStage: STAGE 3", GameRun.Do("screen"));
        var states = new List<EState>();
        Assert.True(WaitFor(() => { if (states.Count == 0 || states[states.Count - 1] != GameManager.ins.curState) states.Add(GameManager.ins.curState); return DataManager.ins.stage == 2 && GameManager.ins.curState == EState.GM_BATTLE; }, 300));
        Assert.Contains(EState.GM_BATTLE_LOSE, states);
        Assert.Contains("lbStage: STAGE 2", GameRun.Do("screen"));
        var kit = new PSaveKit();
        kit.LoadFromPlayerPrefs(DataManager.gameId);
        Assert.Equal(2, kit.GetInt(DataManager.KEY_PLAY_STAGE, 0));

        // On the first stage a loss keeps the stage.
        DataManager.ins.SetStage(1);
        Assert.True(WaitFor(() => GameManager.ins.curState == EState.GM_BATTLE_LOSE, 300));
        Assert.True(WaitFor(() => GameManager.ins.curState == EState.GM_BATTLE, 30));
        Assert.Equal(1, DataManager.ins.stage);
    }

    [Fact]
    public void ADuelWithoutTapsEndsInADrawAndComesOnceAStage()
    {
        PastTutorialsAt("Bat3", 2);
        Assert.True(WaitFor(() => GameManager.ins.curState == EState.GM_SINGLE_BATTLE, 60));
        var enemy = UnitManager.ins.enemyForSingleBattle;
        Assert.True(WaitFor(() => enemy.mainFSM.curState == EState.HERO_SINGLE_BATTLE, 30));
        var hp = enemy.hp;
        Assert.Equal(0f, UnityEngine.Time.timeScale);
        Assert.True(WaitFor(() => GameManager.ins.curState == EState.GM_BATTLE, 30));
        Assert.Equal(hp, enemy.hp);
        Assert.True(enemy.isLive1);
        Assert.Equal(1f, UnityEngine.Time.timeScale);
        Assert.True(DataManager.ins.IsOccurredSingleBattleStage(2));
        Assert.False(WaitFor(() => GameManager.ins.curState == EState.GM_SINGLE_BATTLE, 20));
    }

    [Fact]
    public void WithAutoSkillOnTheHeroCastsItsSkillAndItHits()
    {
        PastTutorialsAt("Bat5", 1);
        Assert.False(DataManager.ins.isAutoSkillOn);
        var hero = Hero(EUnitSide.Player);
        Assert.False(WaitFor(() => hero.mainFSM.curState == EState.HERO_SKILL, 20));
        GameRun.Do("click UiHeroAutoSkillToggle.BtnAutoSkill_ValueChanged");
        Assert.True(DataManager.ins.isAutoSkillOn);
        Assert.True(WaitFor(() => hero.mainFSM.curState == EState.HERO_SKILL, 30));
        var enemy = hero.targetToHuman;
        var hp = enemy.hp;
        Assert.True(WaitFor(() => hero.mainFSM.curState != EState.HERO_SKILL, 10));
        Assert.True(enemy.hp < hp);
    }

    [Fact]
    public void TheSpeedButtonOpensTheShopUntilSpeedTimeIsBoughtThenTogglesIt()
    {
        GameRun.ToGamePastTutorials("Bat6");
        GameRun.Do("click UiLoginReward.BtnClose\nwait 1\nclick UiItemsGet.BtnClose\nwait 1");
        var button = System.Array.Find(UnityEngine.Object.FindObjectsOfType<UiBtn>(), b => b.action == EUiBtn.ChangeGameSpeed);
        button.OnClick();
        Assert.Equal(UiShopMenuType.AbilityUp, UiShop.currentMenuType);
        Assert.Equal(1f, UnityEngine.Time.timeScale);
        GameRun.Do("back\nwait 1");

        GameSpeed.ins.AddItem(ItemType.GameSpeed, 5); // 5 minutes of x2, as the shop gives them
        Assert.Equal(2f, UnityEngine.Time.timeScale);
        Assert.Equal("x2", button.lbText.text);
        button.OnClick();
        Assert.Equal(1f, UnityEngine.Time.timeScale);
        Assert.Equal("x1", button.lbText.text);
        button.OnClick();
        Assert.Equal(2f, UnityEngine.Time.timeScale);
    }

    [Fact]
    public void AStageFoughtPastThreeMinutesGivesTheAttackBonus()
    {
        PastTutorialsAt("Bat7", 1, true);
        GameLock.ins.lock_enemyDie.LockBy(GameManager.ins); // a stage that neither side can end
        var hero = Hero(EUnitSide.Player);
        var plain = hero.CalDamage().damage;
        GameRun.Do("wait 150");
        Assert.Equal(0, AtkUpByStagePlayTime.ins.atkUp);
        Assert.DoesNotContain("[UiAtkUpByStageTime]", GameRun.Do("screen"));
        GameRun.Do("wait 50");
        int up = AtkUpByStagePlayTime.ins.atkUp;
        Assert.InRange(up, 20, 40);
        Assert.Equal(plain + plain * up / 100, hero.CalDamage().damage);
        Assert.Contains("lbDesc: " + string.Format(DicMsg.ToMsg(Msg.ATK_PLUS_X), up), GameRun.Do("screen"));
    }

    [Fact]
    public void ABossStageTellsItsStoryThenFightsTheBoss()
    {
        PastTutorialsAt("Bat8", 10);
        Assert.True(WaitFor(() => UiBossScenario.ins.gameObject.activeSelf, 10));
        Assert.Contains("[UiBossScenario]", GameRun.Do("screen"));
        Assert.Equal(EState.GM_BATTLE_READY, GameManager.ins.curState);
        Assert.True(WaitFor(() => GameManager.ins.curState == EState.GM_BATTLE, 8)); // the story closes by itself after 6 s
        Assert.DoesNotContain("[UiBossScenario]", GameRun.Do("screen"));
        var boss = (EnemyUnit)UnitManager.ins.GetHeroUnitsOnField(EUnitSide.Enemy).Find(u => ((EnemyUnit)u).isBoss);
        Assert.Equal(DicBoss.dicData[10].bossId, boss.unitCode);

        // Its fall gives a hero piece: the hero-get popup stays for its clip's length (animator/clips.txt), then closes.
        boss.mainFSM.In(EState.HERO_DEAD);
        var popup = GameRun.Do("wait 0.5\nscreen");
        Assert.Contains("[UiEffectHeroGet]", popup);
        Assert.Contains(DicHero.dicData.Keys, id => popup.Contains("Leaf_HeroInfo_Name/lbName: " + DicMsg.ToMsg(id) + "\n")); // it names the hero gained
        Assert.DoesNotContain("[UiEffectHeroGet]", GameRun.Do("wait 3\nscreen"));
    }

    [Fact]
    public void EnemiesComeInWavesOfFive()
    {
        PastTutorialsAt("Bat9", 9, true); // seven enemies
        var enemies = UnitManager.ins.GetHeroUnitsOnField(EUnitSide.Enemy);
        Assert.Equal(7, enemies.Count);
        var sent = enemies.FindAll(e => e.mainFSM.curState != EState.READY_FOR_STAGE_START);
        Assert.Equal(5, sent.Count);
        Assert.Contains("lbText: " + string.Format(DicMsg.ToMsg(20261), 1, 2), GameRun.Do("screen"));
        foreach (var e in sent) e.mainFSM.In(EState.HERO_DEAD); // the first wave falls
        GameRun.Do("wait 2");
        Assert.True(enemies.TrueForAll(e => e.mainFSM.curState != EState.READY_FOR_STAGE_START));
        Assert.Contains("lbText: " + string.Format(DicMsg.ToMsg(20261), 2, 2), GameRun.Do("screen"));
    }

    // A new guest through tutorials 1 and 2 as the start takes them, the tutorial boss beaten in its duel by taps.
    static void PastTutorialTwo(string userName)
    {
        GameRun.NewPhone();
        GameRun.ToGame(userName);
        GameRun.Do(Tutorial1 + "wait 300\n" + Tutorial2);
        TapDown(UnitManager.ins.enemyForSingleBattle);
        Assert.True(WaitFor(() => GameTutorial.ins.IsComplete(2) && !GameLock.ins.lockStartTutorial.isLock, 10));
    }

    [Fact]
    public void TheTutorialBossHeroJoinsAnEmptyFieldSlotAndFightsBesideTheFirst()
    {
        PastTutorialTwo("Bat10");
        Assert.True(WaitFor(() => DataManager.ins.HasHero(43), 5));
        var field = UnitManager.ins.GetPlayerHeroOnField();
        Assert.Equal(14, field[0].unitCode);
        Assert.Equal(43, field[1].unitCode);
        Assert.True(WaitFor(() => field[1].mainFSM.curState == EState.HERO_FIGHT, 30));
        Assert.True(field[0].isLive1);
        var screen = GameRun.Do("screen");
        Assert.Equal(2, System.Text.RegularExpressions.Regex.Matches(screen, "mLbLevel: Lv").Count); // two slots of the left list
    }

    [Fact]
    public void AfterTutorialTwoAStageTooHardIsLostInTheSameRun()
    {
        PastTutorialTwo("Bat11");
        int stage = 0;
        Assert.True(WaitFor(() => { if (GameManager.ins.curState == EState.GM_BATTLE) stage = DataManager.ins.stage; return GameManager.ins.curState == EState.GM_BATTLE_LOSE; }, 300));
        Assert.True(stage > 1);
        Assert.Contains("[UiGuideLose]", GameRun.Do("screen"));
        Assert.True(WaitFor(() => GameManager.ins.curState == EState.GM_BATTLE, 30));
        Assert.Equal(stage - 1, DataManager.ins.stage);
        Assert.Contains("lbStage: STAGE " + (stage - 1), GameRun.Do("screen"));
    }

    [Fact]
    public void TheSlotTapCastsTheHerosSkillButNotInADuel()
    {
        PastTutorialsAt("Bat12", 2); // stage 2 opens with a duel; the auto skill is off
        var hero = Hero(EUnitSide.Player);
        var slot = UiHeroState.ins.GetItem(hero.unitCode); // the slot's tap, as the left list's button calls it
        Assert.Equal(0, UiHeroState.ins.GetSlotField(slot));
        var enemy = UnitManager.ins.enemyForSingleBattle;
        Assert.True(WaitFor(() => enemy.mainFSM.curState == EState.HERO_SINGLE_BATTLE, 30));
        Assert.True(hero.unitInfo.skillCooldown.isReady);
        slot.HitItem();
        Assert.Equal(EState.HERO_SINGLE_BATTLE, hero.mainFSM.curState);
        Assert.Contains("lbText: " + DicMsg.ToMsg(20142), GameRun.Do("screen")); // the refusal

        Assert.True(WaitFor(() => GameManager.ins.curState == EState.GM_BATTLE && hero.mainFSM.curState == EState.HERO_FIGHT, 30));
        slot.HitItem();
        Assert.Equal(EState.HERO_SKILL, hero.mainFSM.curState);
        Assert.True(WaitFor(() => GameRun.Do("screen").Contains("lbDamageBySkill:"), 5));
    }

    [Fact]
    public void AttackEffectsRemoveThemselves()
    {
        PastTutorialsAt("Bat13", 1, true);
        GameRun.Do("wait 120");
        int effects = System.Array.FindAll(UnityEngine.Object.FindObjectsOfType<UnityEngine.Transform>(), t => t.name == "resFireEffect(Clone)").Length;
        Assert.InRange(effects, 1, 20); // those of the last few seconds' attacks
    }
}
