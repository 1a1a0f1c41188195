using PureMVC.Patterns;

/// <summary>
/// Registered as GAMEMGR_PROXY by ApplicationFacade; nothing retrieves it.
/// </summary>
public class GameMgrProxy : Proxy
{
    public GameMgrProxy(string proxyName) : base(proxyName)
    {
    }
}
