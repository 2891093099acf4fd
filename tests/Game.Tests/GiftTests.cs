using Xunit;

// The tutorial gifts: the tutorial boss (73) on stages 2-4 gives heroes 43, 1 and 14 once each; stage 5 gives 300 grade stones once.
public class GiftTests
{
    // A guest back in the game on the given stage, every tutorial done but the ones left out (the player's heroes can't die).
    static void AtStage(string user, int stage, params int[] notDone)
    {
        GameRun.NewPhone();
        GameRun.ToGame(user);
        for (int step = 1; step <= 16; step++) if (System.Array.IndexOf(notDone, step) < 0) GameTutorial.ins.CompleteTutorialStep(step);
        DataManager.ins.SetStage(stage);
        SaveManager.ins.Save();
        GameRun.Restart();
        GameRun.Do("wait 10\nclick UiTouchToStart.BtnHit\nwait 3\nclick UiHello.DissMiss\nwait 0.5");
        GameLock.ins.lock_playerDie.LockBy(GameManager.ins);
    }

    static bool TapUntil(System.Func<bool> done, float seconds)
    {
        for (float t = 0; t < seconds; t += 0.2f) { if (done()) return true; GameRun.Do("tap\nwait 0.2"); }
        return done();
    }

    [Fact]
    public void TutorialBossOnStageThreeGivesHeroOneAndStageFiveGivesStones()
    {
        AtStage("Gift1", 3);
        Assert.True(TapUntil(() => UnitManager.ins.enemyForSingleBattle != null && UnitManager.ins.enemyForSingleBattle.unitCode == 73, 10));
        Assert.True(TapUntil(() => DataManager.ins.HasHero(1), 300));
        Assert.True(DataManager.ins.IsRewardedTutorialHero(1));

        AtStage("Gift2", 5, 4); // tutorial 4 not yet done
        var stones = DataManager.ins.gradeStone;
        Assert.Contains(DicMsg.ToMsg(20540), GameRun.Do("wait 5\nscreen"));
        var screen = GameRun.Do("click UiAsk.BtnYes\nwait 1\nscreen");
        Assert.Equal(stones + 300, DataManager.ins.gradeStone);
        Assert.Contains("lbCount: 300", screen);
        Assert.True(DataManager.ins.isRewardedTutorialGradeStone());
    }
}
