namespace Platform.Net
{
    /// <summary>
    /// Client->server message numbers (int; every value fits a short, the frame carries 2 bytes).
    /// A reply comes back on its request's number, so a MsgNoS2C member of the same name has the
    /// same value. 1001 is UserDataEditPanel's debug number (both directions) and is left out here.
    /// </summary>
    public enum MsgNoC2S
    {
        // 系统 / 登录
        C2S_HEARTBEAT = 1002,
        C2S_LOGINSENDTOKEN = 1003,
        C2S_QUITGAME = 1004,
        C2S_ADSSTATISTICS = 1005,
        // 玩家信息 / 快速收益
        C2S_PERSONMSG = 1006,
        C2S_QUICK = 1007,
        // 邮件
        C2S_MAIL = 1008,
        C2S_GETMAILREWARD = 1009,
        C2S_READMAIL = 1010,
        // 猫
        C2S_GETCATMSG = 1011,
        C2S_RENAMECAT = 1012,
        C2S_LEVELUPCATMSG = 1014,
        C2S_CLEANCATMSG = 1015,
        C2S_GETCATHOUSE = 1016,
        C2S_StrokingRequest = 1017,
        // 招财猫 / 金币赠送
        C2S_LUCKYCATDATA = 1018,
        C2S_LUCKYCATGETREWARD = 1019,
        C2S_LUCKYCATGUIDE = 1020,
        C2S_COINGIVEAWAY = 1021,
        C2S_GETCOIN = 1022,
        // 垃圾 / 礼物
        C2S_WASTERCLEAR = 1023,
        C2S_GETGIFTREWARD = 1025,
        C2S_GETGIFTREWARDDOUBLE = 1026,
        // 家具
        C2S_FURNITUREVIEWMSG = 1027,
        C2S_GETFURNITUREMSG = 1028,
        C2S_GETARRAGEMENTFURNITUREDATA = 1029,
        C2S_FRESHARRAGEMENTFURNITUREINFO = 1030,
        // 好友 / 申请
        C2S_FRIEND = 1031,
        C2S_PERSONAPPLYLISTMSG = 1032,
        C2S_PERSONAPPLYREQUESTMSG = 1033,
        C2S_PERSONAPPLYOPERATETIPSMSG = 1034,
        C2S_PERSONAPPLYRECORDMSG = 1035,
        // 打工
        C2S_GETPARTTIMELIST = 1036,
        C2S_GETPARTTIMECATLIST = 1037,
        C2S_PARTTIMEFITSELECT = 1038,
        C2S_PARTTIMEUSERSELECT = 1039,
        C2S_PARTTIMESTART = 1040,
        C2S_PARTTIMERESET = 1041,
        C2S_PARTTIMEGETREWARD = 1042,
        C2S_PARTTIMEREFRESHLIST = 1043,
        // 任务
        C2S_TASKMSG = 1044,
        C2S_TASKOPERATEMSG = 1045,
        C2S_TASKOPERATEDOUBLEMSG = 1046,
        C2S_TASKCOMPLTE_SHAREMSG = 1048,
        // 签到
        C2S_SINEINMSG = 1049,
        C2S_SINEINOPERATE = 1050,
        C2S_SINEINREWARDDOUBLE = 1051,
        // 抽奖
        C2S_LOTTERDATE = 1052,
        C2S_LOTTERREQUEST = 1053,
        C2S_LOTTERREQUESTADS = 1054,
        C2S_LOTTERREWARDDOUBLE = 1055,
        // 升级 / 分享 / 反馈
        C2S_USERUPGRADEMSG = 1056,
        C2S_UPGRADE_SHARE_REWARDMSG = 1057,
        C2S_SHARE = 1058,
        C2S_FEEDBACKOPERATE = 1059,
    }
}
