/*
 * Drives the game through Host.Play with one scripted command string per test, then checks both
 * the printed screen text and the in-process server's player state after the run. The command
 * constants build on each other: Hall goes from login to the hall, Mail and Tasks add the press
 * that opens their panel, and Row is finished with a row index and a child path. Play gives the
 * server the client's config version, starts it, passes its TCP and HTTP ports to the host, and
 * stops it afterwards. Each test splits the output on a view marker and reads the pieces as its
 * successive show commands, with piece 0 being the text before the first marker.
 */
using Xunit;

// Mail, tasks and sign-in from the host example, against a server stand-in whose state the test reads afterwards.
public class MailTests
{
    const string Hall = "wait 3;press LoginView/startGameBtn;wait 3;";
    const string Mail = Hall + "press HallView/TopBg/RightButtons/Buttons/mailButton;wait 2;";
    /// <summary>
    /// Row ends in '#', so the text appended to it picks the row and the child; for example, Row +
    /// "3/SeeButton" presses row 3's see button.
    /// </summary>
    const string Row = "press MailView/background/Scroll View/Viewport/Content/mailItem#";

    static string Play(Server.GameServer server, string user, string commands)
    {
        // The version is set before Start, so the server already carries it when the client
        // connects.
        server.ConfigVersion = GlobalData.severVersion;
        server.Start();
        try
        {
            return Host.Play(commands, "--data", Game.NewFolder(), "--user", user, "--server", "127.0.0.1:" + server.TcpPort + ":" + server.HttpPort);
        }
        finally
        {
            // Stopping in finally means the server is stopped even when Host.Play throws.
            server.Stop();
        }
    }

    [Fact]
    public void J32_MailListsUnreadFirstAndOpensReadingItsText()
    {
        Server.GameServer server = new Server.GameServer();
        // shots[1] is the list before any mail is opened, shots[2] is the detail of row 1, and
        // shots[3] is the detail of row 3, opened after row 1's detail was closed.
        string[] shots = Play(server, "mail1", Mail + "show;" + Row + "1/SeeButton;wait 1;show;"
            + "press MailView/mailDetailMsgMask/background/closeBtn;" + Row + "3/SeeButton;wait 1;show").Split("[MailView]");
        // (.|\n)* lets the match cross lines, because '.' does not match a newline. The test
        // checks only the order of the three subjects.
        Assert.Matches("维护公告(.|\n)*补偿(.|\n)*开业礼包", shots[1]);
        Assert.Contains("background/TitleText: 维护公告", shots[2]);
        // Opening row 1 marks mail id 2 as read (state 1) on the server, not only on screen.
        Assert.Equal(1, server.Players["mail1"].mails.Find(m => m.id == 2).state);
        Assert.Contains("background/contentText: Thank you See you", shots[3]);
        Assert.Contains("rewardItems/Scroll View/Viewport/Content/item_1(Clone)/Text: 300", shots[3]);
    }

    [Fact]
    public void J33_ClaimedAttachmentReachesTheHallsCountsAndTheLastClaimPutsOutTheMailDot()
    {
        // 开业礼包 (third) pays fish and coins; then 维护公告 is read, and 补偿's exp is claimed.
        const string Claim = "/SeeButton;wait 1;press MailView/mailDetailMsgMask/background/getrewardButton;wait 2;press DoubleRewardView/dialogs/layout/center/sureBtn;wait 3;";
        Server.GameServer server = new Server.GameServer();
        // Claim opens the row, presses the reward button and then confirms the double-reward
        // popup.
        string screen = Play(server, "mail1", Mail + Row + "3" + Claim + Row + "1/SeeButton;wait 1;press MailView/mailDetailMsgMask/background/closeBtn;"
            + Row + "1" + Claim + "show");
        Server.Player p = server.Players["mail1"];
        // Fish and coins come from the third row's attachment, and the hall's top bar must show
        // the same numbers the server holds.
        Assert.Equal(1300, p.yugan);
        Assert.Equal(120, p.catbi);
        Assert.Contains("TopBg/FishItem/Text: 1300", screen);
        Assert.Contains("TopBg/CatItem/Text: 120", screen);
        // Experience ends at 3050, which is 50 above the 3000 that the refused-claim test leaves
        // untouched.
        Assert.Equal(3050, p.plerice);
        // Once every attachment is claimed, the mail button has no red dot.
        Assert.DoesNotContain("mailButton/redPoint [dot]", screen);
    }

    [Fact]
    public void J34_DeleteAfterConfirmRemovesTheRowEvenWhenTheMailHasNoAwards()
    {
        Server.GameServer server = new Server.GameServer();
        // Row 1 is opened here after row 3 has been read. The first show catches its button before
        // it is pressed, and the DialogView confirm follows the press.
        string screen = Play(server, "mail1", Mail + Row + "3/SeeButton;wait 1;press MailView/mailDetailMsgMask/background/closeBtn;"
            + Row + "1/SeeButton;wait 1;show;press MailView/mailDetailMsgMask/background/getrewardButton;wait 1;"
            + "press DialogView/background/sureBtn;wait 2;show");
        string[] shots = screen.Split("[MailView]");
        // A mail with no awards labels its reward button 删除邮件, so the same button deletes.
        Assert.Contains("getrewardButton/Text: 删除邮件", shots[1]);
        Assert.Contains("该邮件删除成功！", shots[2]);
        Assert.DoesNotContain("维护公告", shots[2]);
        // After the delete, two mails remain on the server.
        Assert.Equal(2, server.Players["mail1"].mails.Count);
    }

    [Fact]
    public void AClaimRefusedByTheServerTellsTheClaimFailed()
    {
        // The mail goes from the server (as from another device) once it is read here, before its claim is pressed.
        Server.GameServer server = new Server.GameServer();
        // The poll is scheduled before Play runs, so it is already waiting when the client reads
        // the mail.
        DeleteOnceRead(server, server.Players["mail1"]);
        // Row 2 is the mail that DeleteOnceRead removes once it is read, so the claim reaches a
        // server that no longer has it.
        string screen = Play(server, "mail1", Mail + Row + "2/SeeButton;wait 2;press MailView/mailDetailMsgMask/background/getrewardButton;wait 2;show");
        Assert.Contains("奖励领取失败,请重试！", screen);
        // Experience stays at 3000 because the refused claim paid nothing.
        Assert.Equal(3000, server.Players["mail1"].plerice);
    }

    static void DeleteOnceRead(Server.GameServer server, Server.Player p)
    {
        server.After(0.1, () =>
        {
            // RemoveAll returns how many mails it removed. While mail 3 is still unread it removes
            // none, and the check schedules itself again 0.1 later, so it stops after the one
            // removal.
            if (p.mails.RemoveAll(m => m.id == 3 && m.state == 1) == 0)
            {
                DeleteOnceRead(server, p);
            }
        });
    }

    const string Tasks = Hall + "press HallView/TopBg/RightButtons/Buttons/taskButton;wait 2;";
    const string Claim = "press TaskView/panel/ScrollView/Viewport/Content/TaskViewItem#1/getBtn;wait 2;";
    const string Sure = "press DoubleRewardView/dialogs/layout/center/sureBtn;";
    const string SignIn = "press HallView/TopBg/RightButtons/Buttons/SignButton;wait 2;press SignView/bg/signBtn;wait 3;";

    /// <summary>
    /// The trailing newline makes the match exact, so a value of 120 cannot match a line that shows
    /// 1200.
    /// </summary>
    static void HallEqualsServer(string shot, Server.Player p)
    {
        Assert.Contains("TopBg/FishItem/Text: " + p.yugan + "\n", shot);
        Assert.Contains("TopBg/CatItem/Text: " + p.catbi + "\n", shot);
    }

    [Fact]
    public void J35_TasksListByTabClaimAtOnceAndDoubleByAd()
    {
        // tasks1: daily 抚摸猫咪5次 done (400 fish, 10 coins), achievement 升级猫咪10次 done (3000 fish).
        Server.GameServer server = new Server.GameServer();
        // Split on [HallView]: shows[1] is the daily list, shows[2] is after the claim, shows[3]
        // is after the first Sure, shows[4] is the achievement tab, and shows[5] is after that
        // claim is confirmed.
        string[] shows = Play(server, "tasks1", Tasks + "show;" + Claim + "show;" + Sure + "wait 2;show;" + Sure + "wait 3;"
            + "press TaskView/yAchieveBtn;wait 1;show;" + Claim + Sure + "wait 3;show").Split("[HallView]");
        // Done matches the task's line, its 5/5 progress and any number of reward lines after it.
        const string Done = "抚摸猫咪5次\n.*progress: 5/5\n(.*rewards.*\n)*";
        Assert.Matches(Done + ".*getBtn \\[button\\]", shows[1]);
        // After the claim, the row's reward lines are followed directly by closeBtn instead of
        // getBtn.
        Assert.Matches(Done + "  closeBtn", shows[2]);
        // The first popup offers 翻倍领取, and confirming it leads to a second popup offering 马上领取.
        Assert.Contains("sureBtn/Text: 翻倍领取", shows[2]);
        Assert.Contains("sureBtn/Text: 马上领取", shows[3]);
        Assert.Contains("desc: 升级猫咪10次", shows[4]);
        Assert.DoesNotContain("抚摸猫咪5次", shows[4]);
        Server.Player p = server.Players["tasks1"];
        // Fish is 1000 plus 400 for the claim, 400 again for the doubling, and 3000 for the
        // achievement.
        Assert.Equal(1000 + 400 + 400 + 3000, p.yugan);
        Assert.Equal(120, p.catbi);
        HallEqualsServer(shows[5], p);
    }

    [Fact]
    public void J36_AnAdCompletesTheDailyBannerThenTheAchievementWhoseShareAddsItsBonus()
    {
        // tasks1: 观看广告1次 (daily) and 观看广告2次 (achievement, 50 coins to share); the sign-in's and a task's doubling are the ads.
        // An achievement with no wages completes with 观看广告2次, just before it.
        Server.GameServer server = new Server.GameServer();
        // The inserted task has type 4 and target 2 but no reward fields, so completing it pays
        // nothing.
        server.Players["tasks1"].tasks.Insert(3, new Platform.Net.TaskMsgData { id = 202, taskid = 202, tasktype = 2, type = 4, target = 2, taskdesc = "观看广告两次" });
        // The sign-in's doubling is the first ad. skip 4 lets the daily banner appear, and the
        // task's doubling is the second ad.
        string[] shows = Play(server, "tasks1", Hall + SignIn + Sure + "wait 2;show;" + Sure + "skip 4;show;"
            + "press HallView/TopBg/RightButtons/Buttons/taskButton;wait 2;" + Claim + Sure + "wait 2;" + Sure + "wait 3;show;"
            + "press TaskCompleteTipsView/achieve/center/shareBtn;show;wait 1;press ShareDetailView/sharePanel/share/wshare;wait 3;show;"
            + Sure + "wait 2;show").Split("[HallView]");
        Assert.Contains("task/tips/content: 观看广告1次", shows[1]);
        // By the second show the daily banner is gone and no achievement popup is up yet.
        Assert.DoesNotContain("[TaskCompleteTipsView]", shows[2]);
        Assert.Contains("achieve/center/content: 观看广告2次", shows[3]);
        Assert.Contains("achieve/center/des/num: 50", shows[3]);
        // the share hides the popup, which shrinks away first
        Assert.Contains("[TaskCompleteTipsView]", shows[4]);
        Assert.DoesNotContain("[TaskCompleteTipsView]", shows[5]);
        Assert.Contains("dialogs/layout/grid/item(Clone)/num: 50", shows[5]);
        Server.Player p = server.Players["tasks1"];
        // Coins are 100 plus 10 for the daily claim, 10 again for its doubling, and 50 from the
        // share.
        Assert.Equal(100 + 10 + 10 + 50, p.catbi);
        HallEqualsServer(shows[6], p);
    }

    [Fact]
    public void J37_SignInShowsSevenDaysSignsOnceAndDoublesByAd()
    {
        Server.GameServer server = new Server.GameServer();
        string[] shows = Play(server, "tasks1", Hall + "press HallView/TopBg/RightButtons/Buttons/SignButton;wait 2;show;press SignView/bg/signBtn;wait 3;show;"
            + Sure + "wait 2;show;" + Sure + "wait 3;" + SignIn + "show").Split("[HallView]");
        // Splitting on the path and subtracting one counts its occurrences, so exactly seven day
        // items are shown.
        Assert.Equal(7, shows[1].Split("bg/dailyItems/day").Length - 1);
        Assert.Contains("day7/Text: 5000", shows[1]);
        Assert.DoesNotContain("[SignView]", shows[2]);
        Assert.Contains("sureBtn/Text: 翻倍领取", shows[2]);
        Assert.Contains("item(Clone)/num: 500", shows[2]);
        Assert.Contains("sureBtn/Text: 马上领取", shows[3]);
        Assert.Contains("您今天已经签到了", shows[4]);
        Server.Player p = server.Players["tasks1"];
        // Fish is 1000 plus 500 for signing in and 500 more for the ad doubling. The second
        // sign-in is refused, which leaves signdays at 1.
        Assert.Equal(1000 + 500 + 500, p.yugan);
        Assert.Equal(1, p.signdays);
        HallEqualsServer(shows[4], p);
    }
}
