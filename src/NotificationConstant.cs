/// <summary>
/// String names used with PureMVC notifications and command registration. For example,
/// COMM_GAMEMGR_INIT is mapped to GameMgrCommand, and SHOW_OFFLINE_VIEW is sent once cats are
/// created. Matching uses the string value, not the constant name, and several values differ from
/// their names. MEDI_GAMEMGR_CONNECTSERVER carries "COMM_HALL_CONNECTSERVER", and the two
/// MEDI_LOTTERYLUCKKYDRAW constants carry "MEDI_LOTTERLUCKKYDRAW_" values. Code that sends a
/// literal string must match the value exactly.
/// </summary>
public class NotificationConstant
{
    /// <summary>
    /// 关闭战斗房间
    /// </summary>
    public const string MEDI_BATTLE_ENDROOM = "MEDI_BATTLE_ENDROOM";
    /// <summary>
    /// 初始化
    /// </summary>
    public const string COMM_GAMEMGR_INIT = "COMM_GAMEMGR_INIT";
    /// <summary>
    /// 检查版本信息
    /// </summary>
    public const string COMM_CHECK_VERSION = "COMM_CHECK_VERSION";
    /// <summary>
    /// 加载场景
    /// </summary>
    public const string MEDI_GAMEMGR_LOADSCENE = "MEDI_GAMEMGR_LOADSCENE";
    /// <summary>
    /// 连接服务器
    /// </summary>
    public const string MEDI_GAMEMGR_CONNECTSERVER = "COMM_HALL_CONNECTSERVER";

    /// <summary>
    /// 切换大厅场景
    /// </summary>
    public const string MEDI_LOGIN_SWITCHHALLSCENE = "MEDI_LOGIN_SWITCHHALLSCENE";

    /// <summary>
    /// 刷新用户信息
    /// </summary>
    public const string MEDI_HALL_REFRESHUSERINFO = "MEDI_HALL_REFRESHUSERINFO";

    public const string MEDI_HALL_LUCKYCATMOVE = "MEDI_HALL_LUCKYCATMOVE";
    public const string MEDI_MAIL_INITMAILVIEW = "MEDI_MAIL_INITMAILVIEW";
    public const string MEDI_MAIL_OPENDETAILMSG = "MEDI_MAIL_OPENDETAILMSG";
    public const string MEDI_TASK_REFRESHLIST = "MEDI_TASK_REFRESHLIST";
    public const string MEDI_MAIL_GETMAILREWARD = "MEDI_MAIL_GETMAILREWARD";
    public const string MEDI_TASK_OPERATE = "MEDI_TASK_OPERATE";
    public const string MEDI_TASK_OPERATE_DOUBLE = "MEDI_TASK_OPERATE_DOUBLE";
    public const string MEDI_SIGN_GETLIST = "MEDI_SIGN_GETLIST";
    public const string MEDI_SIGN_OPERATE = "MEDI_SIGN_OPERATE";
    public const string MEDI_SIGN_REAWRDDOUBLE = "MEDI_SIGN_REAWRDDOUBLE";
    public const string MEDI_PERSONMSG_INFO = "MEDI_PERSONMSG_INFO";
    public const string MEDI_PERSONMSG_GETRECORD = "MEDI_PERSONMSG_GETRECORD";
    public const string MEDI_PERSONMSG_QUESTIONADVICCE = "MEDI_PERSONMSG_QUESTIONADVICCE";
    public const string MEDI_PERSONMSG_SELECTACCOUNT = "MEDI_PERSONMSG_SELECTACCOUNT";
    public const string MEDI_PERSONMSG_GETPERSONAPPLYLIST = "MEDI_PERSONMSG_GETPERSONAPPLYLIST";
    public const string MEDI_PERSONMSG_PERSONAPPLYREQUEST = "MEDI_PERSONMSG_PERSONAPPLYREQUEST";
    public const string MEDI_PERSONMSG_PERSONAPPLYOPERATETIPS = "MEDI_PERSONMSG_PERSONAPPLYOPERATETIPS";
    public const string MEDI_CATVIEW_INIT = "MEDI_CATVIEW_INIT";
    public const string MEDI_UPGRADE_CATDETAILVIEW = "MEDI_UPGRADE_CATDETAILVIEW";
    public const string MEDI_LOTTERYINFO_INIT = "MEDI_LOTTERYINFO_INIT";
    public const string MEDI_INTERACTIVE_INIT = "MEDI_INTERACTIVE_INIT";
    public const string MEDI_LOTTERYENTER_INIT = "MEDI_LOTTERYENTER_INIT";
    public const string MEDI_LOTTERYLUCKKYDRAW_FREE = "MEDI_LOTTERLUCKKYDRAW_FREE";
    public const string MEDI_LOTTERYLUCKKYDRAW_WATCHADSy = "MEDI_LOTTERLUCKKYDRAW_WATCHADS";
    public const string MEDI_LOGIN_TOKENBACK = "MEDI_LOGIN_TOKENBACK";
    public const string MEDI_LOGIN_LOADINGHALLSENCE = "MEDI_LOGIN_LOADINGHALLSENCE";
    public const string MEDI_USER_UPGRADEMSG = "MEDI_USER_UPGRADEMSG";
    public const string MEDI_USER_UNLOCKFUNCMSG = "MEDI_USER_UNLOCKFUNCMSG";
    public const string MEDI_SUCCESS_WATCHADS = "MEDI_SUCCESS_WATCHADS";
    public const string MEDI_GETCATCOIN_INFO = "MEDI_GETCATCOIN_INFO";
    public const string MEDI_QUILKBACK_INFO = "MEDI_QUILKBACK_INFO";
    public const string MEDI_REFREASH_UPGRADENEEDFISH = "MEDI_REFREASH_UPGRADENEEDFISH";
    public const string MEDI_SUCCESS_GETDOUBLEREWARD = "MEDI_SUCCESS_GETDOUBLEREWARD";
    public const string MEDI_FUNCTION_RED_POINT = "MEDI_FUNCTION_RED_POINT";
    public const string MEDI_TASK_COMPLETE_TIPS = "MEDI_TASK_COMPLETE_TIPS";
    public const string MEDI_TASK_COMPLETE_TIPS_SHARE = "MEDI_TASK_COMPLETE_TIPS_SHARE";
    public const string MEDI_UPGRADE_SHARE_REWARD = "MEDI_UPGRADE_SHARE_REWARD";
    public const string USE_SHARE_DETAIL_VIEW = "USE_SHARE_DETAIL_VIEW";
    public const string SDK_GET_USER_INFO_MSG = "SDK_GET_USER_INFO_MSG";
    public const string SDK_BIND_INFO_RESULT_MSG = "SDK_BIND_INFO_RESULT_MSG";
    public const string COMMON_ADDCOIN = "COMMON_ADDCOIN";
    public const string MEDI_SHOW_PACKAGE = "MEDI_SHOW_PACKAGE";
    public const string MEDI_HALL_GIFTADSBACK = "MEDI_HALL_GIFTADSBACK";
    public const string MEDI_FURNITUREVIEW_REFRESHFURNITUREVIEW = "MEDI_FURNITUREVIEW_REFRESHFURNITUREVIEW";
    public const string MEDI_FURNITUREVIEW_CLOSEFURNITUREMSG = "MEDI_FURNITUREVIEW_CLOSEFURNITUREMSG";
    public const string MEDI_FURNITUREVIEW_OPENFURNITUREMSG = "MEDI_FURNITUREVIEW_OPENFURNITUREMSG";
    public const string MEDI_FURNITUREVIEW_OPENTHEMEMSG = "MEDI_FURNITUREVIEW_OPENTHEMEMSG";
    public const string MEDI_PARTTIMEVIEW_GETLISTMSG = "MEDI_PARTTIMEVIEW_GETLISTMSG";
    public const string MEDI_PARTTIMEVIEW_FITSELECT = "MEDI_PARTTIMEVIEW_FITSELECT";
    public const string MEDI_PARTTIMEVIEW_GETREWARD = "MEDI_PARTTIMEVIEW_GETREWARD";
    public const string MEDI_INIT_ARRANGEMENTFURNITUREVIEW = "MEDI_INIT_ARRANGEMENTFURNITUREVIEW";
    public const string MEDI_ARRANGEMENTFURNITUREVIEW_THEMETIP = "MEDI_ARRANGEMENTFURNITUREVIEW_THEMETIP";
    public const string MEDI_FURNITUREINFO = "MEDI_FURNITUREINFO";
    public const string MEDI_SETARRANGEMENTVIEW = "MEDI_SETARRANGEMENTVIEW";
    public const string MEDI_WASTER = "MEDI_WASTER";
    public const string SHOW_OFFLINE_VIEW = "SHOW_OFFLINE_VIEW";
    public const string MEDI_FURNITURE_VIEW = "MEDI_FURNITURE_VIEW";
    public const string MEDI_LOGIN_SETTITLE = "MEDI_LOGIN_SETTITLE";
    public const string PARTTIMEVIEW_GUIDE = "PARTTIMEVIEW_GUIDE";
    public const string MEDI_FRIENDLIST_VIEW = "MEDI_FRIENDLIST_VIEW";
    public const string MEDI_REFRESHSHAREVIEW = "MEDI_REFRESHSHAREVIEW";
}
