/*
 * Builds the task-completion pop-up from its prefab, finds the achievement and daily-task child
 * objects by path, and registers the mediator that drives them. Showing the view plays the reward
 * sound, restarts the achievement panel's entry tween and asks the mediator to hide both panels.
 * Hiding runs the exit tween and passes base.OnHide as its callback. Destroying the view removes
 * the mediator, so the next OnInit can register a fresh one.
 */
using DG.Tweening;
using PureMVC.Interfaces;
using UnityEngine;
using UnityEngine.UI;
using Utils;

/// <summary>
/// 任务完成页面
/// </summary>
public class TaskCompleteTipsView : UIView
{
    #region 预制体引用
    /// <summary>
    /// 任务完成控制者
    /// </summary>
    private TaskCompleteTipsMediator _mediator;
    /// <summary>
    /// 成就完成界面
    /// </summary>
    public Transform transAchievePanel;
    /// <summary>
    /// 成就完成界面动画预制体
    /// </summary>
    public RectTransform transAchievePanelCenter;
    /// <summary>
    /// 成就完成的收集说明
    /// </summary>
    public Text textCompAchieveContent;
    /// <summary>
    /// 成就完成的共享奖励的预知猫币或者猫币种类
    /// </summary>
    public Image imageCompShareReward;
    /// <summary>
    /// 成就完成的共享奖励
    /// </summary>
    public Text textCompShareReward;
    /// <summary>
    /// 确定
    /// </summary>
    public Button btnConfirm;
    /// <summary>
    /// 分享游戏
    /// </summary>
    public Button btnShareGame;

    /// <summary>
    /// 任务完成界面
    /// </summary>
    public Transform transTaskPanel;
    /// <summary>
    /// 任务完成的收集说明
    /// </summary>
    public Text textCompTaskContent;

    #endregion

    #region 方法
    /// <summary>
    /// 获取对应的中介
    /// </summary>
    private TaskCompleteTipsMediator ViewMediator
    {
        get
        {
            // Fetched lazily by the name registered in OnInit and then cached; OnInit clears it,
            // so a re-created view looks it up again.
            if (_mediator == null)
                _mediator = ApplicationFacade.Instance.RetrieveMediator("TASK_COMPLETE_TIPS_MEDIATOR") as TaskCompleteTipsMediator;
            return _mediator;
        }
    }

    /// <summary>
    /// 当Panel被系统销毁时调用
    /// </summary>
    public override void OnDestroy()
    {
        base.OnDestroy();
        // Removed under the same name OnInit registers, so registering again on the next OnInit
        // does not clash.
        ApplicationFacade.Instance.RemoveMediator("TASK_COMPLETE_TIPS_MEDIATOR");
    }
    /// <summary>
    /// 当Panel显示时被调用
    /// </summary>
    public override void OnShow()
    {
        base.OnShow();
        GameMgr.Instance.StartCoroutine(AudioSystem.Instance.PlayEffectAudio("MusicRes/reward", 0f, false));
        //将动画复原 方式在首次显示的时候 播放的动画会不准
        UIManager.Instance.ShowDOTween(transAchievePanelCenter);
        if (ViewMediator != null)
        {
            // InitUI hides both panels; the mediator's ShowUIByType turns the matching one back on
            // when a completion message is handled.
            ViewMediator.InitUI();
        }
    }
    /// <summary>
    /// 当Panel隐藏时被调用
    /// </summary>
    public override void OnHide()
    {
        //隐藏动画
        UIManager.Instance.HidenDOTween(transAchievePanelCenter, base.OnHide);
    }
    /// <summary>
    /// 当Panel做加载的时候系统会调用这个方法
    /// </summary>
    public override void LoadUI()
    {
        // Only the prefab asset is cached here; OnInit creates the instance from the same path
        // through LaunchUIView.
        viewRootCache = Resources.Load<GameObject>(pathStr);
    }

    public override void OnInit()
    {
        _mediator = null;

        // Every reference is assigned before the mediator is registered at the end, because
        // registering runs its OnRegister, which wires btnConfirm and btnShareGame and resets both
        // panels.
        viewRoot = LaunchUIView(pathStr, null);

        //任务完成界面
        transAchievePanel = viewRoot.gameObject.transform.Find("achieve");
        // Paths are relative to the prefab root. If a child is missing, Find returns null and the
        // chained GetComponent call throws.
        transAchievePanelCenter = viewRoot.gameObject.transform.Find("achieve/center").GetComponent<RectTransform>();
        imageCompShareReward = viewRoot.gameObject.transform.Find("achieve/center/des/icon").GetComponent<Image>();
        textCompAchieveContent = viewRoot.gameObject.transform.Find("achieve/center/content").GetComponent<Text>();
        textCompShareReward = viewRoot.gameObject.transform.Find("achieve/center/des/num").GetComponent<Text>();
        btnConfirm = viewRoot.gameObject.transform.Find("achieve/center/sureBtn").GetComponent<Button>();
        btnShareGame = viewRoot.gameObject.transform.Find("achieve/center/shareBtn").GetComponent<Button>();

        //每日任务完成界面
        transTaskPanel = viewRoot.gameObject.transform.Find("task/tips");
        textCompTaskContent = viewRoot.gameObject.transform.Find("task/tips/content").GetComponent<Text>();

        RectTransform transformitem = viewRoot.gameObject.transform.Find("task").GetComponent<RectTransform>();
        // On devices flagged isIphoneX, the task strip keeps its x offset and its top edge is
        // moved 50 units below its top anchor.
        if (GlobalData.isIphoneX)
        {
            transformitem.offsetMax = new Vector2(transformitem.offsetMax.x, -50);
        }

        //注册创建其对应的mediator类
        ApplicationFacade.Instance.RegisterMediator(new TaskCompleteTipsMediator("TASK_COMPLETE_TIPS_MEDIATOR", this));
    }
    #endregion

    /// <summary>
    /// Shared by LoadUI and OnInit, so both resolve the same prefab.
    /// </summary>
    private string pathStr = "Prefab/UI/Task/TaskCompleteTipsView";
}
