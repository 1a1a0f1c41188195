/*
 * Runs the lucky cat window. OnShow either plays the first-time guide, which slides the lucky cat
 * button across the screen until the player taps it, or shows the reward read from HallProxy. The
 * get button starts an ad and hides the window. When the ad-success notification arrives for the
 * lucky cat ad, the stored reward is sent to the server and shown in the reward view, and its
 * confirm plays the coin animation. rewardList carries the reward from ViewInfo to both later
 * steps.
 */
using System.Collections.Generic;
using Platform.Net;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using Utils;

public class LuckyCatMediator : Mediator
{
    private HallProxy hallProxy;

    private LoginProxy loginProxy;
    /// <summary>
    /// Holds at most one entry, because ViewInfo clears it before adding the chosen reward.
    /// </summary>
    private List<DoubleRewardItemData> rewardList = new List<DoubleRewardItemData>();

    public LuckyCatMediator(string mediatorName, object viewComponent) : base(mediatorName, viewComponent)
    {
    }

    private LuckyCatView View
    {
        get { return (LuckyCatView)ViewComponent; }
    }

    public override IList<string> ListNotificationInterests()
    {
        IList<string> list = new List<string>();
        list.Add("MEDI_SUCCESS_WATCHADS");
        return list;
    }

    public override void HandleNotification(INotification notification)
    {
        string name = notification.Name;
        switch (name)
        {
            case "MEDI_SUCCESS_WATCHADS":
                RequestLuckyCatReward();
                break;
        }
    }


    public override void OnRegister()
    {
        hallProxy = ApplicationFacade.Instance.RetrieveProxy("HALL_PROXY") as HallProxy;
        loginProxy = ApplicationFacade.Instance.RetrieveProxy("LOGIN_PROXY") as LoginProxy;
        View.ButtonAddListening(View.GetButton, OnGetRewardBtnClick);
        View.ButtonAddListening(View.CloseButton, OnCloseBtnClick);
        View.ButtonAddListening(View.LuckyCatButton, OnLuckyCatClick);
    }

    public void OnShow()
    {
        // A luckycatguide value of 1 marks the guide as done; any other value replays it.
        if (loginProxy.luckycatguide == 1)
        {
            ViewInfo();
        }
        else
        {
            NewbieGuide();
        }
    }

    private void OnLuckyCatClick()
    {
        FinishNewbieGuide request =
            new FinishNewbieGuide() {userid = GlobalData.UserName, guildtype = 1};
        // Tells the server the guide is finished and sets the local flag, so the next OnShow skips
        // the guide.
        NetMgr.Instance.SendBuff((short)MsgNoC2S.C2S_LUCKYCATGUIDE, request);
        loginProxy.luckycatguide = 1;
        ViewInfo();
    }

    private void NewbieGuide()
    {
        View.Guide.SetActive(false);
        View.LuckyCatButton.gameObject.SetActive(true);
        View.Background.SetActive(false);
        // Disabled while it slides in, so taps during the move are ignored; the tween's completion
        // enables it again.
        View.LuckyCatButton.enabled = false;
        float ScreenWidth = Screen.width / 2f;
        float currentHeight = View.LuckyCatButton.transform.localPosition.y;
        // Starts 200 units beyond half the screen width to the left, e.g. a 1080-wide screen gives
        // x = -740. It then moves linearly to x 0 over six seconds.
        View.LuckyCatButton.transform.localPosition = new Vector3(-(ScreenWidth + 200), currentHeight, 0);
        View.LuckyCatButton.transform.DOLocalMoveX(0, 6f).SetEase(Ease.Linear).OnComplete(delegate
        {
            View.Guide.SetActive(true);
            View.LuckyCatButton.enabled = true;
        });
    }


    private void ViewInfo()
    {
        View.Guide.SetActive(false);
        View.LuckyCatButton.gameObject.SetActive(false);
        View.Background.SetActive(true);
        ItemNmber reward = new ItemNmber();
        LuckyCatRequestDataS2C luckyCatMsg = hallProxy.LuckyCatRewardData;
        // With no reward data the method returns before rewardList is cleared, so any earlier
        // entry stays.
        if (luckyCatMsg == null)
        {
            return;
        }

        // The first positive amount wins, in the order catbi, plerice, yugan; for example,
        // catbinum 0 and plericenum 30 picks plerice with 30.
        if (luckyCatMsg.catbinum > 0)
        {
            reward.ID = luckyCatMsg.catbi;
            reward.Value = luckyCatMsg.catbinum;
        }
        else if (luckyCatMsg.plericenum > 0)
        {
            reward.ID = luckyCatMsg.plerice;
            reward.Value = luckyCatMsg.plericenum;
        }
        else if (luckyCatMsg.yugannum > 0)
        {
            reward.ID = luckyCatMsg.yugan;
            reward.Value = luckyCatMsg.yugannum;
        }
        else
        {
            // With no positive amount it falls back to ID 20001 with value 0, which
            // GetLuckyCatReward later rejects because num is below 1.
            reward.ID = 20001;
            reward.Value = 0;
        }

        Sprite rewardIcon = Platform.Utils.ResourcesMgr.Instance.GetIcon("UI" + reward.ID, 2);
        Sprite currencyIcon = Platform.Utils.ResourcesMgr.Instance.GetIcon(reward.ID.ToString(), 1);
        InitInfo(rewardIcon, currencyIcon, reward.Value);
        rewardList.Clear();
        rewardList.Add(new DoubleRewardItemData(reward.ID, reward.Value));
    }

    private void InitInfo(Sprite rewardIcon, Sprite currencyIcon, double number)
    {
        View.RewardIcon.sprite = rewardIcon;
        View.CurrencyIcon.sprite = currencyIcon;
        View.CurrencyNumber.text = Utils.Tools.UnitConversion(number);
    }

    private void OnGetRewardBtnClick()
    {
        AndroidSdkInterface.watchAds(AdsUseId.LuckyCat, GameAdsType.AD_ASSIST);
        // The window hides at once; the reward is handled later, when the ad-success notification
        // arrives.
        UIManager.Instance.HideUI(UIViewID.LUCKYCAT_VIEW);
    }

    private void RequestLuckyCatReward()
    {
        // Checks the current ad id, so success notifications for ads started for other uses do not
        // grant this reward.
        if (GlobalData.currentAdsID == AdsUseId.LuckyCat)
        {
            GetLuckyCatReward();
        }
    }

    private void GetLuckyCatReward()
    {
        if (rewardList.Count == 0 || rewardList[0].num < 1)
        {
            TipView view = UIManager.Instance.ShowUI(UIViewID.TIP_VIEW) as TipView;
            view.TipStr = "招财猫奖励不能为空！";
            Debug.Log("招财猫奖励不能为空");
            return;
        }

        GetLuckyCatReward luckyCatRewardReq = new GetLuckyCatReward() {userid = GlobalData.UserName};
        // The ID picks which amount field carries the value; an ID outside the three cases sends
        // the request with no amount field assigned.
        switch (rewardList[0].iconID)
        {
            case 20001:
                luckyCatRewardReq.yugannum = rewardList[0].num;
                break;
            case 20002:
                luckyCatRewardReq.catbinum = rewardList[0].num;
                break;
            case 20003:
                luckyCatRewardReq.plericenum = rewardList[0].num;
                break;
        }

        NetMgr.Instance.SendBuff<GetLuckyCatReward>((short)MsgNoC2S.C2S_LUCKYCATGETREWARD, luckyCatRewardReq);
        DoubleRewardMsgVO doubleRewardMsg = new DoubleRewardMsgVO()
        {
            IsDoubleRewardTitle = false,
            IsDoubleReward = false,
            confirmCallBack = Confirm,
            rewardList = rewardList
        };
        GameMgr.Instance.ShowDoubleRewardView(doubleRewardMsg);
    }

    private void Confirm()
    {
        CoinAnimatView view = UIManager.Instance.ShowUI(UIViewID.COINANIMAT_VIEW) as CoinAnimatView;
        // Maps reward IDs 20001 to 20003 to SetView's second argument, 1 to 3; any other ID leaves
        // the coin view unset.
        switch (rewardList[0].iconID)
        {
            case 20001:
                view.SetView(rewardList[0].num, 1);
                break;
            case 20002:
                view.SetView(rewardList[0].num, 2);
                break;
            case 20003:
                view.SetView(rewardList[0].num, 3);
                break;
        }
    }

    private void OnCloseBtnClick()
    {
        UIManager.Instance.HideUI(UIViewID.LUCKYCAT_VIEW);
    }
}
