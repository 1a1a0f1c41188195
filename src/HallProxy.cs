/*
 * Holds the hall's client-side data: mail, cats, the lucky cat reward, gifts, furniture, friends
 * and player totals. Each server message number is tied to a handler in OnRegister. A handler
 * deserializes the reply, usually checks code == 1, updates the lists or GlobalData fields, and
 * then sends a notification or shows a TipView. Several handlers edit lists filled by earlier
 * replies, such as mailMsgItemDatas and catMessageDataList, so those replies must have arrived
 * first. The public request methods send messages whose replies come back through the matching
 * handlers.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using Platform.Net;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using Random = UnityEngine.Random;
using UnityEngine;

/// <summary>
/// 大厅支持及工具
/// </summary>
public class HallProxy : Proxy, IProxy
{
    /// <summary>
    /// Replaced as a whole by MailMsgHandle; the reward and read handlers later edit entries in
    /// place, matching them by id.
    /// </summary>
    public List<MailMsgItemData> mailMsgItemDatas;                  //邮箱消息数据
    /// <summary>
    /// Filled by GetPersonMsgHandle and GetCatMessageHandle, but only when the server sends at
    /// least one cat; the activation, rename, level-up and clean handlers then edit it in place.
    /// </summary>
    public List<CatMessage> catMessageDataList;                     //猫咪详情信息数据

    /// <summary>
    /// Set only by a successful lucky cat push. It is cleared when any reward reply arrives,
    /// whatever that reply contains.
    /// </summary>
    public LuckyCatRequestDataS2C LuckyCatRewardData;                //招财猫奖励数据

    /// <summary>
    /// Holds the times value from the last waste-clean reply.
    /// </summary>
    public int HaveWasterNumbaer;
    /// <summary>
    /// Set from the gift push and reset to 0 after a successful claim.
    /// </summary>
    public int GiftRewardNumber;
    /// <summary>
    /// Used as a queue: each successful stroking reply takes and removes the point at index 0.
    /// </summary>
    public List<Vector3> catPointArry = new List<Vector3>();

    /// <summary>
    /// Cleared when the player quits the game.
    /// </summary>
    public Texture headIcon;

    /// <summary>
    /// Keyed by furnitureid. New replies are merged in rather than replacing the dictionary.
    /// </summary>
    public Dictionary<int, HaveFurnituresMsg> haveFurnitureNumDic;  //装饰拥有的数据
    /// <summary>
    /// Keyed by furniture type. Its lists are cleared and refilled on each arrangement reply.
    /// </summary>
    public Dictionary<int, List<ArrangementFurnitureItemData>> ArrangementFurnitureDataDic;//装饰布置数据
    public Dictionary<int, List<FurnitureMessage>> ThemeHasFurnitureDic;                     //装饰主题数据
    /// <summary>
    /// The raw list from the last successful arrangement reply.
    /// </summary>
    public List<ArrangementFurnitureItemData> ArrangementFurnitureItemDatas;//装饰数据

    /// <summary>
    /// Replaced by each successful friend list reply.
    /// </summary>
    public List<FriendMsg> friendMsgList;

    public HallProxy(string NAME) : base(NAME)
    {
    }

    public override void OnRegister()
    {
        // Each handler below is tied to its server message number here. A proxy that is not
        // registered receives none of these replies.
        GameMgr.Instance.AddMsgHandler(MsgNoS2C.S2C_PERSONMSG, GetPersonMsgHandle);
        GameMgr.Instance.AddMsgHandler(MsgNoS2C.S2C_QUICK, QuilkMsgHandle);
        GameMgr.Instance.AddMsgHandler(MsgNoS2C.S2C_MAIL, MailMsgHandle);
        GameMgr.Instance.AddMsgHandler(MsgNoS2C.S2C_GETMAILREWARD, MainGetRewardHandle);
        GameMgr.Instance.AddMsgHandler(MsgNoS2C.S2C_GETCATMSG, GetCatMessageHandle);
        GameMgr.Instance.AddMsgHandler(MsgNoS2C.S2C_RENAMECAT, GetRenameMessageHandle);
        GameMgr.Instance.AddMsgHandler(MsgNoS2C.S2C_READMAIL, GetReadMailHander);
        GameMgr.Instance.AddMsgHandler(MsgNoS2C.S2C_Activation, GetActivationCatHander);
        GameMgr.Instance.AddMsgHandler(MsgNoS2C.S2C_LEVELUPCATMSG, GetLevelUpCatMessageHandle);
        GameMgr.Instance.AddMsgHandler(MsgNoS2C.S2C_CLEANCATMSG, GetCleanCatMessageHandle);
        GameMgr.Instance.AddMsgHandler(MsgNoS2C.S2C_LUCKYCATDATA, GetLuckyCatDataHander);
        GameMgr.Instance.AddMsgHandler(MsgNoS2C.S2C_LUCKYCATGETREWARD, GetLuckyCatRewardBackHander);
        GameMgr.Instance.AddMsgHandler(MsgNoS2C.S2C_COINGIVEAWAY, CoinGiveAwayBackHander);
        GameMgr.Instance.AddMsgHandler(MsgNoS2C.S2C_GETCOIN, GetCoinGiveAwayBackHander);
        GameMgr.Instance.AddMsgHandler(MsgNoS2C.S2C_QUITGAME, QuitGameHandle);
        GameMgr.Instance.AddMsgHandler(MsgNoS2C.S2C_WASTERCLEAR, WasterCleanBackHander);
        GameMgr.Instance.AddMsgHandler(MsgNoS2C.S2C_GIFT, GiftDataHander);
        GameMgr.Instance.AddMsgHandler(MsgNoS2C.S2C_GETGIFTREWARD, GetGiftRewardHander);
        GameMgr.Instance.AddMsgHandler(MsgNoS2C.S2C_GETGIFTREWARDDOUBLE, GetDoubleGiftRewardHander);
        GameMgr.Instance.AddMsgHandler(MsgNoS2C.S2C_FURNITUREVIEWMSG, GetFurnitureViewDataHander);
        GameMgr.Instance.AddMsgHandler(MsgNoS2C.S2C_GETFURNITUREMSG, GetFurnitureBackHander);
        GameMgr.Instance.AddMsgHandler(MsgNoS2C.S2C_GETARRAGEMENTFURNITUREDATA, GetArragementFurnitureDataBackHander);
        GameMgr.Instance.AddMsgHandler(MsgNoS2C.S2C_FRESHARRAGEMENTFURNITUREINFO, RefreshArragementFurnitureDataBackHander);
        GameMgr.Instance.AddMsgHandler(MsgNoS2C.S2C_StrokingRequest, StrokingRequestBackHander);
        GameMgr.Instance.AddMsgHandler(MsgNoS2C.S2C_FRIEND, GetFriendListBackHandle);
    }

    private void GetPersonMsgHandle(byte[] bytes)
    {
        var msg = NetMgr.Instance.DeSerializes<PersonMsgS2C>(bytes);
        GlobalData.playerLevel = msg.pleve;
        GlobalData.catHouseCount = msg.housecount;
        GlobalData.expericenNumber = msg.plerice;
        GlobalData.catCoinCount = msg.catbi;
        GlobalData.fishCountTotal = msg.yugan;
        // Keeps the larger of the local and server values. For example, local 12 and server 8
        // leave 12. QuilkMsgHandle, by contrast, overwrites the value directly.
        GlobalData.fishAddCountPerFive = GlobalData.fishAddCountPerFive > msg.catsguaji
            ? GlobalData.fishAddCountPerFive
            : msg.catsguaji;
        GlobalData.furnitureCountTotal = msg.furniturefund;
        GlobalData.comfortableTotal = msg.comfortnum;
        SendNotification("MEDI_HALL_REFRESHUSERINFO");

        // The user info notification has already gone out. An empty cat list leaves the previous
        // list and cat models as they are.
        if (msg.catdata == null || msg.catdata.Count == 0)
            return;
        catMessageDataList = msg.catdata;
        CatModelManager.Instance.RefreshCatModel(msg.catdata);
    }

    private void QuilkMsgHandle(byte[] bytes)
    {
        var msg = NetMgr.Instance.DeSerializes<QuilkMsgS2C>(bytes);
        // Takes the server value even if it is lower than the current one.
        GlobalData.fishAddCountPerFive = msg.data.catsguaji;
        SendNotification("MEDI_QUILKBACK_INFO");
    }
    private void MailMsgHandle(byte[] bytes)
    {
        var msg = NetMgr.Instance.DeSerializes<MailMsgS2C>(bytes);
        mailMsgItemDatas = msg.data;
        SendNotification("MEDI_MAIL_INITMAILVIEW");
    }
    private void MainGetRewardHandle(byte[] bytes)
    {
        var msg = NetMgr.Instance.DeSerializes<GetMailRewardS2C>(bytes);
        if (msg.code == 1)
        {
            // Type 1 means a reward claim. Any other type means a deletion.
            if (msg.data.type == 1)
            {
                List<DoubleRewardItemData> rewardList = new List<DoubleRewardItemData>();
                // If no mail matches the id, the list is left as it is, but the reward view is
                // still shown.
                for (int i = 0; i < mailMsgItemDatas.Count; i++)
                {
                    if (mailMsgItemDatas[i].id == msg.data.id)
                    {
                        mailMsgItemDatas[i] = msg.data;
                        break;
                    }
                }
                for (int i = 0; i < msg.data.award.Count; i++)
                {
                    // Each award string is "id-amount". For example, "3-120.5" gives id 3 and
                    // amount 120.5, whatever the device's locale. A string without a dash, or with a
                    // non-numeric part, throws.
                    string[] texts = msg.data.award[i].Split('-');
                    rewardList.Add(new DoubleRewardItemData(int.Parse(texts[0]), double.Parse(texts[1], System.Globalization.CultureInfo.InvariantCulture)));
                }
                // The reward list is shown as a single, non-doubled reward.
                DoubleRewardMsgVO doubleRewardMsgVO = new DoubleRewardMsgVO { IsDoubleReward = false, rewardList = rewardList };
                GameMgr.Instance.ShowDoubleRewardView(doubleRewardMsgVO);
            }
            else
            {
                for (int i = 0; i < mailMsgItemDatas.Count; i++)
                {
              
                    // If no mail matches, nothing is removed and no tip or refresh is shown.
                    if (mailMsgItemDatas[i].id == msg.data.id)
                    {
                        mailMsgItemDatas.RemoveAt(i);
                        SendNotification("MEDI_MAIL_INITMAILVIEW");
                        TipView tipView = UIManager.Instance.ShowUI(UIViewID.TIP_VIEW) as TipView;
                        tipView.TipStr = "该邮件删除成功！";
                        break;
                    }
                }
            }
        }
        else
        {
            TipView tipView = UIManager.Instance.ShowUI(UIViewID.TIP_VIEW) as TipView;
            // The failure text depends on the request type, so msg.data must still be present on
            // failure.
            if(msg.data.type == 1)
                tipView.TipStr = "奖励领取失败,请重试！";
            else
                tipView.TipStr = "奖励删除失败,请重试！";
        }
    }

    private void GetCatMessageHandle(byte[] bytes)
    {
        var msg = NetMgr.Instance.DeSerializes<GetCatMessageS2C>(bytes);
        // An empty reply is logged, keeps the previous list and sends no notification.
        if(msg.data == null || msg.data.Count == 0)
        {
            Debug.LogError("20009返回猫咪数据出错。。。。。");
            return;
        }
        catMessageDataList = msg.data;
        SendNotification("MEDI_CATVIEW_INIT");
    }

    private void GetReadMailHander(byte[] bytes)
    {
        var msg = NetMgr.Instance.DeSerializes<ReadMailMsgS2C>(bytes);
        if(msg.code == 1)
        {
            int id = msg.data.id;
            for (int i = 0; i < mailMsgItemDatas.Count; i++)
            {
                if (id == mailMsgItemDatas[i].id)
                {
                    mailMsgItemDatas[i].state = msg.data.state;
                    break;
                }
            }
            // The detail view is opened with the mail id before the list is refreshed.
            SendNotification("MEDI_MAIL_OPENDETAILMSG", id);
            SendNotification("MEDI_MAIL_INITMAILVIEW");
        }
        else
        {
            TipView tipView = UIManager.Instance.ShowUI(UIViewID.TIP_VIEW) as TipView;
            tipView.TipStr = "邮件打开失败";
        }
    }

    private void GetActivationCatHander(byte[] bytes)
    {
        var msg = NetMgr.Instance.DeSerializes<ActivationCatS2C>(bytes);
        if (msg.code == 1){
            // Finds the cat by catid and replaces the whole entry. If no cat matches, FindIndex
            // returns -1 and the indexer throws. On a failure code nothing at all happens.
            catMessageDataList[catMessageDataList.FindIndex(c => c.catid == msg.data.catid)] = msg.data;
            CatModelManager.Instance.ActivationCatModel(msg.data.catid, msg.data.guaji);
            SendNotification("MEDI_REFREASH_UPGRADENEEDFISH");
        }
    }
    private void GetRenameMessageHandle(byte[] bytes)
    {
        var msg = NetMgr.Instance.DeSerializes<RenameCatS2C>(bytes);
        if(msg.code == 1)
        {
            int id = msg.data.id;
            for (int i = 0; i < catMessageDataList.Count; i++)
            {
                // Matches on id, not catid, and stops at the first match.
                if (catMessageDataList[i].id == id)
                {
                    catMessageDataList[i].name = msg.data.name;
                    break;
                }
            }
         
            // Besides the notification, the name is also pushed straight into the cat detail view.
            SendNotification("MEDI_UPGRADE_CATDETAILVIEW", msg.data);
            (UIManager.Instance.GetUIView(UIViewID.CATDETAIL_VIEW) as CatDetailView).RenameCat(msg.data.name);
        }
        else
        {
            TipView tipView = UIManager.Instance.ShowUI(UIViewID.TIP_VIEW) as TipView;
            tipView.TipStr = "改名失败";
        }
    }

    private void GetLevelUpCatMessageHandle(byte[] bytes)
    {
        var msg = NetMgr.Instance.DeSerializes<LevelUpCatS2C>(bytes);
        if(msg.code == 1)
        {
            for (int i = 0; i < catMessageDataList.Count; i++)
            {
                // Each local cat is replaced by the server copy that has the same catid. Cats
                // missing from the reply keep their old data.
                for (int k = 0; k < msg.data.Count; k++)
                {
                    if (msg.data[k].catid == catMessageDataList[i].catid)
                    {
                        catMessageDataList[i] = msg.data[k];
                        break;
                    }
                }
            }
            SendNotification("MEDI_UPGRADE_CATDETAILVIEW", msg.data);
            SendNotification("MEDI_REFREASH_UPGRADENEEDFISH");
            for (int i = 0; i < msg.data.Count; i++)
            {
                // Only returned cats with state 1 have their models updated. For example, a reply
                // with states 1 and 0 updates one model.
                if (msg.data[i].state == 1)
                {
                    CatModelManager.Instance.UpgradeCatItem(msg.data[i].catid, msg.data[i].guaji);
                }
            }
        }
        else
        {
            TipView tipView = UIManager.Instance.ShowUI(UIViewID.TIP_VIEW) as TipView;
            tipView.TipStr = "升级失败";
        }
    }

    private void GetCleanCatMessageHandle(byte[] bytes)
    {
        var msg = NetMgr.Instance.DeSerializes<CleanCatS2C>(bytes);
        if(msg.code == 1)
        {
            for (int i = 0; i < catMessageDataList.Count; i++)
            {
                // There is no break, so every entry with this id is updated. The model itself is
                // found by catid.
                if (catMessageDataList[i].id == msg.data.id)
                {
                    catMessageDataList[i].cleanliness = msg.data.cleanliness;
                    catMessageDataList[i].guaji = msg.data.guaji;
                    CatModelManager.Instance.UpgradeCatItem(msg.data.catid, msg.data.guaji);
                }
            }
            SendNotification("MEDI_UPGRADE_CATDETAILVIEW", msg.data);
        }
        else
        {
            TipView tipView = UIManager.Instance.ShowUI(UIViewID.TIP_VIEW) as TipView;
            tipView.TipStr = "清洁失败！";
        }
    }

    private void GetLuckyCatDataHander(byte[] bytes)
    {
        var msg = NetMgr.Instance.DeSerializes<LuckyCatRequestS2C>(bytes);
        // A push where all three amounts are zero or less is treated as bad data and dropped
        // before the code is checked.
        if(msg.data.yugannum <=0 && msg.data.catbinum <= 0 && msg.data.plericenum <= 0)
        {
            Debug.LogError("招财猫推送数据异常！");
            return;
        }
        if (msg.code == 1)
        {
            LuckyCatRewardData = msg.data;          
        }
        // Also sent when the code is not 1, in which case LuckyCatRewardData keeps its earlier
        // value.
        SendNotification("MEDI_HALL_LUCKYCATMOVE");  
    }
    private void GetLuckyCatRewardBackHander(byte[] bytes)
    {
        // The reply bytes are not read. Any reply clears the pending reward.
        LuckyCatRewardData = null;
    }

    private void CoinGiveAwayBackHander(byte[] bytes)
    {
        var msg = NetMgr.Instance.DeSerializes<GiveAwayData>(bytes);
        // Passes the amount from the reply to the view.
        SendNotification("MEDI_GETCATCOIN_INFO", msg.data.yugannum);                        
    }

    private void WasterCleanBackHander(byte[] bytes)
    {
        var msg = NetMgr.Instance.DeSerializes<WasterInfo>(bytes);
        // Stores the count from the reply and passes its amount on to the view.
        HaveWasterNumbaer = msg.times;
        SendNotification("MEDI_WASTER",msg.data.yugannum);
    }

    private void GetCoinGiveAwayBackHander(byte[] bytes)
    {
        var msg = NetMgr.Instance.DeSerializes<GetCodeMsgS2C>(bytes);
        if(msg.code == 1)
        {
            SendNotification("MEDI_SUCCESS_GETDOUBLEREWARD");
        }
        else
        {
            TipView tipView = UIManager.Instance.ShowUI(UIViewID.TIP_VIEW) as TipView;
            tipView.TipStr = "奖励领取失败";
        }
    }
    private void GiftDataHander(byte[] bytes)
    {
        var msg = NetMgr.Instance.DeSerializes<GiftNumber>(bytes);
        GiftRewardNumber = msg.coinnum;
    }
    private void GetGiftRewardHander(byte[] bytes)
    {
        var msg = NetMgr.Instance.DeSerializes<RequestGiftRewardBack>(bytes);
        if(msg.code == 1)
        {
            // A successful claim leaves no gift to take.
            GiftRewardNumber = 0;
            return;
        }
        else
        {
            TipView tipView = UIManager.Instance.ShowUI(UIViewID.TIP_VIEW) as TipView;
            tipView.TipStr = "礼盒领取失败！";
        }
    }
    private void GetDoubleGiftRewardHander(byte[] bytes)
    {
        var msg = NetMgr.Instance.DeSerializes<RequestGiftRewardBack>(bytes);
        // Only failures are shown. A successful double claim changes no state here.
        if(msg.code != 1)
        {
            TipView tipView = UIManager.Instance.ShowUI(UIViewID.TIP_VIEW) as TipView;
            tipView.TipStr = "礼盒双倍领取失败！";
        }
    }
    //...數據請求方法

    //招財猫数据请求
    public void RequestLuckyCat()
    {
        LuckyCatRequestC2S msg = new LuckyCatRequestC2S()
        {
            userid = GlobalData.UserName
        };
        // The reply is handled by GetLuckyCatDataHander.
        NetMgr.Instance.SendBuff(MsgNoC2S.C2S_LUCKYCATDATA.GetHashCode(), msg);       
    }

    public void QuitGameHandle(byte[] bytes)
    {
        var msg = NetMgr.Instance.DeSerializes<QuitGameS2C>(bytes);
        if(msg.code == 1)
        {
            headIcon = null;
            GlobalData.isInitiativeExitGame = true;                   
            // Order matters here. The login scene is loaded first and all timers are cancelled,
            // then the exit log is built from GlobalData, and only then is the TCP connection
            // closed before the SDK logout and the log upload.
            LoadSceneInfo sceneInfo = new LoadSceneInfo(ESceneID.SCENE_LOGIN, LoadSceneType.SYNC, UnityEngine.SceneManagement.LoadSceneMode.Single);
            SendNotification("MEDI_GAMEMGR_LOADSCENE", sceneInfo);
            Utils.Timer.Instance.CancelAllTimer();
            //这里将退出游戏的日志落地
             
            string json = JsonUtility.ToJson(new DataMsg()
            {
                type = DataType.EXIT_GAME,
                userid = GlobalData.UserName,
                rolelevel = GlobalData.playerLevel,
                roleName = GlobalData.nickName,
                gameIp = $"{GlobalData.LoginServer}:{GlobalData.LoginPort}"
            });
            NetMgr.Instance.StopTcpConnection();
            AndroidSdkInterface.gameLogout();
            AndroidSdkInterface.GameDataManager(json);
        }
    }

    public void StrokingRequestBackHander(byte[] bytes)
    {
        var msg = NetMgr.Instance.DeSerializes<StrokingDataBack>(bytes);
        if(msg.code == 1)
        {
            // A reply that arrives with no queued point is ignored.
            if (catPointArry.Count < 1)
                return;            
            var catPoint = catPointArry[0];
            catPointArry.RemoveAt(0);
            var coinView = UIManager.Instance.ShowUI(UIViewID.COINANIMAT_VIEW) as CoinAnimatView;
            // The coin animation starts at the removed point and shows the fondleawd amount as a
            // YUGAN bonus.
            coinView.SetView(catPoint, BonusType.YUGAN, msg.data.fondleawd);
        }
        else
        {
            Debug.Log("抚摸请求返回失败");
        }
    }

    public void StrokingRequest(int id, int catId)
    {
        var msg = new StrokingData()
        {
            userid = GlobalData.UserName,
            catid = catId,
            id = id
        };
        // The reply is handled by StrokingRequestBackHander.
        NetMgr.Instance.SendBuff(MsgNoC2S.C2S_StrokingRequest.GetHashCode(), msg);
    }

    //请求清洁猫咪数据
    public void CleanRequest(int id,int catId)
    {
        CleanCatC2S msg = new CleanCatC2S()
        {
            userid = GlobalData.UserName,
            catid = catId,
            id = id
        };
        // The reply is handled by GetCleanCatMessageHandle.
        NetMgr.Instance.SendBuff(MsgNoC2S.C2S_CLEANCATMSG.GetHashCode(), msg);
    }

    private void GetFurnitureViewDataHander(byte[] bytes)
    {
        var msg = NetMgr.Instance.DeSerializes<GetHaveFurnitureDataS2C>(bytes);
        if(msg.code == 1)
        {
            var data = msg.data;
            // The dictionary is created on the first successful reply only.
            if (haveFurnitureNumDic == null)
            {
                haveFurnitureNumDic = new Dictionary<int, HaveFurnituresMsg>();
            }
            for (int i = 0; i < data.Count; i++)
            {
                var item = data[i];
                // Merges the reply into the dictionary. For example, existing ids {5, 7} and a
                // reply of {7, 9} give {5, 7 (new data), 9}. Ids missing from a reply are kept.
                if (!haveFurnitureNumDic.ContainsKey(item.furnitureid))
                {
                    haveFurnitureNumDic.Add(item.furnitureid, item);
                }
                else
                {
                    haveFurnitureNumDic[item.furnitureid] = item;
                }
            }
            //haveFurnitureNumDic即为最新装饰物品数据
            SendNotification("MEDI_FURNITUREVIEW_REFRESHFURNITUREVIEW");
        }
        else
        {
            TipView tipView = UIManager.Instance.ShowUI(UIViewID.TIP_VIEW) as TipView;
            tipView.TipStr = "获取商城列表失败";
        }
    }
    private void GetFurnitureBackHander(byte[] bytes)
    {
        var msg = NetMgr.Instance.DeSerializes<GetFurnitureS2C>(bytes);
        if (msg.code == 1)
        {
            TipView tipView = UIManager.Instance.ShowUI(UIViewID.TIP_VIEW) as TipView;
            tipView.TipStr = "购买成功";
            // The bool tells the mediator whether the purchase succeeded.
            SendNotification("MEDI_FURNITUREVIEW_CLOSEFURNITUREMSG", true);
        }
        else
        {
            TipView tipView = UIManager.Instance.ShowUI(UIViewID.TIP_VIEW) as TipView;
            // On failure the server's own message text is shown.
            tipView.TipStr = msg.msg;
            SendNotification("MEDI_FURNITUREVIEW_CLOSEFURNITUREMSG", false);
        }
    }
    private void GetArragementFurnitureDataBackHander(byte[] bytes)
    {
        var msg = NetMgr.Instance.DeSerializes<ArrangementFurnitureDateArryBackS2C>(bytes);
        if(msg.code == 1)
        {
            this.ArrangementFurnitureItemDatas = msg.data;
            // On the first reply, lists for types 1 to 6 are created up front, so those keys exist
            // even when the player has no items of that type.
            if(ArrangementFurnitureDataDic == null)
            {
                ArrangementFurnitureDataDic = new Dictionary<int, List<ArrangementFurnitureItemData>>();
                // FurnitureMagage reads the lists of all six types, owned or not.
                for (int type = 1; type <= 6; type++)
                {
                    ArrangementFurnitureDataDic.Add(type, new List<ArrangementFurnitureItemData>());
                }
            }
            foreach (KeyValuePair<int, List<ArrangementFurnitureItemData>> temKeyValuePair in ArrangementFurnitureDataDic)
            {
                // Clears the existing lists instead of making new ones, so any code holding a list
                // reference sees the refill. Types added from earlier replies are cleared as well.
                temKeyValuePair.Value.Clear();
            }
            for(int i = 0; i < msg.data.Count; i++)
            {
                var item = msg.data[i];
                // A type outside the pre-created ones gets its own list the first time it appears.
                // For example, items of types 2, 2 and 8 give list 2 two items and a new list 8
                // one item.
                if (!ArrangementFurnitureDataDic.ContainsKey(item.type))
                {
                    List<ArrangementFurnitureItemData> tempItemData = new List<ArrangementFurnitureItemData>();
                    tempItemData.Add(item);
                    ArrangementFurnitureDataDic.Add(item.type, tempItemData);
                }
                else
                {
                    ArrangementFurnitureDataDic[item.type].Add(item);
                }
            }
            SendNotification("MEDI_INIT_ARRANGEMENTFURNITUREVIEW");
        }
        else
        {
            TipView tipView = UIManager.Instance.ShowUI(UIViewID.TIP_VIEW) as TipView;
            tipView.TipStr = msg.msg;
        }
    }
    private void RefreshArragementFurnitureDataBackHander(byte[] bytes)
    {
        var msg = NetMgr.Instance.DeSerializes<ArrangementRefreshFurnitureS2C>(bytes);
    }

    private void GetFriendListBackHandle(byte[] bytes)
    {
        var msg = NetMgr.Instance.DeSerializes<FriendListS2C>(bytes);
        if(msg.code == 1)
        {
            // The list is replaced and the view notified only on success. On failure the old list
            // stays.
            this.friendMsgList = msg.data;
            SendNotification("MEDI_FRIENDLIST_VIEW");
        }
        else
        {
            TipView tipView = UIManager.Instance.ShowUI(UIViewID.TIP_VIEW) as TipView;
            tipView.TipStr = "获取好友列表失败！";
        }
    }

}
