using Xunit;

public class MoneyTests
{
    [Fact]
    public void StatsTruncateEachDivisionAndGoldPastLongSurvivesARestart()
    {
        GameRun.ToGamePastTutorials("Money1");
        // Hero 14 (rank 4, base attack 22) at level 10 and star 2: 10*20/10-1 = 19, then 19*22/10+22 = 63.
        while (DataManager.ins.GetHeroLevel(14) < 10) DataManager.ins.PlusHeroLevel(14, 1);
        DataManager.ins.PlusHeroStar(14, 2 - DataManager.ins.GetHeroStar(14));
        Assert.Equal(new BigInt(63), IxvedexCal.Hero_Atk_Player(14, 1));

        var gold = new BigInt("123456789012345678901234");
        DataManager.ins.SetGold(gold);
        SaveManager.ins.Save();
        GameRun.Restart();
        GameRun.ToGameAgain();
        Assert.True(DataManager.ins.gold >= gold); // the castle may have paid some more since
    }
}
