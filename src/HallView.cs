/*
 * Builds the hall screen's UI from the HallView prefab and caches its pieces for other code.
 * OnInit instantiates the prefab through LaunchUIView, then looks up each button, text, slider and
 * panel by a fixed child path. It stores each one in a field exposed through a property, so a
 * renamed or moved child in the prefab makes its lookup fail at init. LoadUI only preloads the
 * same prefab into viewRootCache. OnShow applies per-show layout and visibility from GlobalData
 * flags, using the top bar position captured during OnInit.
 */
using UnityEngine;
using UnityEngine.UI;
using Utils;
using Platform.Utils;
using DG.Tweening;

public class HallView : UIView
{
    /// <summary>
    /// Every element field here is filled in OnInit; the public setters let other code replace a
    /// cached element, and later reads of the property then return the replacement.
    /// </summary>
    private Slider expSlider;
    public Slider ExpSlider
    {
        get { return expSlider; }
        set { this.expSlider = value; }
    }

    /// <summary>
    /// The top bar transform, moved by OnShow on iPhone X layouts.
    /// </summary>
    private Transform topFitScreenTs;
    /// <summary>
    /// Holds the top bar's local position as found in OnInit, so OnShow always offsets from the
    /// original and not from an already moved spot.
    /// </summary>
    private Vector2 topTsInitPos;

    private RawImage headImage;
    public RawImage HeadImage
    {
        get { return headImage; }
        set { headImage = value; }
    }

    #region 顶上按钮
    /// <summary>
    /// Top bar buttons and texts, assigned only in OnInit and handed out through the properties.
    /// </summary>
    private Button headButton;
    public Button HeadButton
    {
        get { return headButton; }
        set { this.headButton = value; }
    }

    private Text levelText;
    public Text LevelText
    {
        get { return levelText; }
        set { this.levelText = value; }
    }

    private Text fishNumberText;
    public Text FishNumberText
    {
        get { return fishNumberText; }
        set { this.fishNumberText = value; }
    }

    private Button fishAddButton;
    public Button FishAddButton
    {
        get { return fishAddButton; }
        set { this.fishAddButton = value; }
    }

    /// <summary>
    /// The field and property names differ; both refer to the text under TopBg/CatItem.
    /// </summary>
    private Text catResText;
    public Text CatText
    {
        get { return catResText; }
        set { this.catResText = value; }
    }

    /// <summary>
    /// Root of the right-hand button column; OnInit resolves the sign, luck, task, mail and
    /// feedback buttons relative to it.
    /// </summary>
    private Transform btsRootTransform;
    public Transform BtsRootTransform
    {
        get { return btsRootTransform; }
        set { this.btsRootTransform = value; }
    }

    private Button signButton;
    public Button SignButton
    {
        get { return signButton; }
        set { this.signButton = value; }
    }

    private Button luckButton;
    public Button LuckButton
    {
        get { return luckButton; }
        set { this.luckButton = value; }
    }

    private Button taskButton;
    public Button TaskButton
    {
        get { return taskButton; }
        set { this.taskButton = value; }
    }

    private Button mailButton;
    public Button MailButton
    {
        get { return mailButton; }
        set { this.mailButton = value; }
    }
    private Button photoButton;
    public Button PhotoButton { get { return photoButton; } set { photoButton = value; } }
    private Button catViewButton;
    public Button CatViewButton { get { return catViewButton; } set { catViewButton = value; } }
    private Button accelerateButton;
    public Button AccelerateButton { get { return accelerateButton; } set { accelerateButton = value; } }

    private Button luckyCatButton;
    public Button LuckyCatButton { get { return luckyCatButton; } set { luckyCatButton = value; } }

    /// <summary>
    /// Expression-bodied accessors over the functionModuleManager field declared further down,
    /// which OnInit takes from the UnlockFunction child.
    /// </summary>
    public FunctionModuleManager FunctionManager { get => functionModuleManager; set => functionModuleManager = value; }

    #endregion

    /// <summary>
    /// Read-only from outside; set only in OnInit from TopBg/FishItem/Button.
    /// </summary>
    private Button getCatCoin;
    public Button GetCatCoin { get { return getCatCoin; } }

    /// <summary>
    /// 金币加速根节点
    /// </summary>
    private GameObject accelerateingObj;
    public GameObject AccelerateingObj { get { return accelerateingObj; } set { accelerateingObj = value; } }

    /// <summary>
    /// 加速背景秒数显示文本
    /// </summary>
    private Text accelerateText;
    public Text AccelerateText { get { return accelerateText; } set { accelerateText = value; } }

    /// <summary>
    /// 加速中图标上秒数显示文本
    /// </summary>
    private Text acceleratingTimeText;
    public Text AcceleratingTimeText { get { return acceleratingTimeText; } set { acceleratingTimeText = value; } }

    private FunctionModuleManager functionModuleManager;
    /// <summary>
    /// A public field, unlike its neighbours; set in OnInit from the UserDataEditPanel child.
    /// </summary>
    public UserDataEditPanel userDataEditPanel;

    #region 等级升级

    private Button upgradeBtn;
    public Button UpgradeBtn { get { return upgradeBtn; } set { upgradeBtn = value; } }

    private Transform upgradeFishCountTs;
    public Transform UpgradeFishCountTs { get { return upgradeFishCountTs; } set { upgradeFishCountTs = value; } }

    private Text upgradeNeedFish;
    public Text UpgradeNeedFish { get { return upgradeNeedFish; } set { upgradeNeedFish = value; } }

    #endregion

    #region 离线奖励弹出框

    private GameObject offlineawardObj;
    public GameObject OfflineawardObj { get { return offlineawardObj; } set { offlineawardObj = value; } }

    private Text offlineawardText;
    public Text OfflineawardText { get { return offlineawardText; } set { offlineawardText = value; } }

    private Button offlineawardBtn;
    public Button OfflineawardBtn { get { return offlineawardBtn; } set { offlineawardBtn = value; } }

    /// <summary>
    /// Taken from the fish count text in the top bar, not from the offline award popup it is
    /// grouped with.
    /// </summary>
    private Animator textAnimator;
    public Animator TextAnimator { get { return textAnimator; } set { textAnimator = value; } }

    private Button closeOfflineawardBtn;
    public Button CloseOfflineawardBtn { get { return closeOfflineawardBtn; } set { closeOfflineawardBtn = value; } }

    private Text closeOfflineViewTimeText;
    public Text CloseOfflineViewTimeText { get { return closeOfflineViewTimeText; } set { closeOfflineViewTimeText = value; } }

    #endregion

    private Button feedbackBtn;
    public Button FeedbackBtn { get { return feedbackBtn; } set { feedbackBtn = value; } }

    /// <summary>
    /// Tips marker under the feedback button; OnShow shows it only when GlobalData.isCommit is
    /// false.
    /// </summary>
    GameObject tipObj;
    #region  布置界面
    /// <summary>
    /// Package icon inside the top bar's cat item; kept private because only OnShow toggles it.
    /// </summary>
    private GameObject decenterObj;
    private GameObject packageView;
    public GameObject PackageView { get { return packageView; } set { packageView = value; } }

    private Button packageButton;
    public Button PackageButton { get { return packageButton; } set { packageButton = value; } }

    private Button workBtn;
    public Button WorkBtn { get { return workBtn; } set { workBtn = value; } }

    private Button arrangementBtn;
    public Button ArrangementBtn { get { return arrangementBtn; } set { arrangementBtn = value; } }

    private Button getFurnitureBtn;
    public Button GetFurnitureBtn { get { return getFurnitureBtn; } set { getFurnitureBtn = value; } }

    #endregion

    #region 猫舒适度
    private Button comfortableBtn;
    public Button ComfortableBtn { get { return comfortableBtn; } set { comfortableBtn = value; } }

    private GameObject comfortableNumObj;
    public GameObject ComfortableNumObj { get { return comfortableNumObj; } set { comfortableNumObj = value; } }

    private Text comfortableText;
    public Text ComfortableText { get { return comfortableText; } set { comfortableText = value; } }

    private Text comfortableAddText;
    public Text ComfortableAddText { get { return comfortableAddText; } set { comfortableAddText = value; } }

    private Button comfortableMaskBtn;
    public Button ComfortableMaskBtn { get { return comfortableMaskBtn; } set { comfortableMaskBtn = value; } }

    #endregion
    private Button guideBtn;
    public Button GuideBtn { get { return guideBtn; } set { guideBtn = value; } }
    private Button invitationBtn;
    public Button InvitationBtn { get { return invitationBtn; } set { invitationBtn = value; } }
    private Button friendBtn;
    public Button FriendBtn { get { return friendBtn; } set { friendBtn = value; } }
    /// <summary>
    /// The getter always reports SCENE_HALL; the setter passes the value to the base property,
    /// which this getter does not read.
    /// </summary>
    public override ESceneID UISceneID
    {
        get
        {
            return ESceneID.SCENE_HALL;
        }

        set
        {
            base.UISceneID = value;
        }
    }

    /// <summary>
    /// viewRoot must be set first because every lookup below starts from it.
    /// </summary>
    public override void OnInit()
    {
        viewRoot = LaunchUIView("Prefab/UI/Hall/HallView");
        topFitScreenTs = viewRoot.transform.Find("TopBg");
        // Captured once here. Example: an initial y of 200 gives 150 on every iPhone X show rather
        // than 150, then 100.
        topTsInitPos = topFitScreenTs.transform.localPosition;

        HeadImage = viewRoot.transform.Find("TopBg/HeadBg/HeadMask/Image").GetComponent<RawImage>();
        headButton = viewRoot.transform.Find("TopBg/HeadButton").GetComponent<Button>();
        levelText = viewRoot.transform.Find("TopBg/LevelText").GetComponent<Text>();
        expSlider = viewRoot.transform.Find("TopBg/ExpSlider").GetComponent<Slider>();
        fishNumberText = viewRoot.transform.Find("TopBg/FishItem/Text").GetComponent<Text>();
        // The animator sits on the same object as the fish count text.
        textAnimator = fishNumberText.GetComponent<Animator>();
        fishAddButton = viewRoot.transform.Find("TopBg/FishItem").GetComponent<Button>();
        catResText = viewRoot.transform.Find("TopBg/CatItem/Text").GetComponent<Text>();

        // Assigned through the property, which writes btsRootTransform, so the lookups below use
        // the same transform whichever name they go through.
        BtsRootTransform = viewRoot.transform.Find("TopBg/RightButtons/Buttons").transform;
        signButton = BtsRootTransform.Find("SignButton").GetComponent<Button>();
        luckButton = BtsRootTransform.Find("luckButton").GetComponent<Button>();
        taskButton = BtsRootTransform.Find("taskButton").GetComponent<Button>();
        mailButton = BtsRootTransform.Find("mailButton").GetComponent<Button>();
        feedbackBtn = btsRootTransform.Find("feedbackButton").GetComponent<Button>();
        tipObj = feedbackBtn.transform.Find("tips").gameObject;
        photoButton = viewRoot.transform.Find("userEditButton").GetComponent<Button>();
        CatViewButton = viewRoot.transform.Find("catviewBtn").GetComponent<Button>();
        // Found by full path from viewRoot, though it sits under the same Buttons root used above.
        accelerateButton = viewRoot.transform.Find("TopBg/RightButtons/Buttons/accelerateButton").GetComponent<Button>();
        accelerateingObj = viewRoot.transform.Find("TopBg/RightButtons/Buttons/acceleratingObj").gameObject;
        accelerateText = viewRoot.transform.Find("TopBg/accelerateText/Text").GetComponent<Text>();
        // Looked up inside accelerateingObj, so that object must already be found.
        acceleratingTimeText = accelerateingObj.transform.Find("Text").GetComponent<Text>();
        LuckyCatButton = viewRoot.transform.Find("LuckyCatButton").GetComponent<Button>();
        getCatCoin = viewRoot.transform.Find("TopBg/FishItem/Button").GetComponent<Button>();
        functionModuleManager = viewRoot.transform.Find("UnlockFunction").GetComponent<FunctionModuleManager>();

        upgradeBtn = viewRoot.transform.Find("UpgradeBtn").GetComponent<Button>();
        // Both upgrade fish-count elements are children of UpgradeBtn.
        upgradeFishCountTs = upgradeBtn.transform.Find("FishIcon");
        upgradeNeedFish = upgradeBtn.transform.Find("FishIcon/Text").GetComponent<Text>();

        userDataEditPanel = viewRoot.transform.Find("UserDataEditPanel").GetComponent<UserDataEditPanel>();

        offlineawardObj = viewRoot.transform.Find("Offlineaward").gameObject;
        // Mixes property and field access; each property here writes straight to its field, so the
        // result is the same.
        OfflineawardText = offlineawardObj.transform.Find("dialogs/item/num").GetComponent<Text>();
        offlineawardBtn = OfflineawardObj.transform.Find("dialogs/sureBtn").GetComponent<Button>();
        closeOfflineawardBtn = offlineawardObj.transform.Find("CloseButton").GetComponent<Button>();
        closeOfflineViewTimeText = offlineawardObj.transform.Find("Tips/Text").GetComponent<Text>();

        decenterObj = viewRoot.transform.Find("TopBg/CatItem/package").gameObject;
        packageView = viewRoot.transform.Find("packageView").gameObject;
        packageButton = viewRoot.transform.Find("packageView/background/Button").GetComponent<Button>();
        workBtn = viewRoot.transform.Find("WorkBtn").GetComponent<Button>();
        arrangementBtn = viewRoot.transform.Find("ArrangementBtn").GetComponent<Button>();
        getFurnitureBtn = viewRoot.transform.Find("GetFurnitureBtn").GetComponent<Button>();

        //猫舒适度UI
        comfortableBtn = viewRoot.transform.Find("TopBg/ComfortableNumBtn").GetComponent<Button>();
        // DialogBg is a child of the comfort button, and the add text is read from it;
        // ComfortableText comes from offlineObj under the same button.
        comfortableNumObj = comfortableBtn.transform.Find("DialogBg").gameObject;
        ComfortableText = viewRoot.transform.Find("TopBg/ComfortableNumBtn/offlineObj/Text").GetComponent<Text>();
        comfortableAddText = comfortableNumObj.transform.Find("Text").GetComponent<Text>();
        comfortableMaskBtn = viewRoot.transform.Find("comfortableMaskButton").GetComponent<Button>();
        guideBtn = viewRoot.transform.Find("TopBg/RightButtons/Buttons/GuideButton").GetComponent<Button>();
        invitationBtn = viewRoot.transform.Find("TopBg/RightButtons/Buttons/InvatitionButton").GetComponent<Button>();
        friendBtn = viewRoot.transform.Find("TopBg/RightButtons/Buttons/FriendButton").GetComponent<Button>();
    }

    /// <summary>
    /// 预加载UI
    /// </summary>
    public override void LoadUI()
    {
        // Uses the same resource path that OnInit launches, holding the loaded prefab in
        // viewRootCache.
        viewRootCache = Resources.Load<GameObject>("Prefab/UI/Hall/HallView");
    }

    public override void OnShow()
    {
        // Base OnShow runs before the layout and flag changes below.
        base.OnShow();
        // Moves the top bar 50 units down in local space, measured from the stored initial
        // position.
        if (GlobalData.isIphoneX)
        {
            topFitScreenTs.localPosition = new Vector2(topTsInitPos.x, topTsInitPos.y - 50);
        }
        // With isCommit set, the package icon is hidden and the head button stops responding;
        // nothing here turns them back on when the flag is false.
        if (GlobalData.isCommit)
        {
            decenterObj.SetActive(false);
            headButton.interactable = false;
        }
        // The feedback tips follow the inverse of isCommit on every show.
        tipObj.SetActive(!GlobalData.isCommit);
    }
}
