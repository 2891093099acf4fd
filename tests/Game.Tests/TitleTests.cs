/*
 * Drives the game's title flow, from the touch-to-start screen through terms, login choice and
 * name entry to the game scene, and checks the text each screen dump shows. Most tests run the
 * game in-process through GameRun.Do command scripts, so LoginHelper and DataManager state carries
 * across the steps of one test, and GameRun.NewPhone starts each test on an empty device. Tests
 * that need other server settings load the GameServer assembly, start it on a free loopback port
 * with extra arguments, and run the game as a separate process whose standard output is checked.
 * The Google test sets GOOGLE_PLAYER_ID and signs out again in a finally block.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Xunit;

public class TitleTests
{
    /// <summary>
    /// Looks the message up by id and writes each line break as backslash-n before searching, the
    /// form this match expects in the screen text.
    /// </summary>
    static bool Shows(string screen, int msgId) { return screen.Contains(DicMsg.ToMsg(msgId).Replace("\n", "\\n")); }

    /// <summary>
    /// Stops on UiLoginSelect and does not reset the device, so callers call GameRun.NewPhone first
    /// when they need a fresh start.
    /// </summary>
    static void ToLoginSelect() { GameRun.Do("wait 10\nclick UiTouchToStart.BtnHit\nwait 3\nclick UiTermsOfUse.BtnAgree\nwait 2"); }

    static void ToNameEntry() { ToLoginSelect(); GameRun.Do("click UiLoginSelect.BtnSelect_Guest\nwait 3"); }

    /// <summary>
    /// Returns the screen after confirming, so callers can check either the welcome text or a
    /// refusal message.
    /// </summary>
    static string TypeName(string name) { return GameRun.Do("type UiAskUserName.inputName " + name + "\nclick UiAskUserName.BtnYes\nwait 3\nscreen"); }

    // A second server stand-in in this process with other settings; the game runs as its own process against it,
    // since a process's HTTP proxy is fixed at its first request.
    static string RunGameAgainst(string[] serverArgs, string commands)
    {
        // A new GUID folder under the temp directory gives the process a phone with no saved data.
        return RunGame(StartServer(serverArgs), Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N")), commands);
    }

    static string StartServer(string[] serverArgs)
    {
        // Port 0 lets the OS choose a free port; the listener is stopped so the server can bind
        // that port.
        var l = new TcpListener(IPAddress.Loopback, 0);
        l.Start();
        int port = ((IPEndPoint)l.LocalEndpoint).Port;
        l.Stop();
        var url = "http://127.0.0.1:" + port;
        // When serverArgs is null, nothing is started and the URL returned has no listener behind
        // it, which is how the no-server test gets a connection failure.
        var server = System.Reflection.Assembly.Load("GameServer");
        // Runs on a background thread so the server does not keep the test process alive; --urls
        // comes first, then the test's own arguments.
        if (serverArgs != null) new Thread(() => server.EntryPoint.Invoke(null, new object[] { new[] { "--urls", url }.Concat(serverArgs).ToArray() })) { IsBackground = true }.Start();
        // Polls for the server to accept connections, up to 400 tries 50 ms apart (about 20
        // seconds), and stops at the first success.
        for (int i = 0; serverArgs != null && i < 400; i++)
            try { using (new TcpClient("127.0.0.1", port)) break; } catch (SocketException) { Thread.Sleep(50); }
        return url;
    }

    // The game started as its own process on the phone whose data folder is given.
    static string RunGame(string url, string phone, string commands)
    {
        var psi = new ProcessStartInfo("dotnet", "Game.dll") { WorkingDirectory = AppContext.BaseDirectory, RedirectStandardInput = true, RedirectStandardOutput = true, UseShellExecute = false };
        // Sends the game's HTTP traffic through the given server URL.
        psi.Environment["http_proxy"] = url;
        // Reusing the same folder across two RunGame calls keeps the first run's saved data for
        // the second.
        psi.Environment["UNITY_DATA"] = phone;
        using (var p = Process.Start(psi))
        {
            // All commands plus quit are written at once and stdin is closed; output is read to
            // the end before WaitForExit so a full output pipe cannot block the child.
            p.StandardInput.Write(commands + "\nquit\n");
            p.StandardInput.Close();
            var output = p.StandardOutput.ReadToEnd();
            p.WaitForExit();
            return output;
        }
    }

    [Fact]
    public void GuestReachesTheGameScene()
    {
        GameRun.NewPhone();
        Assert.Contains("[UiTouchToStart]", GameRun.Do("wait 10\nscreen"));
        var screen = GameRun.Do("click UiTouchToStart.BtnHit\nwait 3\nscreen");
        Assert.Contains("[UiTermsOfUse]", screen);
        Assert.Contains("mLbContents: 이용약관", screen);
        Assert.Contains("[UiLoginSelect]", GameRun.Do("click UiTermsOfUse.BtnAgree\nwait 2\nscreen"));
        Assert.Contains("[UiAskUserName]", GameRun.Do("click UiLoginSelect.BtnSelect_Guest\nwait 3\nscreen"));
        // Choosing guest sets a non-empty guest id and uses it as the game id.
        Assert.Equal(LoginMode.GUEST, LoginHelper.Mode);
        Assert.NotEqual("", LoginHelper.guestID);
        Assert.Equal(LoginHelper.guestID, DataManager.gameId);
        Assert.Contains("lbUserName: Guest1님 환영합니다", TypeName("Guest1"));
        // Guests get the local-save caution; the Google test expects it not to appear.
        Assert.Contains("[UiCautionLocalSave]", GameRun.Do("click UiHello.DissMiss\nwait 2\nscreen"));
        GameRun.Do("click UiCautionLocalSave.BtnYes\nwait 5");
        screen = GameRun.Do("screen");
        Assert.Contains("[UiTopInfo]", screen);
        Assert.Contains("lbStage: STAGE 1", screen);
    }

    [Fact]
    public void ServerVersionAboveFortyNineSendsToTheUpdateLink()
    {
        var output = RunGameAgainst(new[] { "--version-code", "50", "--link", "https://example.com/update" },
            "wait 10\nclick UiTouchToStart.BtnHit\nwait 3\nscreen\nclick UiAsk.BtnYes\nwait 2\nscreen");
        // Only the text before the first OpenURL is checked, so the update message must appear
        // before the link is opened.
        Assert.Contains("lbMessage: 새 버전이 있습니다.", output.Split(new[] { "OpenURL" }, StringSplitOptions.None)[0]);
        Assert.Contains("OpenURL: https://example.com/update", output);
        Assert.DoesNotContain("[UiTermsOfUse]", output);
    }

    [Fact]
    public void VersionCheckWithNoServerShowsTheConnectionFailureAndRetries()
    {
        var output = RunGameAgainst(null, "wait 10\nclick UiTouchToStart.BtnHit\nwait 3\nscreen\nclick UiAsk.BtnYes\nwait 3\nscreen");
        // Split length minus one counts occurrences: one failure before the retry and one after
        // BtnYes retries.
        Assert.Equal(2, output.Split(new[] { "lbMessage: ERROR 네트워크 접속 실패. (0)" }, StringSplitOptions.None).Length - 1);
        Assert.DoesNotContain("[UiTermsOfUse]", output);
    }

    [Fact]
    public void ServerNoticeShowsBeforeTheGame()
    {
        var output = RunGameAgainst(new[] { "--notice", "TitleNotice" },
            "wait 10\nclick UiTouchToStart.BtnHit\nwait 3\nclick UiTermsOfUse.BtnAgree\nwait 2\nclick UiLoginSelect.BtnSelect_Guest\nwait 3\n" +
            "type UiAskUserName.inputName TitleNo\nclick UiAskUserName.BtnYes\nwait 3\nclick UiHello.DissMiss\nwait 2\n" +
            "click UiCautionLocalSave.BtnYes\nwait 2\nscreen\nclick UiNotice.BtnOK\nwait 5\nscreen");
        Assert.Contains("[UiNotice]", output);
        Assert.Contains("lbNotice: TitleNotice", output);
        Assert.Contains("[UiTopInfo]", output);
    }

    [Fact]
    public void GoogleLoginNeedsAGoogleAccount()
    {
        try
        {
            // With no player id and signed out, the first Google attempt must show message 20043
            // and leave the mode at NONE.
            Environment.SetEnvironmentVariable("GOOGLE_PLAYER_ID", null);
            GooglePlayGames.PlayGamesPlatform.Instance.SignOut();
            GameRun.NewPhone();
            ToLoginSelect();
            var screen = GameRun.Do("click UiLoginSelect.BtnSelect_Google\nwait 3\nscreen");
            Assert.True(Shows(screen, 20043));
            Assert.Equal(LoginMode.NONE, LoginHelper.Mode);

            var googleId = "TitleG" + Guid.NewGuid().ToString("N");
            Environment.SetEnvironmentVariable("GOOGLE_PLAYER_ID", googleId);
            // BtnYes dismisses the failure message; the second attempt runs with the id set.
            screen = GameRun.Do("click UiAsk.BtnYes\nwait 1\nclick UiLoginSelect.BtnSelect_Google\nwait 3\nscreen");
            Assert.Equal(LoginMode.GOOGLE_PLAY, LoginHelper.Mode);
            Assert.Equal(googleId, DataManager.gameId);
            Assert.Contains("[UiAskUserName]", screen);
            Assert.Contains("lbUserName: TitleG님 환영합니다", TypeName("TitleG"));
            Assert.DoesNotContain("[UiCautionLocalSave]", GameRun.Do("click UiHello.DissMiss\nwait 2\nscreen"));
        }
        finally
        {
            // Restores the environment so other tests do not see a Google player.
            Environment.SetEnvironmentVariable("GOOGLE_PLAYER_ID", null);
            GooglePlayGames.PlayGamesPlatform.Instance.SignOut();
        }
    }

    [Fact]
    public void UserNameIsRefusedWhenTakenOrAgainstTheRules()
    {
        GameRun.NewPhone();
        ToNameEntry();
        TypeName("TitleNm");
        // A second new phone asks for the name the first phone already registered, so the server
        // refuses it.
        GameRun.NewPhone();
        ToNameEntry();
        var screen = TypeName("TitleNm");
        Assert.True(Shows(screen, Msg.NET_ERROR_DB_QUERY_FAIL));
        Assert.DoesNotContain("[UiHello]", screen);
        // The server takes any name not taken: these are refused by the game before they are sent.
        foreach (var bad in new[] { Tuple.Create("Ti tle2", 20316), Tuple.Create("Title!2", 20315), Tuple.Create("TitleName9", 20317) })
        {
            // BtnYes dismisses the previous message before the next name is typed.
            screen = GameRun.Do("click UiAsk.BtnYes\nwait 1") + TypeName(bad.Item1);
            Assert.True(Shows(screen, bad.Item2), bad.Item1);
            Assert.DoesNotContain("[UiHello]", screen);
        }
        // No refused name may be stored.
        Assert.Equal("", DataManager.userName);
        Assert.Contains("lbUserName: Title2님 환영합니다", GameRun.Do("click UiAsk.BtnYes\nwait 1") + TypeName("Title2"));
    }

    [Fact]
    public void SecondStartLogsTheSameGuestStraightInAtTheSavedStage()
    {
        GameRun.ToGamePastTutorials("TitleRe");
        var id = LoginHelper.guestID;
        DataManager.ins.SetStage(3);
        // Saves to the server and exits before the restart, so the restart reads that save.
        GameRun.Do("click GameScene.ExitAppWithSaveServer\nwait 2");
        GameRun.Restart();
        var screen = GameRun.Do("wait 10\nclick UiTouchToStart.BtnHit\nwait 3\nscreen");
        Assert.Contains("lbUserName: TitleRe님 환영합니다", screen);
        Assert.Equal(id, DataManager.gameId);
        screen = GameRun.Do("click UiHello.DissMiss\nwait 5\nscreen");
        Assert.Contains("lbStage: STAGE 3", screen);
        Assert.DoesNotContain("[UiCautionLocalSave]", screen);

        // Times saved under another device culture still start the game.
        System.Globalization.CultureInfo.CurrentCulture = new System.Globalization.CultureInfo("ko-KR");
        // Saving again under ko-KR writes its times in that culture; the restart must still reach
        // stage 3.
        SaveManager.ins.Save();
        GameRun.Restart();
        GameRun.ToGameAgain();
        Assert.Contains("lbStage: STAGE 3", GameRun.Do("screen"));
    }

    [Fact]
    public void SavePickTakesTheCopyWithMorePlayTime()
    {
        GameRun.ToGamePastTutorials("TitleSv");
        var id = LoginHelper.guestID;
        DataManager.ins.SetStage(4);
        // The asserts below expect this stage 4 copy to be the one a new phone later receives from
        // the server.
        SaveManager.ins.Save(null, false);
        // Waiting adds play time, so the stage 6 copy saved next has more of it and wins on this
        // phone.
        GameRun.Do("wait 5");
        DataManager.ins.SetStage(6);
        SaveManager.ins.Save();
        GameRun.Restart();
        // Read as the Game scene starts, before a battle can move the stage.
        GameRun.Do("wait 10\nclick UiTouchToStart.BtnHit\nwait 3\nclick UiHello.DissMiss\nwait 1");
        Assert.Equal(6, DataManager.ins.stage);
        // A new phone holding the same guest: its empty local copy loses to the server's.
        GameRun.NewPhone();
        // Logs the new, empty phone in as the same guest, so the server copy is compared against
        // an empty local copy.
        LoginHelper.SetModeGuest(id);
        GameRun.Restart();
        GameRun.Do("wait 10\nclick UiTouchToStart.BtnHit\nwait 3\nclick UiHello.DissMiss\nwait 2\nclick UiCautionLocalSave.BtnYes\nwait 2");
        Assert.Equal(id, DataManager.gameId);
        Assert.Equal(4, DataManager.ins.stage);
    }

    [Fact]
    public void NoticeTickedNotTodayIsSkippedOnTheNextStart()
    {
        var url = StartServer(new[] { "--notice", "TitleTick" });
        // Both runs share the server and this phone folder, so the second run sees what the first
        // saved.
        var phone = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
        var first = RunGame(url, phone,
            "wait 10\nclick UiTouchToStart.BtnHit\nwait 3\nclick UiTermsOfUse.BtnAgree\nwait 2\nclick UiLoginSelect.BtnSelect_Guest\nwait 3\n" +
            "type UiAskUserName.inputName TitleTk\nclick UiAskUserName.BtnYes\nwait 3\nclick UiHello.DissMiss\nwait 2\n" +
            "click UiCautionLocalSave.BtnYes\nwait 2\nscreen\nclick UiNotice/UIToggle.OnClick\nclick UiNotice.BtnOK\nwait 5");
        Assert.Contains("lbNotice: TitleTick", first);
        // The same phone skips terms and login and goes straight to the welcome screen, where the
        // ticked notice must not show again.
        var again = RunGame(url, phone, "wait 10\nclick UiTouchToStart.BtnHit\nwait 3\nclick UiHello.DissMiss\nwait 5\nscreen");
        Assert.DoesNotContain("[UiNotice]", again);
        Assert.Contains("[UiTopInfo]", again);
    }
}
