/*
 * Keeps the client's copy of the lucky-wheel activity state: the free spin count, the time the
 * server last reported and the refresh period, plus the reward from the latest spin. Server
 * replies reach it through the handlers wired in OnRegister, which overwrite that state and then
 * send notifications for the views to react to. NextRefreshTime works out the seconds left from
 * the stored server time and, once the period has passed, asks the server once for fresh data.
 * Spin results are stored in LotteryRewardData for the views to read after the matching
 * notification.
 */
using System;
using Platform.Net;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using UnityEngine;

/// <summary>
/// 活动玩法类
/// </summary>
public class ActivitiesPlayProxy : Proxy, IProxy
{
    //转盘活动
    public int CurrentFreeNumber;
    /// <summary>
    /// Server time of the last refresh, in milliseconds since 1970-01-01; ToDateTime turns it into
    /// a local DateTime.
    /// </summary>
    private double LastTime;
    /// <summary>
    /// Refresh period in seconds, as sent by the server.
    /// </summary>
    private int maxTime;
    /// <summary>
    /// Set when a refresh request has gone out, so that repeated reads of NextRefreshTime send only
    /// one request; LotterysgHandle clears it when the answer arrives.
    /// </summary>
    private bool refreshAsked;
    
    //转盘奖励
    public TurnRequestDataS2C LotteryRewardData;

    public int NextRefreshTime
    {
        get
        {
                // A free count of exactly 10 always gives 0 seconds, and no request is sent.
                if (CurrentFreeNumber == 10)
                    return 0;
                // A negative value means the refresh period has already passed: the new count is asked for once.
                if (nextRefreshTime < 0)
                {
                    if (!refreshAsked)
                    {
                        refreshAsked = true;
                        var msg = new ActivitiesPlayMsgC2S
                        {
                            userid = GlobalData.UserName
                        };
                        NetMgr.Instance.SendBuff(MsgNoC2S.C2S_LOTTERDATE.GetHashCode(), msg);
                    }
                    return 0;
                }   
                return nextRefreshTime;
        }
    }

    /// <summary>
    /// Seconds left in the period. For example, with maxTime 3600 and LastTime 600 seconds ago,
    /// this gives 3600 - 600 = 3000.
    /// </summary>
    private int nextRefreshTime => maxTime - TimeDifference(ToDateTime(LastTime), DateTime.Now);

    public ActivitiesPlayProxy(string NAME) : base(NAME)
    {
    }

    public override void OnRegister()
    {
        // The handlers below are what fill this proxy's state from server replies.
        GameMgr.Instance.AddMsgHandler(MsgNoS2C.S2C_LOTTERDATE, LotterysgHandle);
        GameMgr.Instance.AddMsgHandler(MsgNoS2C.S2C_LOTTERREQUEST, DrawBtnClickCallBack);
        GameMgr.Instance.AddMsgHandler(MsgNoS2C.S2C_LOTTERREQUESTADS, WatchBack_ActivitiesPlay);
        GameMgr.Instance.AddMsgHandler(MsgNoS2C.S2C_LOTTERREWARDDOUBLE, WatchRewardDoubleBack);
    }
    private int TimeDifference(DateTime starTime, DateTime endTime)
    {
        // The cast truncates to whole seconds. The result is negative when endTime is before
        // starTime.
        return (int)endTime.Subtract(starTime).TotalSeconds;
    }

    private DateTime ToDateTime(double time)
    {
        //TimeZone 表示世界上某一地区的时区。属于FCL中System的命名空间下 
        TimeZone currentTimeZone = TimeZone.CurrentTimeZone;
        // The epoch is moved to local time before the milliseconds are added, so the result can be
        // compared directly with DateTime.Now.
        return currentTimeZone.ToLocalTime(new DateTime(1970, 1, 1)).AddMilliseconds(time);
    }

    
    private void LotterysgHandle(byte[] bytes)
    {
        var msg = NetMgr.Instance.DeSerializes<ActivitiesPlayMsgS2C>(bytes);
        CurrentFreeNumber = msg.times;
        LastTime = msg.time;
        maxTime = msg.tiemdifference;
        // Clearing the flag lets a later expired period send a new request.
        refreshAsked = false;
        if (CurrentFreeNumber > 0)
        {
            SendNotification("MEDI_FUNCTION_RED_POINT",new RedPointInfo(){lottery = 1});
        }
        else
        {
            SendNotification("MEDI_FUNCTION_RED_POINT", new RedPointInfo() { lottery = 0 });
        }
        SendNotification("MEDI_LOTTERYINFO_INIT");
    }
    
    private void DrawBtnClickCallBack(byte[] bytes)
    {
        var msg = NetMgr.Instance.DeSerializes<TurnRequestS2C>(bytes);
        // Code 1 means success. On any other code the reward is cleared, and the code is passed on
        // so the view can tell the two cases apart.
        if (msg.code == 1)
        {
            LotteryRewardData = msg.data;
        }
        else
        {
            LotteryRewardData = null;
        }

        SendNotification("MEDI_LOTTERLUCKKYDRAW_FREE", msg.code);
    }

    private void WatchBack_ActivitiesPlay(byte[] bytes)
    {
        var msg = NetMgr.Instance.DeSerializes<TurnRequestS2C>(bytes);
        // On failure only a log entry is written, and LotteryRewardData keeps its earlier value.
        if (msg.code == 1)
        {
            LotteryRewardData = msg.data;
        }
        else
        {
            Debug.Log("看广告抽奖失败");
        }

        SendNotification("MEDI_LOTTERLUCKKYDRAW_WATCHADS");
    }

    private void WatchRewardDoubleBack(byte[] bytes)
    {
    }

    public void WatchRewardDouble()
    {
        var msg = new TurnRequestC2S
        {
            userid = GlobalData.UserName
        };
        // The server's answer comes back on S2C_LOTTERREWARDDOUBLE.
        NetMgr.Instance.SendBuff(MsgNoC2S.C2S_LOTTERREWARDDOUBLE.GetHashCode(), msg);
    }
}
