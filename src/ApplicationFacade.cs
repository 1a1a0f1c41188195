/*
 * Sets up the game's PureMVC facade as a lazily created singleton. The first read of Instance
 * builds an ApplicationFacade. The base facade initialization then runs the overrides below, which
 * register the game's proxies by their Proxys names and map COMM_GAMEMGR_INIT to GameMgrCommand.
 */
using PureMVC.Interfaces;
using PureMVC.Patterns;

/// <summary>
/// 框架管理者
/// </summary>
public class ApplicationFacade : Facade
{
    /// <summary>
    /// 获取IFacade的实例
    /// </summary>
    public static new IFacade Instance
    {
        // Double-checked locking. The outer check skips the lock once the facade exists, and the
        // inner check stops two threads that both saw null from each building one.
        get
        {
            if (m_instance == null)
            {
                lock (m_staticSyncRoot)
                {
                    if (m_instance == null)
                    {
                        m_instance = new ApplicationFacade();
                    }
                }
            }
            return m_instance;
        }
    }

    /// <summary>
    /// 添加Command
    /// </summary>
    protected override void InitializeFacade()
    {
        // Calling base keeps the standard facade setup, which invokes InitializeModel and
        // InitializeController below.
        base.InitializeFacade();
    }

    /// <summary>
    /// 添加Proxy
    /// </summary>
    protected override void InitializeModel()
    {
        base.InitializeModel();
        // Each proxy is constructed here, so setup done in a proxy constructor runs at this point,
        // such as FeedBackProxy hooking its network handler.
        RegisterProxy(new GameMgrProxy(Proxys.GAMEMGR_PROXY));
        RegisterProxy(new LoginProxy(Proxys.LOGIN_PROXY));
        RegisterProxy(new HallProxy(Proxys.HALL_PROXY));
        RegisterProxy(new TaskProxy(Proxys.TASK_PROXY));
        RegisterProxy(new SignProxy(Proxys.SIGN_PROXY));
        RegisterProxy(new PersonMessageProxy(Proxys.PERSONMSG_PROXY));
        RegisterProxy(new FeedBackProxy(Proxys.FEEDBACK_PROXY));
        RegisterProxy(new PersonApplyRecordProxy(Proxys.PERSONAPPLYRECORD_PROXY));
        RegisterProxy(new ActivitiesPlayProxy(Proxys.LOTTER_PROXY));
        RegisterProxy(new UpgradeProxy(Proxys.UPGRADE_PROXY));
        RegisterProxy(new PartTimeProxy (Proxys.PARTTIME_PROXY));
        RegisterProxy(new ShareViewProxy(Proxys.SHAREVIEW_PROXY));
    }

    /// <summary>
    /// 添加命令和mediator
    /// </summary>
    protected override void InitializeController()
    {
        base.InitializeController();
        // Maps the COMM_GAMEMGR_INIT notification name to the GameMgrCommand type.
        RegisterCommand(NotificationConstant.COMM_GAMEMGR_INIT, typeof(GameMgrCommand));
    }

}
