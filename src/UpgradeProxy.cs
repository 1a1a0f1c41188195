/*
 * Handles level-up and upgrade-share replies. The level-up handler stores the new level, notifies
 * views and reports a LEVEL_UP record as JSON to AndroidSdkInterface. The share handler only
 * forwards its message.
 */
using PureMVC.Patterns;
using PureMVC.Interfaces;
using Platform.Net;
using Platform;

public class UpgradeProxy : Proxy
{
    public UpgradeProxy(string NAME) : base(NAME)
    {
        GameMgr.Instance.AddMsgHandler(MsgNoS2C.S2C_USERUPGRADEMSG, OnUpgradeMsgResponse);
        GameMgr.Instance.AddMsgHandler(MsgNoS2C.S2C_UPGRADE_SHARE_REWARDMSG, OnUpgradeShareResponse);
    }
    /// <summary>
    /// 角色升级响应
    /// </summary>
    public void OnUpgradeMsgResponse(byte[] bytes) 
    {
        UserUpgradeMsgS2C tagMsgData =NetMgr.Instance.DeSerializes<UserUpgradeMsgS2C>(bytes);
        // Set before the notification so listeners read the new level. int.Parse throws on a
        // non-numeric pleve, which stops the rest of the handler.
        GlobalData.playerLevel = int.Parse(tagMsgData.data.pleve);

        ApplicationFacade.Instance.SendNotification("MEDI_USER_UPGRADEMSG", tagMsgData);
        DataMsg dataMsg = new DataMsg();
        dataMsg.type = DataType.LEVEL_UP;
        dataMsg.userid = GlobalData.UserName;
        dataMsg.rolelevel = GlobalData.playerLevel;
        dataMsg.roleName = GlobalData.nickName;
        // The server address is sent as host:port from the login settings.
        dataMsg.gameIp = GlobalData.LoginServer + ":" + GlobalData.LoginPort;
        string upData = UnityEngine.JsonUtility.ToJson(dataMsg);
        AndroidSdkInterface.GameDataManager(upData);
    }

    public void OnUpgradeShareResponse(byte[] bytes){
        TaskCompleteTipsShareMsgS2C tagMsgData = NetMgr.Instance.DeSerializes<TaskCompleteTipsShareMsgS2C>(bytes);
        ApplicationFacade.Instance.SendNotification("MEDI_UPGRADE_SHARE_REWARD",tagMsgData);
    }
}
