/*
 * Plays the login and early hall jobs through the host example, each test in its own process with
 * a fresh data folder, and checks the printed screen. Some tests start a loopback GameServer with
 * changed tables or a changed version to steer what the client downloads. Screens are split at
 * view headers, so index 0 holds whatever came before the first show. Bar and Fish pull single
 * values out of a screen so that two moments can be compared.
 */
using System.IO;
using Xunit;

// Jobs run from the host example as a user runs them: typed commands, and what the screen shows.
public class JobTests
{
    /// <summary>
    /// Ends with show, so every test that uses it has a hall shot before its own commands.
    /// </summary>
    const string PressStart = "wait 3;press LoginView/startGameBtn;wait 3;show";

    [Fact]
    public void J1_LoginScreenFillsItsBarThenShowsTheStartButton()
    {
        // Four parts: the text before the first show, then shows at about 0.3, 1.3 and 3.3
        // seconds.
        string[] shots = Host.Play("wait 0.3;show;wait 1;show;wait 2;show", "--data", Game.NewFolder()).Split("[LoginView]");
        Assert.Equal(4, shots.Length);
        // The button stays hidden while loading, so it must be absent from both early shots.
        Assert.DoesNotContain("startGameBtn", shots[1] + shots[2]);
        Assert.True(Bar(shots[2]) > Bar(shots[1]), Bar(shots[1]) + " then " + Bar(shots[2]));
        Assert.Contains("startGameBtn [button]", shots[3]);
        Assert.DoesNotContain("loadingMask", shots[3]);
    }

    static float Bar(string shot)
    {
        // Reads the bar's fill after its label; the invariant culture makes a decimal point parse
        // the same under any machine locale.
        string fill = shot.Split("loadingMask/loading/jdt [bar] ")[1].Split('\n')[0];
        return float.Parse(fill, System.Globalization.CultureInfo.InvariantCulture);
    }

    [Fact]
    public void J2_ConfigTablesAreRefreshedByVersionAndReadFromTheDownload()
    {
        // The server's upgrade costs differ from the shipped ones: the hall's upgrade cost shows which table was read.
        string tables = Game.NewFolder();
        // The server serves a copy of the shipped tables in which only the upgrade cost 320
        // becomes 777.
        foreach (string file in Directory.GetFiles(Path.Combine(System.AppContext.BaseDirectory, "Resources", "TableData")))
        {
            File.Copy(file, Path.Combine(tables, Path.GetFileName(file)));
        }
        string upgrades = Path.Combine(tables, "UpgradeTableSc.json");
        File.WriteAllText(upgrades, File.ReadAllText(upgrades).Replace("\"upconsumecount\":\"320\"", "\"upconsumecount\":\"777\""));
        Server.GameServer server = new Server.GameServer { TableDir = tables };
        server.Start();
        string data = Game.NewFolder();
        string screen = Host.Play(PressStart, "--data", data, "--server", "127.0.0.1:" + server.TcpPort + ":" + server.HttpPort);
        server.Stop();
        // The download lands in a folder named for the server's version, and playerprefs records
        // that version.
        Assert.True(File.Exists(Path.Combine(data, "JsonData", "gamejson_" + server.ConfigVersion, "S-升级互动表.json")));
        Assert.Contains("\"VERSION\": \"" + server.ConfigVersion + "\"", File.ReadAllText(Path.Combine(data, "playerprefs.json")));
        Assert.Contains("UpgradeBtn/FishIcon/Text: 777", screen);

        // A newer version whose download fails (404, no body) keeps the saved version and its tables.
        server = new Server.GameServer { ConfigVersion = "1.0.2", TableDir = Path.Combine(tables, "gone") };
        server.Start();
        screen = Host.Play(PressStart, "--data", data, "--server", "127.0.0.1:" + server.TcpPort + ":" + server.HttpPort);
        server.Stop();
        // 1.0.1 is the version the first run saved, not the 1.0.2 the server now offers.
        Assert.Contains("\"VERSION\": \"1.0.1\"", File.ReadAllText(Path.Combine(data, "playerprefs.json")));
        Assert.Contains("UpgradeBtn/FishIcon/Text: 777", screen);
    }

    [Fact]
    public void J3_SdkSignInEntersTheHallWithThePlayersLevelFishAndCoins()
    {
        // No --user or --server: the default account on the default server.
        string screen = Host.Play(PressStart, "--data", Game.NewFolder());
        Assert.DoesNotContain("[LoginView]", screen);
        Assert.Contains("[HallView]", screen);
        Assert.Contains("TopBg/LevelText: 8", screen);
        // 5000 fish less the 120 of the offline award, which the hall offers to collect
        Assert.Contains("TopBg/FishItem/Text: 4880", screen);
        Assert.Contains("TopBg/CatItem/Text: 200", screen);
    }

    [Fact]
    public void J4_DebugLoginRefusesAnUnknownUserThenEntersWithAKnownOne()
    {
        Server.GameServer server = new Server.GameServer();
        server.Start();
        // The --server argument gives TCP port 1, so entering the hall depends on the port typed
        // into the debug login; with the SDK toggle off, the typed user name decides the outcome.
        string screen = Host.Play("wait 3;type LoginView/Debuglogin/userName nobody;type LoginView/Debuglogin/ip 127.0.0.1;"
            + "type LoginView/Debuglogin/port " + server.TcpPort + ";toggle LoginView/Debuglogin/SdkToggle off;"
            + "press LoginView/startGameBtn;wait 2;show;type LoginView/Debuglogin/userName abc123;press LoginView/startGameBtn;wait 3;show",
            "--debug", "--data", Game.NewFolder(), "--server", "127.0.0.1:1:" + server.HttpPort);
        server.Stop();
        string[] shots = screen.Split("[LoginView]");
        // Only the first show happens on the login view; the second is already in the hall, so
        // both fall in shots[1].
        Assert.Equal(2, shots.Length);
        Assert.Contains("用户不存在", shots[1]);
        // The refusal's tip must come before any hall section.
        Assert.DoesNotContain("[HallView]", shots[1].Split("[TipView]")[0]);
        Assert.Contains("[HallView]", shots[1]);
        Assert.Contains("TopBg/LevelText: 8", shots[1]);
    }

    [Fact]
    public void J11_OfflineRewardFliesInOnCloseAndTwiceWhenDoubledByAnAd()
    {
        // still1 earns no idle income: 3000 fish, 300 of them the offline award the hall offers.
        const string person = "press HallView/TopBg/HeadButton;wait 2;show HallView/TopBg/FishItem";
        string closed = Host.Play(PressStart + ";press HallView/Offlineaward/CloseButton;wait 4;show HallView/TopBg/FishItem;" + person,
            "--data", Game.NewFolder(), "--user", "still1");
        // 2700 comes from PressStart's show, before the award is closed; after closing, the 300
        // flies in to make 3000, and the profile agrees.
        Assert.Contains("TopBg/FishItem/Text: 2700", closed);
        Assert.Equal(new[] { "Text: 3000", "Text: 3000" }, Fish(closed));
        string doubled = Host.Play(PressStart + ";press HallView/Offlineaward/dialogs/sureBtn;wait 2;show;"
            + "press DoubleRewardView/dialogs/layout/center/sureBtn;wait 4;show HallView/TopBg/FishItem;" + person,
            "--data", Game.NewFolder(), "--user", "still1");
        // The doubled view offers 300, and confirming it adds 600, so 2700 becomes 3300.
        Assert.Contains("dialogs/layout/grid/item(Clone)/num: 300", doubled);
        Assert.Equal(new[] { "Text: 3300", "Text: 3300" }, Fish(doubled));
    }

    static string[] Fish(string screen)
    {
        // Takes the trimmed line after each [FishItem] header; the two-entry assertions show there
        // is one such section per show of HallView/TopBg/FishItem.
        return System.Array.ConvertAll(screen.Split("[FishItem]")[1..], shot => shot.Split('\n')[1].Trim());
    }
}
