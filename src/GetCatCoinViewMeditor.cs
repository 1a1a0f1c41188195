/*
 * Runs the free-coin popup's reward flow. Show sends C2S_COINGIVEAWAY, and the
 * MEDI_GETCATCOIN_INFO reply sets rewardFishNumber and the displayed amount. The watch button
 * starts a three-second loading overlay and calls AndroidSdkInterface.watchAds. When
 * MEDI_SUCCESS_WATCHADS arrives for a resource-gift or insufficient-resource ad, GetReward sends
 * C2S_GETCOIN. MEDI_SUCCESS_GETDOUBLEREWARD then closes the popup and opens the reward view, whose
 * confirm plays the coin animation with the same amount.
 */
using System.Collections;
using System.Collections.Generic;
using Platform.Net;
using PureMVC.Patterns;
using PureMVC.Interfaces;
using UnityEngine;

public class GetCatCoinViewMeditor : Mediator, IMediator
{
    private HallProxy hallProxy;

    /// <summary>
    /// 广告类型
    /// </summary>
    public AdsUseId adsUseId;

    /// <summary>
    /// 奖励的喵币数
    /// </summary>
    private double rewardFishNumber;
    public GetCatCoinViewMeditor(string mediatorName, object viewComponent) : base(mediatorName, viewComponent)
    {
    }

    /// <summary>
    /// 获取该中介对应的View
    /// </summary>
    public GetCatCoinView View
    {
        get { return (GetCatCoinView)ViewComponent; }
    }

    public override void OnRegister()
    {
        base.OnRegister();
        View.ButtonAddListening(View.watchButton, OnWatchAdsBtnClick);
        View.ButtonAddListening(View.closeButton, OnCloseBtnClick);
        hallProxy = ApplicationFacade.Instance.RetrieveProxy(Proxys.HALL_PROXY) as HallProxy;
    }

    public override IList<string> ListNotificationInterests()
    {
        List<string> notificationList = new List<string>();
        notificationList.Add(NotificationConstant.MEDI_SUCCESS_WATCHADS);
        notificationList.Add(NotificationConstant.MEDI_GETCATCOIN_INFO);
        notificationList.Add(NotificationConstant.MEDI_SUCCESS_GETDOUBLEREWARD);
        return notificationList;
    }

    public override void HandleNotification(INotification notification)
    {
        string viewEvent = notification.Name;
        switch (viewEvent)
        {
            case NotificationConstant.MEDI_SUCCESS_WATCHADS:
                SuccussWatch();
                break;
            case NotificationConstant.MEDI_GETCATCOIN_INFO:
                // The body is unboxed as double, so it must be a boxed double; any other boxed
                // type throws InvalidCastException.
                InitFishCount((double)notification.Body);
                break;
            case NotificationConstant.MEDI_SUCCESS_GETDOUBLEREWARD:
                SuccussGetReward();
                break;
        }
    }

    /// <summary>
    /// 成功获取奖励的记录
    /// </summary>
    private void SuccussGetReward()
    {
        UIManager.Instance.HideUI(UIViewID.GETCATCOIN_VIEW);
        List<DoubleRewardItemData> doubleRewardItemDatasList = new List<DoubleRewardItemData>();
        // One entry carrying the stored amount. The confirm callback reads rewardFishNumber when
        // it runs, so it uses the latest value from MEDI_GETCATCOIN_INFO.
        doubleRewardItemDatasList.Add(new DoubleRewardItemData(20001, rewardFishNumber));
        DoubleRewardMsgVO msgVO = new DoubleRewardMsgVO
        {
            IsDoubleReward = false,
            rewardList = doubleRewardItemDatasList,
            confirmCallBack = () =>
            {
                ///  抛出奖励动画
                (UIManager.Instance.ShowUI(UIViewID.COINANIMAT_VIEW) as CoinAnimatView).SetView(rewardFishNumber, BonusType.YUGAN);
            }
        };
        (UIManager.Instance.ShowUI(UIViewID.DOUBLEREWARD_VIEW) as DoubleRewardView).data = msgVO;
    }
    public void Show()
    {
        LuckyCatRequestC2S luckyCatRequestC2S = new LuckyCatRequestC2S
        {
            userid =  GlobalData.UserName
        };
        NetMgr.Instance.SendBuff((int)MsgNoC2S.C2S_COINGIVEAWAY, luckyCatRequestC2S);
    }
    /// <summary>
    /// 成功观看广告
    /// </summary>
    private void SuccussWatch()
    {
        // Checks the global GlobalData.currentAdsID, not this mediator's adsUseId. Resetting it to
        // NONE before claiming means a repeated success notification sends no second claim.
        if (GlobalData.currentAdsID == AdsUseId.ResGift||GlobalData.currentAdsID == AdsUseId.InsufficientRes)
        {
            GlobalData.currentAdsID = AdsUseId.NONE;
            GetReward();
        }
    }

    /// <summary>
    /// 领取奖励 
    /// </summary>
    private void GetReward()
    {
        LuckyCatRequestC2S luckyCatRequestC2S = new LuckyCatRequestC2S
        {
            userid = GlobalData.UserName
        };
        NetMgr.Instance.SendBuff((int)MsgNoC2S.C2S_GETCOIN, luckyCatRequestC2S);
    }

    /// <summary>
    /// 初始化奖励的喵币
    /// </summary>
    /// <param name="number"></param>
    public void InitFishCount(double number)
    {
        // Kept for the reward view that SuccussGetReward opens later.
        rewardFishNumber = number;
        View.catCoinNumber.text = Utils.Tools.UnitConversion(number, 2);
    }

    /// <summary>
    /// 点击关闭按钮
    /// </summary>
    private void OnCloseBtnClick()
    {
        UIManager.Instance.HideUI(UIViewID.GETCATCOIN_VIEW);
    }

    /// <summary>
    /// 点击观看广告
    /// </summary>
    private void OnWatchAdsBtnClick()
    {
        // The overlay hides after a fixed 3 s whether or not the ad has finished. The coroutine
        // runs on GameMgr, so closing this popup does not stop it.
        GameMgr.Instance.StartCoroutine(WaitWatch());
        // adsUseId is the value SetWatchType last stored; until then it keeps its default.
        AndroidSdkInterface.watchAds(adsUseId, GameAdsType.AD_ASSIST);
    }
    /// <summary>
    /// 等待观看
    /// </summary>
    /// <returns></returns>
    private IEnumerator WaitWatch()
    {
        UIManager.Instance.ShowUI(UIViewID.COMMONLOAD_VIEW);
        yield return new WaitForSeconds(3);
        UIManager.Instance.HideUI(UIViewID.COMMONLOAD_VIEW);
    }
}
