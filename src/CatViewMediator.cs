/*
 * Mediates for the cat list screen. It fills the pool of cards with the hall proxy's cat data,
 * keeps the top-bar fish and income texts current, and redraws an open detail view after an
 * upgrade. PureMVC delivers the four notifications named in ListNotificationInterests to
 * HandleNotification, which routes them. InitCatView is the shared refresh, and it also assigns
 * the hallProxy and catMessageList that GetCatMessage reads. Leaving the screen recomputes the cat
 * red dot from the same list.
 */
using System.Collections;
using System.Collections.Generic;
using Platform.Net;
using Platform.Utils;
using Utils;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using UnityEngine;

public class CatViewMediator : Mediator, IMediator
{
    HallProxy hallProxy;
    List<CatMessage> catMessageList;
    CatDetailView catDetailView;
    Dictionary<int, CatMsgItem> catMsgItemDic;

    public CatViewMediator(string mediatorName, object viewComponent) : base(mediatorName, viewComponent)
    {

    }
    public CatView View
    {
        get
        {
            return (CatView)ViewComponent;
        }
    }

    public override void OnRegister()
    {
        base.OnRegister();
        // Wiring happens here because OnRegister runs when CatView.OnInit registers this mediator,
        // after the view's controls have been found.
        View.ButtonAddListening(View.BackButton, OnBackBtnClick);
        View.ButtonAddListening(View.CatCoinBtn, () =>
        {
            UIManager.Instance.ShowUI(UIViewID.PERSONMSG_VIEW);
        });
        View.ButtonAddListening(View.AddFishBtn, () =>
        {
            (UIManager.Instance.ShowUI(UIViewID.GETCATCOIN_VIEW) as GetCatCoinView).SetWatchType(AdsUseId.ResGift, GetFishType.COIN_GIFT);
        });
    }

    private void OnBackBtnClick()
    {
        UIManager.Instance.HideUI(UIViewID.CAT_VIEW);
        // Going back before this view's data arrives reads the proxy's list, set at login; it is
        // unset only while no cat has come, and then the red dot is left as it is.
        catMessageList = ((HallProxy)ApplicationFacade.Instance.RetrieveProxy("HALL_PROXY")).catMessageDataList;
        if (catMessageList == null) return;
        CheckRedPoint();
    }

    /// <summary>
    /// The red dot is off when no cat has state 2, or when the count of state 1 cats has reached
    /// catHouseCount. Example: states 1, 2, 0 with catHouseCount 1 give one opened cat, so cat = 0.
    /// With catHouseCount 2, the state 2 cat makes cat = 1.
    /// </summary>
    private void CheckRedPoint()
    {
        bool noRedPoint = true;
        int openedCatCout = 0;
        for (int i = 0; i < catMessageList.Count; i++)
        {
            if (catMessageList[i].state==1)
            {
                openedCatCout +=1;
            }
            noRedPoint &= (catMessageList[i].state != 2);
        }
        noRedPoint |=(openedCatCout>=GlobalData.catHouseCount);

        if (noRedPoint)
        {
            ApplicationFacade.Instance.SendNotification("MEDI_FUNCTION_RED_POINT", new RedPointInfo
            {
                cat = 0,
            });
        }
        else
        {
            ApplicationFacade.Instance.SendNotification("MEDI_FUNCTION_RED_POINT", new RedPointInfo
            {
                cat = 1,
            });
        }      
    }

    public override void OnRemove()
    {
        base.OnRemove();
    }
    // 关注的通知
    public override IList<string> ListNotificationInterests()
    {
        var list = new List<string>();
        list.Add("MEDI_HALL_REFRESHUSERINFO");
        list.Add("MEDI_CATVIEW_INIT");
        list.Add("MEDI_UPGRADE_CATDETAILVIEW");
        list.Add("MEDI_SUCCESS_WATCHADS");
        return list;
    }
    // 处理关注的通知
    public override void HandleNotification(INotification notification)
    {
        base.HandleNotification(notification);
        switch (notification.Name)
        {
            case "MEDI_CATVIEW_INIT":
                InitCatView();
                break;
            case "MEDI_UPGRADE_CATDETAILVIEW":
                // InitCatView runs first because it sets hallProxy and catMessageList for
                // GetCatMessage. The detail view is then redrawn, with animations on, for the cat
                // it was showing, looked up again by id.
                InitCatView();
                if (catDetailView==null)
                {
                    // The detail view reference is fetched once and cached; it stays null until
                    // GetUIView returns one.
                    catDetailView = (CatDetailView)UIManager.Instance.GetUIView(UIViewID.CATDETAIL_VIEW);
                }
                if (catDetailView != null)
                {
                    catDetailView.InitView(GetCatMessage(catDetailView.GetCurrentCatId()), true);
                }
                break;
            case "MEDI_SUCCESS_WATCHADS":
                SuccussWatchAds();
                break;
            case "MEDI_HALL_REFRESHUSERINFO":
                SetTopViewText();
                break;
        }
    }

    private void SetTopViewText()
    {
        View.FishText.text = Tools.UnitConversion(GlobalData.fishCountTotal, 2);
        View.AccelerateText.text = Tools.UnitConversion(GlobalData.fishAddCountPerFive, 2) + "/秒";
    }

    private CatMessage GetCatMessage(int catId)
    {
        catMessageList = hallProxy.catMessageDataList;
        // List.Find returns null when no cat has this id, and InitView returns early on null.
        CatMessage target = catMessageList.Find(msg => msg.catid.Equals(catId));
        return target;
    }

    /// <summary>
    /// 看广告成功
    /// </summary>
    private void SuccussWatchAds()
    {
        // Only an ad watched for the cat house sends a request; other ad ids are ignored here.
        if (GlobalData.currentAdsID==AdsUseId.GetCatHouse)
        {
            GetCatHouseC2S getCatHouseC2S = new GetCatHouseC2S
            {
                userid = GlobalData.UserName
            };
            NetMgr.Instance.SendBuff(MsgNoC2S.C2S_GETCATHOUSE.GetHashCode(), getCatHouseC2S);
        }
    }

    /// <summary>
    /// Pairs cat i with card i, so card order follows the proxy list order. The dictionary is
    /// cleared and refilled each time, and two cats with the same catid would make Add throw. A
    /// null list returns before anything is drawn, leaving the top texts unchanged.
    /// </summary>
    public void InitCatView() {
        if (catMsgItemDic == null)
        {
            catMsgItemDic = new Dictionary<int, CatMsgItem>();
        }
        catMsgItemDic.Clear();
        hallProxy = (HallProxy)ApplicationFacade.Instance.RetrieveProxy("HALL_PROXY");
        catMessageList = hallProxy.catMessageDataList;
        if (catMessageList == null) return;
        for (int i = 0; i < catMessageList.Count; i++)
        {
            View.CatMsgItemList[i].SetCatMsgItemView(catMessageList[i]);
            catMsgItemDic.Add(catMessageList[i].catid, View.CatMsgItemList[i]);
        }
        SetTopViewText();
    }
}
