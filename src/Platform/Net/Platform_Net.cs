/*
 * Defines the data shapes of JSON messages exchanged with the game server: requests named C2S,
 * replies named S2C, and the records nested inside them. No naming attributes are used, so each
 * field name is its JSON key and must match the server's key exactly, including keys such as
 * condation and tiemdifference. Many replies pair an int code with a data field that holds one
 * record, a list or an array. Every class nested inside another is marked Serializable, which
 * Unity's JsonUtility needs to read nested classes; Newtonsoft.Json is imported, but none of its
 * attributes appear here.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
namespace Platform.Net
{
    //心跳服务器返回数据
    public class HeartBeatS2C
    {
        /// <summary>
        /// Declared as long, so heartbeat values above the int limit of 2,147,483,647 still fit.
        /// </summary>
        public long heartbeat;
    }

    //获取邮箱协议请求数据
    public class MailMsgC2S
    {
        public string userid;
    }

    //获取邮箱协议返回数据
    [Serializable]
    public class MailMsgS2C
    {
        /// <summary>
        /// The list comes inside a data field rather than as a bare JSON array; if the key is
        /// missing, Newtonsoft.Json leaves it null, so check before looping.
        /// </summary>
        public List<MailMsgItemData> data;
    }
    //邮件数据
    [Serializable]
    public class MailMsgItemData
    {
        /// <summary>
        /// Holds JSON text inside a string, as the sample "{}" shows, so reading its contents takes
        /// a second parse.
        /// </summary>
        public string extension;//": "{}",
        /// <summary>
        /// A numeric value sent as text, as the sample "0" shows; convert it before doing
        /// arithmetic or comparisons.
        /// </summary>
        public string timedes;//":"0",
        public int id;//":111,
        public string detail;//":"收获10黄瓜",
        public int state;//":0,
        public string title;//":"标题",
        public int isreceive;//":0,
        /// <summary>
        /// Each entry is one string such as "10001-10"; any split into parts has to be done by the
        /// code that reads it.
        /// </summary>
        public List<string> award;//":["10001-10"],
        public int type;//":0
    }


    //阅读邮件请求数据
    public class ReadMailMsgC2S
    {
        public string userid;
        public int mailid;
    }

    //阅读邮件返回数据
    [Serializable]
    public class ReadMailMsgS2C
    {
        public int code;
        public MailMsgItemData data;
    }

    //领取邮箱附件请求数据
    public class GetMailRewardC2S
    {
        public string userid;
        public int mailid;
        public int type;
    }

    //领取邮箱附件返回数据
    [Serializable]
    public class GetMailRewardS2C
    {
        public int code;
        public MailMsgItemData data;
    }


    //获取酒馆猫咪信息请求数据
    public class GetCatMessageC2S
    {
        public string userid;
    }

    //获取酒馆猫咪列表数据返回
    [Serializable]
    public class GetCatMessageS2C
    {
        public List<CatMessage> data;
    }

    /// <summary>
    /// A cat has two ids, catid and id; RenameCatC2S, CleanCatC2S and StrokingData each send both,
    /// so take both from the same CatMessage to keep them paired.
    /// </summary>
    [Serializable]
    public class CatMessage
    {
        public double offlineall;// 离线挂机总产出
        public string icon;// 图标
        public int catlevel; // 猫咪等级
        public string userid; // 用户ID
        public int cleanliness; // 清洁度
        public double guaji;// 猫咪分配率
        public double guajiall;// 猫咪总分配率
        public int catid; // 猫咪ID
        public double offline;// 猫咪单只离线挂机总产出
        public string name; // 猫咪名字
        public int id; // 玩家猫咪ID
        /// <summary>
        /// state and ptjobstate mark a part-time cat with different numbers, 8 and 1, so each flag
        /// must be tested against its own value.
        /// </summary>
        public int state; // 猫咪状态 0代表正常 8代表副业猫
        public int starlevel; // int 猫咪星级
        public int ptjobstate; // 副业猫状态 0代表正常 1代表副业猫
        /// <summary>
        /// Read this only after checking that ptjobstate is 1; otherwise its value names no job.
        /// </summary>
        public int ptjobid; // 所在副业ID，ptjobstate = 1时有效
        public int feature;
        public int dispatched;//当前已分配的陪伴猫数量，和副业中的dispatchednum相同
    }

    //猫咪改名请求数据
    public class RenameCatC2S
    {
        public string userid;
        public int catid;
        public string name;
        public int id;
    }

    //猫咪改名返回数据
    [Serializable]
    public class RenameCatS2C
    {
        public int code;
        public CatMessage data;
    }

    //猫咪开通协议返回数据
    [Serializable]
    public class ActivationCatS2C
    {
        public int code;
        public CatMessage data;
    }

    //猫咪批量升级请求数据
    public class LevelUpCatC2S
    {
        public string userid;
        /// <summary>
        /// Cat ids go as strings here, while CatMessage.catid is an int, so each id must be
        /// converted first, e.g. 12 becomes "12".
        /// </summary>
        public List<string> catidList;
    }

    //猫咪批量升级返回数据
    [Serializable]
    public class LevelUpCatS2C
    {
        public int code;
        /// <summary>
        /// A list comes back here, unlike RenameCatS2C and CleanCatS2C, which each return a single
        /// CatMessage.
        /// </summary>
        public List<CatMessage> data;
        public string msg;
    }

    //清洁猫咪请求数据
    public class CleanCatC2S
    {
        public string userid;
        public int catid;
        public int id;
    }

    //清洁猫咪返回数据
    [Serializable]
    public class CleanCatS2C
    {
        public int code;
        public CatMessage data;
    }

    //退出请求数据
    public class QuitGameC2S
    {
        public string userid;
    }

    //退出返回数据
    [Serializable]
    public class QuitGameS2C
    {
        public string userid;
        public int code;
        public string data;
    }

    //获取猫舍数据请求数据
    public class GetCatHouseC2S
    {
        public string userid;

    }

    //获取猫舍数据返回数据
    [Serializable]
    public class GetCatHouseS2C
    {
        public int code;
        /// <summary>
        /// The count sits one level down, at data.housecount; when data is null there is nothing to
        /// read.
        /// </summary>
        public GetCatHouseMsg data;
    }
    [Serializable]
    public class GetCatHouseMsg
    {
        public int housecount;
    }

    /// <summary>
    /// The attribute still applies to the class below; the comment line between them does not
    /// detach it.
    /// </summary>
    [Serializable]
    //检查版本号返回数据
    public class GetCodeMsgS2C
    {
        public int code; 
    }

    //公告信息返回
    [Serializable]
    public class AnnoticementS2C
    {
        public int code;
        public string msg;
    }

    //获取所以有家具数据请求数据
    public class GetHaveFurnitureDataC2S
    {
        public string userid;

    }

    //获取所以有家具数据返回数据
    [Serializable]
    public class GetHaveFurnitureDataS2C
    {
        public int code;
        public List<HaveFurnituresMsg> data;

    }

    //获取所以有家具数据返回数据
    [Serializable]
    public class HaveFurnituresMsg
    {
        public int totalnumber; //家具总数
        public int havenumber; //获取数量
        public int furnitureid; //家具Id
        /// <summary>
        /// An explicit public parameterless constructor, which deserializers use to create the
        /// object before they fill its fields.
        /// </summary>
        public HaveFurnituresMsg()
        { }
    }

    //解锁家具
    public class GetFurnitureC2S
    {
        /// <summary>
        /// Sends only furniture ids under data and has no userid field, unlike most requests here.
        /// </summary>
        public List<int> data;
    }

    //解锁家具

    [Serializable]
    public class GetFurnitureS2C
    {
        public int code;
        public string msg;
        public List<int> data; //家具Id
    }

    //分享发请求数据
    public class ShareC2S
    {
        public string userid;

    }

    //分享返回数据
    [Serializable]
    public class ShareS2C
    {
        public string msg;
        public int code;
        public ShareMsg data;
    }

    //分享信息
    [Serializable]
    public class ShareMsg
    {
        /// <summary>
        /// A headcount stored as a double, e.g. 12.0, so round or cast it before showing it as a
        /// whole number.
        /// </summary>
        public double invitecount; //总人数
        /// <summary>
        /// This total is an int, while allwages and activewages are doubles, so mixing them in
        /// arithmetic needs a cast.
        /// </summary>
        public int invitewages; //累计发放工资
        public double allwages;// 累计工资
        public double activewages;// 现有工资
        public double yday;
        public List<string> marqueelist;
    }

    //好友列表请求数据
    public class FriendListC2S
    {
        public string userid;

    }

    //好友列表返回数据
    [Serializable]

    public class FriendListS2C
    {
        public string msg;
        public int code;
        public List<FriendMsg> data;
    }

    //好友信息
    [Serializable]
    public class FriendMsg
    {
        /// <summary>
        /// The logout time arrives as text, not as a number, so parse it before comparing or
        /// sorting.
        /// </summary>
        public string lastlogouttime; //离线
        public int level; //等级
        public string icon;//头像
        public string nickname;//昵称
        public string userid; //用户ID
        /// <summary>
        /// A float, unlike the double amounts elsewhere, so it keeps only about seven significant
        /// digits.
        /// </summary>
        public float settlement;//分红
        public FriendMsg()
        { }
    }


    [Serializable]
    public class SDK_watchAds
    {
        /// <summary>
        /// The field comment gives 1 as the value that means send; an unset field defaults to 0, so
        /// it must be set explicitly for a report.
        /// </summary>
        public int adCode;// 是否发送sdk观看统计   1代表发送
        public int type; // 发奖方式（0-角色发奖，1-使用称谓发奖）
    }

    [Serializable]
    public class SDK_getCoin
    {
        public int status;
        public string msg;
    }

    /** 获取用户信息返回      后台返回信息，服务器保存 */
    [Serializable]
    public class SDK_BackMsg
    {
        public int status; // 返回状态码
        public string msg; // 返回数据信息
    }
    /** 获取用户信息返回      后台返回信息，服务器保存 */
    [Serializable]
    public class SDK_UserInfoBackMsg
    {
        /// <summary>
        /// The JSON key is userID with capitals, unlike the userid key used in the server messages.
        /// </summary>
        public string userID;
        public string token;
        public string bindw;
        public string nickname;
        public string wname;
        public string headimg;
        public string phone;
        public int isPhoneX;
        public string channel;
        public string phonesys;
        public string phoneband;
    }




    /// <summary>
    /// Carries only userid, the same shape as QuitGameC2S, ShareC2S and the other userid-only
    /// requests, so all of them serialize to identical JSON.
    /// </summary>
    public class MsgC2S
    {
        public string userid;
    }


    //玩家专属活动
    public class ActivitiesPlayMsgC2S
    {
        public string userid;
    }
    [Serializable]
    public class ActivitiesPlayMsgS2C
    {
        public int times;     //今日第几次分享
        /// <summary>
        /// The time gap is an int, while the share time below is a double.
        /// </summary>
        public int tiemdifference;    //距离上次分享时间
        public int id;   //分享记录ID
        public double time; //分享时间
        public string userid;  //玩家ID
    }


    //猫猫转盘请求
    public class TurnRequestC2S
    {
        public string userid;
    }
    [Serializable]
    public class TurnRequestS2C
    {
        public TurnRequestDataS2C data;
        public int code;
    }
    [Serializable]
    public class TurnRequestDataS2C
    {
        public int maxgrade;  //最低开启VIP
        public int id;   //本套配置的ID
        /// <summary>
        /// Per the field comment this is 0 or 1; testing for 1 means an unset default of 0 reads as
        /// not met.
        /// </summary>
        public int condation; //是否满足条件    0不满足  1满足
        public int maxnum;      //最大抽奖次数
        public int yugan;       //奖品1hy
        public double yugannum;    //猫猫鱼干数量
        public int catbi;       //奖品2cb
        public double catbinum; //猫币数量
        public int plerice;     //奖品3score
        public double plericenum;  //体力数量
    }

    /// <summary>
    /// Not marked Serializable and uses the capitalized fields ID and Value; if it were nested
    /// inside a serialized type, JsonUtility would skip it.
    /// </summary>
    public class ItemNmber
    {
        public int ID;
        public double Value;
    }


    //幸运猫请求
    public class LuckyCatRequestC2S
    {
        public string userid;
    }
    [Serializable]
    public class LuckyCatRequestS2C
    {
        public LuckyCatRequestDataS2C data;
        public int code;
    }
    [Serializable]
    public class LuckyCatRequestDataS2C
    {
        public int yugan;       //奖品1  猫猫鱼干
        public double yugannum;    //鱼干数量
        public int catbi;        //奖品2  猫币
        public double catbinum; //猫币数量
        public int plerice;      //奖品3    体力
        public double plericenum; //体力数量  
        public int maxtimes;   //每日免费幸运猫领取次数
        public int maxgrade;    //开启免费幸运猫最低VIP等级
    }

    /// <summary>
    /// Amounts are doubles, like the matching fields of LuckyCatRequestDataS2C, so values copy
    /// across without conversion.
    /// </summary>
    public class GetLuckyCatReward
    {
        public string userid;
        public double catbinum;
        public double yugannum;
        public double plericenum;
    }

    [Serializable]
    public class GiveAwayData
    {
        public int code;
        /// <summary>
        /// RewardItem is shared with WasterInfo, so changing its fields changes both replies.
        /// </summary>
        public RewardItem data;
    }
    [Serializable]
    public class RewardItem
    {
        public int yugan;       //奖品1  猫猫鱼干
        public double yugannum;    //鱼干数量
        public int catbi;        //奖品2  猫币
        public double catbinum; //猫币数量
        public int plerice;      //奖品3    体力
        public double plericenum; //体力数量  
    }

    //抚摸
    [Serializable]
    public class StrokingData
    {
        public string userid;
        public int catid;
        public int id;
    }
    [Serializable]
    public class StrokingDataBack
    {
        public int code;
        public StrokingItem data;
    }
    [Serializable]
    public class StrokingItem
    {
        public int catid;
        public double fondleawd;
    }





    //视频观看次数统计
    [Serializable]
    public class AdsInfo
    {
        public string userid;
        public int adid;
        public int addesc;
    }

    [Serializable]
    public class WasterInfo
    {
        public int times;
        public int code;
        public RewardItem data;
    }

    //领取福利
    public class GiftNumber
    {
        public int coinnum;
    }
    [Serializable]
    public class RequestGiftReward
    {
        public string userid;
        /// <summary>
        /// The amount is an int here, matching GiftNumber.coinnum, so one can be copied into the
        /// other directly.
        /// </summary>
        public int coinnum;
    }
    [Serializable]
    public class RequestGiftRewardBack
    {
        public int code;
    };


    /**完成新手引导请求*/
    [Serializable]
    public class FinishNewbieGuide
    {
        public string userid;
        public int guildtype;
    }


    //布置家具列表请求
    public class GetArragementFurnitureDataC2S
    {
        public string userid ;
    }

    [Serializable]
    public class ArrangementFurnitureDateArryBackS2C
    {
        public int code ;
        public List<ArrangementFurnitureItemData> data  ;
        public string msg ;
    }

    [Serializable]
    public class ArrangementFurnitureItemData
    {
        public int id ;
        public int topicid ;
        public string place ;
        public int furnitureid ;
        public string userid ;
        public int direction ;
        public int status ;
        public int type ;
    }






    [Serializable]
    //布置家具列表刷新
    public class ArrangementRefreshFurnitureC2S
    {
        public string   userid ;
        /// <summary>
        /// Items go as a list of ArrangementFurnitureItemData, the same type that the list reply
        /// returns, so fetched items can be sent back unchanged.
        /// </summary>
        public List<ArrangementFurnitureItemData>       decorateds ;
    }
    [Serializable]
    public class  ArrangementRefreshFurnitureS2C
    {
        public int code ;
        public string data ;
        public string msg;
    }



    //*************************任务系统数据结构包****************************

    //发送任务完成飘窗请求
    [Serializable]
    public class TaskCompleteTipsMsgS2C
    {
        public int code;
        public TaskMsgData data;
        /// <summary>
        /// The reward block sits beside data under the key wages, not inside it.
        /// </summary>
        public TaskCompleteTipsReward wages;
    }

    [Serializable]
    public class TaskMsgData
    {
        public int id;   //任务id
        public int taskid;   //任务ID
        /// <summary>
        /// userid is an int in this type, while requests carry it as a string, so comparing the two
        /// needs a conversion.
        /// </summary>
        public int userid;  //玩家ID
        public int tasktype; //任务类型
        public int taskprogress;  //任务进度
        public int taskstatus;  //任务状态
        public string taskdesc; //任务描述
        public int type;    //任务条件类型
        public int target;  //任务目标
        public int plerice;     //体力奖励类型
        public double plericenum;  //体力数量
        public int yugan;       //鱼干类型
        public double yugannum;    //鱼干数量
        public int catbi;       //猫币类型
        public double catbinum; //猫币数量
    }




    //任务信息
    [Serializable]
    public class TaskMsgS2C
    {
        public int code;
        /// <summary>
        /// This is an array rather than a List, unlike many replies here, so use Length instead of
        /// Count.
        /// </summary>
        public TaskMsgData[] data;
        public string msg;
    }
    //飘窗信息
    [Serializable]
    public class TaskCompleteTipsReward
    {
        public int maxgrade;  //最大Vip
        public int maxtimes; //最大升级次数
        public int yugan;  //奖品1类型
        /// <summary>
        /// These amounts are ints, while TaskMsgData uses doubles for fields with the same names,
        /// so copying from one to the other needs a cast.
        /// </summary>
        public int yugannum; //鱼干数量
        public int catbi; //奖品2类型
        public int catbinum; //猫币数量
        public int plerice; //奖品3类型
        public int plericenum; //体力数量

    }
    [Serializable]
    public class TaskCompleteTipsShareMsgS2C
    {
        public int code;
        public TaskCompleteTipsReward data;
    }
    [Serializable]
    public class TaskOperateS2C
    {
        /// <summary>
        /// The reply holds only an int under data and has no code field.
        /// </summary>
        public int data;
    }
    //任务完成领奖请求
    [Serializable]
    public class TaskOperateC2S
    {
        public string userid;
        public int type;
        /// <summary>
        /// Amounts go as doubles, matching TaskMsgData, so its values can be sent back without
        /// conversion.
        /// </summary>
        public double plericenum;
        public double catbinum;
        public double yugannum;

    }

    //签到操作请求
    [Serializable]
    public class SignOperateC2S
    {
        public string userid;
        public int taskId;
    }
    [Serializable]
    public class SignMsgS2C
    {
        public int code ;
        public SignMsgData data ;
        public string msg ;
    }
    [Serializable]
    public class SignMsgData
    {
        public int continueDays ;
        public int status ;
        /// <summary>
        /// The prize list is an array; each entry pairs a prize id given as a string with a count
        /// and a day number.
        /// </summary>
        public SignPrizeListData[] prizelist;
    }

    [Serializable]
    public class SignDoubleRewardC2S
    {
        /// <summary>
        /// Sends only the day count, with no userid.
        /// </summary>
        public int continueDays;
    }

    [Serializable]
    public class SignPrizeListData
    {
        public string prizeid ;
        public int prizecount ;
        public int signdays;
    }
    [Serializable]
    public class QuestionMsgC2S
    {
        public string type;
        public string phonetype;
        public string phonesys;
        public string content;

    }

    [Serializable]
    public class PersonApplyRecordS2C
    {
        /// <summary>
        /// This reply has no code field; data is its only content.
        /// </summary>
        public PersonApplyRecordMsg[] data;
    }
    [Serializable]
    public class PersonApplyRecordMsg
    {
        public int resource;
        public int id;
        public int shiptime;
        public int applytime;
        public string userid    ;
        public int status;
    }
    [Serializable]
    public class PersonApplyListS2C
    {
        public PersonApplyListMsg[] data ;
        /// <summary>
        /// discounts comes as a string beside the array, not as a number.
        /// </summary>
        public string discounts;
    }
    [Serializable]
    public class PersonApplyListMsg
    {
        public int needs ;
        public int resource ;
        public int id ;
        public string userid ;
    }
    [Serializable]
    public class PersonApplyRequestC2S
    {
        public string userid ;
        public int needs ;
        public int resource ;
    }
    [Serializable]
    public class PersonApplyRequestS2C
    {
        public int uid ;
        public int sid ;
        public int code ;
        public int time;
        public string orderid ;
    }
    [Serializable]
    public class PersonApplyOperateTipsS2C
    {
        public string data ;
    }

    [Serializable]
    public class UserUpgradeData
    {
        public string logintime ;
        public string loginid;
        /// <summary>
        /// pleve arrives as text, while most counters in this type are ints.
        /// </summary>
        public string pleve ;
        public int yugan ;
        public int experience ;
        public int withdrawgear ;
        public string token;
        public int catcount ;
        public int withdrawcount ;
        public string registertime ;
        public int inline ;
        public int housecount ;
        public int id ;
        public int state ;
        public int catbi;
    }




    [Serializable]
  public class UserUpgradeMsgS2C
    {
        /// <summary>
        /// There is no code field: this reply carries the user record plus a wages block of the
        /// same type that TaskCompleteTipsMsgS2C uses.
        /// </summary>
        public UserUpgradeData data;
        public TaskCompleteTipsReward wages;
    }

    //获取副业列表请求
   [Serializable]
    public class PartTimeCatLisS2C
    {
        public string msg;
        public int code;
        /// <summary>
        /// This is a List, while PartTimeFitSelectS2C returns an array of the same CatMessage type,
        /// so code that reads them differs (Count versus Length).
        /// </summary>
        public List<CatMessage> data;
    }
    [Serializable]
    public class PartTimeMsgS2C
    {
        public string msg;
        public int code;
        public PartTimeData[] data;
    }
    public class PartTimeCatListC2S
    {
        public string userid;
        /// <summary>
        /// ptjobid is a string in requests but an int in CatMessage and PartTimeData, so it must be
        /// converted, e.g. 3 becomes "3".
        /// </summary>
        public string ptjobid;
    }
    [Serializable]
    public class PartTimeFitSelectS2C
    {
        public string msg;
        public int code;
        public CatMessage[] data;
    }
    [Serializable]
    public class PartTimeData
    {
        /// <summary>
        /// Fields come in pairs ending in 1 and 2; each is its own JSON key, so both members of a
        /// pair must keep their exact names.
        /// </summary>
        public string ext;
        public int ptjobid;
        public int recount2;
        public int recount1;
        public string userid;
        public string content;
        public int refeature2;
        public int refeature1;
        public int duration;
        public int resttime;
        public int wages2;
        public int wages1;
        public int state;
        public int wagescount1;
        public int wagescount2;
        public int isreceive;

    }

    [Serializable]
    public class PartTimeOperateResultS2C
    {
        public string msg;
        public int code;
        public PartTimeData data;
    }

    public class PartTimeUserSelectListC2S
    {
        public string userid;
        public string ptjobid;
        /// <summary>
        /// Cat ids go as an int array here, unlike the string list in LevelUpCatC2S.
        /// </summary>
        public int[] catListids;
    }


}
