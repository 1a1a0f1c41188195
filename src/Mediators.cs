/// <summary>
/// Names mediators are registered and looked up under; only the string value counts.
/// </summary>
public class Mediators
{
    /// <summary>
    /// 界面容错配置
    /// </summary>
    public const string GAMEMGR_MEDIATOR = "GAMEMGR_MEDIATOR";

    /// <summary>
    /// 登录界面
    /// </summary>
    public const string LOGIN_MGR_MEDIATOR = "LOGIN_MEDIATOR";

    /// <summary>
    /// 大厅界面
    /// </summary>
    public const string HALL_MEDIATOR = "HALL_MEDIATOR";
    /// <summary>
    /// 关于我们
    /// </summary>
    public const string ABOUTAPP_MEDIATOR = "ABOUTAPP_MEDIATOR";
    /// <summary>
    /// 绑定推广码
    /// </summary>
    public const string BINDACCOUNT_MEDIATOR = "BINDACCOUNT_MEDIATOR";
    /// <summary>
    /// 体验家
    /// </summary>
    public const string CATVIEW_MEDIATOR = "CATVIEW_MEDIATOR";
    /// <summary>
    /// 兼职
    /// </summary>
    public const string PERSONAPPLY_MEDIATOR = "PERSONAPPLY_MEDIATOR";
    /// <summary>
    /// 意见反馈
    /// </summary>
    public const string FEEDBACKVIEW_MEDIATOR = "FEEDBACKVIEW_MEDIATOR";
    /// <summary>
    /// 邮箱
    /// </summary>
    public const string MAIL_MEDIATOR = "MAIL_MEDIATOR";
    /// <summary>
    /// 个人信息
    /// </summary>
    public const string PERSIONMSG_MEDIATOR = "PERSIONMSG_MEDIATOR";
    //分享界面
    public const string SHAREVIEW_MEDIATOR = "SHAREVIEW_MEDIATOR";

    /// <summary>
    /// 签到界面
    /// </summary>
    public const string SIGNVIEW_MEDIATOR = "SIGNVIEW_MEDIATOR";
    /// <summary>
    /// 设置界面
    /// </summary>
    public const string SETTINGVIEW_MEDIATOR = "SETTINGVIEW_MEDIATOR";
    /// <summary>
    /// 任务界面
    /// </summary>
    public const string TASK_MEDIATOR = "TASK_MEDIATOR";

    /// <summary>
    /// 惊喜礼包
    /// </summary>
    public const string LOTTERY_MEDIATOR = "LOTTERY_MEDIATOR";

    /// <summary>
    /// 抚摸界面
    /// </summary>
    public const string INTERACTIVE_MEDIATOR = "INTERACTIVE_MEDIATOR";
    /// <summary>
    /// 幸运猫
    /// </summary>
    public const string LUCKYCAT_MEDIATOR = "LUCKYCAT_MEDIATOR";


    /// <summary>
    /// 升级奖励
    /// </summary>
    public const string USERUPGRADE_MEDIATOR = "USERUPGRADE_MEDIATOR";

    /// <summary>
    /// 吸猫币
    /// </summary>
    public const string GETCATCOIN_MEDIATOR = "GETCATCOIN_MEDIATOR";

    /// <summary>
    /// 任务完成面板
    /// </summary>
    public const string TASK_COMPLETE_TIPS_MEDIATOR = "TASK_COMPLETE_TIPS_MEDIATOR";

    /// <summary>
    /// 分享详情页面
    /// </summary>
    public const string SHARE_DETAIL_MEDIATOR = "SHARE_DETAIL_MEDIATOR";

    /// <summary>
    /// 兼职
    /// </summary>
    public const string PART_TIME_MEDIATOR = "PART_TIME_MEDIATOR";
    /// <summary>
    /// 家具体验 
    /// </summary>
    public const string GETFURNITURE_MEDIATOR = "GETFURNITURE_MEDIATOR";
    /// <summary>
    /// 家具详细信息
    /// </summary>
    public const string ARRANGEMENT_FURNITURE_MEDIATOR = "ARRANGEMENT_FURNITURE_MEDIATOR";

    /// <summary>
    /// Each value must differ from the others, because a lookup by name finds only one mediator.
    /// </summary>
    public const string FRIENDVIEW_MEDIATOR = "FRIENDVIEW_MEDIATOR";

    /// <summary>
    /// 图鉴界面
    /// </summary>
    public const string HANDBOOKVIEW_MEDIATOR = "HANDBOOKVIEW_MEDIATOR";


}
