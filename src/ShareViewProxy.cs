/*
 * Requests share-screen data for the current user through GetShareViewInfo and forwards each
 * deserialized reply unchanged as MEDI_REFRESHSHAREVIEW; nothing is cached.
 */
using Platform.Net;

public class ShareViewProxy : PureMVC.Patterns.Proxy
{
	public ShareViewProxy(string NAME) : base(NAME)
	{
		GameMgr.Instance.AddMsgHandler(MsgNoS2C.S2C_SHARE, new GameMgr.MsgHandlerFun(this.OnGetResponse));
	}

	private void OnGetResponse(byte[] bytes)
	{
		ShareS2C vo = NetMgr.Instance.DeSerializes<ShareS2C>(bytes);
		ApplicationFacade.Instance.SendNotification("MEDI_REFRESHSHAREVIEW", vo);
	}

	public void GetShareViewInfo()
	{
		ShareC2S data = new ShareC2S
		{
			userid = GlobalData.UserName
		};
		NetMgr.Instance.SendBuff<ShareC2S>(MsgNoC2S.C2S_SHARE.GetHashCode(), data, 0, false);
	}
}
