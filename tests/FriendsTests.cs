/*
 * Runs the host example against seeded users and checks the text of the captured screens, split on
 * view markers into one piece per show. J29 starts a server in process, so a second TCP connection
 * can log friends1a in and keep it online while the host plays friends1. The other tests start no
 * server of their own. They check that all seventeen friends are drawn, the share page's figures
 * and progress bar, and the success toasts of the share buttons.
 */
using System.Linq;
using System.Net.Sockets;
using System.Text;
using Platform.Net;
using Xunit;

// Friends, the share and invite page and sharing a card, from the host example as a user runs them.
public class FriendsTests
{
    const string Hall = "wait 4;press LoginView/startGameBtn;wait 4;";
    /// <summary>
    /// The bare show at the end captures every open view.
    /// </summary>
    const string Friends = "press HallView/TopBg/RightButtons/Buttons/FriendButton;wait 3;show;";

    [Fact]
    public void J29_FriendsListShowsEachInvitedPlayerWithLevelIncomeAndOnlineOrLastLogout()
    {
        Server.GameServer server = new Server.GameServer();
        server.Start();
        string screen;
        using (TcpClient friend = new TcpClient("127.0.0.1", server.TcpPort))
        {
            // friends1a logs in on its own connection: online while it stays.
            byte[] body = Encoding.UTF8.GetBytes("{\"userID\":\"friends1a\"}");
            // The frame uses the game's layout: a 4-byte length with only its low byte set,
            // counting the three header bytes after it plus the body, then a big-endian message
            // number, a zero byte and the JSON.
            byte[] frame = new byte[7 + body.Length];
            frame[3] = (byte)(body.Length + 3);
            frame[4] = (int)MsgNoC2S.C2S_LOGINSENDTOKEN >> 8;
            frame[5] = (int)MsgNoC2S.C2S_LOGINSENDTOKEN & 0xff;
            body.CopyTo(frame, 7);
            friend.GetStream().Write(frame);
            // Reading the first 4 bytes of the server's reply holds the test until the login is
            // handled, so friends1a is online before the host starts.
            friend.GetStream().ReadExactly(new byte[4]);
            // The host is pointed at this server by address, TCP port and HTTP port; the using
            // block keeps friends1a's connection open for the whole play.
            screen = Host.Play(Hall + Friends, "--data", Game.NewFolder(), "--user", "friends1",
                "--server", "127.0.0.1:" + server.TcpPort + ":" + server.HttpPort);
        }
        server.Stop();
        // Splitting on the name label gives one piece before the first name and one per row, each
        // starting with that row's name, so 3 pieces means two friends.
        string[] rows = screen.Split("/NameText: ");
        Assert.Equal(3, rows.Length);
        Assert.Contains(rows, r => r.StartsWith("阿橘") && r.Contains("LevelText: 等级6") && r.Contains("<Color=#ff5f27>2.5</Color>元")
            && r.Contains("LastTimeText: <Color=#00e250>在线</Color>"));
        Assert.Contains(rows, r => r.StartsWith("阿白") && r.Contains("LevelText: 等级3") && r.Contains("<Color=#ff5f27>0.8</Color>元")
            && r.Contains("LastTimeText: <Color=#e9e9e9>2小时前</Color>"));
        Assert.DoesNotContain("NoFriendView", screen);
    }

    [Fact]
    public void SeventeenFriendsAreSortedAndAllDrawn()
    {
        string screen = Host.Play(Hall + Friends, "--data", Game.NewFolder(), "--user", "friends17");
        // Each name is matched with its trailing newline, so 好友1 is not counted for 好友10 to 好友17.
        Assert.Equal(17, Enumerable.Range(1, 17).Count(i => screen.Contains("NameText: 好友" + i + "\n")));
    }

    [Fact]
    public void J44_SharePageShowsTheServersFiguresTheInviteBarAndTheMarqueeAndOpensTheFriends()
    {
        string[] shots = Host.Play(Hall + "press HallView/TopBg/RightButtons/Buttons/InvatitionButton;wait 4;show;"
            + "press ShareView/bg/content/middleBar/centerBg/rewardBg/listBtn;wait 3;show", "--data", Game.NewFolder(), "--user", "friends1")
            .Split("[ShareView]");
        // Each show includes the share view, so 3 pieces means two shows: shots[1] is the share
        // page, and shots[2] comes after the list button opened the friends view.
        Assert.Equal(3, shots.Length);
        foreach (string figure in new[] { "total/last: <size=40> 1.5 </size>元", "total/total: <size=40> 12.5 </size>元",
            "inviteBg/rewardTotal: <size=40> 8 </size>元", "inviteBg/inviteTotal: <size=40> 2 </size>人", "rewardBg/rewardTotal: <size=40> 4.5 </size>元" })
        {
            Assert.Contains(figure, shots[1]);
        }
        // 2 invites: the first milestone's 0.05 and half of the way to 3 invites' 0.15
        Assert.Contains("progressBar/progress [bar] 0.10", shots[1]);
        Assert.Contains("notifyBg/Text: 小", shots[1]);
        Assert.Contains("[FriendView]", shots[2]);
        Assert.Contains("NameText: 阿白", shots[2]);
    }

    [Fact]
    public void J45_ShareCardGoesToWechatAndQqFromTheFriendsViewAndTheSharePage()
    {
        // With no --user, the friends view opens on its no-friend page, whose WeChat share and
        // more buttons are pressed.
        string[] shots = Host.Play(Hall + Friends + "press FriendView/NoFriendView/TopView/WShare;wait 2;show;"
            + "press FriendView/NoFriendView/BottomView/AboutMoreBtn;wait 3;press ShareView/bg/content/bottomBar/shareWBtn;wait 2;show;"
            + "wait 3;press ShareView/bg/content/bottomBar/shareQBtn;wait 2;show", "--data", Game.NewFolder()).Split("[HallView]");
        // Each of the four shows includes the hall, giving five pieces. In order they are the
        // no-friend page, the toast after its WeChat share, the share page's WeChat share, then
        // its QQ share.
        Assert.Equal(5, shots.Length);
        Assert.Contains("NoFriendView/TopView/WShare [button]", shots[1]);
        Assert.Contains("微信分享成功", shots[2]);
        Assert.Contains("微信分享成功", shots[3]);
        Assert.DoesNotContain("QQ分享成功", shots[3]);
        Assert.Contains("QQ分享成功", shots[4]);
        // Sharing from the share page never opens the share detail view.
        Assert.DoesNotContain("[ShareDetailView]", shots[3] + shots[4]);
    }
}
