/*
 * Drives the main hall screen as a PureMVC mediator. On registration it opens the hall view, wires
 * its buttons to handlers, and starts timers for the lucky-cat check and the rolling fish counter.
 * Hall, login and global data feed the labels. The notifications listed in
 * ListNotificationInterests are routed through HandleNotification to refresh user info, speed-up
 * state, upgrade cost, red points, coin pickups and the offline reward. Ad results arrive as
 * MEDI_SUCCESS_WATCHADS and are dispatched on GlobalData.currentAdsID. The displayed fish count,
 * the speed-up timer id and the held offline reward sit in fields that several handlers read and
 * reset.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using PureMVC.Patterns;
using UnityEngine;
using UnityEngine.UI;
using Utils;
using UnityEngine.Events;
using Platform.Utils;
using Platform.Net;

/*****大厅界面中介者*****/
public class HallMediator : Mediator
{
    private HallProxy hallProxy;
    private LoginProxy loginProxy;

    /**抽奖猫的刷新时间（时间间隔）**/
    private int CurrentLuckyCatRefreshTime = 0;
    /**右边按钮是否打开**/
    private bool is_RightBtsOpen = false;
    /**加速计时器**/
    private int accTimeId;
    /***抽奖猫判断定时器Id***/
    private int LuckyCatConditionTimer;
    /***鱼的旧的数目***/
    private double oldFishCount = 0;
    /***前5次猫信息***/
    private List<CatMessage> catMessages;
    /***离线奖励***/
    private double offlineaward = 0;
    /// <summary>
    /// Id of the timer that writes the close countdown into CloseOfflineViewTimeText; set by
    /// ShowOfflineAward and cancelled by either reward button.
    /// </summary>
    private int offlineTextTimeId;
    /// <summary>
    /// Id of the timer that closes the offline reward panel by itself; both reward buttons test it
    /// for non-zero before cancelling the two offline timers.
    /// </summary>
    private int closeOfflineViewTimeId;
    /// <summary>
    /// Assigned by OnPackegeButtonClick right before RefreshCatCoin starts, because that coroutine
    /// fades this image and needs it set.
    /// </summary>
    private Image headBgImage;
    /// <summary>
    /// Number of LuckyCatCondition ticks skipped before a reward check: 200 before the first check,
    /// then 60 after each cat is shown.
    /// </summary>
    private int startTime = 200;
    public HallMediator(string mediatorName, object viewComponent) : base(mediatorName, viewComponent)
    {}

    public HallMgr View
    {
        get
        {
            // The view component given to the constructor must be a HallMgr, or this cast throws
            // InvalidCastException on first access.
            return (HallMgr)ViewComponent;
        }
    }

    public override void OnRegister()
    {
        base.OnRegister();
        is_RightBtsOpen = true;
        // Both proxies must already be registered; the as-casts give null otherwise, and the next
        // line would then throw.
        hallProxy = ApplicationFacade.Instance.RetrieveProxy("HALL_PROXY") as HallProxy;
        loginProxy = ApplicationFacade.Instance.RetrieveProxy("LOGIN_PROXY") as LoginProxy;
        // Takes the list the proxy exposes now; RefreshOneStepUpgradeNeedFishCount fetches it
        // again before each use.
        catMessages = hallProxy.catMessageDataList;

        /**打开大厅界面**/
        View.HallView = (HallView)UIManager.Instance.ShowUI(UIViewID.HALL_VIEW);
        /**初始化界面点击事件**/
        View.HallView.ButtonAddListening(View.HallView.HeadButton, HeadButtonClick);
        View.HallView.ButtonAddListening(View.HallView.SignButton, SignButtonClick);
        View.HallView.ButtonAddListening(View.HallView.LuckButton, LuckButtonClick);
        View.HallView.ButtonAddListening(View.HallView.TaskButton, TaskButtonClick);
        View.HallView.ButtonAddListening(View.HallView.MailButton, MailButtonClick);
        View.HallView.ButtonAddListening(View.HallView.FeedbackBtn, FeedbackButtonClick);
        View.HallView.ButtonAddListening(View.HallView.PhotoButton, PhotoButtonClick);
        View.HallView.ButtonAddListening(View.HallView.CatViewButton, OnCatViewBtnClick);
        View.HallView.ButtonAddListening(View.HallView.AccelerateButton, OnAccelerateButtonClick);
        View.HallView.ButtonAddListening(View.HallView.LuckyCatButton, OnLuckyCatBtnClick);
        View.HallView.ButtonAddListening(View.HallView.FishAddButton, OnAddFishBtnClick);
        View.HallView.ButtonAddListening(View.HallView.OfflineawardBtn, OnofflineawardBtnClick);
        View.HallView.ButtonAddListening(View.HallView.CloseOfflineawardBtn, OnCloseOfflineAwardBtnClick);
        // Created and then paused at once, so the lucky-cat check runs only after a
        // MEDI_HALL_LUCKYCATMOVE notification resumes it; LuckyCatCondition pauses it again when
        // it shows a cat.
        LuckyCatConditionTimer = Timer.Instance.AddDeltaTimer(1f, 0, 0f, LuckyCatCondition);
        Timer.Instance.PauseTimer(LuckyCatConditionTimer);
		//开始计时器,5秒增加一次角色钱
        Timer.Instance.AddDeltaTimer(5f, 0, 5f, RefreshFishCount); 
        // Needs View.HallView, so it must come after ShowUI has assigned the hall view above.
        View.HallView.FunctionManager.RefreshFunctionModule();
        //新增代码
        View.HallView.ButtonAddListening(View.HallView.PackageButton, OnPackegeButtonClick);

        //获取家具
        View.HallView.ButtonAddListening(View.HallView.WorkBtn, OnWorkBtnClick);
        View.HallView.ButtonAddListening(View.HallView.ArrangementBtn, OnArrangementBtnClick);
        View.HallView.ButtonAddListening(View.HallView.GetFurnitureBtn, OnGetFurnitureBtnClick);

        //舒适度
        View.HallView.ButtonAddListening(View.HallView.ComfortableBtn, OnComfortableBtnClick);
        View.HallView.ButtonAddListening(View.HallView.ComfortableMaskBtn, OnComfortableMaskBtnClick);

        View.HallView.ButtonAddListening(View.HallView.GuideBtn, OnGuideBtnClick);

        View.HallView.ButtonAddListening(View.HallView.InvitationBtn, OnInvitationBtnClick);
        View.HallView.ButtonAddListening(View.HallView.FriendBtn, OnFriendBtnClick);
    }

    private void OnComfortableBtnClick()
    {
        // The bonus percent is comfortableTotal / 20 * 100, that is five times the comfort value:
        // a comfort of 30 shows +150%.
        View.HallView.ComfortableAddText.text = string.Format("舒适度：{0}\n当前挂机收益+{1}%", GlobalData.comfortableTotal, GlobalData.comfortableTotal * 1f / 20f * 100f);
        View.HallView.ComfortableNumObj.SetActive(true);
        // The mask button is shown with the popup so that a tap anywhere closes it through
        // OnComfortableMaskBtnClick.
        View.HallView.ComfortableMaskBtn.gameObject.SetActive(true);
    }

    private void OnComfortableMaskBtnClick()
    {
        View.HallView.ComfortableNumObj.SetActive(false);
        View.HallView.ComfortableMaskBtn.gameObject.SetActive(false);
    }

    private void OnPackegeButtonClick()
    {
        View.HallView.PackageView.SetActive(false);

        // Points the particle mover at the CatRes node beside the cat coin label, so the effect
        // travels to the coin display.
        View.parMove.GetComponent<ParMove>().target = View.HallView.CatText.transform.parent.Find("CatRes");
        View.parMove.gameObject.SetActive(true);
        headBgImage = View.HallView.LevelText.transform.parent.Find("HeadBg/MessagaeBg").GetComponent<Image>();
        // Started on GameMgr because a Mediator is not a MonoBehaviour and cannot run a coroutine
        // itself.
        GameMgr.Instance.StartCoroutine(RefreshCatCoin());
    }

    IEnumerator RefreshCatCoin()
    {
        // A transparent full-screen Image placed beside the view root blocks input for the two
        // seconds of the effect; it is destroyed at the end.
        GameObject mask = new GameObject();
        mask.gameObject.AddComponent<Image>().color = Color.clear;
        mask.transform.SetParent(View.HallView.viewRoot.transform.parent);
        mask.GetComponent<RectTransform>().sizeDelta = new Vector2(Screen.width, Screen.height);
        mask.transform.localPosition = Vector3.zero;

        Animator resAni = View.HallView.CatText.transform.parent.Find("CatRes").GetComponent<Animator>();
        Image icon = resAni.transform.Find("icon").GetComponent<Image>();
        Image othericon = resAni.transform.Find("coin").GetComponent<Image>();
        // Hold for one second, then dim the head background to half and hide both icons almost
        // instantly (0.01 s and 0.001 s tweens).
        yield return new WaitForSeconds(1f);
        headBgImage.DOFade(.5f, 0.01f);
        icon.DOFade(0, 0.001f);
        othericon.DOFade(0, 0.001f);

        yield return new WaitForSeconds(1f);
        headBgImage.DOFade(1f, 0.01f);
        othericon.DOFade(1f,0.001f);
        // After the second wait the icons return and coinEffect plays from its start, then the
        // label is updated from GlobalData.catCoinCount.
        resAni.Play("coinEffect", 0, 0);
        icon.DOFade(1f, 0.001f);
        View.HallView.CatText.text = GlobalData.catCoinCount.ToString();

        UnityEngine.Object.Destroy(mask.gameObject);
        // The guide head view opens only after the mask is gone, so it can take input.
        UIManager.Instance.ShowUI(UIViewID.GUIDEHEAD_VIEW);
    }

    /// <summary>
    /// Double-offline-reward path. The single reward flies in at once, and the ad
    /// success handler then shows the reward again as the second half.
    /// </summary>
    private void OnofflineawardBtnClick()
    {
        // Hides the offer and flies in the single offlineaward amount before the ad starts, so the
        // base reward is shown even if the ad fails.
        View.HallView.OfflineawardObj.SetActive(false);
        (UIManager.Instance.ShowUI(UIViewID.COINANIMAT_VIEW) as CoinAnimatView).SetView(offlineaward, BonusType.YUGAN);
        // The countdown and auto-close timers are cancelled so the auto-close handler cannot fire
        // after the panel has been dealt with.
        if (closeOfflineViewTimeId != 0)
        {
            Timer.Instance.CancelTimer(offlineTextTimeId);
            Timer.Instance.CancelTimer(closeOfflineViewTimeId);
        }
        // The matching result comes back as MEDI_SUCCESS_WATCHADS with currentAdsID set to
        // OfflineRewardDouble, handled in SuccussWatchAds.
        AndroidSdkInterface.watchAds(AdsUseId.OfflineRewardDouble,GameAdsType.AD_ASSIST);

        
    }

    /// <summary>
    /// Runs on the close button and also as the auto-close timer callback from ShowOfflineAward,
    /// five seconds after the panel opens.
    /// </summary>
    private void OnCloseOfflineAwardBtnClick()
    {
        // Parks the amount in offsetFishCount; RefreshCoinItemView zeroes it again when a YUGAN
        // coin item is credited.
        GlobalData.offsetFishCount = offlineaward;
        CoinAnimatView coinView = UIManager.Instance.ShowUI(UIViewID.COINANIMAT_VIEW) as CoinAnimatView;
        coinView.SetView(offlineaward, BonusType.YUGAN);

        View.HallView.OfflineawardObj.SetActive(false);
        if (closeOfflineViewTimeId != 0)
        {
            Timer.Instance.CancelTimer(offlineTextTimeId);
            Timer.Instance.CancelTimer(closeOfflineViewTimeId);
        }
    }

    private void OnUseDtaEditorClick()
    {
        View.HallView.userDataEditPanel.gameObject.SetActive(true);
    }

    public override void OnRemove()
    {
        base.OnRemove();
    }

    public override IList<string> ListNotificationInterests()
    {
        // Every name here has a matching case in HandleNotification; a name added here without a
        // case is received and ignored.
        var notificationList = new List<string>();
        notificationList.Add("MEDI_HALL_REFRESHUSERINFO");
        notificationList.Add("MEDI_HALL_LUCKYCATMOVE");
        notificationList.Add("MEDI_SUCCESS_WATCHADS");
        notificationList.Add("MEDI_QUILKBACK_INFO");
        notificationList.Add("MEDI_USER_UNLOCKFUNCMSG");
        notificationList.Add("MEDI_REFREASH_UPGRADENEEDFISH");
        notificationList.Add("MEDI_FUNCTION_RED_POINT");
        notificationList.Add("MEDI_TASK_COMPLETE_TIPS");
        notificationList.Add("COMMON_ADDCOIN");
        notificationList.Add("MEDI_SHOW_PACKAGE");
        notificationList.Add("MEDI_HALL_GIFTADSBACK");
        notificationList.Add("MEDI_INIT_ARRANGEMENTFURNITUREVIEW");
        notificationList.Add("MEDI_WASTER");
        notificationList.Add("SHOW_OFFLINE_VIEW");
        notificationList.Add("MEDI_FURNITURE_VIEW");
        return notificationList;
    }

    public override void HandleNotification(PureMVC.Interfaces.INotification notification)
    {
        switch (notification.Name)
        {
            case "MEDI_HALL_REFRESHUSERINFO":
                RefreshUserInfo();
                break;
            case "MEDI_HALL_LUCKYCATMOVE":
                // Resumes the paused lucky-cat check timer created in OnRegister.
                Timer.Instance.RecoverTimer(LuckyCatConditionTimer);
                break;
            case "MEDI_SUCCESS_WATCHADS":
                SuccussWatchAds();
                break;
            case "MEDI_QUILKBACK_INFO":
                RefreshQuilkView();
                break;
            case "MEDI_USER_UNLOCKFUNCMSG":
                UIManager.Instance.HideUI(UIViewID.TASK_VIEW);
                View.HallView.FunctionManager.UnLockFunction();
                break;
            case "MEDI_REFREASH_UPGRADENEEDFISH":
                RefreshOneStepUpgradeNeedFishCount();
                break;
            case "MEDI_FUNCTION_RED_POINT":
                View.HallView.FunctionManager.RefreshRedPoint((RedPointInfo)notification.Body);
                break;
            case "MEDI_TASK_COMPLETE_TIPS":
                UIManager.Instance.ShowUI(UIViewID.TASKCOMPLETETIPS_VIEW);
                // The tips view is opened first, then this same notification is handed straight to
                // the mediator registered as TASK_COMPLETE_TIPS_MEDIATOR.
                TaskCompleteTipsMediator taskMediator = ApplicationFacade.Instance.RetrieveMediator("TASK_COMPLETE_TIPS_MEDIATOR") as TaskCompleteTipsMediator;
                taskMediator.HandleNotification(notification);
                break;
            case "COMMON_ADDCOIN":
                RefreshCoinItemView(notification.Body as CoinItem);
                break;
            case "MEDI_SHOW_PACKAGE":
                View.HallView.PackageView.transform.Find("background/Text").GetComponent<Text>().text = GlobalData.catCoinCount.ToString();
                View.HallView.PackageView.SetActive(true);
                break;
            case "MEDI_HALL_GIFTADSBACK":
                GiftAdsCallBack adsCallBack = notification.Body as GiftAdsCallBack;
                // Keeps only the latest callback; SuccussWatchAds calls it once for a GiftReward
                // ad and then clears it.
                this.GiftAdsCallBack = adsCallBack.callBack;
                break;
            case "MEDI_INIT_ARRANGEMENTFURNITUREVIEW":
                FurnitureMagage.Instance.RefreshFurnitureValue();
                FurnitureMagage.Instance.FurnitureReset();
                break;
            case "MEDI_WASTER":
                // The body must be a boxed double, or the unboxing cast throws.
                View.WasterHander((double)notification.Body);
                break;
            case "SHOW_OFFLINE_VIEW":
                ShowOfflineAward();
                break;
            case "MEDI_FURNITURE_VIEW":
                View.StateSet();
                break;
        }
    }

    #region private method
    /***获取猫所需要的金币***/
    private double GetUpgradeCatNeedFish(int catId, int catLevel)
    {
        // double.Parse throws FormatException if upconsumecount is not a number.
        return double.Parse(ResourcesMgr.Instance.GetUpgradeMessage(catId, catLevel).upconsumecount);
    }
    //已解锁的最低等级猫升级钱数显示
    void RefreshOneStepUpgradeNeedFishCount()
    {
        catMessages = hallProxy.catMessageDataList;
        // -1 means no unlocked cat and Int32.MaxValue means every unlocked cat is at level 300;
        // both hide the cost label.
        if (GetLowUpgradeId() == -1 || GetLowUpgradeId() == int.MaxValue)
        {
            View.HallView.UpgradeFishCountTs.gameObject.SetActive(false);
            return;
        }
        View.HallView.UpgradeFishCountTs.gameObject.SetActive(true);
        int idex = GetLowUpgradeId();
        string needFishText = Tools.UnitConversion(GetUpgradeCatNeedFish(catMessages[idex].catid, catMessages[idex].catlevel), 2);
        // Shifts the label left by 5 units per character from a base of -10, so a 6-character cost
        // sits at x = -40.
        View.HallView.UpgradeFishCountTs.localPosition = new Vector2(-10 - 5 * needFishText.Length, View.HallView.UpgradeFishCountTs.localPosition.y);
        View.HallView.UpgradeNeedFish.text = needFishText;
    }

    /* 返回已解锁未满级的最低等级猫的下标
     * -1 已满级或未解锁
     * int_MaxValue 均为MAX级
     */
    int GetLowUpgradeId()
    {
        // Returns the index of the unlocked cat below level 300 with the cheapest upgrade. With no
        // unlocked cats it returns -1; if cats are unlocked but none qualifies it returns
        // Int32.MaxValue.
        int retNum = -1;
        int unLockNum = 0;
        for (int i = 0; i < catMessages.Count; i++)
        {
            if (catMessages[i].state == 1)
                unLockNum++;
        }
        if (unLockNum == 0)
        {
            return retNum;
        }
        double minVal = Double.MaxValue;
        bool isAllMax = true;
        for (int i = 0; i < catMessages.Count; i++)
        {
            if (catMessages[i].catlevel == 300)
                continue;
            // Because of >=, the later cat wins a tie. With costs 100, 80, 80 on three unlocked
            // cats, index 2 is returned.
            if (catMessages[i].state == 1 && minVal >= GetUpgradeCatNeedFish(catMessages[i].catid, catMessages[i].catlevel))
            {
                minVal = GetUpgradeCatNeedFish(catMessages[i].catid, catMessages[i].catlevel);
                retNum = i;
                isAllMax = false;
            }
        }
        if (isAllMax)
        {
            return Int32.MaxValue;
        }
        return retNum;
    }
    /***刷新加速的时间倒计时***/
    private void RefreshAccTime()
    {
        // Shows the current value first, then counts down one second. The floor of 0 keeps the
        // display at zero until RefreshQuilkView cancels the timer.
        View.HallView.AcceleratingTimeText.text = TimeHandle.Instance.ParseSecond(GlobalData.accTime);
        GlobalData.accTime = GlobalData.accTime > 0 ? --GlobalData.accTime : 0;
    }
    /**切换视频完成刷新界面**/
    private void RefreshQuilkView()
    {
        /**进入加速状态**/
        if (!GlobalData.isAccState)
        {
            // Entering speed-up starts a 300-second countdown and swaps the speed-up button for
            // the running indicator.
            GlobalData.isAccState = !GlobalData.isAccState;
            GlobalData.accTime = 300;
            View.HallView.AccelerateButton.gameObject.SetActive(false);
            View.HallView.AccelerateingObj.SetActive(true);
            View.HallView.AccelerateText.text = Tools.UnitConversion(GlobalData.fishAddCountPerFive, 2) + "/秒";
            accTimeId = Timer.Instance.AddTimer(1f, 0, 0f, RefreshAccTime);
        }
        else /**取消加速状态**/
        {
            GlobalData.isAccState = false;
            GlobalData.accTime = 0;
            View.HallView.AccelerateButton.gameObject.SetActive(true);
            View.HallView.AccelerateingObj.SetActive(false);
            View.HallView.AccelerateText.text = Tools.UnitConversion(GlobalData.fishAddCountPerFive, 2) + "/秒";
            Timer.Instance.CancelTimer(accTimeId);
            // Resetting the id to 0 lets RefreshUserInfo start a new countdown timer if accTime is
            // positive later.
            accTimeId = 0;
        }
        // The cat models' pop text follows the new speed-up flag in both branches.
        CatModelManager.Instance.SetItemsPopText(GlobalData.isAccState);
    }

    /**刷新用户信息**/
    private void RefreshUserInfo()
    {

        UIManager.Instance.SetRawImageHeadIcon(View.HallView.HeadImage, GlobalData.UserName, GlobalData.ImageUrl);
        View.HallView.LevelText.text = string.Format("{0}", GlobalData.playerLevel);
        View.HallView.AccelerateText.text = Tools.UnitConversion(GlobalData.fishAddCountPerFive, 2) + "/秒";
        View.HallView.AccelerateButton.gameObject.SetActive(!GlobalData.isAccState);
        View.HallView.AccelerateingObj.SetActive(GlobalData.isAccState);
        // Resyncs the displayed count to the stored total; RefreshFishCount then advances this
        // local copy between refreshes.
        oldFishCount = GlobalData.fishCountTotal;
        View.HallView.FishNumberText.text = Tools.UnitConversion(GlobalData.fishCountTotal, 2);
        View.HallView.ComfortableText.text = GlobalData.comfortableTotal.ToString();
        View.HallView.CatText.text = GlobalData.catCoinCount.ToString();

        // The accTimeId check prevents a second countdown timer when user info is refreshed during
        // a running speed-up.
        if (GlobalData.accTime > 0 && accTimeId == 0)
        {
            accTimeId = Timer.Instance.AddTimer(1f, 0, 0f, RefreshAccTime);
        }
        CheckRedPoint();

    }

    void ShowOfflineAward()
    {
        // The amount moves into the local field and the global is zeroed, so a repeated
        // SHOW_OFFLINE_VIEW does not reopen the panel for the same reward.
        if (GlobalData.offlineaward > 0)
        {
            View.HallView.OfflineawardText.text = Tools.UnitConversion(GlobalData.offlineaward, 2);
            View.HallView.OfflineawardObj.SetActive(true);
            offlineaward = GlobalData.offlineaward;
            GlobalData.offlineaward = 0;
            //离线奖励自动关闭定时器
            closeOfflineViewTimeId = Timer.Instance.AddDeltaTimer(5f, 1, 5f, OnCloseOfflineAwardBtnClick);
            int offlineTime = 5;
            // The lambda captures offlineTime, so the decrement persists between calls and
            // successive ticks show 5, 4, 3 and so on.
            offlineTextTimeId = Timer.Instance.AddDeltaTimer(1f, 5, 0f, () =>
            {
                View.HallView.CloseOfflineViewTimeText.text = "" + offlineTime;
                offlineTime--;
            });
        }
    }

    void CheckRedPoint()
    {
        bool noRedPoint = true;
        int unlockCatNum = 0;
        for (int i = 0; i < catMessages.Count; i++)
        {
            if (catMessages[i].state == 1)
                unlockCatNum++;
            // Any cat in state 2 clears noRedPoint; the next line sets it back when unlocked cats
            // already fill catHouseCount. With 3 houses, 2 unlocked cats and one in state 2 the
            // dot shows; with 3 unlocked it does not.
            noRedPoint &= catMessages[i].state != 2;
        }
        noRedPoint |= unlockCatNum >= GlobalData.catHouseCount;
        if (noRedPoint)
        {
            // This notification reaches this mediator's own HandleNotification, which passes the
            // info to FunctionManager.RefreshRedPoint.
            ApplicationFacade.Instance.SendNotification("MEDI_FUNCTION_RED_POINT", new RedPointInfo() { cat = 0 });
        }
        else
        {
            ApplicationFacade.Instance.SendNotification("MEDI_FUNCTION_RED_POINT", new RedPointInfo() { cat = 1 });
        }
    }

    void RefreshFishCount()
    {
        // Only the display copy grows here; GlobalData.fishCountTotal is not changed, so the label
        // is an estimate until the next user info refresh.
        oldFishCount += GlobalData.fishAddCountPerFive;
        View.HallView.FishNumberText.text = Tools.UnitConversion(oldFishCount, 2);
        View.HallView.TextAnimator.SetTrigger("play");
    }
    #endregion

    #region 按钮点击方法

    /**头像按钮点击**/
    private void HeadButtonClick()
    {
        // Opens the profile view, then asks the server for profile data for the current user.
        UIManager.Instance.ShowUI(UIViewID.PERSONMSG_VIEW);
        PersonMsgC2S t = new PersonMsgC2S();
        t.userid = GlobalData.UserName;
        NetMgr.Instance.SendBuff<PersonMsgC2S>(MsgNoC2S.C2S_PERSONMSG.GetHashCode(), t, 0);
    }
    /**签到按钮点击**/
    private void SignButtonClick()
    {
        UIManager.Instance.ShowUI(UIViewID.SIGN_VIEW);
    }
    /**抽奖按钮点击**/
    private void LuckButtonClick()
    {
        UIManager.Instance.ShowUI(UIViewID.LOTTERY_VIEW);
    }
    /**任务按钮点击**/
    private void TaskButtonClick()
    {
        UIManager.Instance.ShowUI(UIViewID.TASK_VIEW);
    }
    /**邮件按钮点击**/
    private void MailButtonClick()
    {
        UIManager.Instance.ShowUI(UIViewID.MAIL_VIEW);
        MailMsgC2S t = new MailMsgC2S();
        t.userid = GlobalData.UserName;
        NetMgr.Instance.SendBuff<MailMsgC2S>(MsgNoC2S.C2S_MAIL.GetHashCode(), t, 0);
    }
    /**反馈按钮点击**/
    private void FeedbackButtonClick()
    {
        UIManager.Instance.ShowUI(UIViewID.FEEDBACK_VIEW);
    }
    /**照片按钮点击**/
    private void PhotoButtonClick()
    {
        // The photo button opens the user data edit panel.
        OnUseDtaEditorClick();
    }

    /**增加鱼按钮点击**/
    private void OnAddFishBtnClick()
    {
        GetCatCoinView getFishView = UIManager.Instance.ShowUI(UIViewID.GETCATCOIN_VIEW) as GetCatCoinView;
        /**获取鱼类型界面设置**/
        getFishView.SetWatchType(AdsUseId.ResGift, GetFishType.COIN_GIFT);
    }

    /**猫按钮点击**/
    public void OnCatViewBtnClick()
    {
        UIManager.Instance.ShowUI(UIViewID.CAT_VIEW);
    }
    /**加速按钮点击**/
    public void OnAccelerateButtonClick()
    {
        GetCatCoinView getFishView = UIManager.Instance.ShowUI(UIViewID.GETCATCOIN_VIEW) as GetCatCoinView;
        /**获取鱼类型界面设置**/
        getFishView.SetWatchType(AdsUseId.AddSpeed, GetFishType.COIN_DOUBLE);
    }
    /***视频播放成功***/
    private void SuccussWatchAds()
    {
        // Each ad result is matched to its request through GlobalData.currentAdsID. The first two
        // branches reset it to NONE before acting.
        if (GlobalData.currentAdsID == AdsUseId.AddSpeed)
        {
            GlobalData.currentAdsID = AdsUseId.NONE;
            // The speed-up start time goes to the server as a timestamp string; the reply is
            // MEDI_QUILKBACK_INFO, which toggles the speed-up state in RefreshQuilkView.
            long startTimeStamp = TimeHandle.Instance.GetTimeStamp();
            QuilkMsgC2S t = new QuilkMsgC2S();
            t.userid = GlobalData.UserName;
            t.starttime = startTimeStamp.ToString();
            NetMgr.Instance.SendBuff<QuilkMsgC2S>(MsgNoC2S.C2S_QUICK.GetHashCode(), t, 0);
            UIManager.Instance.HideUI(UIViewID.GETCATCOIN_VIEW);
        }
        else if(GlobalData.currentAdsID == AdsUseId.OfflineRewardDouble)
        {
            GlobalData.currentAdsID = AdsUseId.NONE;

            DoubleRewardMsgVO data = new DoubleRewardMsgVO();
            data.IsDoubleRewardTitle = true;
            data.IsDoubleReward = false;
            // The offline amount is shown again as the ad bonus. The first half already flew in
            // from OnofflineawardBtnClick.
            data.rewardList.Add(new DoubleRewardItemData(20001, offlineaward));
            // The confirm callback replays the coin fly-in for the same offlineaward amount.
            data.confirmCallBack = delegate ()
            {
                CoinAnimatView coinView = UIManager.Instance.ShowUI(UIViewID.COINANIMAT_VIEW) as CoinAnimatView;
                coinView.SetView(offlineaward, BonusType.YUGAN);
            };
            DoubleRewardView doubleRewardView = UIManager.Instance.ShowUI(UIViewID.DOUBLEREWARD_VIEW) as DoubleRewardView;
            doubleRewardView.data = data;
        }
        else if (GlobalData.currentAdsID == AdsUseId.GiftReward)
        {
            // A null check, because no callback exists unless MEDI_HALL_GIFTADSBACK arrived first;
            // clearing it afterwards makes each stored callback run at most once.
            if (GiftAdsCallBack != null)
            {
                GiftAdsCallBack();
                GiftAdsCallBack = null;
            }
        }
    }

    /// <summary>
    /// Set through MEDI_HALL_GIFTADSBACK and consumed by the GiftReward branch of SuccussWatchAds.
    /// </summary>
    private Action GiftAdsCallBack;

    void RefreshCoinItemView(CoinItem item)
    {
        switch (item.type)
        {
            case CatCoinType.YUGAN:
                // Type 1 means fish: the landed part is credited and the pending offset cleared.
                // Type 2 means cat coins.
                GlobalData.offsetFishCount = 0;
                // The stored total and the display copy grow by the same amount, so the rolling
                // display stays aligned with the credited fish.
                GlobalData.fishCountTotal += item.value;
                oldFishCount += item.value;
                View.HallView.FishNumberText.text = Tools.UnitConversion(oldFishCount, 2);
                View.HallView.TextAnimator.SetTrigger("play");
                break;
            case CatCoinType.CATBI:
                // Cat coins are whole numbers, so the value is truncated to int: a value of 2.9
                // adds 2.
                GlobalData.catCoinCount += (int)item.value;
                View.HallView.CatText.text = GlobalData.catCoinCount.ToString();
                View.HallView.CatText.GetComponent<Animator>().SetTrigger("play");
                break;
        }
    }

    #region 抽奖猫
    /**抽奖猫按钮点击**/
    private void OnLuckyCatBtnClick()
    {
        UIManager.Instance.ShowUI(UIViewID.LUCKYCAT_VIEW);
        // The moving cat is hidden once tapped, so a single appearance can open the lucky-cat view
        // only once.
        View.HallView.LuckyCatButton.gameObject.SetActive(false);
    }
    /**抽奖猫按钮,查询控制**/
    private void LuckyCatCondition()
    {
        // Each tick spends one unit of startTime first, so with 200 the reward check begins only
        // on the 201st tick.
        if (startTime > 0)
        {
            startTime--;
            return;
        }
        // A cat appears only when reward data is waiting and the hall is the open view; otherwise
        // the timer keeps polling.
        if (hallProxy.LuckyCatRewardData != null && UIManager.Instance.CurrentOpenUIViewID == UIViewID.HALL_VIEW)
        {
            Timer.Instance.PauseTimer(LuckyCatConditionTimer);
            // The value 1 of luckycatguide sends the cat walking across the screen; any other
            // value opens the lucky-cat view directly.
            if (loginProxy.luckycatguide == 1)
            {
                LuckyCatMove();
            }
            else
            {
                UIManager.Instance.ShowUI(UIViewID.LUCKYCAT_VIEW);
            }
            startTime = 60;
        }
    }

    /***抽奖猫从屏幕外向屏幕内移动***/
    private void LuckyCatMove()
    {
        // Integer division: on a screen 1080 wide the start and end points lie 840 units left and
        // right of centre.
        float screenWidth = Screen.width / 2 + 300;
        //是从左边进入还是右边进入
        int leftOrRight = 1;
        // Random.Range with int bounds excludes the upper bound, so this gives 1 or 2, an even
        // chance of entering from either side.
        if (UnityEngine.Random.Range(1, 3) == 1)
            leftOrRight = -1;
        screenWidth *= leftOrRight;
        // The x-scale of -leftOrRight flips the sprite to face its direction of travel.
        View.HallView.LuckyCatButton.transform.localScale = new Vector3(-leftOrRight, 1, 1);
        Vector3 enterForm = new Vector3(-screenWidth, View.HallView.LuckyCatButton.transform.localPosition.y, 0);
        View.HallView.LuckyCatButton.transform.localPosition = enterForm;
        // Kills any earlier tween so a cat still crossing does not fight the new movement.
        View.HallView.LuckyCatButton.transform.DOKill(false);
        View.HallView.LuckyCatButton.gameObject.SetActive(true);
        // The crossing takes 20 seconds, and the button hides itself at the far side unless it was
        // tapped first.
        View.HallView.LuckyCatButton.transform.DOLocalMoveX(screenWidth, 20f, false).OnComplete(delegate ()
        {
            View.HallView.LuckyCatButton.gameObject.SetActive(false);
        });
    }
    #endregion

    /// <summary>
    /// 在职场打工
    /// </summary>
    void OnWorkBtnClick()
    {
        UIManager.Instance.ShowUI(UIViewID.PARTTIME_VIEW);
        // The part-time guide shows only on the first visit; the flag is set before the guide
        // opens, so later clicks skip it.
        if (loginProxy.parttimeguide != 1)
        {
            loginProxy.parttimeguide = 1;
            UIManager.Instance.ShowUI(UIViewID.GUIDPARTIME_VIEW);
        }
    }

    /// <summary>
    /// 家具摆放界面
    /// </summary>
    void OnArrangementBtnClick()
    {
        UIManager.Instance.ShowUI(UIViewID.ARRAGEMENTFURNITURE_VIEW);
    }

    /// <summary>
    /// 家具获取界面
    /// </summary>
    void OnGetFurnitureBtnClick()
    {
        UIManager.Instance.ShowUI(UIViewID.GETFURNITURE_VIEW);
    }

    void OnGuideBtnClick()
    {
        UIManager.Instance.ShowUI(UIViewID.HANDBOOK_VIEW);
    }

    void OnInvitationBtnClick()
    {
        UIManager.Instance.ShowUI(UIViewID.SHARE_VIEW);
    }

    void OnFriendBtnClick()
    {
        UIManager.Instance.ShowUI(UIViewID.FRIEND_VIEW);
    }
    #endregion
}
