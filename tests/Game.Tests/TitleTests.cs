using Xunit;

public class TitleTests
{
    [Fact]
    public void GuestReachesTheGameScene()
    {
        GameRun.NewPhone();
        GameRun.ToGame("Guest1");
        var screen = GameRun.Do("screen");
        Assert.Contains("[UiTopInfo]", screen);
        Assert.Contains("lbStage: STAGE 1", screen);
    }
}
