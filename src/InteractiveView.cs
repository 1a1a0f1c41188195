/*
 * Builds the cat interaction window. OnInit creates the prefab, finds every widget the mediator
 * drives, and collects the cat models under the scene object "ModelCamera". It then registers
 * InteractiveViewMediator and keeps a reference to it. The widget fields are public because the
 * mediator shows, hides and fills them directly. OnDestroy removes the mediator by the same name
 * so the view can be built again.
 */
using System.Collections.Generic;
using Platform.Utils;
using PureMVC.Patterns;
using UnityEngine;
using UnityEngine.UI;
using Utils;

public class InteractiveView : UIView
{
    /// <summary>
    /// 关闭界面按钮
    /// </summary>
    public Button backButton;

    /// <summary>
    /// 交互界面标题
    /// </summary>
    public Text SmallTitle;

    /// <summary>
    /// 爱心度滑动框
    /// </summary>
    public Slider Slider;

    /// <summary>
    /// 鱼干和进度条哪一个不显示
    /// </summary>
    public Button sureBtn;

    /// <summary>
    /// 当前猫咪模型
    /// </summary>
    public GameObject currentCatObj;

    /// <summary>
    /// Filled in the child order of "ModelCamera". The mediator picks the model at index catId
    /// minus 10001, so the child order must follow the cat ids.
    /// </summary>
    public List<GameObject> catModelList;

    /// <summary>
    /// 我的手
    /// </summary>
    public GameObject handObj;

    /// <summary>
    /// 手的脚本
    /// </summary>
    public HandButton handBtnScript;

    /// <summary>
    /// 手的图片
    /// </summary>
    public Image handIcon;

    /// <summary>
    /// 滑动说明
    /// </summary>
    public Text Description;

    /// <summary>
    /// 友情提示
    /// </summary>
    public Text Tips;

    /// <summary>
    /// 需要消耗的鱼数量
    /// </summary>
    public Text FishCostNumber;

    /// <summary>
    /// 舔猫动画界面
    /// </summary>
    public GameObject EndAnimat;

    public GameObject background;

    /// <summary>
    /// Always reports SCENE_HALL; the setter passes the value to the base, but this getter ignores
    /// it.
    /// </summary>
    public override ESceneID UISceneID
    {
        get { return ESceneID.SCENE_HALL; }
        set { base.UISceneID = value; }
    }

    private InteractiveViewMediator mediator;

    public override void OnInit()
    {
        viewRoot = LaunchUIView("Prefab/UI/Hall/InteractiveView");
        backButton = viewRoot.transform.Find("BackButton").GetComponent<Button>();
        SmallTitle = viewRoot.transform.Find("background/SmallTitle").GetComponent<Text>();
        Slider = viewRoot.transform.Find("background/Slider").GetComponent<Slider>();
        sureBtn = viewRoot.transform.Find("background/SureBtn").GetComponent<Button>();
        Description = viewRoot.transform.Find("background/Description").GetComponent<Text>();
        Tips = viewRoot.transform.Find("background/Tips").GetComponent<Text>();
        FishCostNumber = viewRoot.transform.Find("background/SureBtn/Number").GetComponent<Text>();
        handObj = viewRoot.transform.Find("handArea").gameObject;
        handBtnScript = handObj.GetComponent<HandButton>();
        handIcon = viewRoot.transform.Find("handArea/hand").GetComponent<Image>();
        EndAnimat = viewRoot.transform.Find("End").gameObject;
        background = viewRoot.transform.Find("background").gameObject;

        catModelList = new List<GameObject>();
        // GameObject.Find locates only active objects, so "ModelCamera" must be active when the
        // view initializes.
        foreach (Transform node in GameObject.Find("ModelCamera").transform)
        {
            catModelList.Add(node.gameObject);
        }

        ApplicationFacade.Instance.RegisterMediator(new InteractiveViewMediator("INTERACTIVE_MEDIATOR", this));
        mediator = ApplicationFacade.Instance.RetrieveMediator("INTERACTIVE_MEDIATOR") as InteractiveViewMediator;
    }

    public override void LoadUI()
    {
        viewRootCache = Resources.Load<GameObject>("Prefab/UI/Hall/InteractiveView");
    }

    public override void OnDestroy()
    {
        base.OnDestroy();
        ApplicationFacade.Instance.RemoveMediator("INTERACTIVE_MEDIATOR");
    }
}
