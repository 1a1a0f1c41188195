/*
 * Runs the clean and stroke interactions with a cat. A "MEDI_INTERACTIVE_INIT" notification resets
 * the widgets, shows the chosen cat model and sets up one of two screens: the clean screen waits
 * for the fish-cost confirm, while the stroke screen starts at once. A repeating timer polls the
 * hand widget's IsStroking flag, and each change starts or stops the cat animation and a progress
 * timer that adds 20 to a value from 0 to 100. Reaching 100 sends the clean or stroke request and
 * schedules the window to close; for stroking, a reward is shown once the window is gone.
 */
using System;
using System.Collections.Generic;
using Platform.Utils;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using UnityEngine;
using UnityEngine.SceneManagement;
using Utils;

public class InteractiveViewMediator : Mediator
{
    public InteractiveViewMediator(string mediatorName, object viewComponent) : base(mediatorName, viewComponent)
    {
    }

    private InteractiveView View
    {
        get { return (InteractiveView)ViewComponent; }
    }

    /// <summary>
    /// Local copy of the hand widget's flag, so the poller reacts only when it changes.
    /// </summary>
    private bool isStroking = false;

    /// <summary>
    /// Id of the progress timer started by PlayerInteractive and cancelled by PlayerLeave or
    /// OnRemove.
    /// </summary>
    private int TimerHander;

    /// <summary>
    /// Every assignment starts or stops the interaction, even when the value is unchanged.
    /// Assigning true again would add a second progress timer, which is why the poller compares
    /// before assigning.
    /// </summary>
    private bool IsStroking
    {
        get { return isStroking; }
        set
        {
            isStroking = value;
            if (isStroking)
            {
                PlayerInteractive();
            }
            else
            {
                PlayerLeave();
            }
        }
    }

    private Platform.Net.CatMessage currentCat;

    private LoginProxy loginProxy;

    private HallProxy hallProxy;

    public override void OnRegister()
    {
        base.OnRegister();
        loginProxy = ApplicationFacade.Instance.RetrieveProxy("LOGIN_PROXY") as LoginProxy;
        hallProxy = ApplicationFacade.Instance.RetrieveProxy("HALL_PROXY") as HallProxy;
        View.ButtonAddListening(View.backButton, OnCloseClick);
        View.ButtonAddListening(View.sureBtn, OncleanSureClick);

        // One poller is shared by both screens. While the view root is inactive it pauses itself;
        // the clean confirm and strokingView resume it with RecoverTimer.
        strokingUpdate = Utils.Timer.Instance.AddTimer(0.1f, 0, 0.1f, delegate
        {
            if (!View.viewRoot.activeSelf)
            {
                Utils.Timer.Instance.PauseTimer(strokingUpdate);
                return;
            }
            if (IsStroking != View.handBtnScript.IsStroking)
            {
                IsStroking = View.handBtnScript.IsStroking;
            }
        });
    }

    public override void OnRemove()
    {
        base.OnRemove();
        // Both timers are cancelled so that no callback touches the view after the mediator is
        // removed.
        Utils.Timer.Instance.CancelTimer(strokingUpdate);
        Utils.Timer.Instance.CancelTimer(TimerHander);
    }

    /// <summary>
    /// 猫咪交互处理
    /// </summary>
    private void PlayerInteractive()
    {
        //猫咪洗澡
        currentAnimator.SetTrigger("bath");

        //数值增加
        TimerHander = Utils.Timer.Instance.AddTimer(1f, 5, 1, AddValueHander);
    }

    /// <summary>
    /// 猫咪离开处理
    /// </summary>
    private void PlayerLeave()
    {
        //回复idle状态
        currentAnimator.SetTrigger("idle");

        // Cancelling the timer keeps the progress reached so far, so lifting the hand pauses
        // progress rather than resetting it.
        Utils.Timer.Instance.CancelTimer(TimerHander);
    }

    private float sliderValue = 0;

    /// <summary>
    /// Clamps the value at 100 and shows it on the slider as a fraction: 60 shows as 0.6, and 120
    /// is stored as 100. Reaching 100 stops the hand, shows the end animation and dispatches on
    /// viewType. Five additions of 20 from 0 finish the interaction.
    /// </summary>
    private float SliderValue
    {
        get { return sliderValue; }
        set
        {
            sliderValue = value;
            if (sliderValue > 100)
            {
                sliderValue = 100;
            }

            View.Slider.value = sliderValue / 100;
            if (sliderValue >= 100)
            {
                View.handBtnScript.StopHand();
                View.handObj.SetActive(false);
                View.EndAnimat.SetActive(true);
                switch (viewType)
                {
                    case "clean":
                        OnCleanFinshClick();
                        break;
                    case "stroking":
                        OnstrokingFinshClick();
                        break;
                }
            }
        }
    }

    private void AddValueHander()
    {
        SliderValue += 20f;
    }

    private string viewType;

    /// <summary>
    /// 猫洗澡后需要消耗鱼的数量
    /// </summary>
    private double fishCost;

    public void InitView(InteractiveItem item)
    {
        Init();
        viewType = item.viewType;
        // Hides the previous cat's model before the new one is chosen.
        if (View.currentCatObj != null)
        {
            View.currentCatObj.SetActive(false);
        }

        // List.Find returns null when no cat in the hall list has this id.
        currentCat = hallProxy.catMessageDataList.Find(p => p.catid == item.catId);
        try
        {
            // Models are indexed from cat id 10001, so catId 10003 selects index 2. If the index
            // falls outside catModelList, the exception is caught and ignored, and currentAnimator
            // keeps its previous value.
            View.currentCatObj = View.catModelList[item.catId - 10000 - 1];
            View.currentCatObj.SetActive(true);
            currentAnimator = View.currentCatObj.GetComponent<Animator>();
            currentAnimator.SetTrigger("idle");
        }
        catch (Exception)
        {
        }


        switch (item.viewType)
        {
            case "clean":
                cleanView();
                break;
            case "stroking":
                strokingView();
                break;
        }
    }

    private void cleanView()
    {
        View.handIcon.sprite = ResourcesMgr.Instance.GetIcon("CleanIcon", 3);
        View.SmallTitle.gameObject.SetActive(true);
        View.Description.text = "在猫咪身上滑动来清洁您的猫咪";
        View.sureBtn.gameObject.SetActive(true);
        SliderValue = 0;
        View.SmallTitle.text = "当前清洁度" + currentCat.cleanliness + "%。清洁度越低，挂机收益越低。";
        // The fish cost depends on the cat's id and current level, and is displayed through
        // UnitConversion.
        fishCost = ResourcesMgr.Instance.GetUpgradeMessage(currentCat.catid, currentCat.catlevel).cleanconsumecount;
        View.FishCostNumber.text = Utils.Tools.UnitConversion(fishCost);
    }

    private void OnCloseClick()
    {
        UIManager.Instance.HideUI(UIViewID.INTERACTIVE_VIEW);
        // Pausing the poller and calling PlayerLeave stop progress and return the cat to idle
        // whenever the window closes.
        Utils.Timer.Instance.PauseTimer(strokingUpdate);
        PlayerLeave();
    }

    private void OncleanSureClick()
    {
        // With too few fish, this opens the coin view instead and leaves the clean screen
        // unchanged.
        if (fishCost > GlobalData.fishCountTotal)
        {
            var view = UIManager.Instance.ShowUI(UIViewID.GETCATCOIN_VIEW) as GetCatCoinView;
            view.SetWatchType(AdsUseId.InsufficientRes, GetFishType.COIN_INSUFFICIENT);
            return;
        }

        View.sureBtn.gameObject.SetActive(false);

        View.Slider.gameObject.SetActive(true);
        View.Description.gameObject.SetActive(true);
        View.handObj.SetActive(true);
        // The back button stays hidden while cleaning runs; OnCleanFinshClick shows it again.
        View.backButton.gameObject.SetActive(false);
        Utils.Timer.Instance.RecoverTimer(strokingUpdate);
    }


    private void OnCleanFinshClick()
    {
        // The clean request goes out as soon as progress reaches 100; the window then closes
        // through a timer that calls OnCloseClick.
        hallProxy.CleanRequest(currentCat.id, currentCat.catid);
        View.Description.gameObject.SetActive(false);
        View.Slider.gameObject.SetActive(false);
        View.backButton.gameObject.SetActive(true);
        View.background.SetActive(false);
        Utils.Timer.Instance.AddTimer(0, 1, 1.5f, OnCloseClick);
    }

    private void strokingView()
    {
        View.handIcon.sprite = ResourcesMgr.Instance.GetIcon("StrockingIcon", 3);
        View.SmallTitle.gameObject.SetActive(false);
        View.Description.text = "在猫咪身上滑动来抚摸您的猫咪";
        View.Description.gameObject.SetActive(true);
        View.Slider.gameObject.SetActive(true);
        View.handObj.SetActive(true);
        SliderValue = 0;
        Utils.Timer.Instance.RecoverTimer(strokingUpdate);
    }

    private void OnstrokingFinshClick()
    {
        View.Description.gameObject.SetActive(false);
        View.Slider.gameObject.SetActive(false);
        hallProxy.StrokingRequest(currentCat.id, currentCat.catid);
        Utils.Timer.Instance.AddTimer(0, 1, 1f, OnCloseClick);

        int timerId = 0;
        // Polls until the close has deactivated the view root, then cancels itself and shows the
        // stroke reward, so the reward view appears only after this window is hidden.
        timerId = Utils.Timer.Instance.AddTimer(0.1f, 15, 0.1f, delegate
        {
            if (!View.viewRoot.activeSelf)
            {
                Utils.Timer.Instance.CancelTimer(timerId);
                StrokingReward();
            }
        });
    }

    private void StrokingReward()
    {
        List<DoubleRewardItemData> rewardList = new List<DoubleRewardItemData>();
        TouchCatMessage currentTouchCatMessage = ResourcesMgr.Instance.GetTouchCatMessage(currentCat.catlevel);
        // Only rewards with a positive amount are listed; for example, yugannum 0 with coinnum 50
        // gives a single coin entry.
        if (currentTouchCatMessage.yugannum > 0)
        {
            rewardList.Add(new DoubleRewardItemData(currentTouchCatMessage.yugan, currentTouchCatMessage.yugannum));
        }

        if (currentTouchCatMessage.coinnum > 0)
        {
            rewardList.Add(new DoubleRewardItemData(currentTouchCatMessage.coin, currentTouchCatMessage.coinnum));
        }

        if (currentTouchCatMessage.expnum > 0)
        {
            rewardList.Add(new DoubleRewardItemData(currentTouchCatMessage.exp, currentTouchCatMessage.expnum));
        }

        DoubleRewardMsgVO doubleRewardMsg = new DoubleRewardMsgVO()
        {
            IsDoubleReward = false,
            rewardList = rewardList
        };
        GameMgr.Instance.ShowDoubleRewardView(doubleRewardMsg);
    }

    public override IList<string> ListNotificationInterests()
    {
        IList<string> list = new List<string>();
        list.Add("MEDI_INTERACTIVE_INIT");
        return list;
    }

    public override void HandleNotification(INotification notification)
    {
        string name = notification.Name;
        switch (name)
        {
            case "MEDI_INTERACTIVE_INIT":
                //初始化界面
                InitView((InteractiveItem)notification.Body);
                break;
        }
    }

    private Animator currentAnimator;

    /// <summary>
    /// 抚摸数值增长
    /// </summary>
    private int strokingUpdate;

    /// <summary>
    /// Returns every widget to its default state, all hidden except the back button and background.
    /// Each InitView therefore starts from the same state however the last session ended.
    /// </summary>
    public void Init()
    {
        View.SmallTitle.gameObject.SetActive(false);
        View.Description.gameObject.SetActive(false);
        View.handObj.SetActive(false);
        View.Slider.gameObject.SetActive(false);
        View.sureBtn.gameObject.SetActive(false);
        View.EndAnimat.SetActive(false);
        View.backButton.gameObject.SetActive(true);
        View.background.SetActive(true);
    }
}
