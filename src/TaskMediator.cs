/*
 * Runs the task centre, where three tabs share one scrolling list filtered from the cached server
 * task list by whichever tab title is active. A new list from the server redraws the list and
 * updates the global task red point. Tapping an item stores that item and sends a claim request. A
 * successful reply opens a reward view: achievements get a plain one, while daily tasks offer an
 * ad whose success leads to a double-reward request and a second view. Each later step reads the
 * stored item, so a tap must set it first.
 */
using Platform.Net;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// 任务中心中介
/// </summary>
public class TaskMediator : Mediator, IMediator
{
    /// <summary>
    /// 数据类对象
    /// </summary>
    private TaskProxy _proxy;

    /// <summary>
    /// 缓存的数据
    /// </summary>
    private TaskMsgS2C taskListData;

    //当前操作数据  领取奖励 还是 观看广告
    private TaskMsgData currentOperateData;
    /// <summary>
    /// 获得指定数据类 页面的数据类
    /// </summary>
    /// <param name="mediatorName"></param>
    /// <param name="viewComponent"></param>
    public TaskMediator(string mediatorName, object viewComponent) : base(mediatorName, viewComponent) { }

    /// <summary>
    /// 获取当前管理的UIPanel
    /// </summary>
    public TaskView _view
    {
        get { return (TaskView)ViewComponent; }
    }

    /// <summary>
    /// 重写OnRegister方法
    /// </summary>
    public override void OnRegister()
    {
        base.OnRegister();
        // The proxy sends both the claim and double-claim requests; it is looked up only once,
        // here, so it must already be registered under TASK_PROXY.
        _proxy = Facade.RetrieveProxy("TASK_PROXY") as TaskProxy;

        //各种按钮的监听
        _view.ButtonAddListening(_view.BtnTask, OnTaskBtnClick);
        _view.ButtonAddListening(_view.BtnYAchieve, OnYGAchieveBtnClick);
        _view.ButtonAddListening(_view.BtnMAchieveBtn, OnMBAchieveBtnClick);
        _view.ButtonAddListening(_view.BtnClose, OnCloseBtnClick);
    }
    /// <summary>
    /// 刷新页面
    /// </summary>
    public void InitUI()
    {
        // Opening always starts on the daily-task tab and redraws from the cached list, which
        // stays the previous one until a refresh notification replaces it.
        OnTaskBtnClick();
    }
    /// <summary>
    /// 接收UIPanel传过来的事件
    /// </summary>
    /// <param name="_dataGet"></param>
    public override void HandleNotification(INotification _dataGet)
    {
        switch (_dataGet.Name)
        {
            //获取到 每日任务列表
            case "MEDI_TASK_REFRESHLIST":
                {
                    //假如有数据改变 就刷新 数据不变的情况下不做刷新
                    if (taskListData != (TaskMsgS2C)_dataGet.Body)
                    {
                        // Only a body that differs by != from the cached one replaces it and
                        // redraws the list; the global red point below is sent either way.
                        taskListData = (TaskMsgS2C)_dataGet.Body;
                        RefreshScrollView();
                    }
                    //红点
                    RefreshRedPoint();
                    break;
                }
            //领取奖励
            case "MEDI_TASK_OPERATE":
                {
                    // A data value of 1 is success; any other value shows a failure dialog and no
                    // reward.
                    if (((TaskOperateS2C)_dataGet.Body).data == 1)
                    {
                        // Achievements open the plain reward view with false for
                        // IsDoubleRewardTitle; every other type goes through GetTaskRewardMsg,
                        // which offers the ad.
                        if (currentOperateData.tasktype == (int)TaskType.MAchieve || currentOperateData.tasktype == (int)TaskType.YAchieve)
                        {
                            GameMgr.Instance.ShowDoubleRewardView(GetDoubleRewardMsg(false));
                        }
                        else
                        {
                            GameMgr.Instance.ShowDoubleRewardView(GetTaskRewardMsg());
                        }
                    }
                    else
                    {
                        GameMgr.Instance.ShowMsgDialogView(DialogType.ALERT, "操作失败！", "请稍后再试！", null, null);
                    }
                    break;
                }
            //观看广告后领取双倍奖励
            case "MEDI_TASK_OPERATE_DOUBLE":
                {
                    // This is the reply to SendBuff_GetDoubleReward in SuccussWatchAds; on success
                    // the reward view opens with the double title.
                    if (((TaskOperateS2C)_dataGet.Body).data == 1)
                    {
                        GameMgr.Instance.ShowDoubleRewardView(GetDoubleRewardMsg(true));
                    }
                    else
                    {
                        (UIManager.Instance.ShowUI(UIViewID.TIP_VIEW) as TipView).TipStr = "操作失败!";
                    }
                    break;
                }
            case "MEDI_SUCCESS_WATCHADS":
                {
                    SuccussWatchAds();
                    break;
                }
        }
    }

    public override IList<string> ListNotificationInterests()
    {
        List<string> tempInterests = new List<string>();
        tempInterests.Add("MEDI_TASK_REFRESHLIST");
        tempInterests.Add("MEDI_TASK_OPERATE");
        tempInterests.Add("MEDI_TASK_OPERATE_DOUBLE");
        tempInterests.Add("MEDI_SUCCESS_WATCHADS");
        return tempInterests;
    }
    #region 广告回调
    /// <summary>
    /// 调用SDK接口回调
    /// </summary>
    private void SuccussWatchAds()
    {
        // Acts only when the current ad id is TaskReward_double. Resetting it to NONE before
        // sending means a second success notification for the same ad sends nothing.
        if (GlobalData.currentAdsID == AdsUseId.TaskReward_double)
        {
            UIManager.Instance.HideUI(UIViewID.DOUBLEREWARD_VIEW);
            GlobalData.currentAdsID = AdsUseId.NONE;
            // Sends the same type and counts as the first claim, read again from
            // currentOperateData.
            _proxy.SendBuff_GetDoubleReward(currentOperateData.type, currentOperateData.plericenum, currentOperateData.catbinum, currentOperateData.yugannum);
        }
    }
    #endregion

    #region 领取奖励相关的方法
    /// <summary>
    /// 领取双倍奖励页使用的数据
    /// </summary>
    /// <returns></returns>
    private DoubleRewardMsgVO GetDoubleRewardMsg(bool IsDoubleRewardTitle = true)
    {
        // No double option is offered. Confirming plays the coin tween without the plerice part,
        // and only yugan and catbi are listed.
        DoubleRewardMsgVO _doubleRewardVO = new DoubleRewardMsgVO
        {
            IsDoubleReward = false,
            IsDoubleRewardTitle = IsDoubleRewardTitle,
            confirmCallBack = () =>
            {
                PlayRewardTween(false);
            }
        };
        _doubleRewardVO.rewardList.Add(new DoubleRewardItemData(currentOperateData.yugan, currentOperateData.yugannum));
        _doubleRewardVO.rewardList.Add(new DoubleRewardItemData(currentOperateData.catbi, currentOperateData.catbinum));

        return _doubleRewardVO;
    }

    /// <summary>
    /// 双倍奖励使用的数据
    /// </summary>
    /// <returns></returns>
    private DoubleRewardMsgVO GetTaskRewardMsg()
    {
        // Cancelling keeps the plain reward and plays the full tween, including plerice.
        // Confirming starts the ad, whose success returns through MEDI_SUCCESS_WATCHADS.
        DoubleRewardMsgVO _doubleRewardVO = new DoubleRewardMsgVO
        {
            cancelCallBack = () =>
            {
                PlayRewardTween();
            }
        };
        _doubleRewardVO.confirmCallBack = () =>
        {
            AndroidSdkInterface.watchAds(AdsUseId.TaskReward_double, GameAdsType.AD_ASSIST);
        };
        _doubleRewardVO.rewardList.Add(new DoubleRewardItemData(currentOperateData.yugan, currentOperateData.yugannum));
        _doubleRewardVO.rewardList.Add(new DoubleRewardItemData(currentOperateData.catbi, currentOperateData.catbinum));
        _doubleRewardVO.rewardList.Add(new DoubleRewardItemData(currentOperateData.plerice, currentOperateData.plericenum));

        return _doubleRewardVO;
    }

    /// <summary>
    /// 领取奖励动效
    /// </summary>
    /// <param name="needExp">是否产生经验动效</param>
    private void PlayRewardTween(bool needExp = true)
    {
        // Each positive count adds one animation, with 1 passed for yugan, 2 for catbi and 3 for
        // plerice; plerice is skipped when needExp is false. For example, yugannum 50, catbinum 0
        // and plericenum 10 with needExp true calls SetView(50,1) and SetView(10,3).
        CoinAnimatView coinAnimatView = UIManager.Instance.ShowUI(UIViewID.COINANIMAT_VIEW) as CoinAnimatView;
        if (currentOperateData.yugannum > 0)
        {
            coinAnimatView.SetView(currentOperateData.yugannum, 1);
        }
        if (currentOperateData.catbinum > 0)
        {
            coinAnimatView.SetView(currentOperateData.catbinum, 2);
        }
        if (currentOperateData.plericenum > 0 && needExp)
        {
            coinAnimatView.SetView(currentOperateData.plericenum, 3);
        }
    }
    #endregion

    #region 任务点击事件
    /// <summary>
    /// 切换任务界面
    /// </summary>
    private void OnTaskBtnClick()
    {
        // The active title object serves as the tab state that RefreshScrollView reads, so this
        // handler and the other two switch on exactly one title before redrawing.
        _view.GoTaskTitle.SetActive(true);
        _view.GoYAchieveTitle.SetActive(false);
        _view.GoMAchieveTitle.SetActive(false);
        RefreshScrollView();
    }

    /// <summary>
    /// 刷新
    /// </summary>
    private void RefreshScrollView()
    {
        // With no list yet, the scroll view is hidden and nothing else changes, including the tab
        // red points.
        _view.TransScrollView.gameObject.SetActive(taskListData != null);
        if (taskListData == null)
        {
            return;
        }
        // All tab red points are cleared, then relit in the loop for other tabs holding a status-1
        // item; the current tab's point stays off.
        _view.taskBtnBarRedPoint.SetActive(false);
        _view.yAchieveBtnBarRedPoint.SetActive(false);
        _view.mAchieveBtnBarRedPoint.SetActive(false);

        int type = 0;
        // The mAchieve title is checked first, then yAchieve; with neither active, the daily tab
        // is assumed.
        if (_view.GoMAchieveTitle.activeSelf)
        {
            type = (int)TaskType.MAchieve;
        }
        else if (_view.GoYAchieveTitle.activeSelf)
        {
            type = (int)TaskType.YAchieve;
        }
        else
        {
            type = (int)TaskType.TASK;
        }

        List<TaskMsgData> cacheList = new List<TaskMsgData>();

        for (int i = 0; i < taskListData.data.Length; i++)
        {
            if (taskListData.data[i].tasktype == type)
            {
                // On the YAchieve tab, items with a positive catbinum are left out; the other tabs
                // keep every item of their type.
                if (taskListData.data[i].tasktype == (int)TaskType.YAchieve)
                {
                    if (taskListData.data[i].catbinum <= 0f)
                    {
                        cacheList.Add(taskListData.data[i]);
                    }
                }
                else
                {
                    cacheList.Add(taskListData.data[i]);
                }
            }
            else if (taskListData.data[i].taskstatus == 1 && taskListData.data[i].tasktype != type)
            {
                // An item belonging to another tab with taskstatus 1 lights that tab's red point.
                RefreshRedPoint(taskListData.data[i]);
            }
        }
        cacheList = SortTaskList(cacheList);
        // Each row's callback captures its own itemData, so a tap stores exactly that row as
        // currentOperateData before the claim request is sent.
        _view.UIScrollControlComp.OpenControl(_view.GoScrollViewItem, cacheList.Count, 150, (index, go) =>
        {
            TaskMsgData itemData = cacheList[index];
            go.GetComponent<TaskViewItem>().InitTaskViewItem(itemData, () =>
            {
                // Stored before sending, so the reply handlers, reward views and ad path all read
                // the tapped item.
                currentOperateData = itemData;
                _proxy.SendBuff_GetReward(currentOperateData.type, currentOperateData.plericenum, currentOperateData.catbinum, currentOperateData.yugannum);

            });
        });
    }
    /// <summary>
    /// 排序
    /// 三级标准： 状态， 领取金额的状态，任务id
    /// </summary>
    /// <param name="cacheList"></param>
    /// <returns></returns>
    private List<TaskMsgData> SortTaskList(List<TaskMsgData> cacheList)
    {
        // Every pair (i, j after i) is compared, and the two are swapped in place when the later
        // item should come first. Status 2 ranks last, 0 in the middle and any other status first;
        // for example, statuses [2,0,1] end as [1,0,2]. Ties at rank 2 order by ascending taskid,
        // while ties at the other ranks are split by CheckSelectView on type.
        int count = cacheList.Count;

        {
            TaskMsgData tempTaskData = null;
            TaskMsgData dataFirst, dataSecond;
            //冒泡排序
            for (int i = 0; i < count; i++)
            {
                for (int j = i + 1; j < count; j++)
                {
                    dataFirst = cacheList[i];
                    dataSecond = cacheList[j];
                    int _tempStateFirst = 2;
                    int _tempStateSecond = 2;
                    if (dataFirst.taskstatus != 2)
                    {
                        // Any status other than 0 and 2 maps to rank 0, ahead of status 0 at rank
                        // 1.
                        _tempStateFirst = dataFirst.taskstatus != 0 ? 0 : 1;
                    }

                    if (dataSecond.taskstatus != 2)
                    {
                        _tempStateSecond = dataSecond.taskstatus != 0 ? 0 : 1;
                    }
                    if (_tempStateFirst > _tempStateSecond)
                    {
                        tempTaskData = dataSecond;
                        cacheList[j] = dataFirst;
                        cacheList[i] = tempTaskData;
                    }
                    else if (_tempStateFirst == _tempStateSecond)
                    {
                        if (_tempStateFirst == 2)
                        {
                            if (dataFirst.taskid > dataSecond.taskid)
                            {
                                tempTaskData = dataSecond;
                                cacheList[j] = dataFirst;
                                cacheList[i] = tempTaskData;
                            }
                        }
                        else
                        {
                            bool _tempCheckA = CheckSelectView(dataFirst.type);
                            bool _tempCheckB = CheckSelectView(dataSecond.type);
                            // When neither type is in the set, the higher progress ratio goes
                            // first; for example, 3/5 (0.6) is moved ahead of 1/4 (0.25). The
                            // division is in float, so a zero target gives infinity or NaN instead
                            // of throwing, and a NaN comparison never swaps.
                            if (!_tempCheckA && !_tempCheckB)
                            {
                                float _tempProgressA = ((float)dataFirst.taskprogress / dataFirst.target);
                                float _tempProgressB = ((float)dataSecond.taskprogress / dataSecond.target);
                                if (_tempProgressA < _tempProgressB)
                                {
                                    tempTaskData = dataSecond;
                                    cacheList[j] = dataFirst;
                                    cacheList[i] = tempTaskData;
                                }
                            }
                            else if (_tempCheckA && _tempCheckB)
                            {
                                // When both types are in the set, the order is ascending taskid.
                                if (dataFirst.taskid > dataSecond.taskid)
                                {
                                    tempTaskData = dataSecond;
                                    cacheList[j] = dataFirst;
                                    cacheList[i] = tempTaskData;
                                }
                            }
                            else if (!_tempCheckA && _tempCheckB)
                            {
                                // Only this pairing, first outside the set and second inside,
                                // orders by taskid; the reverse pairing leaves both items where
                                // they are.
                                if (dataFirst.taskid > dataSecond.taskid)
                                {
                                    tempTaskData = dataSecond;
                                    cacheList[j] = dataFirst;
                                    cacheList[i] = tempTaskData;
                                }
                            }
                        }
                    }
                }
            }
        }
        return cacheList;
    }
    /// <summary>
    /// 点击猫币成就
    /// </summary>
    private void OnYGAchieveBtnClick()
    {
        _view.GoYAchieveTitle.SetActive(true);
        _view.GoTaskTitle.SetActive(false);
        _view.GoMAchieveTitle.SetActive(false);
        RefreshScrollView();
    }

    /// <summary>
    /// 刷新红点
    /// </summary>
    private void RefreshRedPoint(TaskMsgData goalTaskData)
    {
        // Types other than the three tab types light no red point.
        switch (goalTaskData.tasktype)
        {
            case (int)TaskType.TASK:
                _view.taskBtnBarRedPoint.SetActive(true);
                break;
            case (int)TaskType.YAchieve:
                _view.yAchieveBtnBarRedPoint.SetActive(true);
                break;
            case (int)TaskType.MAchieve:
                _view.mAchieveBtnBarRedPoint.SetActive(true);
                break;
        }
    }
    /// <summary>
    /// 刷新红点
    /// </summary>
    private void RefreshRedPoint()
    {
        // Any item with taskstatus 1 on any tab sets the shared task red point to 1; otherwise it
        // is sent as 0.
        bool noCompleteTask = true;
        for (int i = 0; i < taskListData.data.Length; i++)
        {
            if (taskListData.data[i].taskstatus == 1)
            {
                noCompleteTask = false;
            }
        }
        Facade.SendNotification("MEDI_FUNCTION_RED_POINT", new RedPointInfo { task = noCompleteTask ? 0 : 1 });
    }
    /// <summary>
    /// 检查 显示在 预知猫币 栏还是 猫币成就栏
    /// </summary>
    /// <param name="conditionType"></param>
    /// <returns></returns>
    private bool CheckSelectView(int conditionType)
    {
        // Used only by SortTaskList to split tied items into two groups; the four listed types
        // return true.
        switch (conditionType)
        {
            case 1:
            case 11:
            case 12:
            case 13:
                {
                    return true;
                }
        }
        return false;
    }

    /// <summary>
    /// 点击猫币成就
    /// </summary>
    private void OnMBAchieveBtnClick()
    {
        // Same tab switch as the other two handlers, this time for the mAchieve title.
        _view.GoMAchieveTitle.SetActive(true);
        _view.GoYAchieveTitle.SetActive(false);
        _view.GoTaskTitle.SetActive(false);
        RefreshScrollView();
    }

    /// <summary>
    /// 关闭当前界面
    /// </summary>
    private void OnCloseBtnClick()
    {
        // Hiding goes through UIManager by view id; the cached list stays in the mediator for the
        // next show.
        UIManager.Instance.HideUI(UIViewID.TASK_VIEW);
    }
    #endregion
}
