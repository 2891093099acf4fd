using Xunit;

// The tutorial gifts: stage 5 gives 300 grade stones once (the tutorial boss's heroes come in BattleTests' first test).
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
}
