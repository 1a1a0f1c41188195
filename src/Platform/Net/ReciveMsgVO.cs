/*
 * Holds one received raw byte payload together with its channel number.
 */
namespace Platform.Net
{
public class ReciveMsgVO
{
	public int channel;
	public byte[] bytes;
}
}
