/*
 * Plain field-only message classes for login, player info, idle-coin queries and heartbeats,
 * grouped in C2S/S2C pairs. The S2C classes and QuilkData carry [Serializable], so field-based
 * serializers such as Unity's can fill them from a reply; the C2S classes lack it. None has
 * methods, so any sending, parsing or ordering lives with the callers.
 */
using UnityEngine;
using UnityEngine.Networking;
using System;
using System.Net.Sockets;
using Platform.Utils;

namespace Platform.Net
{
    //登陆协议
    public class LoginMsgC2S
    {
        public string userID;
        public string token;
    }

    /// <summary>
    /// Reply fields are public and named in lowercase, so a field-based mapper matches them by
    /// exact key name.
    /// </summary>
    [Serializable]
    public class LoginMsgS2C
    {
        public int code; //错误码
        public string msg;
        /// <summary>
        /// Each entry is a full CatMessage, so the login reply can carry the whole cat list at
        /// once.
        /// </summary>
        public System.Collections.Generic.List<CatMessage> catdata; //猫列表
        public string loginid;
        public int pleve;
        public int catcount;//猫数量
        public string icon;
        /// <summary>
        /// Kept as double rather than int, so fractional values survive mapping.
        /// </summary>
        public double yugan; //猫娘好感度
        public int housecount;//家具数量
        public string nickname;
        public int id;
        public int catbi;//猫币
        public int plerice;//人币
        public int accstate;//挂机状态
        public int isnewuser;
        public int catsguaji; //猫挂机金币
        public int accresttime; //离线挂机时间
        /// <summary>
        /// Also double, unlike the integer coin fields around it.
        /// </summary>
        public double offlineaward; //离线金币
        public int task;
        public int lottery;
        public int sign;
        public int mail;
        public int cat;
        public int desposit;
        public int ptjob;//是否可以领取打工奖励
        public int rubbish;
        public int decenter;
        public int luckycatguide;//猫娘引导：0未完成，1已完成
        public int parttimeguide;//打工引导：0未完成，1已完成
        //web端
        public int furniturefund;//二级装修基金
        public int comfortnum;//二级舒适度
        public string feedbacktitle;//最新反馈标题
    }
    public class PersonMsgC2S
    {
        public string userid;
    }
    [Serializable]
    public class PersonMsgS2C
    {
        public string loginid;
        public int pleve;
        public double yugan;
        public int catcount;
        public string icon;
        public int plerice;
        public int housecount;
        public string nickname;
        public int id;
        public int catbi;
        public int catsguaji;
        public int task;
        public int lottery;
        public int sign;
        public int mail;
        public int cat;
        public int desposit;
        public int ptjob;
        public int furniturefund;//当前二级装修基金
        public int comfortnum;//当前二级舒适度
        /// <summary>
        /// Held as a raw string, separate from the integer count below it.
        /// </summary>
        public string ptrefreshstore;//刷新次数数据
        public int ptrefreshcount;//可刷新次数
        public System.Collections.Generic.List<CatMessage> catdata; //猫列表
    }

    public class QuilkMsgC2S
    {
        public string userid; //用户id
        /// <summary>
        /// The start time is sent as text, not as a number.
        /// </summary>
        public string starttime;

    }
    [Serializable]
    public class QuilkMsgS2C
    {
        /// <summary>
        /// The idle-coin value sits one level down, inside the nested data object.
        /// </summary>
        public QuilkData data;
    }
    [Serializable]
    public class QuilkData
    {
        public int catsguaji; //猫挂机金币
    }

    public class HeartBeatC2S//心跳协议
    {
        /// <summary>
        /// A heartbeat request carries only this one string field.
        /// </summary>
        public string heartbeat;
    }
}
