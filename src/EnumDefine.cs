using UnityEngine;

/// <summary>
/// 场景ID
/// </summary>
public enum ESceneID
{
    /// <summary>
    /// 开始场景ID
    /// </summary>
    SCENE_START = 0,
    /// <summary>
    /// 登录场景ID
    /// </summary>
    SCENE_LOGIN,
    /// <summary>
    /// 大厅场景ID
    /// </summary>
    SCENE_HALL,
}
/// <summary>
/// 对话框类型ID
/// </summary>
public enum DialogType
{
    /// <summary>
    /// 警示
    /// </summary>
    ALERT  = 0,
    /// <summary>
    /// 确认
    /// </summary>
    CONFIRM ,
}
/// <summary>
/// Values rise from 0 in declaration order. Add members at the end so existing values keep their
/// numbers.
/// </summary>
public enum DontShowAgain
{
    /// <summary>
    /// 退出房间
    /// </summary>
    EXIT_ROOM=0,
    /// <summary>
    /// 解散房间
    /// </summary>
    DISSLOVE_ROOM,
}
/// <summary>
/// Implicit ids start at 0 and follow declaration order. Add new views at the end, or every later
/// view's id shifts.
/// </summary>
public enum UIViewID
{
    /// <summary>
    /// 登陆页
    /// </summary>
    LOGIN_VIEW = 0,
    /// <summary>
    /// 大厅
    /// </summary>
    HALL_VIEW,
    /// <summary>
    /// 消息弹窗
    /// </summary>
    DIALOG_VIEW,
    /// <summary>
    /// 关于app
    /// </summary>
    ABOUTAPP_VIEW,
    /// <summary>
    /// 绑定邀请码
    /// </summary>
    BINDACCOUNT_VIEW,
    /// <summary>
    /// 猫领取奖品界面
    /// </summary>
    CAT_VIEW,
    /// <summary>
    /// 猫详情
    /// </summary>
    CATDETAIL_VIEW,
    /// <summary>
    /// 领取信件界面
    /// </summary>
    PERSONAPPLY_VIEW,
    /// <summary>
    /// 反馈
    /// </summary>
    FEEDBACK_VIEW,
    /// <summary>
    /// 邮件
    /// </summary>
    MAIL_VIEW,
    /// <summary>
    /// 个人信息
    /// </summary>
    PERSONMSG_VIEW,
    /// <summary>
    /// 分享
    /// </summary>
    SHARE_VIEW,
    /// <summary>
    /// 签到
    /// </summary>
    SIGN_VIEW,
    /// <summary>
    /// 设置
    /// </summary>
    SETTING_VIEW,

    /// <summary>
    /// 用户协议
    /// </summary>
    USERAGREEMENT_VIEW,
    /// <summary>
    /// 任务
    /// </summary>
    TASK_VIEW,
    /// <summary>
    /// 转盘
    /// </summary>
    LOTTERY_VIEW,
    /// <summary>
    /// 幸运猫
    /// </summary>
    LUCKYCAT_VIEW,
    /// <summary>
    /// 升级
    /// </summary>
    UPGRADE_VIEW,

    /// <summary>
    /// 提示
    /// </summary>
    TIP_VIEW,
    /// <summary>
    /// 增加金币的飘窗界面
    /// </summary>
    GETCATCOIN_VIEW,

    /// <summary>
    /// 点击猫咪操作界面
    /// </summary>
    INTERACTIVE_VIEW,
    /// <summary>
    /// 双倍快乐弹窗
    /// </summary>
    DOUBLEREWARD_VIEW,
    /// <summary>
    /// 新手引导
    /// </summary>
    GUIDE_VIEW,
    /// <summary>
    /// 右上方金额变化动画
    /// </summary>
    COINANIMAT_VIEW,
    /// <summary>
    /// 任务完成提示界面
    /// </summary>
    TASKCOMPLETETIPS_VIEW,
    /// <summary>
    /// 分享二级界面
    /// </summary>
    SHAREDETAIL_VIEW,
    /// <summary>
    /// 资源加载页
    /// </summary>
    COMMONLOAD_VIEW,
    /// <summary>
    /// 猫头提示界面
    /// </summary>
    GUIDEHEAD_VIEW,
    /// <summary>
    /// 副业领取提示界面
    /// </summary>
    GUIDPARTIME_VIEW,
    /// <summary>
    /// 副业界面
    /// </summary>
    PARTTIME_VIEW,
    /// <summary>
    /// 领取家具
    /// </summary>
    GETFURNITURE_VIEW,
    /// <summary>
    /// 家具布置界面
    /// </summary>
    ARRAGEMENTFURNITURE_VIEW,
    /// <summary>
    /// 好友界面
    /// </summary>
    FRIEND_VIEW,
    /// <summary>
    /// 图鉴
    /// </summary>
    HANDBOOK_VIEW,
    
}
/// <summary>
/// LogVO and DataMsg are value types, so assigning one copies it. LogType comes from UnityEngine.
/// </summary>
public struct LogVO
{
    public string message;
    public string stackTrace;
    public LogType type;
}
public struct DataMsg
{
    /// <summary>
    /// DataType has no member with value 0, so a default DataMsg holds a type that matches no named
    /// value.
    /// </summary>
    public DataType type;
    public string userid;
    public int rolelevel;
    public string roleName;
    public string gameIp;
}
public enum DataType{
   /// <summary>
   /// 请选择区服
   /// </summary>
   SELECT_SEVER = 1,
   /// <summary>
   /// 创建角色
   /// </summary>
   CREATE_ROLE = 2,
   /// <summary>
   /// 进入游戏
   /// </summary>
   ENTER_GAME = 3,
   /// <summary>
   /// 角色升级
   /// </summary>
   LEVEL_UP = 4,
   /// <summary>
   /// 退出
   /// </summary>
   EXIT_GAME = 5,
   /// <summary>
   /// 自定义的数据
   /// </summary>
   CUSTOM_DATA = 6,
}
public enum LoadSceneType
{
    /// <summary>
    /// SYNC is 0 and therefore the default.
    /// </summary>
    SYNC,
    ASYNC,
}

/// <summary>
/// 信息框类别
/// </summary>
public enum AlertType
{
    /// <summary>
    /// 提示框（无按钮弹窗）
    /// </summary>
    Tip,
    /// <summary>
    /// 弹窗特殊类型，有确认按钮
    /// </summary>
    Confirm,
}



/// <summary>
/// Explicit values keep each ad slot's number fixed even if members are reordered. NONE is 70000,
/// not 0, so default(AdsUseId) is not NONE.
/// </summary>
public enum AdsUseId
{
    NONE=70000,SignReward_double =70001,TaskReward_double=70002,InsufficientRes=70003,
    LotteryReward_double = 70004,ResGift=70005,LuckyCat=70006,
    AddSpeed=70007, FreeLottery=70008,
    GetCatHouse=70009,
    OfflineRewardDouble=70010,
    GiftReward = 70011,
    PartTime = 70012,
}

public enum GetFishType
{
    /// <summary>
    /// Values start at 80001, so default(GetFishType) is 0 and matches no member.
    /// </summary>
    COIN_GIFT = 80001,
    COIN_DOUBLE = 80002,
    COIN_INSUFFICIENT = 80003,
}

public enum SignViewItemState
{
   /// <summary>
   /// None is 0, so an unset value reads as None.
   /// </summary>
   None =0,//无
   Signing=1,//签到中
   Signed=2,//已签到
}

/// <summary>
/// 家具类型
/// </summary>
public static class FurnitureType
{
    /// <summary>
    /// These are plain int constants rather than an enum, so they compare directly with int fields.
    /// Const values are copied into callers at compile time, so changing one requires rebuilding
    /// those callers.
    /// </summary>
    public const int bottom_theme = 1;
    public const int bottom_wallpaper = 2;
    public const int bottom_floor = 3;
    public const int bottom_walldecorate = 4;
    public const int bottom_floordecorate = 5;
    public const int bottom_decorate = 6;
}
