/*
 * Drives the sign-in screen. Three Send methods request the sign-in list, a sign-in and a doubled
 * reward. The three registered handlers read every reply as SignMsgS2C and forward it under a
 * separate notification, so the view tells the replies apart only by notification name.
 */
using Platform.Net;

public class SignProxy : PureMVC.Patterns.Proxy
{
	public SignProxy(string NAME) : base(NAME)
	{
		GameMgr.Instance.AddMsgHandler(MsgNoS2C.S2C_SINEINMSG, new GameMgr.MsgHandlerFun(this.OnRefreshMsgResponse));
		GameMgr.Instance.AddMsgHandler(MsgNoS2C.S2C_SINEINOPERATE, new GameMgr.MsgHandlerFun(this.OnOperateMsgResponse));
		GameMgr.Instance.AddMsgHandler(MsgNoS2C.S2C_SINEINREWARDDOUBLE, new GameMgr.MsgHandlerFun(this.OnRewardDoubleResponse));
	}

	/// <summary>
	/// The handlers are public, so they can also be called directly with raw reply bytes.
	/// </summary>
	public void OnRefreshMsgResponse(byte[] bytes)
	{
		SignMsgS2C vo = NetMgr.Instance.DeSerializes<SignMsgS2C>(bytes);
		ApplicationFacade.Instance.SendNotification("MEDI_SIGN_GETLIST", vo);
	}

	public void OnOperateMsgResponse(byte[] bytes)
	{
		SignMsgS2C vo = NetMgr.Instance.DeSerializes<SignMsgS2C>(bytes);
		ApplicationFacade.Instance.SendNotification("MEDI_SIGN_OPERATE", vo);
	}

	public void OnRewardDoubleResponse(byte[] bytes)
	{
		SignMsgS2C vo = NetMgr.Instance.DeSerializes<SignMsgS2C>(bytes);
		ApplicationFacade.Instance.SendNotification("MEDI_SIGN_REAWRDDOUBLE", vo);
	}

	public void SendBuff_GetList()
	{
		PersonMsgC2S data = new PersonMsgC2S
		{
			userid = GlobalData.UserName
		};
		NetMgr.Instance.SendBuff<PersonMsgC2S>(MsgNoC2S.C2S_SINEINMSG.GetHashCode(), data, 0, false);
	}

	public void SendBuff_SignOperate()
	{
		PersonMsgC2S data = new PersonMsgC2S
		{
			userid = GlobalData.UserName
		};
		NetMgr.Instance.SendBuff<PersonMsgC2S>(MsgNoC2S.C2S_SINEINOPERATE.GetHashCode(), data, 0, false);
	}

	/// <summary>
	/// Only continueDays is sent; unlike the other two requests, this message carries no userid.
	/// </summary>
	public void SendBuff_DoubleReward(int _continueDays)
	{
		SignDoubleRewardC2S data = new SignDoubleRewardC2S
		{
			continueDays = _continueDays
		};
		NetMgr.Instance.SendBuff<SignDoubleRewardC2S>(MsgNoC2S.C2S_SINEINREWARDDOUBLE.GetHashCode(), data, 0, false);
	}
}
