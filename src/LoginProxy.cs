/*
 * Handles the server's login-token reply. On a success code of 0 it copies the reply into
 * GlobalData, this proxy's fields and the hall proxy. It then reports an enter-game event and, for
 * new users, a create-role event to the Android SDK as JSON, and rebuilds the red-point flags. On
 * failure it either drops the connection and returns the player to the login scene, or only shows
 * the server's message, depending on whether the hall scene is active.
 */
using Platform.Net;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;

public class LoginProxy : PureMVC.Patterns.Proxy
{
	/// <summary>
	/// Set only by a successful login reply; it is the same list instance handed to the hall proxy
	/// when that list is non-empty.
	/// </summary>
	public List<CatMessage> catMessageList;

	public LoginMsgS2C loginMessage;

	public int luckycatguide;

	public int parttimeguide;

	public LoginProxy(string NAME) : base(NAME)
	{
		GameMgr.Instance.AddMsgHandler(MsgNoS2C.S2C_LOGINSENDTOKEN, new GameMgr.MsgHandlerFun(this.LoginSendTokenHandler));
	}

	private void LoginSendTokenHandler(byte[] bytes)
	{
		LoginMsgS2C loginMsgS2C = NetMgr.Instance.DeSerializes<LoginMsgS2C>(bytes);
		if (loginMsgS2C.code == 0)
		{
			GlobalData.UserName = loginMsgS2C.loginid;
			GlobalData.ImageUrl = loginMsgS2C.icon;
			GlobalData.playerLevel = loginMsgS2C.pleve;
			GlobalData.catHouseCount = loginMsgS2C.housecount;
			GlobalData.expericenNumber = loginMsgS2C.plerice;
			GlobalData.catCoinCount = loginMsgS2C.catbi;
			GlobalData.isAccState = (loginMsgS2C.accstate == 1);
			GlobalData.accTime = loginMsgS2C.accresttime;
			this.loginMessage = loginMsgS2C;
			this.catMessageList = loginMsgS2C.catdata;
			GlobalData.isShowGuideView = (loginMsgS2C.isnewuser == 1);
			// The fish total excludes the offline award, which is stored separately below; for
			// example, yugan 500 and offlineaward 120 give 380.
			GlobalData.fishCountTotal = loginMsgS2C.yugan - loginMsgS2C.offlineaward;
			GlobalData.furnitureCountTotal = loginMsgS2C.furniturefund;
			HallProxy hallProxy = ApplicationFacade.Instance.RetrieveProxy(Proxys.HALL_PROXY) as HallProxy;
			// A missing or empty cat list is only logged, so the hall proxy keeps whatever list it
			// held before.
			if (loginMsgS2C.catdata == null || loginMsgS2C.catdata.Count == 0)
			{
				Debug.LogError("登录猫咪数据出错");
			}
			else
			{
				hallProxy.catMessageDataList = loginMsgS2C.catdata;
			}
			hallProxy.HaveWasterNumbaer = loginMsgS2C.rubbish;
			GlobalData.fishAddCountPerFive = loginMsgS2C.catsguaji;
			GlobalData.offlineaward = loginMsgS2C.offlineaward;
			GlobalData.nickName = loginMsgS2C.nickname;
			GlobalData.comfortableTotal = loginMsgS2C.comfortnum;
			this.luckycatguide = loginMsgS2C.luckycatguide;
			this.parttimeguide = loginMsgS2C.parttimeguide;
			GlobalData.feedBackStr = loginMsgS2C.feedbacktitle;
			// Built after the GlobalData writes above, so it carries the values from this reply.
			DataMsg dataMsg = new DataMsg
			{
				type = DataType.ENTER_GAME,
				userid = GlobalData.UserName,
				rolelevel = GlobalData.playerLevel,
				roleName = GlobalData.nickName,
				gameIp = string.Format("{0}:{1}", GlobalData.LoginServer, GlobalData.LoginPort)
			};
			string json = JsonUtility.ToJson(dataMsg);
			// Outside the hall scene the hall is loaded and enter-game is reported. When the hall
			// is already active, no SDK report is sent and only a coin notification goes out.
			if (SceneManager.GetActiveScene().name != SceneName.HALL)
			{
				this.SendNotification(NotificationConstant.MEDI_LOGIN_LOADINGHALLSENCE);
				AndroidSdkInterface.GameDataManager(json);
			}
			else
			{
				CoinItem vo = new CoinItem
				{
					type = 20002
				};
				ApplicationFacade.Instance.SendNotification(NotificationConstant.COMMON_ADDCOIN, vo);
			}
			// The same message object is reused with its type switched, so a new user produces a
			// create-role report after any enter-game report.
			if (GlobalData.isShowGuideView)
			{
				dataMsg.type = DataType.CREATE_ROLE;
				json = JsonUtility.ToJson(dataMsg);
				AndroidSdkInterface.GameDataManager(json);
			}
			GlobalData.redPointInfo = new RedPointInfo
			{
				sign = loginMsgS2C.sign,
				task = loginMsgS2C.task,
				lottery = loginMsgS2C.lottery,
				mail = loginMsgS2C.mail,
				desposit = loginMsgS2C.desposit,
				ptjob = loginMsgS2C.ptjob
			};
			// Zeroes NetMgr's connectTimes count on each successful login.
			NetMgr.Instance.connectTimes = 0;
		}
		else if (SceneManager.GetActiveScene().name == SceneName.HALL)
		{
			// In the hall a failed login ends the session: the flag is set before the TCP
			// connection is stopped, and the alert's callback loads the login scene synchronously
			// in single mode.
			GlobalData.isInitiativeExitGame = true;
			NetMgr.Instance.StopTcpConnection();
			GameMgr.Instance.ShowMsgDialogView(DialogType.ALERT, "温馨提示", loginMsgS2C.msg, delegate
			{
				LoadSceneInfo vo = new LoadSceneInfo(ESceneID.SCENE_LOGIN, LoadSceneType.SYNC, LoadSceneMode.Single);
				ApplicationFacade.Instance.SendNotification(NotificationConstant.MEDI_GAMEMGR_LOADSCENE, vo);
			}, null, "", false);
		}
		else
		{
			TipView tipView = UIManager.Instance.ShowUI(UIViewID.TIP_VIEW) as TipView;
			tipView.TipStr = loginMsgS2C.msg;
		}
	}
}
