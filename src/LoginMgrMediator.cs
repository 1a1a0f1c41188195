/*
 * Mediates the login flow between LoginView, the network layer and the scene loader. On
 * registration it shows the login view and binds the start button, which connects straight to the
 * login server or hands login to the Android SDK. A token-back notification starts a coroutine
 * that asks the web server for the game socket address before connecting. After a TCP connect the
 * token is sent from a timer callback. Other notifications load the hall scene, either additively
 * or as a single scene, or set the login title.
 */
using DG.Tweening;
using Platform.Net;
using Platform.Utils;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Networking;
using Utils;

public class LoginMgrMediator : Mediator
{
    LoginProxy loginProxy;
    LoginView View;

    public LoginMgrMediator(string mediatorName, object viewComponent) : base(mediatorName, viewComponent)
    {

    }

    /// <summary>
    /// These four names are the only notifications routed to HandleNotification.
    /// </summary>
    public override IList<string> ListNotificationInterests()
    {
        List<string> list = new List<string>();
        list.Add(NotificationConstant.MEDI_LOGIN_SWITCHHALLSCENE);
        list.Add(NotificationConstant.MEDI_LOGIN_TOKENBACK);
        list.Add(NotificationConstant.MEDI_LOGIN_LOADINGHALLSENCE);
        list.Add(NotificationConstant.MEDI_LOGIN_SETTITLE);
        return list;
    }

    public override void OnRegister()
    {
        base.OnRegister();
        // LoginServerConnent and SetLoginTitle read View, so they depend on this registration
        // having run first.
        View = UIManager.Instance.ShowUI(UIViewID.LOGIN_VIEW) as LoginView;
        loginProxy = this.Facade.RetrieveProxy(Proxys.LOGIN_PROXY) as LoginProxy;
        View.ButtonAddListening(View.StartGameBtn, ClickStartGame);
    }

    void ClickStartGame()
    {
        // Outside a packaged build the client connects directly; in a packaged build login is
        // handed to the SDK.
        if (!GlobalData.isPakage)
        {
            LoginServerConnent();
        }
        else
        {
            AndroidSdkInterface.gameLogin();
        }
    }

    public override void OnRemove()
    {
        base.OnRemove();
    }

    public override void HandleNotification(INotification notification)
    {
        switch (notification.Name)
        {
            case NotificationConstant.MEDI_LOGIN_SWITCHHALLSCENE:
                // An additive async load keeps the current scene while the hall loads, unlike
                // LoadHallSence, which replaces it synchronously.
                LoadSceneInfo hallSceneInfo = new LoadSceneInfo(ESceneID.SCENE_HALL, LoadSceneType.ASYNC, UnityEngine.SceneManagement.LoadSceneMode.Additive);
                ApplicationFacade.Instance.SendNotification(NotificationConstant.MEDI_GAMEMGR_LOADSCENE, hallSceneInfo);
                break;
            case NotificationConstant.MEDI_LOGIN_TOKENBACK:
                // Runs on GameMgr's coroutine runner, since a PureMVC mediator cannot start
                // coroutines itself.
                GameMgr.Instance.StartCoroutine(GetLoginAddress());
                break;
            case NotificationConstant.MEDI_LOGIN_LOADINGHALLSENCE:
                LoadHallSence();
                break;
            case NotificationConstant.MEDI_LOGIN_SETTITLE:
                SetLoginTitle();
                break;
        }
    }

    private void SetLoginTitle()
    {
        Debug.LogError("after 设置title 1111");
        if (GameMgr.Instance.LoginTitle != null)
        {
            Debug.LogError("after 设置title 2222");
            View.LoginTitleImage.overrideSprite = GameMgr.Instance.LoginTitle;
        }

    }


    #region get Load server adress
    IEnumerator GetLoginAddress()
    {
        string url = "http://" + CustomData.WebServer + "/user/getGameIPAddress";
        WWWForm paras = new WWWForm();
        paras.AddField("userid", GlobalData.UserName);
        paras.AddField("channel", GlobalData.channel);


        UnityWebRequest webRequest = UnityWebRequest.Post(url, paras);
        // Three-second timeout; any HTTP or network failure falls back to connecting with the
        // current server settings.
        webRequest.timeout = 3;
        yield return webRequest.SendWebRequest();
        if (webRequest.isHttpError || webRequest.isNetworkError)
        {
            LoginServerConnent();
        }
        else
        {
            LitJson.JsonData jd = LitJson.JsonMapper.ToObject(webRequest.downloadHandler.text);
            // code is compared as text, so only a value reading 200 counts as success; any other
            // code also falls back to a direct connect.
            if (jd["code"].ToString() == "200")
            {
                // socketAdr is split at the colon into host and port, so host:9000 gives host and
                // port 9000; int.Parse throws on a non-numeric port.
                string[] address = jd["data"]["socketAdr"].ToString().Split(':');
                CustomData.LoginServer = address[0];
                CustomData.LoginPort = int.Parse(address[1]);
                // isCommit is true only when decenter is 0.
                GlobalData.isCommit = int.Parse(jd["data"]["decenter"].ToString()) == 0;
                if (jd["data"]["appAddress"] != null)
                {
                    // An empty appAddress is replaced by a built-in default, and a missing key
                    // leaves the current value unchanged.
                    GlobalData.appAddress = jd["data"]["appAddress"].ToString() == "" ? "http://game.example/app/" : jd["data"]["appAddress"].ToString();
                }
                LoginServerConnent();

                //游戏基础数据上报
                DataMsg dataMsg = new DataMsg();
                // After the connect starts, a server-selection report with level, nickname and
                // address goes to the SDK as JSON, and the WebView link suffix is requested.
                dataMsg.type = DataType.SELECT_SEVER;
                dataMsg.userid = "";
                dataMsg.rolelevel = GlobalData.playerLevel;
                dataMsg.roleName = GlobalData.nickName;
                dataMsg.gameIp = string.Format("{0}:{1}", GlobalData.LoginServer, GlobalData.LoginPort);
                AndroidSdkInterface.GameDataManager(JsonUtility.ToJson(dataMsg));
                //获取WebView链接后缀
                AndroidSdkInterface.fetchLinksSuffix();
            }
            else
            {
                LoginServerConnent();
            }
        }
    }
    #endregion

    private void LoginServerConnent()
    {
        // Any existing TCP connection is stopped before a new one is opened.
        NetMgr.Instance.StopTcpConnection();
        // In debug builds each non-empty login view field overrides the user name, server or port
        // and is saved to PlayerPrefs, where LoginView.InitSdkView reads it back next time.
        if (GlobalData.isDebug)
        {
            if (View.userName.text != "")
            {
                CustomData.UserName = View.userName.text;
                PlayerPrefs.SetString("userName", GlobalData.UserName);
            }
            if (View.ip.text != "")
            {
                CustomData.LoginServer = View.ip.text;
                PlayerPrefs.SetString("ip", GlobalData.LoginServer);
            }
            if (View.port.text != "")
            {
                CustomData.LoginPort = int.Parse(View.port.text);
                PlayerPrefs.SetInt("port", GlobalData.LoginPort);
            }
        }
        NetMgr.Instance.CreateConnect(GlobalData.LoginServer, GlobalData.LoginPort, LoginConnectHandler);
    }
    private void LoginConnectHandler()
    {
        // Clears the socket's success callback, then schedules SendLoginRequest through Timer
        // instead of sending it inside this callback.
        NetMgr.Instance.ConnentSocket.OnConnectSuccessful = null;
        Timer.Instance.AddDeltaTimer(0, 1, 0, () => { SendLoginRequest(); });
    }

    public void SendLoginRequest()
    {
        // Non-packaged builds send a LoginMsgC2S with the user name and token; packaged builds
        // send only the token, with an extra argument of 1.
        if (!GlobalData.isPakage)
        {
            LoginMsgC2S msg = new LoginMsgC2S { userID = GlobalData.UserName, token = CustomData.Token };
            NetMgr.Instance.SendBuff(MsgNoC2S.C2S_LOGINSENDTOKEN.GetHashCode(), msg);
        }
        else
        {
            NetMgr.Instance.SendBuff(MsgNoC2S.C2S_LOGINSENDTOKEN.GetHashCode(), CustomData.Token, 1);
        }

    }

    /// <summary>
    /// A synchronous Single load replaces the login scene with the hall.
    /// </summary>
    public void LoadHallSence()
    {
        LoadSceneInfo hallSceneInfo = new LoadSceneInfo(ESceneID.SCENE_HALL, LoadSceneType.SYNC, UnityEngine.SceneManagement.LoadSceneMode.Single);
        SendNotification(NotificationConstant.MEDI_GAMEMGR_LOADSCENE, hallSceneInfo);
    }
}
