/*
 * Connects task messages between the network layer and PureMVC views. The constructor registers
 * five server handlers with GameMgr. Each handler deserializes its bytes into the matching message
 * type and passes it on as a notification. The two send methods post a TaskOperateC2S request for
 * a normal or a double reward.
 */
using UnityEngine;
using PureMVC.Patterns;
using PureMVC.Interfaces;
using Platform.Net;
public class TaskProxy : Proxy
{
    public TaskProxy(string NAME) : base(NAME)
    {
        // Registration happens in the constructor, so the handlers exist only once this proxy has
        // been created.
        GameMgr.Instance.AddMsgHandler(MsgNoS2C.S2C_TASKMSG,OnTaskRefreshResponse);
        GameMgr.Instance.AddMsgHandler(MsgNoS2C.S2C_TASKOPERATEMSG,OnTaskOperateResponse);
        //双倍奖励
        GameMgr.Instance.AddMsgHandler(MsgNoS2C.S2C_TASKOPERATEDOUBLEMSG,OnTaskOperateDoubleResponse);
        GameMgr.Instance.AddMsgHandler(MsgNoS2C.S2C_TASKCOMPLTETIPSMSG,OnTaskCompleteTipsResponse);
        GameMgr.Instance.AddMsgHandler(MsgNoS2C.S2C_TASKCOMPLTE_SHAREMSG, OnTaskCompleteTipsShareResponse);
    }

    /// <summary>
    /// 获取双倍奖励
    /// </summary>
    public void SendBuff_GetDoubleReward(int goalTyp,double plericenum,double _coinNum,double _yuganNum)
    {
        // Identical to SendBuff_GetReward except for the message number. plericenum, _coinNum and
        // _yuganNum fill plericenum, catbinum and yugannum, and the user id comes from
        // GlobalData.UserName.
        TaskOperateC2S taskOperateC2S = new TaskOperateC2S();
        taskOperateC2S.userid = GlobalData.UserName;
        taskOperateC2S.type = goalTyp;
        taskOperateC2S.plericenum = plericenum;
        taskOperateC2S.catbinum = _coinNum;
        taskOperateC2S.yugannum = _yuganNum;
        // The message number is the enum's GetHashCode, which for an int-backed enum is its
        // numeric value.
        NetMgr.Instance.SendBuff(MsgNoC2S.C2S_TASKOPERATEDOUBLEMSG.GetHashCode(), taskOperateC2S);
    }
    /// <summary>
    /// 获取普通奖励
    /// </summary>
    public void SendBuff_GetReward(int goalTyp,double plericenum,double _coinNum,double _yuganNum)
    {
        TaskOperateC2S taskOperateC2S = new TaskOperateC2S();
        taskOperateC2S.userid = GlobalData.UserName;
        taskOperateC2S.type = goalTyp;
        taskOperateC2S.plericenum = plericenum;
        taskOperateC2S.catbinum = _coinNum;
        taskOperateC2S.yugannum = _yuganNum;
        NetMgr.Instance.SendBuff(MsgNoC2S.C2S_TASKOPERATEMSG.GetHashCode(), taskOperateC2S);
    }

    /// <summary>
    /// 响应任务刷新
    /// </summary>
    public void OnTaskRefreshResponse(byte[] bytes)
    {
        TaskMsgS2C tagMsgData = NetMgr.Instance.DeSerializes<TaskMsgS2C>(bytes);
        // Only a code of 1 is forwarded; any other refresh reply is dropped silently.
        if (tagMsgData.code == 1)
        {
            ApplicationFacade.Instance.SendNotification("MEDI_TASK_REFRESHLIST", tagMsgData);
        }
    }
    /// <summary>
    /// 响应任务操作
    /// </summary>
    public void OnTaskOperateDoubleResponse(byte[] bytes)
    {
        // Forwarded whatever its contents, so success checks fall to the listeners of
        // MEDI_TASK_OPERATE_DOUBLE.
        TaskOperateS2C tagMsgData = NetMgr.Instance.DeSerializes<TaskOperateS2C>(bytes);
        ApplicationFacade.Instance.SendNotification("MEDI_TASK_OPERATE_DOUBLE", tagMsgData);
    }
   
    /// <summary>
    /// 响应任务操作
    /// </summary>
    public void OnTaskOperateResponse(byte[] bytes)
    {
        TaskOperateS2C tagMsgData = NetMgr.Instance.DeSerializes<TaskOperateS2C>(bytes);
        ApplicationFacade.Instance.SendNotification("MEDI_TASK_OPERATE", tagMsgData);
    }

    public void OnTaskCompleteTipsShareResponse(byte[] bytes){
        // Share tips and plain completion tips use separate message types and notification names.
        TaskCompleteTipsShareMsgS2C tagMsgData = NetMgr.Instance.DeSerializes<TaskCompleteTipsShareMsgS2C>(bytes);
        ApplicationFacade.Instance.SendNotification("MEDI_TASK_COMPLETE_TIPS_SHARE",tagMsgData);
    }

    public void OnTaskCompleteTipsResponse(byte[] bytes)
    {
        TaskCompleteTipsMsgS2C tagMsgData = NetMgr.Instance.DeSerializes<TaskCompleteTipsMsgS2C>(bytes);
        ApplicationFacade.Instance.SendNotification("MEDI_TASK_COMPLETE_TIPS", tagMsgData);
    }
}
