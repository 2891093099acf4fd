using Xunit;

// The tutorial gifts: stage 5 gives 300 grade stones once (the tutorial boss's heroes come in BattleTests' first test);
// the login board's seven days.
public class GiftTests
{
    [Fact]
    public void StageFiveGivesThreeHundredStonesOnce()
    {
        GameRun.NewPhone();
        GameRun.ToGame("Gift2");
        for (int step = 1; step <= 16; step++) if (step != 4) GameTutorial.ins.CompleteTutorialStep(step); // tutorial 4 not yet done
        DataManager.ins.SetStage(5);
        SaveManager.ins.Save();
        GameRun.Restart();
        GameRun.ToGameAgain();
        var stones = DataManager.ins.gradeStone;
        Assert.Contains(DicMsg.ToMsg(20540), GameRun.Do("screen"));
        var screen = GameRun.Do("click UiAsk.BtnYes\nwait 1\nscreen");
        Assert.Equal(stones + 300, DataManager.ins.gradeStone);
        Assert.Contains("lbCount: 300", screen);
        Assert.True(DataManager.ins.isRewardedTutorialGradeStone());
    }

    [Fact]
    public void TheLoginBoardShowsEveryDaysReward()
    {
        GameRun.NewPhone();
        GameRun.ToGame("Gift3");
        var screen = GameRun.Do("screen");
        Assert.Contains("[UiLoginReward]", screen);
        Assert.Contains("[005]\n  lbValue: " + DicMsg.ToMsg(Msg.GRADE_UP_REWARD) + "\n  lbDay: 5", screen);
        Assert.Contains("[006]\n  lbValue: " + string.Format(DicMsg.ToMsg(Msg.RELIC_RANDOM_X_), 1) + "\n  lbDay: 6", screen);
    }
}
