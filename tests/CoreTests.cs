/*
 * Drives the running game's singletons directly: the table reader, the PureMVC facade's
 * notifications and proxies, scene loading, the UI manager, the TCP frame codec against a loopback
 * listener, the timer and the message dialog. The tests share one game through the "game"
 * collection, so xUnit runs them one after another. For that reason the tests that register
 * mediators, message handlers, a connection or a repeating timer remove them again before
 * finishing.
 */
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Text;
using Newtonsoft.Json.Linq;
using Platform.Net;
using Platform.Utils;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The project's core, run in the game that Game starts.
[Collection("game")]
public class CoreTests
{
    /// <summary>
    /// A mediator with no view component that listens for one notification name and records each
    /// one it hears as name:body.
    /// </summary>
    class Listener : Mediator
    {
        public readonly List<string> Heard = new List<string>();
        readonly string interest;

        public Listener(string name, string interest) : base(name, null)
        {
            this.interest = interest;
        }

        public override IList<string> ListNotificationInterests()
        {
            return new List<string> { interest };
        }

        public override void HandleNotification(INotification notification)
        {
            Heard.Add(notification.Name + ":" + notification.Body);
        }
    }

    [Fact]
    public void ShippedTablesAreReadByResourcesMgr()
    {
        // Levels need 100, 300, 600... in all: 160 is 60 of the 200 between levels 1 and 2.
        Assert.Equal(0.3f, ResourcesMgr.Instance.GetCurrentPlayerLevelProgress(160), 3);
        Assert.Equal("60/200", ResourcesMgr.Instance.GetCurrentPlayerLevelProgressString(160));
        // A total beyond the table's levels gives an empty string rather than a fraction.
        Assert.Equal("", ResourcesMgr.Instance.GetCurrentPlayerLevelProgressString(99999));
        Assert.Equal("橘子", ResourcesMgr.Instance.GetCatNameMessage(10001).catname);
        // An id missing from the cat or furniture table gives null rather than throwing.
        Assert.Null(ResourcesMgr.Instance.GetCatNameMessage(1));
        Assert.Equal("温馨小屋", ResourcesMgr.Instance.GetFurnitureMessage(21001).name);
        Assert.Null(ResourcesMgr.Instance.GetFurnitureMessage(1));
    }

    [Fact]
    public void NotificationReachesOnlyTheMediatorsThatListIt()
    {
        Listener wants = new Listener("TEST_WANTS", "TEST_PING");
        Listener other = new Listener("TEST_OTHER", "TEST_PONG");
        ApplicationFacade.Instance.RegisterMediator(wants);
        ApplicationFacade.Instance.RegisterMediator(other);
        ApplicationFacade.Instance.SendNotification("TEST_PING", 7);
        // wants is removed between the two sends, so it hears only the 7; other listens for
        // TEST_PONG and hears neither. Both are removed because the facade is shared with the
        // collection's other tests.
        ApplicationFacade.Instance.RemoveMediator("TEST_WANTS");
        ApplicationFacade.Instance.SendNotification("TEST_PING", 8);
        ApplicationFacade.Instance.RemoveMediator("TEST_OTHER");
        Assert.Equal(new[] { "TEST_PING:7" }, wants.Heard);
        Assert.Empty(other.Heard);
        // Each proxy is found under its own name.
        Assert.IsType<UpgradeProxy>(ApplicationFacade.Instance.RetrieveProxy(Proxys.UPGRADE_PROXY));
        Assert.IsType<PartTimeProxy>(ApplicationFacade.Instance.RetrieveProxy(Proxys.PARTTIME_PROXY));
    }

    [Fact]
    public void LoadSceneNotificationLoadsTheSceneAndDropsTheViewsLeft()
    {
        // Waits until the login scene's LoginMgr exists, so the NotSame check after the reload
        // compares against a live object.
        Assert.True(Game.Until(() => GameObject.Find("LoginMgr") != null));
        GameObject loginMgr = GameObject.Find("LoginMgr");
        UIView loginView = UIManager.Instance.GetUIView(UIViewID.LOGIN_VIEW);
        ApplicationFacade.Instance.SendNotification("MEDI_GAMEMGR_LOADSCENE",
            new LoadSceneInfo(ESceneID.SCENE_LOGIN, LoadSceneType.SYNC, LoadSceneMode.Single));
        Game.Frames(2);
        // After the reload the scene's LoginMgr and the login view are new objects, while GameMgr
        // is still found, outliving the single-mode load.
        Assert.Equal(SceneName.LOGIN, SceneManager.GetActiveScene().name);
        Assert.NotSame(loginMgr, GameObject.Find("LoginMgr"));
        Assert.NotNull(GameObject.Find("GameMgr"));
        Assert.NotSame(loginView, UIManager.Instance.GetUIView(UIViewID.LOGIN_VIEW));
    }

    [Fact]
    public void ShowUiCreatesAViewOnceAndHideUiHidesIt()
    {
        UIView shown = UIManager.Instance.ShowUI(UIViewID.ABOUTAPP_VIEW);
        UIManager.Instance.HideUI(UIViewID.ABOUTAPP_VIEW);
        // HideUI keeps the view and deactivates its root; the next ShowUI returns that same
        // instance and reactivates it rather than building another.
        Assert.False(shown.viewRoot.activeSelf);
        Assert.False(shown.isShow);
        Assert.Same(shown, UIManager.Instance.ShowUI(UIViewID.ABOUTAPP_VIEW));
        Assert.True(shown.viewRoot.activeSelf);
        // A toast lies over the open view without becoming it.
        UIManager.Instance.ShowUI(UIViewID.TIP_VIEW);
        Assert.Equal(UIViewID.ABOUTAPP_VIEW, UIManager.Instance.CurrentOpenUIViewID);
        UIManager.Instance.HideUI(UIViewID.ABOUTAPP_VIEW);
        // Hiding the about view makes the login view that lay beneath it current again; the toast
        // is never counted.
        Assert.Equal(UIViewID.LOGIN_VIEW, UIManager.Instance.CurrentOpenUIViewID);
    }

    [Fact]
    public void NetMgrSendsOneFrameAndHandsEachReceivedFrameToItsHandler()
    {
        // Port 0 lets the OS pick a free port, which is read back from LocalEndpoint for the
        // connect call.
        TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        bool connected = false;
        NetMgr.Instance.CreateConnect("127.0.0.1", ((IPEndPoint)listener.LocalEndpoint).Port, () => connected = true);
        // AcceptTcpClient blocks until NetMgr connects; the connect callback is then awaited
        // separately.
        TcpClient peer = listener.AcceptTcpClient();
        Assert.True(Game.Until(() => connected));

        NetMgr.Instance.SendBuff(MsgNoC2S.C2S_PERSONMSG.GetHashCode(), new PersonMsgC2S { userid = "u1" });
        Game.Frames(1);
        // A frame is a 4-byte big-endian length, a 2-byte big-endian message number, one byte
        // expected to be 0, then the JSON body. The length counts the three bytes after it plus
        // the body, so length - 3 bytes of JSON follow.
        byte[] head = Read(peer, 7);
        int length = head[0] << 24 | head[1] << 16 | head[2] << 8 | head[3];
        Assert.Equal((int)MsgNoC2S.C2S_PERSONMSG, head[4] << 8 | head[5]);
        Assert.Equal(0, head[6]);
        Assert.Equal("u1", (string)JObject.Parse(Encoding.UTF8.GetString(Read(peer, length - 3)))["userid"]);

        List<string> heartbeat = new List<string>();
        List<string> other = new List<string>();
        GameMgr.MsgHandlerFun onHeartbeat = bytes => heartbeat.Add(Encoding.UTF8.GetString(bytes));
        GameMgr.MsgHandlerFun onFriend = bytes => other.Add(Encoding.UTF8.GetString(bytes));
        GameMgr.Instance.AddMsgHandler(MsgNoS2C.S2C_HEARTBEAT, onHeartbeat);
        GameMgr.Instance.AddMsgHandler(MsgNoS2C.S2C_FRIEND, onFriend);
        byte[] body = Encoding.UTF8.GetBytes("{\"code\":0}");
        int no = (int)MsgNoS2C.S2C_HEARTBEAT;
        // The reply repeats that layout. The body {"code":0} is 10 bytes, so frame[3] is 13 and
        // the frame is 17 bytes. Only the low length byte is set, which holds bodies of up to 252
        // bytes.
        byte[] frame = new byte[7 + body.Length];
        frame[3] = (byte)(body.Length + 3);
        frame[4] = (byte)(no >> 8);
        frame[5] = (byte)no;
        body.CopyTo(frame, 7);
        peer.GetStream().Write(frame, 0, frame.Length);
        Assert.True(Game.Until(() => heartbeat.Count > 0));
        // The connection and both handlers are dropped before the final asserts, so a failing
        // assert there leaves nothing registered for later tests.
        NetMgr.Instance.StopTcpConnection();
        GameMgr.Instance.RemoveMsgHandler(MsgNoS2C.S2C_HEARTBEAT, onHeartbeat);
        GameMgr.Instance.RemoveMsgHandler(MsgNoS2C.S2C_FRIEND, onFriend);
        listener.Stop();
        Assert.Equal(new[] { "{\"code\":0}" }, heartbeat);
        // The friend handler hearing nothing shows that a frame reaches only the handlers of its
        // own message number.
        Assert.Empty(other);
    }

    [Fact]
    public void TimerWaitsItsFirstDelayThenRepeatsByItsPeriodAndStopsWhenPausedOrCancelled()
    {
        int every = 0, once = 0, twice = 0;
        // The asserts put every's first call between frames 25 and 35 and its second between
        // frames 175 and 185. once has fired by frame 25 and never again, and twice stops after
        // two calls.
        int id = Utils.Timer.Instance.AddTimer(1f, 0, 5f, () => every++);
        Utils.Timer.Instance.AddDeltaTimer(0f, 1, 0.5f, () => once++);
        Utils.Timer.Instance.AddTimer(1f, 2, 0f, () => twice++);
        Game.Frames(25);
        Assert.Equal(0, every);
        Assert.Equal(1, once);
        Game.Frames(10);
        Assert.Equal(1, every);
        Assert.Equal(1, twice);
        Game.Frames(140);
        Assert.Equal(1, every);
        Game.Frames(10);
        Assert.Equal(2, every);
        Utils.Timer.Instance.PauseTimer(id);
        // The 200 paused frames add no call; after RecoverTimer, the third call comes within 150
        // frames.
        Game.Frames(200);
        Assert.Equal(2, every);
        Utils.Timer.Instance.RecoverTimer(id);
        Game.Frames(150);
        Assert.Equal(3, every);
        Utils.Timer.Instance.CancelTimer(id);
        Game.Frames(200);
        Assert.Equal(3, every);
        Assert.Equal(1, once);
        Assert.Equal(2, twice);
    }

    [Fact]
    public void DialogRunsTheCallbackOfThePressedButtonAndClosesItself()
    {
        List<string> pressed = new List<string>();
        GameMgr.Instance.ShowMsgDialogView(DialogType.ALERT, "t", "alert", () => pressed.Add("ok"), () => pressed.Add("cancel"));
        DialogView dialog = (DialogView)UIManager.Instance.GetUIView(UIViewID.DIALOG_VIEW);
        Assert.False(dialog.viewRoot.transform.Find("background/cancelBtn").gameObject.activeSelf);
        // An alert hides the cancel button; its close button shuts the dialog without running
        // either callback, so nothing is recorded.
        dialog.CloseBtn.Press();
        Assert.False(dialog.isShow);
        GameMgr.Instance.ShowMsgDialogView(DialogType.CONFIRM, "t", "confirm", () => pressed.Add("ok"), () => pressed.Add("cancel"));
        // The same DialogView instance serves every call; pressing cancel runs only the cancel
        // callback.
        dialog.viewRoot.transform.Find("background/cancelBtn").GetComponent<UnityEngine.UI.Button>().Press();
        // Shown again with only an ok callback, the dialog takes the new content text; pressing
        // sure runs ok and closes it, which leaves the order cancel then ok.
        GameMgr.Instance.ShowMsgDialogView(DialogType.CONFIRM, "t", "confirm", () => pressed.Add("ok"));
        Assert.Equal("confirm", dialog.viewRoot.transform.Find("background/content").GetComponent<UnityEngine.UI.Text>().text);
        dialog.viewRoot.transform.Find("background/sureBtn").GetComponent<UnityEngine.UI.Button>().Press();
        Assert.False(dialog.isShow);
        Assert.Equal(new[] { "cancel", "ok" }, pressed);
    }

    static byte[] Read(TcpClient peer, int count)
    {
        byte[] data = new byte[count];
        int done = 0;
        while (done < count)
        {
            // NetworkStream.Read may return fewer bytes than asked for, so it loops until count
            // bytes have arrived.
            done += peer.GetStream().Read(data, done, count - done);
        }
        return data;
    }
}
