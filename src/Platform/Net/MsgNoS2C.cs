namespace Platform.Net
{
    /// <summary>
    /// Server->client message numbers: a reply has the number of its request (see MsgNoC2S);
    /// pushes with no request (S2C_Activation, S2C_GIFT, S2C_TASKCOMPLTETIPSMSG) have their own.
    /// 1001 is UserDataEditPanel's debug reply ((MsgNoS2C)1001) and is left out here.
    /// </summary>
    public enum MsgNoS2C
    {
        // 系统 / 登录
        S2C_HEARTBEAT = 1002,
        S2C_LOGINSENDTOKEN = 1003,
        S2C_QUITGAME = 1004,
        // 玩家信息 / 快速收益
        S2C_PERSONMSG = 1006,
        S2C_QUICK = 1007,
        // 邮件
        S2C_MAIL = 1008,
        S2C_GETMAILREWARD = 1009,
        S2C_READMAIL = 1010,
        // 猫
        S2C_GETCATMSG = 1011,
        S2C_RENAMECAT = 1012,
        S2C_Activation = 1013,
        S2C_LEVELUPCATMSG = 1014,
        S2C_CLEANCATMSG = 1015,
        S2C_StrokingRequest = 1017,
        // 招财猫 / 金币赠送
        S2C_LUCKYCATDATA = 1018,
        S2C_LUCKYCATGETREWARD = 1019,
        S2C_COINGIVEAWAY = 1021,
        S2C_GETCOIN = 1022,
        // 垃圾 / 礼物
        S2C_WASTERCLEAR = 1023,
        S2C_GIFT = 1024,
        S2C_GETGIFTREWARD = 1025,
        S2C_GETGIFTREWARDDOUBLE = 1026,
        // 家具
        S2C_FURNITUREVIEWMSG = 1027,
        S2C_GETFURNITUREMSG = 1028,
        S2C_GETARRAGEMENTFURNITUREDATA = 1029,
        S2C_FRESHARRAGEMENTFURNITUREINFO = 1030,
        // 好友 / 申请
        S2C_FRIEND = 1031,
        S2C_PERSONAPPLYLISTMSG = 1032,
        S2C_PERSONAPPLYREQUESTMSG = 1033,
        S2C_PERSONAPPLYREOPERATETIPSMSG = 1034,
        S2C_PERSONAPPLYRECORDMSG = 1035,
        // 打工
        S2C_GEPARTTIMELIST = 1036,
        S2C_GETPARTTIMECATLIST = 1037,
        S2C_PARTTIMEFITSELECT = 1038,
        S2C_PARTTIMEUSERSELECT = 1039,
        S2C_PARTTIMESTART = 1040,
        S2C_PARTTIMERESET = 1041,
        S2C_PARTTIMEGETREWARD = 1042,
        S2C_PARTTIMEREFRESHLIST = 1043,
        // 任务
        S2C_TASKMSG = 1044,
        S2C_TASKOPERATEMSG = 1045,
        S2C_TASKOPERATEDOUBLEMSG = 1046,
        S2C_TASKCOMPLTETIPSMSG = 1047,
        S2C_TASKCOMPLTE_SHAREMSG = 1048,
        // 签到
        S2C_SINEINMSG = 1049,
        S2C_SINEINOPERATE = 1050,
        S2C_SINEINREWARDDOUBLE = 1051,
        // 抽奖
        S2C_LOTTERDATE = 1052,
        S2C_LOTTERREQUEST = 1053,
        S2C_LOTTERREQUESTADS = 1054,
        S2C_LOTTERREWARDDOUBLE = 1055,
        // 升级 / 分享 / 反馈
        S2C_USERUPGRADEMSG = 1056,
        S2C_UPGRADE_SHARE_REWARDMSG = 1057,
        S2C_SHARE = 1058,
        S2C_FEEDBACKOPERATE = 1059,
    }
}
