using System.Collections.Generic;

/// <summary>
/// 全局数据
/// </summary>
public static class GlobalData
{
    /// <summary>
    /// Never initialized here, so it stays null until some code assigns it.
    /// </summary>
    public static Dictionary<DontShowAgain, bool> DontShowAgainDic;

    /// <summary>
    /// Built on each read. While appSDKAddress is empty, the result equals appAddress.
    /// </summary>
    public static string shareCodeAddress
    {
        get
        {
            return appAddress + appSDKAddress;
        }
    }
    /// <summary>
    /// 登录地址
    /// </summary>
    public static string LoginServer { get { return CustomData.LoginServer; } }

    /// <summary>
    /// 服务端口
    /// </summary>
    public static int LoginPort { get { return CustomData.LoginPort; } }

    /// <summary>
    /// 用户名
    /// </summary>
    public static string UserName { get { return CustomData.UserName; } set { CustomData.UserName = value; } }

    /// <summary>
    /// 机器名
    /// </summary>
    public static string UserMac = "PhoneMac";

    /// <summary>
    /// 头像地址
    /// </summary>
    public static string ImageUrl = "";

    /// <summary>
    /// 背景音乐大小
    /// </summary>
    public static float BGMVolume = 0f;

    /// <summary>
    /// 音效大小
    /// </summary>
    public static float AudioVolume = 0f;

    /// <summary>
    /// Listener版本，一个统一变量
    /// </summary>
    public static string VERSIONS= "2020.06.13.01";

    /// <summary>
    /// 是否是第一次进入游戏
    /// </summary>
    public static bool isFirstEnterGame = false;

    /// <summary>
    /// 昵称
    /// </summary>
    public static string nickName = "";

    /// <summary>
    /// 是否展示引导UI
    /// </summary>
    public static bool isShowGuideView = false;

    /// <summary>
    /// 最大日志数
    /// </summary>
    public static int maxLogs = 2000;

    /// <summary>
    /// 玩家等级
    /// </summary>
    public static int playerLevel;
    /// <summary>
    /// 玩家经验
    /// </summary>
    public static int expericenNumber;
    /// <summary>
    /// 猫舍数量
    /// </summary>
    public static int catHouseCount;
    /// <summary>
    /// 猫币（金豆数量）
    /// </summary>
    public static int catCoinCount;

    /// <summary>
    /// 短期弹窗最大值
    /// </summary>
    public static int PopMsgMax = 3;
    /// <summary>
    /// 是否需要重启
    /// </summary>
    public static bool isAccState = false;
    /// <summary>
    /// 加速时间，前端计时自减
    /// </summary>
    public static int accTime = 300;

    /// <summary>
    /// 是否主动退出游戏
    /// </summary>
    public static bool isInitiativeExitGame = false;
    /// <summary>
    /// 鱼的总的数量
    /// </summary>
    public static double fishCountTotal;
    /// <summary>
    /// 生成的家具数量
    /// </summary>
    public static int furnitureCountTotal;
    /// <summary>
    /// 舒适度
    /// </summary>
    public static int comfortableTotal;
    /// <summary>
    /// 离线后，玩家产出小油鱼的数量
    /// </summary>
    public static double offsetFishCount;
    /// <summary>
    ///  每五分钟内增加的鱼的数量
    /// </summary>
    public static double fishAddCountPerFive;
    /// <summary>
    /// 离线奖励
    /// </summary>
    public static double offlineaward;

    public static bool isDebug = false;

    public static bool isPakage=true;
    /// <summary>
    /// 版本号
    /// </summary>
    public static string severVersion = "1.0.0";
    /// <summary>
    /// Empty until assigned; code comparing asset versions must allow for the empty value.
    /// </summary>
    public static string AssetVersion = "";
    public static string channel = "100000";
    public static string phonesys = "塞班";
    public static string phoneband = "Nokia N9";

    public static string appAddress = "http://app.example/luckycat/";
    public static string appSDKAddress = "";

    public static bool isAssetFinish = false;

    /// <summary>
    /// Struct or enum types default to their zero value, and classes to null, until they are set.
    /// </summary>
    public static AdsUseId currentAdsID;//暂时

    public static bool isCatTalking;

    public static RedPointInfo redPointInfo;

    public static bool isCommit = false;
    public static string feedBackStr = "";

    /// <summary>
    /// Unassigned fields such as this one, and the counters above, start at false or 0 until login
    /// data fills them.
    /// </summary>
    public static bool isIphoneX;
    //链接微信们时候的状态
    public static bool isNeedHandConenct = false;
}
