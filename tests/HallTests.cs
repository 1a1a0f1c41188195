/*
 * Drives the hall through the host example, one separate process per test, and asserts on the
 * printed screen split at each [HallView] header, so index 0 holds the login output and each later
 * index one show. Hall builds that run for a user, Fish reads the shown fish count, and Totals
 * checks fish and coins twice: right after a job, and again after the profile has pulled the
 * server's values. A total that only the client estimated therefore fails the second check.
 */
using System.Linq;
using Xunit;

// The hall's own jobs from the host example, as a user plays them. hallpoor earns no idle income, so its totals are exact;
// opening the profile (C2S_PERSONMSG) sets the hall's fish and coins to the server's.
public class HallTests
{
    const string Enter = "wait 3;press LoginView/startGameBtn;wait 3;";
    /// <summary>
    /// Starts with a semicolon so it can follow any command; its show adds one more [HallView]
    /// section, which Totals reads as afterProfile.
    /// </summary>
    const string Profile = ";press HallView/TopBg/HeadButton;wait 2;show";
    const string Confirm = "press DoubleRewardView/dialogs/layout/center/sureBtn;";

    /// <summary>
    /// Each call starts a new process with an empty data folder, so no state carries over from one
    /// test to the next.
    /// </summary>
    static string[] Hall(string commands, string user)
    {
        return Host.Play(Enter + commands, "--data", Game.NewFolder(), "--user", user).Split("[HallView]");
    }

    /// <summary>
    /// Takes the text between the first fish label and the end of its line; it throws if the shot
    /// has no fish label or the value is not a plain number in the current culture.
    /// </summary>
    static double Fish(string shot)
    {
        return double.Parse(shot.Split("TopBg/FishItem/Text: ")[1].Split('\n')[0]);
    }

    /// <summary>
    /// The newline after each value makes the match exact: 520 would otherwise also pass against
    /// 5200.
    /// </summary>
    static void Totals(string fish, string coins, string afterJob, string afterProfile)
    {
        foreach (string shot in new[] { afterJob, afterProfile })
        {
            Assert.Contains("TopBg/FishItem/Text: " + fish + "\n", shot);
            Assert.Contains("TopBg/CatItem/Text: " + coins + "\n", shot);
        }
    }

    [Fact]
    public void J10_TheFishEstimateRisesAndTheServerKeepsUp()
    {
        // shots[1] and shots[2] are eleven seconds apart, so idle income must raise the estimate;
        // shots[3] follows the profile's sync with the server, which may not lower it.
        string[] shots = Hall("show;wait 11;show" + Profile, "abc123");
        Assert.True(Fish(shots[2]) > Fish(shots[1]), Fish(shots[1]) + " then " + Fish(shots[2]));
        Assert.True(Fish(shots[3]) >= Fish(shots[2]), Fish(shots[2]) + " then " + Fish(shots[3]));
    }

    [Fact]
    public void J12_SpeedBoostDoublesTheRateForFiveMinutes()
    {
        string[] shots = Hall("press HallView/TopBg/RightButtons/Buttons/accelerateButton;wait 1;press GetCatCoinView/WatchButton;wait 5;show;"
            + "skip 300;wait 2;show", "abc123");
        // After about five seconds of a five-minute boost the timer reads 00:04:5x, and the button
        // stays hidden while the boost lasts.
        Assert.Contains("TopBg/accelerateText/Text: 12/秒", shots[1]);
        Assert.Contains("acceleratingObj/Text: 00:04:5", shots[1]);
        Assert.DoesNotContain("accelerateButton [button]", shots[1]);
        // skip 300 runs the boost out, so the rate falls back to 6 and the button returns.
        Assert.Contains("TopBg/accelerateText/Text: 6/秒", shots[2]);
        Assert.Contains("accelerateButton [button]", shots[2]);
        Assert.DoesNotContain("acceleratingObj", shots[2]);
    }

    [Fact]
    public void J12_ABoostLeftAtLoginEndsWhenItsTimeRunsOut()
    {
        // hallboost logs in with 60 s of boost left.
        string[] shots = Hall("show;skip 60;wait 2;show", "hallboost");
        Assert.Contains("TopBg/accelerateText/Text: 12/秒", shots[1]);
        // 00:00:5 matches any remaining time from 50 to 59 seconds.
        Assert.Contains("acceleratingObj/Text: 00:00:5", shots[1]);
        Assert.Contains("TopBg/accelerateText/Text: 6/秒", shots[2]);
        Assert.Contains("accelerateButton [button]", shots[2]);
    }

    [Fact]
    public void J13_FreeFishAndTheNotEnoughFishOfferAddTheOfferedFish()
    {
        // 200 fish, less than the cheapest upgrade (320): holding the upgrade button offers that much by ad.
        string[] shots = Hall("press HallView/TopBg/FishItem;wait 1;show;press GetCatCoinView/closeButton;hold HallView/UpgradeBtn 1;wait 1;show;"
            + "press GetCatCoinView/WatchButton;wait 4;" + Confirm + "wait 4;show" + Profile, "hallpoor");
        // The free-fish view and the held upgrade button offer the same 320, one shot each.
        Assert.Contains("LockTips_1/CurrencyNumber: 320", shots[1]);
        Assert.Contains("LockTips_1/CurrencyNumber: 320", shots[2]);
        // 200 + 320 = 520 fish, while coins stay at 100.
        Totals("520", "100", shots[3], shots[4]);
    }

    [Fact]
    public void J14_CleaningLitterAddsTheFishOfThePlayersLevel()
    {
        // Litter comes every 10-20 s, in one of three kinds; each tap adds 240 at level 8.
        string screen = Host.Play(Enter + "skip 22;wait 1;press hallScene/WasteOne/UI/ClickBtn;press hallScene/WasteTwo/UI/ClickBtn;"
            + "press hallScene/WasteThree/UI/ClickBtn;wait 5;show" + Profile, "--data", Game.NewFolder(), "--user", "hallpoor");
        // Each kind of litter that is absent leaves one "not found" line, and splitting on it
        // gives one part more than there are lines, so taps = 3 - lines. With one kind present,
        // two misses give 3 parts, taps = 1, and fish = 440.
        int taps = 3 - screen.Split("not found").Length + 1;
        Assert.True(taps > 0);
        string[] shots = screen.Split("[HallView]");
        Totals((200 + 240 * taps).ToString(), "100", shots[1], shots[2]);
    }

    [Fact]
    public void J15_AGiftBoxAddsItsCoinsTwiceOnTheDoubledPath()
    {
        // The first Confirm chooses the doubled path and the second collects it, taking coins from
        // 100 to 260.
        string[] shots = Hall("skip 21;wait 5;press hallScene/giftEffect/giftEffect/UI/ClickBtn;wait 1;" + Confirm + "wait 2;" + Confirm
            + "wait 4;show" + Profile, "hallpoor");
        Totals("200", "260", shots[1], shots[2]);
    }

    [Fact]
    public void J22_TheLuckyCatsRewardReachesTheHall()
    {
        string[] shots = Hall("skip 205;wait 1;press HallView/LuckyCatButton;wait 1;press LuckyCatView/background/Button;wait 3;" + Confirm
            + "wait 4;show" + Profile, "hallpoor");
        Totals("200", "260", shots[1], shots[2]);
    }

    [Fact]
    public void J25_ComfortInfoOpensAndCloses()
    {
        string[] shots = Hall("press HallView/TopBg/ComfortableNumBtn;show;press HallView/comfortableMaskButton;show", "abc123");
        Assert.Contains("舒适度：40 当前挂机收益+200%", shots[1]);
        Assert.DoesNotContain("舒适度", shots[2]);
    }

    [Fact]
    public void J46_TheRoomPansAndZoomsButHoldsUnderTheMailAndWhileTheShopListIsDragged()
    {
        // Pan runs once while the mail view is open and once after the shop closes; only the
        // second run moves the camera.
        const string Pan = "drag hallScene 2 0 4 0;wait 1;show Camera;";
        // Each show Camera adds one "[Camera] at" line; dropping the text before the first one and
        // keeping each rest's first line yields the seven positions in order.
        string[] places = Host.Play(Enter + "wait 2;show Camera;press HallView/TopBg/RightButtons/Buttons/mailButton;wait 1;" + Pan
            + "press MailView/BackButton;press HallView/GetFurnitureBtn;wait 1;drag GetFurnitureView/background/UiScrollControl 0 300;wait 1;show Camera;"
            + "press GetFurnitureView/background/TopView/BackButton;" + Pan + "drag hallScene 0 0 0 1;wait 1;show Camera;wheel 5;wait 1;show Camera;wheel 20;wait 1;show Camera",
            "--data", Game.NewFolder(), "--user", "abc123").Split("[Camera] at ")[1..].Select(line => line.Split('\n')[0]).ToArray();
        // held twice; then the room follows the pointer by its own length, the wheel's 5 zooms in to depth 20 and its 20 as far as depth 1
        Assert.Equal(new[] { "0,0,-30", "0,0,-30", "0,0,-30", "-4,0,-30", "-4,-1,-30", "-4,-1,-20", "-4,-1,-1" }, places);
    }
}
