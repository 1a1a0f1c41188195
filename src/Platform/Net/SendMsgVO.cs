/*
 * Holds an outgoing payload object with its channel, client index, type and timeout flag.
 */
namespace Platform.Net
{
public class SendMsgVO
{
	public int channel;
	public object tbuff;
	public bool offCheckTimeOut;
	public int clientIndex;
	public int type;
}
}
