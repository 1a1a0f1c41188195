/// <summary>
/// Named integer result codes, 0 through 3.
/// </summary>
public class ErrorCode
{
	public const int UNSPECIFIED = 0;
	public const int SUCCUSS = 1;
	public const int CLIENT_PARAM_ERROR = 2;
	public const int SEVER_ERROR = 3;
}
