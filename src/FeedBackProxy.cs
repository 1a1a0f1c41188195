/*
 * Registers a GameMgr handler for S2C_FEEDBACKOPERATE in the constructor. Each reply is
 * deserialized as SignMsgS2C and sent as MEDI_PERSONMSG_QUESTIONADVICCE.
 */
using Platform.Net;
using PureMVC.Interfaces;
using PureMVC.Patterns;

public class FeedBackProxy : Proxy, IProxy
{
    public FeedBackProxy(string NAME) : base(NAME)
    {
        GameMgr.Instance.AddMsgHandler(MsgNoS2C.S2C_FEEDBACKOPERATE, OnGetResponse);
    }

    private void OnGetResponse(byte[] bytes)
    {
        SignMsgS2C msg = NetMgr.Instance.DeSerializes<SignMsgS2C>(bytes);
        ApplicationFacade.Instance.SendNotification(NotificationConstant.MEDI_PERSONMSG_QUESTIONADVICCE, msg);
    }
}
