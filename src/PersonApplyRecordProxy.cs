/*
 * Forwards each apply-record reply, deserialized but unchecked, to the view as
 * MEDI_PERSONMSG_GETRECORD; the request comes from PersonMessageProxy.GetPersonApplyRecord.
 */
using Platform.Net;

public class PersonApplyRecordProxy : PureMVC.Patterns.Proxy
{
	public PersonApplyRecordProxy(string NAME) : base(NAME)
	{
		GameMgr.Instance.AddMsgHandler(MsgNoS2C.S2C_PERSONAPPLYRECORDMSG, new GameMgr.MsgHandlerFun(this.OnGetRecordResponse));
	}

	private void OnGetRecordResponse(byte[] bytes)
	{
		PersonApplyRecordS2C vo = NetMgr.Instance.DeSerializes<PersonApplyRecordS2C>(bytes);
		ApplicationFacade.Instance.SendNotification("MEDI_PERSONMSG_GETRECORD", vo);
	}
}
