/*
 * Drives the lottery panel. The proxy's free-draw count is shown on each init notification. A
 * one-second repeating timer shows the proxy's next refresh time while the panel is visible. Draw
 * results come back as notifications that play the machine animation and build the reward rows.
 * The animation's "shake" event opens a reward dialog that offers an ad for a doubled reward. Both
 * free-draw ads and double-reward ads return through the shared ad-success notification, which is
 * routed by GlobalData.currentAdsID. rewardList is filled by Init and read later by the dialogs
 * and the coin animation, so a draw must be processed before they open.
 */
using Platform.Net;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Utils;

public class ActivitiesPlayViewMediator : Mediator
{
    /// <summary>
    /// Handle of the countdown timer. It is paused while the panel is hidden, resumed in ShowUI and
    /// cancelled in OnRemove.
    /// </summary>
    private int refreshTimerId;
    private ActivitiesPlayView View => (ActivitiesPlayView)ViewComponent;

    private ActivitiesPlayProxy activitiesPlayProxy;

    /// <summary>
    /// Rewards of the most recent processed draw, rebuilt on each Init. The same list instance is
    /// handed to the reward dialogs, so they see it by reference.
    /// </summary>
    private List<DoubleRewardItemData> rewardList = new List<DoubleRewardItemData>();

    public ActivitiesPlayViewMediator(string mediatorName, object viewComponent) : base(mediatorName, viewComponent)
    {

    }

    public override void OnRegister()
    {
        base.OnRegister();

        // The proxy is looked up once here, so every later handler assumes it was registered under
        // this name before the mediator.
        activitiesPlayProxy = ApplicationFacade.Instance.RetrieveProxy("LOTTER_PROXY") as ActivitiesPlayProxy;
        View.ButtonAddListening(View.BackButton, OnBackBtnClick);
        View.ButtonAddListening(View.DrawButton, OnDrawBtnClick);
        View.ButtonAddListening(View.CloseButton, OnCloseBtnClick);

        // The "shake" animation event calls AnimatorCallBack, which is how the reward dialog is
        // reached after LuckyDrawHander plays the clip.
        View.MachineaAnimator.gameObject.AddComponent<AddAnimatorEvent>().AddEvent(View.MachineaAnimator, "shake", AnimatorCallBack, 1f);

        // The tick pauses itself rather than cancelling while the root is inactive, so ShowUI can
        // resume the same handle. It cancels only when the text reference is gone.
        refreshTimerId = Timer.Instance.AddTimer(1, 0, 1, () =>
            {
                if (!View.viewRoot.activeSelf)
                {
                    Timer.Instance.PauseTimer(refreshTimerId);
                    return;
                }

                if (View.RefreshTimeText == null)
                {
                    Timer.Instance.CancelTimer(refreshTimerId);
                    return;
                }

                View.RefreshTimeText.text = TimeChange(activitiesPlayProxy.NextRefreshTime);
            });
    }

    /// <summary>
    /// The timer is cancelled after base cleanup so no tick touches the view once the mediator is
    /// gone.
    /// </summary>
    public override void OnRemove()
    {
        base.OnRemove();
        Timer.Instance.CancelTimer(refreshTimerId);
    }

    public override IList<string> ListNotificationInterests()
    {
        return new List<string>() {
            "MEDI_LOTTERYINFO_INIT",
            "MEDI_LOTTERLUCKKYDRAW_FREE",
            "MEDI_LOTTERLUCKKYDRAW_WATCHADS",
            "MEDI_SUCCESS_WATCHADS"
        };
    }

    public override void HandleNotification(INotification notification)
    {
        switch (notification.Name)
        {
            case "MEDI_LOTTERYINFO_INIT":
                RefreshInfo();
                break;
            case "MEDI_LOTTERLUCKKYDRAW_FREE":
                FreeLuckyDrawHander((int)notification.Body);
                break;
            case "MEDI_LOTTERLUCKKYDRAW_WATCHADS":
                LuckyDrawHander();
                break;
            case "MEDI_SUCCESS_WATCHADS":
                SuccussWatchback();
                break;
        }
    }

    private void RefreshInfo()
    {
        // Only the current free count is read from the proxy; the 10 after the slash is fixed
        // text.
        View.CurrentFreeNumberText.text = activitiesPlayProxy.CurrentFreeNumber + "/10次";
        if (activitiesPlayProxy.CurrentFreeNumber > 0)
        {
            View.Tip.SetActive(false);
        }
        else
        {
            View.Tip.SetActive(true);
        }
    }
    /// <summary>
    /// Splits seconds by integer division and remainders. For example, 3725 gives hour 1, remainder
    /// 125, 2 minutes and 5 seconds, which is "01:02:05". The "00" format pads to two digits but
    /// does not cut, so 100 hours print as "100".
    /// </summary>
    private string TimeChange(int second)
    {
        int hour = second / 3600;
        second %= 3600;
        int mm = second / 60;
        second %= 60;
        return hour.ToString("00") + ":" + mm.ToString("00") + ":" + second.ToString("00");
    }

    private void OnBackBtnClick()
    {
        UIManager.Instance.HideUI(UIViewID.LOTTERY_VIEW);
    }

    /// <summary>
    /// Sends the draw request and disables the button until a timer re-enables it, so repeated taps
    /// can't fire several requests at once.
    /// </summary>
    private void OnDrawBtnClick()
    {
        TurnRequestC2S turnRequest = new TurnRequestC2S();
        turnRequest.userid = GlobalData.UserName;
        NetMgr.Instance.SendBuff(MsgNoC2S.C2S_LOTTERREQUEST.GetHashCode(), turnRequest, 0, false);
        View.DrawButton.enabled = false;
        Timer.Instance.AddTimer(0, 1, 1, () =>
        {
            View.DrawButton.enabled = true;
        });
    }

    /// <summary>
    /// Plays the clip, sound and input mask first. Init then fills the reward rows from the proxy's
    /// stored result before the animation event opens the dialog.
    /// </summary>
    private void LuckyDrawHander()
    {
        View.MachineaAnimator.Play("shake");
        GameMgr.Instance.StartCoroutine(AudioSystem.Instance.PlayEffectAudio("MusicRes/lottery"));
        View.Mask.SetActive(true);
        Init();

    }

    /// <summary>
    /// A body of 1 draws at once. Any other value starts a free-lottery ad, and the request is sent
    /// only after the ad-success notification arrives.
    /// </summary>
    private void FreeLuckyDrawHander(int data)
    {
        if (data == 1)//直接免费公开
        {
            LuckyDrawHander();
        }
        else//广告免费公开
        {
            AndroidSdkInterface.watchAds(AdsUseId.FreeLottery, GameAdsType.AD_ASSIST);
        }
    }

    /// <summary>
    /// Called by the animation event. After a 1.5 second timer the egg is hidden and the
    /// double-reward offer opens: confirming goes to the ad, cancelling collects the plain reward.
    /// </summary>
    private void AnimatorCallBack()
    {
        View.Black_mask.SetActive(true);
        View.EggAnim.SetActive(true);

        Timer.Instance.AddTimer(0, 1, 1.5F, () => {
            View.EggAnim.SetActive(false);
            DoubleRewardMsgVO vo = new DoubleRewardMsgVO();
            vo.IsDoubleRewardTitle = false;
            vo.IsDoubleReward = true;
            vo.confirmCallBack = OnWatchBtnClick;
            vo.cancelCallBack = OnCloseBtnClick;
            vo.rewardList = rewardList;
            GameMgr.Instance.ShowDoubleRewardView(vo);

        });
    }

    /// <summary>
    /// Clears every overlay, then picks the coin animation style from the first reward's icon id:
    /// 20001 maps to 1, 20002 to 2 and 20003 to 3. Any other id opens the animation view without
    /// calling SetView.
    /// </summary>
    void OnCloseBtnClick()
    {
        View.Mask.SetActive(false);
        View.Black_mask.SetActive(false);
        View.EggAnim.SetActive(false);
        View.Dialogs.SetActive(false);

        CoinAnimatView animatView =UIManager.Instance.ShowUI(UIViewID.COINANIMAT_VIEW) as CoinAnimatView;
        switch(rewardList[0].iconID)
        {
            case 20001:
                animatView.SetView(rewardList[0].num, 1);
           
                break;
            case 20002:
                animatView.SetView(rewardList[0].num, 2);
         
                break;
            case 20003:
                animatView.SetView(rewardList[0].num, 3);
       
                break;
        }
    }

    /// <summary>
    /// Overlays are closed right after the ad starts. The doubled reward is handled later in
    /// GetReward_double when the ad reports success.
    /// </summary>
    private void OnWatchBtnClick()
    {
        AndroidSdkInterface.watchAds(AdsUseId.LotteryReward_double, GameAdsType.AD_ASSIST);

        View.Mask.SetActive(false);
        View.Black_mask.SetActive(false);
        View.EggAnim.SetActive(false);
        View.Dialogs.SetActive(false);
    }
    /// <summary>
    /// With no stored result, only the mask is lifted and rewardList keeps the previous draw.
    /// </summary>
    void Init()
    {
        if (activitiesPlayProxy.LotteryRewardData == null)
        {
            View.Mask.SetActive(false);
            Debug.Log("奖励为空");
            return;
        }
        TurnRequestDataS2C data = activitiesPlayProxy.LotteryRewardData;
        // Up to three rows are built in a fixed order, and any count of zero or less is skipped.
        // For example, catbinum 0 and yugannum 5 yield one row for yugan.
        List<ItemNmber> items = new List<ItemNmber>();
        if (data.catbinum > 0)
        {
            ItemNmber itemNmber = new ItemNmber()
            {
                ID = data.catbi,
                Value = data.catbinum
            };
            items.Add(itemNmber);
        }
        if (data.yugannum > 0)
        {
            ItemNmber itemNmber = new ItemNmber()
            {
                ID = data.yugan,
                Value = data.yugannum
            };
            items.Add(itemNmber);
        }
        if (data.plericenum > 0)
        {
            ItemNmber itemNmber = new ItemNmber()
            {
                ID = data.plerice,
                Value = data.plericenum
            };
            items.Add(itemNmber);
        }

        PrizeDataInit(items);

        // rewardList is replaced only after the UI rows are built, and it mirrors the same items
        // in the same order.
        rewardList.Clear();
        for(int i=0;i<items.Count;i++)
        {
            rewardList.Add(new DoubleRewardItemData(items[i].ID, items[i].Value));
        }
    }

    void PrizeDataInit(List<ItemNmber> items)
    {
        // Destroy is deferred to the end of the frame, so the old rows are still children while
        // the loop runs. Counting childCount here therefore stays stable.
        for (int i = 0; i < View.RewardList.childCount; i++)
            GameObject.Destroy(View.RewardList.GetChild(i).gameObject);
        for (int i = 0; i < items.Count; i++)
        {
            var obj = GameObject.Instantiate(View.RewardItem, View.RewardList);
            // Two icons come per item: the "UI"-prefixed key with type 2 for the prize, and the
            // bare id with type 1 for the coin.
            var prizeSprite = Platform.Utils.ResourcesMgr.Instance.GetIcon("UI" + items[i].ID, 2);
            var coinSprite = Platform.Utils.ResourcesMgr.Instance.GetIcon("" + items[i].ID, 1);
            obj.transform.Find("prizeIcon").GetComponent<Image>().sprite = prizeSprite;
            obj.transform.Find("coinIcon").GetComponent<Image>().sprite = coinSprite;
            obj.transform.Find("coinNumber").GetComponent<Text>().text = Tools.UnitConversion(items[i].Value, 2);
            obj.SetActive(true);
        }
    }

    /// <summary>
    /// Only the two lottery ad ids are handled, and each resets currentAdsID to NONE so a later
    /// success notification isn't applied twice. Other ids are left untouched for other listeners.
    /// </summary>
    void SuccussWatchback()
    {
        switch(GlobalData.currentAdsID)
        {
            case AdsUseId.LotteryReward_double:
                GetReward_double();
                GlobalData.currentAdsID = AdsUseId.NONE;
                break;
            case AdsUseId.FreeLottery:
                GetFreeLottery();
                GlobalData.currentAdsID = AdsUseId.NONE;
                break;
        }   
    }

    void GetFreeLottery()
    {
        TurnRequestC2S turnRequestC2S = new TurnRequestC2S() {
            userid = GlobalData.UserName
        };
        NetMgr.Instance.SendBuff(MsgNoC2S.C2S_LOTTERREQUESTADS.GetHashCode(), turnRequestC2S, 0, false);
    }
    /// <summary>
    /// Requests the doubling from the server and shows the dialog in its doubled-title form. Its
    /// confirm button runs OnCloseBtnClick, which plays the coin animation from rewardList.
    /// </summary>
    void GetReward_double()
    {
        TurnRequestC2S turnRequestC2S = new TurnRequestC2S()
        {
            userid = GlobalData.UserName
        };
        NetMgr.Instance.SendBuff(MsgNoC2S.C2S_LOTTERREWARDDOUBLE.GetHashCode(), turnRequestC2S, 0, false);

        DoubleRewardMsgVO vo = new DoubleRewardMsgVO();
        vo.IsDoubleRewardTitle = true;
        vo.IsDoubleReward = false;
        vo.confirmCallBack = OnCloseBtnClick;
        vo.rewardList = rewardList;
        GameMgr.Instance.ShowDoubleRewardView(vo);
    }

    /// <summary>
    /// Requests fresh lottery data and resumes the countdown timer that the tick paused while the
    /// panel was hidden.
    /// </summary>
    public void ShowUI()
    {
        ActivitiesPlayMsgC2S msg = new ActivitiesPlayMsgC2S()
        {
            userid = GlobalData.UserName
        };
        NetMgr.Instance.SendBuff(MsgNoC2S.C2S_LOTTERDATE.GetHashCode(), msg, 0, false);
        Timer.Instance.RecoverTimer(refreshTimerId);
        View.tipText.gameObject.SetActive(false);
    }

}
