/// <summary>
/// Scene name strings: Start, Login and Hall.
/// </summary>
public class SceneName
{
	public const string START = "Start";
	public const string LOGIN = "Login";
	public const string HALL = "Hall";
}
