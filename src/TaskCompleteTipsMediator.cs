/*
 * Drives the pop-up shown when a daily task or an achievement is completed: a completion message
 * body is cached, one of two panels is filled from it, and the task red point is raised. The
 * daily-task panel closes itself after three seconds. The achievement panel shows a single reward
 * icon and count, and offers a share button. Sharing opens the share-detail view with a callback
 * that asks the server for the share reward. A successful share reply then opens the double-reward
 * view, built from the wages of the cached message, so that message must have been handled first.
 */
using DG.Tweening;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using Utils;
using Platform.Net;

/// <summary>
/// 任务完成页面中介
/// </summary>
public class TaskCompleteTipsMediator : Mediator, IMediator
{
    /// <summary>
    /// 数据类对象
    /// </summary>
    private HallProxy _proxy_hall;

    //缓存的任务完成奖励数据
    private TaskCompleteTipsMsgS2C useData;
    /// <summary>
    /// 获得指定数据类 页面的数据类
    /// </summary>
    /// <param name="mediatorName"></param>
    /// <param name="viewComponent"></param>
    public TaskCompleteTipsMediator(string mediatorName, object viewComponent) : base(mediatorName, viewComponent) { }

    /// <summary>
    /// 获取当前管理的UIPanel
    /// </summary>
    public TaskCompleteTipsView _view
    {
        get { return (TaskCompleteTipsView)ViewComponent; }
    }

    /// <summary>
    /// 接收UIPanel传过来的事件
    /// </summary>
    /// <param name="_dataReceive"></param>
    public override void HandleNotification(INotification _dataReceive)
    {
        // The share case reads useData.wages, so it depends on a completion message having been
        // handled earlier on this same mediator instance.
        switch (_dataReceive.Name)
        {
            case "MEDI_TASK_COMPLETE_TIPS":
                {
                    // Cached so the later share reply can build the double-reward data from the
                    // same wages.
                    useData = (TaskCompleteTipsMsgS2C)_dataReceive.Body;
                    ShowUIByType(useData);
                    // The task red point is raised on every completion message, whatever its type
                    // or reward.
                    SendNotification("MEDI_FUNCTION_RED_POINT", new RedPointInfo { task = 1 });
                    break;
                }
            case "MEDI_TASK_COMPLETE_TIPS_SHARE":
                {
                    // A code of 1 counts as success; any other code shows the network-error tip
                    // instead of the reward view.
                    if (((TaskCompleteTipsShareMsgS2C)_dataReceive.Body).code == 1)
                    {
                        GameMgr.Instance.ShowDoubleRewardView(GetDoubleRewardMsg(useData.wages));
                    }
                    else
                    {
                        (UIManager.Instance.ShowUI(UIViewID.TIP_VIEW) as TipView).TipStr = "网络错误";
                    }
                    break;
                }
        }
    }

    public override IList<string> ListNotificationInterests()
    {
        List<string> tempInterests = new List<string>();
        tempInterests.Add("MEDI_TASK_COMPLETE_TIPS_SHARE");

        return tempInterests;
    }
    /// <summary>
    /// 重写OnRegister方法，获取注册的另外一个UIPanel上的组件对象以用来监听，并添加什么时候开始监听某按钮的点击事件
    /// </summary>
    public override void OnRegister()
    {
        base.OnRegister();

        _proxy_hall = Facade.RetrieveProxy("HALL_PROXY") as HallProxy;

        //监听领取奖励的按钮监听
        _view.ButtonAddListening(_view.btnConfirm, OnSureBtnClick);
        // Buttons are wired here because PureMVC runs OnRegister from RegisterMediator, which the
        // view calls at the end of OnInit after assigning btnConfirm and btnShareGame.
        _view.ButtonAddListening(_view.btnShareGame, OnShareBtnClick);
        // Both panels start hidden; only ShowUIByType turns one of them back on.
        InitUI();
    }
    public void InitUI()
    {
        Reset();
    }
    /// <summary>
    /// 确认领取奖励
    /// </summary>
    private void OnSureBtnClick()
    {
        // Shared by the confirm button, the three-second timer in ShowUIByType and the share
        // button.
        UIManager.Instance.HideUI(UIViewID.TASKCOMPLETETIPS_VIEW);
    }
    /// <summary>
    /// 获取奖励的类型
    /// </summary>
    /// <param name="_msgData"></param>
    public void ShowUIByType(TaskCompleteTipsMsgS2C _msgData)
    {
        // Only TASK uses the daily-task panel; any other tasktype value is shown as an
        // achievement.
        if (_msgData.data.tasktype == (int)TaskType.TASK)
        {
            _view.transTaskPanel.gameObject.SetActive(true);
            _view.textCompTaskContent.text = _msgData.data.taskdesc;
            // A zero-length scale tween with a three-second delay serves as a timer. On completion
            // it closes the view, unless the achievement panel has been activated in the meantime.
            _view.viewRoot.transform.DOScale(Vector3.one, 0f).SetDelay(3f).OnComplete(() =>
            {
                if (!_view.transAchievePanel.gameObject.activeSelf)
                {
                    OnSureBtnClick();
                }
            });
        }
        else
        {
            _view.transAchievePanel.gameObject.SetActive(true);
            // The reward row is switched on first, and is switched off again only when there are
            // no wages or no positive count.
            _view.imageCompShareReward.transform.parent.gameObject.SetActive(true);
            _view.textCompAchieveContent.text = _msgData.data.taskdesc;
            if (_msgData.wages != null)
            {
                int iconID = 0;
                double num = 0;
                // Only one reward is shown, picked in the order catbi, yugan, plerice; for example
                // catbinum 0 and yugannum 20 shows the yugan icon with 20.
                if (_msgData.wages.catbinum > 0)
                {
                    iconID = _msgData.wages.catbi;
                    num = _msgData.wages.catbinum;
                }
                else if (_msgData.wages.yugannum > 0)
                {
                    iconID = _msgData.wages.yugan;
                    num = _msgData.wages.yugannum;
                }
                else if (_msgData.wages.plericenum > 0)
                {
                    iconID = _msgData.wages.plerice;
                    num = _msgData.wages.plericenum;
                }
                else
                {
                    // With no positive count, iconID and num stay 0; the icon and text below are
                    // still assigned, but their row is hidden.
                    _view.imageCompShareReward.transform.parent.gameObject.SetActive(false);
                }
                _view.imageCompShareReward.sprite = Resources.Load<Sprite>("Icon/RewardIcon/" + iconID);
                _view.textCompShareReward.text = Tools.UnitConversion(num);
            }
            else
            {
                // OnShareBtnClick compares the reward text against this "0" before it requests the
                // share reward.
                _view.textCompShareReward.text = "0";
                _view.imageCompShareReward.transform.parent.transform.gameObject.SetActive(false);
            }
        }
    }
    /// <summary>
    /// 重置
    /// </summary>
    private void Reset()
    {
        _view.transAchievePanel.gameObject.SetActive(false);
        _view.transTaskPanel.gameObject.SetActive(false);
    }

    /// <summary>
    /// 点击分享
    /// </summary>
    private void OnShareBtnClick()
    {
        // The share view is opened before the notification carrying the callback is sent, and this
        // pop-up then closes itself at once.
        UIManager.Instance.ShowUI(UIViewID.SHAREDETAIL_VIEW);
        Facade.SendNotification("USE_SHARE_DETAIL_VIEW", new ShareDetailViewData
        {
            actionCallBack = () =>
            {
                // The share-reward request is sent only when ShowUIByType left a value other than
                // "0" in the reward text.
                if (_view.textCompShareReward.text != "0")
                {
                    GetCatMessageC2S msg = new GetCatMessageC2S()
                    {
                        userid = GlobalData.UserName
                    };
                    NetMgr.Instance.SendBuff<GetCatMessageC2S>(MsgNoC2S.C2S_TASKCOMPLTE_SHAREMSG.GetHashCode(),
                        msg, 0, false);
                }
            }
        });
        OnSureBtnClick();
    }

    /// <summary>
    /// 领取双倍奖励界面使用的数据
    /// </summary>
    /// <returns></returns> 
    private DoubleRewardMsgVO GetDoubleRewardMsg(TaskCompleteTipsReward data)
    {
        // The reward is shown without the double option. On confirm, one COMMON_ADDCOIN
        // notification is sent for each positive yugan or catbi count; plerice is listed but sends
        // no notification.
        DoubleRewardMsgVO _doubleRewardVO = new DoubleRewardMsgVO
        {
            IsDoubleReward = false,
            confirmCallBack = () =>
            {
                //由于双倍奖励界面是固定预制体 不能有动态传入的参数  这里还是发消息 收到获得预知猫币的奖励信息 更新数量
                if (data.yugannum > 0)
                {
                    CoinItem coinItem = new CoinItem { type = CatCoinType.YUGAN };
                    Facade.SendNotification("COMMON_ADDCOIN", coinItem);
                }
                if (data.catbinum > 0)
                {
                    CoinItem coinItem = new CoinItem { type = CatCoinType.CATBI };
                    Facade.SendNotification("COMMON_ADDCOIN", coinItem);
                }
            }
        };

        // Items are added in the order yugan, catbi, plerice, even when a count is zero.
        _doubleRewardVO.rewardList.Add(new DoubleRewardItemData(data.yugan, data.yugannum));
        _doubleRewardVO.rewardList.Add(new DoubleRewardItemData(data.catbi, data.catbinum));
        _doubleRewardVO.rewardList.Add(new DoubleRewardItemData(data.plerice, data.plericenum));

        return _doubleRewardVO;
    }
}
