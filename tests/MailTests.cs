using Xunit;

// Mail, tasks and sign-in from the host example, against a server stand-in whose state the test reads afterwards.
public class MailTests
{
    const string Hall = "wait 3;press LoginView/startGameBtn;wait 3;";
    const string Mail = Hall + "press HallView/TopBg/RightButtons/Buttons/mailButton;wait 2;";
    const string Row = "press MailView/background/Scroll View/Viewport/Content/mailItem#";

    static string Play(Server.GameServer server, string user, string commands)
    {
        server.ConfigVersion = GlobalData.severVersion;
        server.Start();
        try
        {
            return Host.Play(commands, "--data", Game.NewFolder(), "--user", user, "--server", "127.0.0.1:" + server.TcpPort + ":" + server.HttpPort);
        }
        finally
        {
            server.Stop();
        }
    }

    [Fact]
    public void J32_MailListsUnreadFirstAndOpensReadingItsText()
    {
        Server.GameServer server = new Server.GameServer();
        string[] shots = Play(server, "mail1", Mail + "show;" + Row + "1/SeeButton;wait 1;show;"
            + "press MailView/mailDetailMsgMask/background/closeBtn;" + Row + "3/SeeButton;wait 1;show").Split("[MailView]");
        Assert.Matches("维护公告(.|\n)*补偿(.|\n)*开业礼包", shots[1]);
        Assert.Contains("background/TitleText: 维护公告", shots[2]);
        Assert.Equal(1, server.Players["mail1"].mails.Find(m => m.id == 2).state);
        Assert.Contains("background/contentText: Thank you See you", shots[3]);
        Assert.Contains("rewardItems/Scroll View/Viewport/Content/item_1(Clone)/Text: 300", shots[3]);
    }

    [Fact]
    public void J33_ClaimedAttachmentReachesTheHallsCounts()
    {
        Server.GameServer server = new Server.GameServer();
        string screen = Play(server, "mail1", Mail + Row + "3/SeeButton;wait 1;press MailView/mailDetailMsgMask/background/getrewardButton;wait 2;"
            + "press DoubleRewardView/dialogs/layout/center/sureBtn;wait 3;show");
        Server.Player p = server.Players["mail1"];
        Assert.Equal(1300, p.yugan);
        Assert.Equal(120, p.catbi);
        Assert.Contains("TopBg/FishItem/Text: 1300", screen);
        Assert.Contains("TopBg/CatItem/Text: 120", screen);
    }

    [Fact]
    public void J34_DeleteAfterConfirmRemovesTheRowEvenWhenTheMailHasNoAwards()
    {
        Server.GameServer server = new Server.GameServer();
        string screen = Play(server, "mail1", Mail + Row + "3/SeeButton;wait 1;press MailView/mailDetailMsgMask/background/closeBtn;"
            + Row + "1/SeeButton;wait 1;show;press MailView/mailDetailMsgMask/background/getrewardButton;wait 1;"
            + "press DialogView/background/sureBtn;wait 2;show");
        string[] shots = screen.Split("[MailView]");
        Assert.Contains("getrewardButton/Text: 删除邮件", shots[1]);
        Assert.Contains("该邮件删除成功！", shots[2]);
        Assert.DoesNotContain("维护公告", shots[2]);
        Assert.Equal(2, server.Players["mail1"].mails.Count);
    }
}
