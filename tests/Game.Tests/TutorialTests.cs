using System;
using System.IO;
using UnityEngine;
using Xunit;

// The guided tutorials 4–16 (GameTutoStepN), each started by its condition as play meets it, and the rebirth story scene.
public class TutorialTests
{
    static bool WaitFor(Func<bool> done, float seconds)
    {
        for (float t = 0; t < seconds; t += 0.1f) { if (done()) return true; GameRun.Do("wait 0.1"); }
        return done();
    }

    // A guest past tutorials 1 and 2 (and every step but the open ones), back in the game on that stage, the login reward taken.
    static StringWriter Start(string user, int stage, params int[] open)
    {
        GameRun.NewPhone();
        GameRun.ToGame(user);
        for (int step = 1; step <= 16; step++) if (Array.IndexOf(open, step) < 0) GameTutorial.ins.CompleteTutorialStep(step);
        DataManager.ins.SetStage(stage);
        SaveManager.ins.Save();
        GameRun.Restart();
        var log = new StringWriter();
        Console.SetOut(log); // what the game logs (Debug.Log*, exceptions)
        GameRun.ToGameAgain();
        GameRun.Do("wait 5\nclick UiLoginReward.BtnClose\nwait 2\nclick UiItemsGet.BtnClose\nwait 1");
        return log;
    }

    // The player does what the tutorial asks until it lets go: taps the pointed spot once the text is read, else "next".
    static void Follow(float seconds = 120)
    {
        bool started = false;
        for (float t = 0; t < seconds; t += 0.5f)
        {
            GameRun.Do("wait 0.5");
            var tut = UiTutorial.ins;
            if (!tut.gameObject.activeSelf) { if (started && !GameLock.ins.lockStartTutorial.isLock) return; continue; }
            started = true;
            bool point = (tut.textClosed || tut.canNext) && tut.mBody.Find("TouchPoint").gameObject.activeSelf;
            GameRun.Do(point ? "click UiTutorial.BtnTouchedPoint" : "click UiTutorial.BtnNext");
        }
    }

    static void Done(params int[] steps)
    {
        foreach (var step in steps) Assert.True(GameTutorial.ins.IsComplete(step), "step " + step);
        Assert.False(GameLock.ins.lockStartTutorial.isLock);
        Assert.False(UiTutorial.ins.gameObject.activeSelf);
        Assert.True(Time.timeScale > 0);
    }

    static void Rebirth()
    {
        GameRun.Do("click BtnRebirth/UiBtn.OnClick\nwait 1\nclick UiRebirthTry.BtnRebirth\nwait 2\nclick UiRebirthComplete.BtnOpen\nwait 3\n"
            + "click UiRebirthComplete.BtnOK\nwait 10");
    }

    [Fact]
    public void CastleStarGradeAndPlacementTutorialsComeWithStageThreeTheHeroesAndTheStones()
    {
        var console = Console.Out;
        try
        {
            var log = Start("Tuto1", 3, 4, 5, 6, 8);
            Assert.True(GameLock.ins.lock_gaebal.isLock && GameLock.ins.lockPlaceHero.isLock);
            Follow(); // stage 3: the castle upgrade, made by the tutorial
            Done(8);
            Assert.Equal(2, GaeBal.ins.level);
            Assert.False(GameLock.ins.lock_gaebal.isLock);

            GameLock.ins.lock_playerDie.LockBy(GameManager.ins);
            Follow(900); // stage 4's tutorial boss gives hero 14 with enough copies: the star-up, made by the tutorial
            Done(5);
            Assert.Equal(2, DataManager.ins.GetHeroStar(14));
            Assert.False(GameLock.ins.lock_uiHeroStarUp.isLock);

            GameRun.Do("wait 3\nback\nwait 1\nback"); // the star-up effect plays out first
            Assert.True(WaitFor(() => UiAsk.ins.gameObject.activeSelf, 900)); // stage 5's gift: 300 grade stones
            Assert.False(GameTutorial.ins.IsComplete(6));
            GameRun.Do("click UiAsk.BtnYes\nwait 2\nclick UiItemsGet.BtnClose\nwait 1");
            Follow();
            Done(6);
            Assert.False(GameLock.ins.lock_uiGradeUp.isLock);

            GameRun.Do("back\nwait 1\nback\nwait 1");
            foreach (var id in new[] { 43, 2, 5 }) IxvedexHero.ins.GiveHero(id, 1);
            GameRun.Do("wait 3");
            Assert.Equal(5, DataManager.ins.OpenedHeroCount());
            Assert.False(GameTutorial.ins.IsComplete(4));
            IxvedexHero.ins.GiveHero(6, 1); // the sixth hero: placement
            Follow();
            Done(4);
            Assert.False(GameLock.ins.lockPlaceHero.isLock);
            Assert.DoesNotContain("Exception", log.ToString());
        }
        finally { Console.SetOut(console); }
    }

    [Fact]
    public void RebirthTutorialAfterTheStoryBossThenTheStorySceneAndTheSkillLeaderQuestAndAchievementTutorials()
    {
        var console = Console.Out;
        try
        {
            var log = Start("Tuto2", 10, 7, 9, 12, 14, 15);
            Assert.True(GameLock.ins.lock_rebirth.isLock);
            GameLock.ins.lock_playerDie.LockBy(GameManager.ins);
            Assert.True(WaitFor(() => DataManager.ins.stage == 11, 1500)); // the story boss of stage 10 falls
            Assert.True(BossManager.IsBossDeadStage(10));
            GameRun.Do("click UiItemsGet.BtnClose");
            Follow(); // stage 11 loops: the rebirth button, pressed by the tutorial
            Done(9);
            Assert.False(GameLock.ins.lock_rebirth.isLock);
            Assert.Contains("[UiRebirthTry]", GameRun.Do("screen"));

            GameRun.Do("click UiRebirthTry.BtnRebirth\nwait 2\nclick UiRebirthComplete.BtnOpen\nwait 3\nclick UiRebirthComplete.BtnOK\nwait 10");
            Assert.Contains("lbScenario: " + DicMsg.ToMsg(37010), GameRun.Do("screen")); // stage 1 after the story boss
            Assert.True(IxvedexStage.IsLoopStage(11) == false && RebirthScenarioManager.ins.IsWatched(10));
            GameRun.Do("click UiRebirthScenario.BtnOk");
            Follow(); // rebirth 1 at a stage start: the skill-up
            Done(7);
            Assert.False(GameTutorial.ins.IsComplete(12)); // that one waits for stage 2

            GameRun.Do("back\nwait 1\nback");
            GameLock.ins.lock_playerDie.LockBy(GameManager.ins);
            Follow(900);
            Done(12);
            Assert.Equal(2, DataManager.ins.stage);
            Assert.Contains("[UiLeaderBuffGuide]", GameRun.Do("screen"));

            GameRun.Do("back\nwait 1");
            Rebirth();
            Follow(); // rebirth 2, stage 1: the quests
            Done(14);
            Assert.False(GameTutorial.ins.IsComplete(15));
            GameLock.ins.lock_playerDie.LockBy(GameManager.ins);
            Follow(900); // and on stage 2 the achievements
            Done(15);
            Assert.Equal(2, DataManager.ins.rebirthCount);
            Assert.DoesNotContain("Exception", log.ToString());
        }
        finally { Console.SetOut(console); }
    }

    [Fact]
    public void RankingDungeonRelicAndExpeditionTutorialsComeWithTheThirdToFifthRebirth()
    {
        var console = Console.Out;
        try
        {
            var log = Start("Tuto3", 5, 10, 11, 13, 16);
            Rebirth();
            Rebirth();
            Assert.False(GameTutorial.ins.IsComplete(10));
            Rebirth();
            Follow(); // rebirth 3: the ranking window, opened and closed by the tutorial
            Done(10);
            Assert.False(GameLock.ins.lock_ranking.isLock);
            Assert.Contains("[UiRanking]", GameRun.Do("click UiBtnRanking/UiBtn.OnClick\nwait 2\nscreen")); // and its button opens it again
            GameRun.Do("click UiRanking.BtnClose\nwait 1");
            Assert.False(GameTutorial.ins.IsComplete(11));

            for (int i = 1; i < 40; i++) DataManager.ins.PlusStage();
            Follow(900); // the stage 40 ends: the dungeons
            Done(11);
            Assert.False(GameLock.ins.lock_dungeon.isLock);

            Rebirth();
            Follow(); // rebirth 4: the relics
            Done(13);
            Assert.Contains("[UiRelic]", GameRun.Do("screen"));

            GameRun.Do("back\nwait 1\nback\nwait 1");
            Rebirth();
            Follow(); // rebirth 5: the expedition, each of its windows closed again
            Done(16);
            var screen = GameRun.Do("screen");
            Assert.DoesNotContain("[UiExpedition]", screen);
            Assert.DoesNotContain("[UiExpeditionInfo]", screen);
            Assert.DoesNotContain("Exception", log.ToString());
        }
        finally { Console.SetOut(console); }
    }
}
