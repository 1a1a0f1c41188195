/*
 * The gashapon activity screen. OnInit instantiates the prefab, looks up the buttons, texts,
 * animator and dialog objects by path, and exposes them through properties. It then registers an
 * ActivitiesPlayViewMediator under the name LOTTERY_MEDIATOR and keeps a reference to it. Showing
 * the view forwards to that mediator's ShowUI, and destroying it removes the mediator by the same
 * name, so OnInit must run before OnShow.
 */
using Platform.Net;
using UnityEngine;
using UnityEngine.UI;
using Utils;
public class ActivitiesPlayView : UIView
{
    /// <summary>
    /// Taken from RetrieveMediator in OnInit; it stays null until OnInit has run.
    /// </summary>
    private ActivitiesPlayViewMediator mediator;
    //关闭按钮
    private Button backButton;
    /// <summary>
    /// These properties expose the widgets found in OnInit to other code; Tip, RewardList,
    /// RewardItem and tipText have getters only.
    /// </summary>
    public Button BackButton
    {
        get { return backButton; }
        set { backButton = value; }
    }
    private Button drawButton;
    public Button DrawButton
    {
        get { return drawButton; }
        set { drawButton = value; }
    }
    private GameObject tip;
    public GameObject Tip
    {
        get { return tip; }
    }

    private Text currentFreeNumberText;
    public Text CurrentFreeNumberText
    {
        get { return currentFreeNumberText; }
        set { currentFreeNumberText = value; }
    }
    private Text maxFreeNumberText;
    public Text MaxFreeNumberText
    {
        get { return maxFreeNumberText; }
        set { maxFreeNumberText = value; }
    }
    private Text refreshTimeText;
    public Text RefreshTimeText
    {
        get { return refreshTimeText; }
        set { refreshTimeText = value; }
    }
    private Animator machineaAnimator;
    public Animator MachineaAnimator
    {
        get { return machineaAnimator; }
        set { machineaAnimator = value; }
    }
    private GameObject black_mask;
    public GameObject Black_mask
    {
        get { return black_mask; }
        set { black_mask = value; }
    }
    private GameObject eggAnim;
    public GameObject EggAnim
    {
        get { return eggAnim; }
        set { eggAnim = value; }
    }
    private GameObject dialogs;
    public GameObject Dialogs
    {
        get { return dialogs; }
        set { dialogs = value; }
    }
    private GameObject mask;
    public GameObject Mask
    {
        get { return mask; }
        set { mask = value; }
    }
    private Button closeButton;
    public Button CloseButton
    {
        get { return closeButton; }
        set { closeButton = value; }
    }
    private Transform rewardList;
    public Transform RewardList
    {
        get { return rewardList; }
    }
    private GameObject rewardItem;
    public GameObject RewardItem
    {
        get { return rewardItem; }
    }

    private Text _tipText;
    public Text tipText
    {
        get { return _tipText; }
    }
    #region override
    /// <summary>
    /// 界面的场景 
    /// </summary>
    public override ESceneID UISceneID
    {
        // The getter always reports SCENE_HALL whatever is stored; the setter still passes the
        // value to the base property.
        get { return ESceneID.SCENE_HALL; }
        set { base.UISceneID = value; }
    }
    #endregion

    #region 初始化
    public override void OnInit()
    {
        // Every child is found by path under viewRoot; if a path no longer exists, Find returns
        // null and the GetComponent call on it throws.
        viewRoot = LaunchUIView("Prefab/UI/Hall/ActivitiesPlayView");
        BackButton = viewRoot.transform.Find("BackButton").GetComponent<Button>();
        DrawButton = viewRoot.transform.Find("GameObject/gashaponMachine/gashaponButton").GetComponent<Button>();
        tip = viewRoot.transform.Find("GameObject/gashaponMachine/Tip").gameObject;
        CurrentFreeNumberText = viewRoot.transform.Find("GameObject/Image/CurrentFreeNumberText").GetComponent<Text>();
        RefreshTimeText = viewRoot.transform.Find("GameObject/Image/RefreshTimeText").GetComponent<Text>();
        MachineaAnimator = viewRoot.transform.Find("GameObject/gashaponMachine").GetComponent<Animator>();
        Black_mask = viewRoot.transform.Find("GameObject/black_mask").gameObject;
        EggAnim = viewRoot.transform.Find("GameObject/eggAnim").gameObject;
        Dialogs = viewRoot.transform.Find("GameObject/dialogs").gameObject;
        Mask = viewRoot.transform.Find("GameObject/mask").gameObject;
        closeButton = viewRoot.transform.Find("GameObject/dialogs/closeButton").GetComponent<Button>();
        rewardList = viewRoot.transform.Find("GameObject/dialogs/RewardList");
        rewardItem = viewRoot.transform.Find("GameObject/dialogs/RewardItem").gameObject;
        _tipText = viewRoot.transform.Find("tipText").GetComponent<Text>();
        // The mediator is registered before it is retrieved, so the lookup by the same name
        // returns this instance; that name must match the one OnDestroy removes.
        ApplicationFacade.Instance.RegisterMediator(new ActivitiesPlayViewMediator("LOTTERY_MEDIATOR", this));
        mediator = ApplicationFacade.Instance.RetrieveMediator("LOTTERY_MEDIATOR") as ActivitiesPlayViewMediator;
    }


    #endregion
    #region 加载UI
    public override void LoadUI()
    {
        // Uses the same prefab path that OnInit loads.
        viewRootCache = Resources.Load<GameObject>("Prefab/UI/Hall/ActivitiesPlayView");
    }
    #endregion
    #region 显示UI
    public override void OnShow()
    {
        base.OnShow();
        // Needs OnInit to have run first, since mediator is only assigned there.
        mediator.ShowUI();
    }
    #endregion
    #region Update
    public override void Update()
    {
        base.Update();
    }
    #endregion


    public override void OnDestroy()
    {
        

        base.OnDestroy();
        // Removing the mediator by name frees LOTTERY_MEDIATOR for the mediator the next OnInit
        // registers.
        ApplicationFacade.Instance.RemoveMediator("LOTTERY_MEDIATOR");
    }
}
