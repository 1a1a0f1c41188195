/*
 * Holds the task centre prefab instance. It loads the prefab, finds the tab buttons, tab title
 * objects, scroll list and item template by path, and exposes them to TaskMediator through
 * properties. Each tab button's first child is used as its red point. On show it requests the task
 * list from the server, then has the mediator redraw from the list it already holds. Destroying
 * the view removes the mediator registered in OnInit.
 */
using Platform.Net;
using UnityEngine;
using UnityEngine.UI;
using Utils;
/// <summary>
/// 任务面板
/// </summary>
public class TaskView : UIView
{
    #region 预制体引用
    //任务界面的中介
    private TaskMediator mediator;
    /// <summary>
    /// 任务按钮
    /// </summary>
    private Button btnTask;
    /// <summary>
    /// 任务面板
    /// </summary>
    private GameObject goTaskTitle;
    /// <summary>
    /// 猫币成就按钮
    /// </summary>
    private Button btnYAchieve;
    /// <summary>
    /// 猫币成就面板
    /// </summary>
    private GameObject goYAchieveTitle;
    /// <summary>
    /// 历史猫币相关任务按钮
    /// </summary>
    private Button btnMAchieveBtn;
    /// <summary>
    /// 预知猫币成就界面
    /// </summary>
    private GameObject goMAchieveTitle;

    /// <summary>
    /// 任务条目内容
    /// </summary>
    private Transform transScrollView;
    /// <summary>
    /// 任务条目内容
    /// </summary>
    private GameObject goScrollViewItem;

    /// <summary>
    /// 滚动条
    /// </summary>
    private UIScrollControl uiScrollControlComp;

    /// <summary>
    /// 关闭按键
    /// </summary>
    private Button btnClose;
    //按钮上的红点 预知猫币
    public GameObject taskBtnBarRedPoint;
    //按钮上的红点 猫币成就
    public GameObject yAchieveBtnBarRedPoint;
    //按钮上的红点 历史猫币成就
    public GameObject mAchieveBtnBarRedPoint;

    #endregion

    #region 方法
    /// <summary>
    /// Looked up lazily by the name used in OnInit and then cached; OnInit clears the cache, so a
    /// new instance fetches its own mediator.
    /// </summary>
    private TaskMediator Mediator
    {
        get
        {
            if (mediator == null)
                mediator = ApplicationFacade.Instance.RetrieveMediator("TASK_MEDIATOR") as TaskMediator;
            return mediator;
        }
    }

    /// <summary>
    /// These properties only read and write their backing fields; OnInit assigns the fields
    /// directly, and the mediator reads them through the properties.
    /// </summary>
    public Button BtnTask
    {
        get
        {
            return btnTask;
        }

        set
        {
            btnTask = value;
        }
    }

    public GameObject GoTaskTitle
    {
        get
        {
            return goTaskTitle;
        }

        set
        {
            goTaskTitle = value;
        }
    }

    public Button BtnYAchieve
    {
        get
        {
            return btnYAchieve;
        }

        set
        {
            btnYAchieve = value;
        }
    }

    public GameObject GoYAchieveTitle
    {
        get
        {
            return goYAchieveTitle;
        }

        set
        {
            goYAchieveTitle = value;
        }
    }

    public Button BtnMAchieveBtn
    {
        get
        {
            return btnMAchieveBtn;
        }

        set
        {
            btnMAchieveBtn = value;
        }
    }

    public GameObject GoMAchieveTitle
    {
        get
        {
            return goMAchieveTitle;
        }

        set
        {
            goMAchieveTitle = value;
        }
    }

    public Button BtnClose
    {
        get
        {
            return btnClose;
        }

        set
        {
            btnClose = value;
        }
    }

    public Transform TransScrollView
    {
        get
        {
            return transScrollView;
        }

        set
        {
            transScrollView = value;
        }
    }


    public GameObject GoScrollViewItem
    {
        get
        {
            return goScrollViewItem;
        }

        set
        {
            goScrollViewItem = value;
        }
    }

    public UIScrollControl UIScrollControlComp
    {
        get
        {
            return uiScrollControlComp;
        }

        set
        {
            uiScrollControlComp = value;
        }
    }

    /// <summary>
    /// 当Panel做加载的时候系统会调用这个方法
    /// </summary>
    public override void LoadUI()
    {
        // Only the asset is cached here; OnInit instantiates it through LaunchUIView with the same
        // path.
        viewRootCache = Resources.Load<GameObject>(prefabPath);
    }
    /// <summary>
    /// 当Panel被系统销毁时调用
    /// </summary>
    public override void OnDestroy()
    {
        base.OnDestroy();
        // Uses the name registered in OnInit, so the next OnInit can register a new mediator
        // without a name clash.
        ApplicationFacade.Instance.RemoveMediator("TASK_MEDIATOR");
    }
    /// <summary>
    /// 当Panel显示时被调用
    /// </summary>
    public override void OnShow()
    {
        base.OnShow();
        PersonMsgC2S msg = new PersonMsgC2S()
        {
            userid = GlobalData.UserName
        };
        // The request goes out before InitUI, which redraws from the list the mediator already
        // caches; on a first show that list is null and the scroll view is hidden.
        NetMgr.Instance.SendBuff<PersonMsgC2S>(MsgNoC2S.C2S_TASKMSG.GetHashCode(), msg, 0, false);
        if (Mediator != null)
        {
            Mediator.InitUI();
        }
    }

    public override void OnInit()
    {
        // Cleared so the Mediator property fetches the mediator registered below, not one from an
        // earlier instance.
        mediator = null;

        viewRoot = LaunchUIView(prefabPath, null);
        // All references are assigned before the mediator is registered at the end, because its
        // OnRegister wires BtnTask, BtnYAchieve, BtnMAchieveBtn and BtnClose.
        btnTask = viewRoot.gameObject.transform.Find("taskBtn").GetComponent<Button>();
        goTaskTitle = viewRoot.gameObject.transform.Find("taskTitle").gameObject;

        btnYAchieve = viewRoot.gameObject.transform.Find("yAchieveBtn").GetComponent<Button>();
        goYAchieveTitle = viewRoot.gameObject.transform.Find("yAchieveTitle").gameObject;

        btnMAchieveBtn = viewRoot.gameObject.transform.Find("mAchieveBtn").GetComponent<Button>();
        goMAchieveTitle = viewRoot.gameObject.transform.Find("mAchieveTitle").gameObject;

        btnClose = viewRoot.gameObject.transform.Find("closeBtn").GetComponent<Button>();

        // Paths are relative to the prefab root. If a child is missing, Find returns null and the
        // chained call throws.
        uiScrollControlComp = viewRoot.gameObject.transform.Find("panel/ScrollView").GetComponent<UIScrollControl>();
        transScrollView = viewRoot.gameObject.transform.Find("panel/ScrollView/Viewport/Content").transform;
        goScrollViewItem = viewRoot.gameObject.transform.Find("panel/TaskViewItem").gameObject;

        // Each red point is the first child of its button, so the buttons must be found first and
        // the prefab must keep that child order.
        taskBtnBarRedPoint = btnTask.transform.GetChild(0).gameObject;
        yAchieveBtnBarRedPoint = btnYAchieve.transform.GetChild(0).gameObject;
        mAchieveBtnBarRedPoint = btnMAchieveBtn.transform.GetChild(0).gameObject;

        //注册创建其对应的mediator类
        ApplicationFacade.Instance.RegisterMediator(new TaskMediator("TASK_MEDIATOR", this));
    }
    #endregion

    /// <summary>
    /// Shared by LoadUI and OnInit, so both resolve the same prefab.
    /// </summary>
    private string prefabPath = "Prefab/UI/Task/TaskView";
}
