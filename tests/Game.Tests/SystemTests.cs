/*
 * Tests the options and the system jobs by creating a player, firing lobby actions, scripting
 * clicks and waits through GameRun, then reading the screen printout, Unity state, PlayerPrefs and
 * the server's stored record. ServerLogin posts a player's id the way a second device would, so it
 * both reads the server copy and counts as another login. Printed captures console output to check
 * which link a button opens. Several tests restart to prove a setting or value was saved.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using UnityEngine;
using Xunit;

// Options and system jobs: options window, sound, FPS, sleep, language, Google link, help, credits, links,
// save/exit, back key, ban checks, the daily reset, menu/notice badges, the debug panel, and 001_part's FxGateA_Add.
public class SystemTests
{
    static string Do(string commands) { return GameRun.Do(commands); }

    // The lobby button of the given kind, tapped (its prefab wiring is missing; this is what it calls).
    static void Press(EUiBtn action)
    {
        // The action is set before the click, so the scripted click dispatches it like a tap.
        new GameObject("UiBtn").AddComponent<UiBtn>().action = action;
        Do("click UiBtn.OnClick");
    }

    // One window's part of the `screen` printout ("" when it isn't shown).
    static string Window(string name) { return GameRun.Window(Do("screen"), name); }

    // What the server holds for a player, as another device logging in with the same id sees it.
    static string ServerLogin(string gameId)
    {
        using (var http = new HttpClient())
        {
            var form = new FormUrlEncodedContent(new Dictionary<string, string> { { "game_id", gameId } });
            // Both .Result calls block until the server answers. The raw response body is
            // returned, and callers search it as text or parse it as JSON.
            return http.PostAsync("http://game-api.example/projectb/ServerLogin", form).Result.Content.ReadAsStringAsync().Result;
        }
    }

    static string Printed(Action a)
    {
        // The old writer is restored in finally, so later output is not lost even if the action
        // throws.
        var old = Console.Out;
        var w = new StringWriter();
        Console.SetOut(w);
        try { a(); } finally { Console.SetOut(old); }
        return w.ToString();
    }

    [Fact]
    public void OptionsSoundFpsAndSleepMode()
    {
        GameRun.ToGamePastTutorials("Sys1");
        Press(EUiBtn.Option);
        Assert.Contains("[UiOption]", Do("wait 1\nscreen"));

        // Each button toggles its mute, and both start unmuted here.
        Do("click UiOption.BtnMusic\nclick UiOption.BtnSfx");
        Assert.True(PSoundManager.ins.muteBgm);
        Assert.True(PSoundManager.ins.muteEffect);

        int fps = Application.targetFrameRate;
        Do("click UiOption.BtnToggleTargetFrame");
        // The frame-rate button cycles 15 → 30 → 60 → 15.
        Assert.Equal(fps == 15 ? 30 : fps == 30 ? 60 : 15, Application.targetFrameRate);
        fps = Application.targetFrameRate;

        // Sleep mode forces 15 FPS and replaces the options window.
        Do("click UiOption.BtnSleepMode\nwait 1");
        Assert.Equal(15, Application.targetFrameRate);
        Assert.Contains("[UiSleepMode]", Do("screen"));
        Assert.DoesNotContain("[UiOption]", Do("screen"));
        Do("click UiSleepMode.OnClose\nwait 1");
        Assert.DoesNotContain("[UiSleepMode]", Do("screen"));
        // Closing sleep mode brings back the frame rate chosen before it.
        Assert.Equal(fps, Application.targetFrameRate);

        GameRun.Restart();
        GameRun.ToGameAgain();
        Assert.True(PSoundManager.ins.muteBgm);
        Assert.True(PSoundManager.ins.muteEffect);
        // The chosen frame rate is kept in PlayerPrefs under "targetFPS".
        Assert.Equal(fps, PlayerPrefs.GetInt("targetFPS", 0));
        Press(EUiBtn.Option);
        // The music button toggles the muted BGM back on after the restart.
        Do("wait 1\nclick UiOption.BtnMusic\nclick UiOption.BtnClose\nwait 1");
        Assert.False(PSoundManager.ins.muteBgm);
        Assert.DoesNotContain("[UiOption]", Do("screen"));
    }

    [Fact]
    public void LanguageSwitchReloadsTextsLinksAndStaysAfterRestart()
    {
        GameRun.ToGamePastTutorials("Sys2");
        Assert.Contains("웨이브", Window("UiWave"));
        Press(EUiBtn.Option);
        Do("wait 1");
        // The link printed for the terms depends on the current language. English prints a
        // different board.
        Assert.Contains("community.example/board/3", Printed(() => Do("click UiOption.BtnTermsOfUse")));
        Do("click UiOption.BtnLanguageSelect\nwait 1");
        Assert.Contains("[UiLanguageSelect]", Do("screen"));
        Do("click UiLanguageSelect.BtnSelectENG\nwait 1");
        Assert.DoesNotContain("[UiLanguageSelect]", Do("screen"));
        Assert.Equal(E_LANGUAGE_TYPE.EN, GameBase.e_LANGUAGE_TYPE);
        Assert.Contains("community.example/board/1026", Printed(() => Do("click UiOption.BtnUserInfoUse")));
        Do("click UiOption.BtnHelp\nwait 1");
        Assert.Contains("Stages", Window("UiHelp"));
        Do("click UiHelp.BtnClose\nwait 1");

        GameRun.Restart();
        GameRun.ToGameAgain();
        // The language choice survives the restart.
        Assert.Contains("Wave", Window("UiWave"));

        // The options' dropdown: its Korean entry switches back.
        Press(EUiBtn.Option);
        Do("click UiOption_Language.BtnClick");
        Assert.True(UiOption_Language.ins.selectbox.activeSelf);
        // The dropdown's KR item closes the list and switches back to Korean.
        Do("click KR/UiOption_Language_Item.BtnClick");
        Assert.False(UiOption_Language.ins.selectbox.activeSelf);
        Assert.Equal(SystemLanguage.Korean, LocalLanguage.currentLanguage);
        Assert.Contains("lbContent: 한국어", Window("UiOption_Language"));
    }

    [Fact]
    public void LinkGuestToGoogleMovesTheSaveToTheGoogleId()
    {
        GameRun.ToGamePastTutorials("Sys3");
        string guestId = DataManager.gameId;
        Press(EUiBtn.Option);
        // With no Google id available, linking shows UiAsk and the player's id stays the guest id.
        Environment.SetEnvironmentVariable("GOOGLE_PLAYER_ID", null);
        Do("wait 1\nclick UiOption.BtnChangeAccountToGoogle\nwait 1");
        Assert.Contains("[UiAsk]", Do("screen"));
        Assert.Equal(guestId, DataManager.gameId);
        Do("click UiAsk.BtnYes\nwait 1");

        Environment.SetEnvironmentVariable("GOOGLE_PLAYER_ID", "g-sys3");
        try
        {
            Do("click UiOption.BtnChangeAccountToGoogle\nwait 2");
            // Once linked, the player's id becomes the Google id and the login mode becomes
            // GOOGLE_PLAY.
            Assert.Equal("g-sys3", DataManager.gameId);
            Assert.Equal(LoginMode.GOOGLE_PLAY, LoginHelper.Mode);
            Assert.Contains("[UiOption]", Do("screen"));
            Do("click UiOption.GoogleSave_Try\nwait 1");
            Assert.Contains("베타 버전에서는", Do("screen"));

            // Another guest (a new phone, not signed in) can't take a linked Google id: refused, signed out, still a guest.
            PGoogleGame.Ins.SignOut();
            // A second guest tries the same Google id after sign-out. The link is refused and the
            // player stays a guest.
            GameRun.ToGamePastTutorials("Sys3b");
            guestId = DataManager.gameId;
            Press(EUiBtn.Option);
            Do("wait 1\nclick UiOption.BtnChangeAccountToGoogle\nwait 2");
            Assert.Equal(guestId, DataManager.gameId);
            Assert.Contains("[UiAsk]", Do("screen"));
            Assert.False(PGoogleGame.Ins.IsLogin);
        }
        finally { Environment.SetEnvironmentVariable("GOOGLE_PLAYER_ID", null); PGoogleGame.Ins.SignOut(); }
        // The server now holds Sys3's user name and a non-empty save under the Google id.
        Assert.Contains("\"userName\":\"Sys3\"", ServerLogin("g-sys3"));
        Assert.DoesNotContain("\"savedData\":\"\"", ServerLogin("g-sys3"));
    }

    [Fact]
    public void HelpListsTabsAndEntriesFromTheTable()
    {
        GameRun.ToGamePastTutorials("Sys10");
        Press(EUiBtn.Option);
        Do("wait 1\nclick UiOption.BtnHelp\nwait 1");
        var help = Window("UiHelp");
        Assert.Contains("lbTitle: 전투", help);
        Assert.Contains("lbTitle: 성장", help);
        Assert.Contains("lbTitle: 스테이지", help);
        Assert.Contains("lbContent: 무장은 자동으로 싸웁니다.", help);
        // SetContent switches to another tab, which lists the rebirth entry and no stage entries.
        Do("click UiHelp.SetContent 2 1\nwait 1");
        Assert.Contains("lbTitle: 환생", Window("UiHelp"));
        Assert.DoesNotContain("스테이지", Window("UiHelp"));
        // Back closes only the help window, so the options window stays open.
        Do("back\nwait 1");
        Assert.Equal("", Window("UiHelp"));
        Assert.Contains("[UiOption]", Do("screen"));
    }

    [Fact]
    public void CreditsScrollTheirListThenAllowDragging()
    {
        GameRun.ToGamePastTutorials("Sys4");
        Press(EUiBtn.Option);
        Do("wait 1\nclick UiOption.BtnCreator");
        Assert.Contains("[UiCreator]", Do("screen"));
        var scroll = UiCreator.ins.scroll;
        var drag = scroll.GetComponent<UIGrid>().GetComponent<UIDragScrollView>();
        // Dragging is off while the list scrolls by itself.
        Assert.False(drag.enabled);
        Do("click UiCreator.Btn_Stop\nwait 21");
        // After 21 s the list sits at y 2650, within one decimal place, and dragging is enabled.
        Assert.Equal(2650f, scroll.transform.localPosition.y, 1);
        Assert.True(drag.enabled);
        Do("click UiCreator.BtnClose\nwait 1");
        Assert.DoesNotContain("[UiCreator]", Do("screen"));
        Assert.Contains("[UiOption]", Do("screen"));
    }

    [Fact]
    public void BackKeyClosesTheTopWindowThenAsksToExitAndSavesToTheServer()
    {
        GameRun.ToGamePastTutorials("Sys5");
        // The login reward and items windows are closed first, so the first back-key press reaches
        // the options window.
        Do("click UiLoginReward.BtnClose\nwait 1\nclick UiItemsGet.BtnClose\nwait 1");
        Press(EUiBtn.Option);
        Do("wait 1\nback\nwait 1");
        Assert.DoesNotContain("[UiOption]", Do("screen"));

        // With nothing left to close, the back key asks whether to exit.
        Do("back\nwait 1");
        Assert.Contains("[UiAsk]", Do("screen"));
        Do("click UiAsk.BtnNo\nwait 1");
        Assert.DoesNotContain("[UiAsk]", Do("screen"));

        DataManager.ins.PlusJewel(77);
        int jewel = (int)DataManager.ins.jewel;
        Do("back\nwait 1\nclick UiAsk.BtnYes");
        // After confirming the exit, the player stops taking commands, so the next wait returns
        // false.
        Assert.False(UnityEngine.Player.Command("wait 1", TextWriter.Null));
        // The server has a non-empty save.
        Assert.DoesNotContain("\"savedData\":\"\"", ServerLogin(DataManager.gameId));

        GameRun.Restart();
        GameRun.ToGameAgain();
        // The jem added before exiting are still there after the restart.
        Assert.Equal(jewel, (int)DataManager.ins.jewel);
    }

    [Fact]
    public void PlayIsSavedToTheServerEveryTenMinutes()
    {
        GameRun.ToGamePastTutorials("Sys12");
        DataManager.ins.PlusJewel(55);
        int jewel = (int)DataManager.ins.jewel;
        // The 601 s wait is just over ten minutes, enough for one periodic server save.
        Do("wait 601");
        var kit = new PSaveKit();
        // The savedData field is decoded from base64 into a PSaveKit. The default of -1 makes a
        // missing key fail the assert.
        kit.LoadFromBase64String(System.Text.Json.JsonDocument.Parse(ServerLogin(DataManager.gameId)).RootElement.GetProperty("savedData").GetString());
        Assert.Equal(jewel, kit.GetInt("LOCALPLAYER_JEWEL", -1));
    }

    [Fact]
    public void OptionsButtonWaitsUntilTheFirstTutorialIsDone()
    {
        GameRun.NewPhone();
        // The player reaches the Game scene without finishing the tutorials.
        GameRun.ToGame("Sys11");
        Press(EUiBtn.Option);
        Assert.DoesNotContain("[UiOption]", Do("wait 1\nscreen"));
    }

    [Fact]
    public void AnotherDeviceLoginBlocksThePlayAndReturnsToTitle()
    {
        GameRun.ToGamePastTutorials("Sys6");
        // Logging in to the server with the same id is the second device.
        ServerLogin(DataManager.gameId);
        // The first check comes 10 s after play starts.
        for (int i = 0; i < 15 && Window("UserBanPanel") == ""; i++) Do("wait 1");
        Assert.Contains(DicMsg.ToMsg(20369), Window("UserBanPanel"));
        // Time is stopped and saving is disabled while the panel is shown.
        Assert.Equal(0f, Time.timeScale);
        Assert.False(SaveManager.ins.canSave);
        // Six seconds later the game has returned to the title scene.
        Do("wait 6");
        Assert.NotNull(UnityEngine.Object.FindObjectOfType<TitleScene>());
    }

    [Fact]
    public void AtMidnightTicketsAreRefilledAndTheDayChangeIsAnnounced()
    {
        GameRun.ToGamePastTutorials("Sys7");
        // Three dungeon tickets are used, leaving fewer than 5.
        TicketManager.ins.MinusDungeonTicket(3);
        int tickets = TicketManager.ins.GetDungunTicket();
        Assert.True(tickets < 5);
        SaveManager.ins.Save();
        GameRun.Restart();
        // After the restart, the start screen is tapped through the script rather than through
        // ToGameAgain.
        Do("wait 10\nclick UiTouchToStart.BtnHit\nwait 3");
        // The server's clock said 30 s before midnight.
        PRealDate.SetTimeFromServer(PRealDate.Time.Date.AddDays(1).AddSeconds(-30).ToString("yyyy-MM-dd HH:mm:ss"));
        // At 5 s of the 30 s, midnight hasn't passed, so the tickets are unchanged.
        Do("click UiHello.DissMiss\nwait 5");
        Assert.Equal(tickets, TicketManager.ins.GetDungunTicket());
        int days = 0;
        // The counter is attached after those 5 s, so it sees only the midnight crossing.
        GameEvent.ins.onChangedDay += () => days++;
        Do("wait 30");
        // Crossing midnight refills the dungeon tickets to 5, and the day change is announced
        // once.
        Assert.Equal(5, TicketManager.ins.GetDungunTicket());
        Assert.Equal(1, days);
    }

    [Fact]
    public void SideMenuFoldsAndItsBadgeFollowsTheNotices()
    {
        GameRun.ToGamePastTutorials("Sys8");
        var menu = UiBtn_MenuSort.ins;
        int hide = GameSetting.isHide;
        Do("click UiBtn_MenuSort.BtnOnClick\nwait 1");
        // isHide flips between 0 and 1 with each tap.
        Assert.Equal(1 - hide, GameSetting.isHide);
        // The arrow moves to the position that matches the new state, within one unit.
        Assert.Equal(hide == 1 ? menu.HidePos.x : menu.ViewPos.x, menu.BtnArrow.transform.localPosition.x, 1);
        // The menu's badge follows the badges of the quest, relic and expedition buttons: a quest reward to gain lights it.
        Assert.False(menu.Notice.activeSelf);
        DataManager.ins.PlusGold(new BigInt(1000000), false);
        // Ten hero levels finish a quest and leave its reward waiting to be gained.
        for (int i = 0; i < 10; i++) IxvedexHero.LevelUpgrade(DataManager.ins.equipHero1[0]);
        Do("wait 2");
        Assert.True(UiBtnQuest.ins.GetComponent<UiGameNotice>().noticeTarget.activeSelf);
        Assert.True(menu.Notice.activeSelf);
        Do("click UiBtnQuest/UiBtn.OnClick\nwait 1\nclick UiQuest.TryGainAll\nwait 2");
        // Once the reward is gained, both the quest badge and the menu badge go off.
        Assert.False(UiBtnQuest.ins.GetComponent<UiGameNotice>().noticeTarget.activeSelf);
        Assert.False(menu.Notice.activeSelf);
    }

    [Fact]
    public void AHeroReadyForAStarIsMarkedOnThePieceButtonAtStart()
    {
        GameRun.ToGamePastTutorials("Sys13");
        Assert.False(UiBtnPiece.ins.mGoNotice.activeSelf);
        const int hero = 14;
        // Cal_Start_ToUpgrade gives the hero the pieces it needs for a star.
        IxvedexHero.ins.GiveHero(hero, IxvedexHero.Cal_Start_ToUpgrade(hero));
        SaveManager.ins.Save();
        GameRun.Restart();
        GameRun.ToGameAgain();
        // After the restart, the piece button's badge and both markers for hero 14 are on.
        Assert.True(UiBtnPiece.ins.mGoNotice.activeSelf);
        Assert.True(NoticeGuide.ins.IsMarkedHero_CanUpgradeStar(IxvedexHero.GetPosition(hero), hero));
        Assert.True(NoticeGuide.ins.IsMarkedPosition_CanUpgradeStar(0));
    }

    [Fact]
    public void DebugPanelIsRemovedFromThisBuild()
    {
        // UiDebug destroys itself on waking (its Awake says none of its buttons can run while that line stays).
        GameRun.ToGamePastTutorials("Sys9");
        Press(EUiBtn.DebugValue);
        Assert.DoesNotContain("[UiDebug]", Do("wait 1\nscreen"));
    }

    [Fact]
    public void FxGateAddMovesAndReddensItsParticles()
    {
        GameRun.NewPhone();
        var go = new GameObject("FxGateA");
        var emitter = go.AddComponent<ParticleEmitter>();
        // Three particles are emitted before FxGateA_Add is added.
        emitter.Emit(3);
        go.AddComponent<FxGateA_Add>();
        Do("wait 0.5");
        // Each particle is red and away from the origin after 0.5 s.
        foreach (var p in emitter.particles)
        {
            Assert.Equal(Color.red, p.color);
            Assert.NotEqual(Vector3.zero, p.position);
        }
    }

    [Fact]
    public void OptionsButtonOpensTheOptionsWhoseDropdownSwitchesToEnglish()
    {
        GameRun.ToGamePastTutorials("Sys14");
        // The options button in the scene is reached through its BtnOption path.
        Assert.Contains("[UiOption]", Do("click BtnOption/UiBtn.OnClick\nwait 1\nscreen"));
        Assert.Contains("lbContent: 한국어", Window("UiOption_Language"));
        Do("click UiOption_Language.BtnClick\nclick EN/UiOption_Language_Item.BtnClick\nwait 1");
        Assert.Equal(E_LANGUAGE_TYPE.EN, GameBase.e_LANGUAGE_TYPE);
        // The dropdown's label switches to ENGLISH along with the game's language.
        Assert.Contains("lbContent: ENGLISH", Window("UiOption_Language"));
        Assert.Contains("community.example/board/1026", Printed(() => Do("click UiOption.BtnUserInfoUse")));
    }
}
