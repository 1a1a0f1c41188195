/// <summary>
/// login address
/// </summary>
public static class CustomData
{
    /// <summary>
    /// 默认登录服务器地址 (the debug panel's default-ip toggle)
    /// </summary>
    public static string DefaultLoginServer = "203.0.113.10";
    /// <summary>
    /// 登录服务器地址
    /// </summary>
    public static string LoginServer = DefaultLoginServer;
    /// <summary>
    /// Plain static fields, so GlobalData and other code can overwrite them at run time.
    /// </summary>
    public static int LoginPort = 39998;
    /// <summary>
    /// HTTP server (host:port) of the config and address routes
    /// </summary>
    public static string WebServer = "203.0.113.10:8090";

    /// <summary>
    /// 玩家数据
    /// </summary>
    public static string UserName = "abc123";//用户唯一表示
    public static string Token = "YOUR_TOKEN";
}
