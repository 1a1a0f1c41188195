/*
 * Serves the player-info and apply screens. Its request methods each send a small message, most
 * carrying only GlobalData.UserName. Its four registered handlers deserialize the matching replies
 * and forward them as view notifications without caching anything. The player-info reply is also
 * repackaged as a MEDI_FUNCTION_RED_POINT notification.
 */
using Platform.Net;
using UnityEngine;

public class PersonMessageProxy : PureMVC.Patterns.Proxy
{
	/// <summary>
	/// Written on every apply request but never read.
	/// </summary>
	private float lastClickOperateRecord;

	public PersonMessageProxy(string NAME) : base(NAME)
	{
		GameMgr.Instance.AddMsgHandler(MsgNoS2C.S2C_PERSONMSG, new GameMgr.MsgHandlerFun(this.OnGetPersonInfoResponse));
		GameMgr.Instance.AddMsgHandler(MsgNoS2C.S2C_PERSONAPPLYLISTMSG, new GameMgr.MsgHandlerFun(this.OnGetPersonApplyListResponse));
		GameMgr.Instance.AddMsgHandler(MsgNoS2C.S2C_PERSONAPPLYREQUESTMSG, new GameMgr.MsgHandlerFun(this.OnGetPersonApplyRequestResponse));
		GameMgr.Instance.AddMsgHandler(MsgNoS2C.S2C_PERSONAPPLYREOPERATETIPSMSG, new GameMgr.MsgHandlerFun(this.OnGetPersonApplyOperateTipsResponse));
	}

	private void OnGetPersonInfoResponse(byte[] bytes)
	{
		PersonMsgS2C personMsgS2C = NetMgr.Instance.DeSerializes<PersonMsgS2C>(bytes);
		ApplicationFacade.Instance.SendNotification("MEDI_PERSONMSG_INFO", personMsgS2C);
		// The same six flags that a successful login stores in GlobalData.redPointInfo are sent
		// here as a fresh RedPointInfo; GlobalData itself is not updated.
		ApplicationFacade.Instance.SendNotification("MEDI_FUNCTION_RED_POINT", new RedPointInfo
		{
			sign = personMsgS2C.sign,
			task = personMsgS2C.task,
			lottery = personMsgS2C.lottery,
			mail = personMsgS2C.mail,
			desposit = personMsgS2C.desposit,
			ptjob = personMsgS2C.ptjob
		});
	}

	/// <summary>
	/// Each reply is forwarded as it arrives, with no code check, so the receiving view must handle
	/// failures.
	/// </summary>
	private void OnGetPersonApplyListResponse(byte[] bytes)
	{
		PersonApplyListS2C vo = NetMgr.Instance.DeSerializes<PersonApplyListS2C>(bytes);
		ApplicationFacade.Instance.SendNotification("MEDI_PERSONMSG_GETPERSONAPPLYLIST", vo);
	}

	private void OnGetPersonApplyRequestResponse(byte[] bytes)
	{
		PersonApplyRequestS2C vo = NetMgr.Instance.DeSerializes<PersonApplyRequestS2C>(bytes);
		ApplicationFacade.Instance.SendNotification("MEDI_PERSONMSG_PERSONAPPLYREQUEST", vo);
	}

	private void OnGetPersonApplyOperateTipsResponse(byte[] bytes)
	{
		PersonApplyOperateTipsS2C vo = NetMgr.Instance.DeSerializes<PersonApplyOperateTipsS2C>(bytes);
		ApplicationFacade.Instance.SendNotification("MEDI_PERSONMSG_PERSONAPPLYOPERATETIPS", vo);
	}

	public void GetPersonApplyList()
	{
		PersonMsgC2S data = new PersonMsgC2S
		{
			userid = GlobalData.UserName
		};
		NetMgr.Instance.SendBuff<PersonMsgC2S>(MsgNoC2S.C2S_PERSONAPPLYLISTMSG.GetHashCode(), data, 0, false);
	}

	public void GetPersonApplyOperateTips()
	{
		PersonMsgC2S data = new PersonMsgC2S
		{
			userid = GlobalData.UserName
		};
		NetMgr.Instance.SendBuff<PersonMsgC2S>(MsgNoC2S.C2S_PERSONAPPLYOPERATETIPSMSG.GetHashCode(), data, 0, false);
	}

	/// <summary>
	/// PersonApplyRecordProxy, not this class, registers the S2C_PERSONAPPLYRECORDMSG handler.
	/// </summary>
	public void GetPersonApplyRecord()
	{
		PersonMsgC2S data = new PersonMsgC2S
		{
			userid = GlobalData.UserName
		};
		NetMgr.Instance.SendBuff<PersonMsgC2S>(MsgNoC2S.C2S_PERSONAPPLYRECORDMSG.GetHashCode(), data, 0, false);
	}

	/// <summary>
	/// Sends the quit request only; no reply handler, scene change or connection shutdown happens
	/// here.
	/// </summary>
	public void OnExitGame()
	{
		QuitGameC2S data = new QuitGameC2S
		{
			userid = GlobalData.UserName
		};
		NetMgr.Instance.SendBuff<QuitGameC2S>(MsgNoC2S.C2S_QUITGAME.GetHashCode(), data, 0, false);
	}

	/// <summary>
	/// Copies needs and resource from the chosen list item into the request; no other field of the
	/// item is sent.
	/// </summary>
	public void GetPersonApplyItemRequest(PersonApplyListMsg data)
	{
		this.lastClickOperateRecord = Time.time;
		PersonApplyRequestC2S request = new PersonApplyRequestC2S
		{
			userid = GlobalData.UserName,
			needs = data.needs,
			resource = data.resource
		};
		NetMgr.Instance.SendBuff<PersonApplyRequestC2S>(MsgNoC2S.C2S_PERSONAPPLYREQUESTMSG.GetHashCode(), request, 0, false);
	}
}
