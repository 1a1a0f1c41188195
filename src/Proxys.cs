/// <summary>
/// Names passed to RegisterProxy in ApplicationFacade; a proxy is looked up by this string value.
/// </summary>
public class Proxys
{
    public const string GAMEMGR_PROXY = "GAMEMGR_PROXY";

    public const string LOGIN_PROXY = "LOGIN_PROXY";

    public const string HALL_PROXY = "HALL_PROXY";

    /// <summary>
    /// Not registered in ApplicationFacade, so a lookup by this name finds nothing unless it is
    /// registered elsewhere.
    /// </summary>
    public const string PLAYER_PROXY = "PLAYER_PROXY";
    /// <summary>
    /// 任务
    /// </summary>
    public const string TASK_PROXY = "TASK_PROXY";
    /// <summary>
    /// 签到
    /// </summary>
    public const string SIGN_PROXY = "SIGN_PROXY";
    /// <summary>
    /// 个人信息
    /// </summary>
    public const string PERSONMSG_PROXY = "PERSONMSG_PROXY";
    /// <summary>
    /// 意见反馈
    /// </summary>
    public const string FEEDBACK_PROXY = "FEEDBACK_PROXY";
    /// <summary>
    /// 个人报名申请
    /// </summary>
    public const string PERSONAPPLYRECORD_PROXY = "PERSONAPPLYRECORD_PROXY";
    /// <summary>
    /// 惊喜礼包
    /// </summary>
    public const string LOTTER_PROXY = "LOTTER_PROXY";

    /// <summary>
    /// 升级界面
    /// </summary>
    public const string UPGRADE_PROXY = "UPGRADE_PROXY";
    /// <summary>
    /// 兼职界面
    /// </summary>
    public const string PARTTIME_PROXY = "PARTTIME_PROXY";

    /// <summary>
    /// 分享界面
    /// </summary>
    public const string SHAREVIEW_PROXY = "SHAREVIEW_PROXY";
}
