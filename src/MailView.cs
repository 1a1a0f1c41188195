/*
 * Holds the controls of the mail screen and exposes them to MailViewMediator. OnInit instantiates
 * the prefab and finds the list scroll view, its row template and the empty-list tip. It also
 * finds the detail panel with its title, time, content, reward area and buttons, then registers
 * the mediator under "MAIL_MEDIATOR". The lookups come before registration because the mediator's
 * OnRegister immediately attaches click handlers to BackButton, GetRewardBtn and
 * CloseDetailViewBtn. OnDestroy removes the mediator again.
 */
using UnityEngine;
using UnityEngine.UI;

public class MailView : UIView
{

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

    private UnityEngine.UI.Button backButton;
    public UnityEngine.UI.Button BackButton
    {
        get { return backButton; }
        set { backButton = value; }
    }
    private Transform mailItemParentTrasnfrom;
    public Transform MailItemParentTrasnfrom
    {
        get { return mailItemParentTrasnfrom; }
        set { mailItemParentTrasnfrom = value; }
    }
    /// <summary>
    /// Root of the detail panel. The mediator shows it when a mail is opened and hides it on close
    /// or after the reward button is pressed.
    /// </summary>
    private GameObject itemDetailMsgObj;
    public GameObject ItemDetailMsgObj
    {
        get { return itemDetailMsgObj; }
        set { itemDetailMsgObj = value; }
    }


    private UnityEngine.UI.Text titleText;
    public UnityEngine.UI.Text TitleText
    {
        get { return titleText; }
        set { titleText = value; }
    }
    private UnityEngine.UI.Text timeText;
    public UnityEngine.UI.Text TimeText
    {
        get { return timeText; }
        set { timeText = value; }
    }
    private UnityEngine.UI.Text contentText;
    public UnityEngine.UI.Text ContentText
    {
        get { return contentText; }
        set { contentText = value; }
    }
    /// <summary>
    /// Reward area of the detail panel. Its scroll content receives the reward item clones.
    /// </summary>
    private Transform rewardRootTrasform;
    private Transform rewardItemContentTransform;
    private UnityEngine.UI.Button getRewardBtn;
    public UnityEngine.UI.Button GetRewardBtn
    {
        get { return getRewardBtn; }
        set { getRewardBtn = value; }
    }
    private UnityEngine.UI.Button closeDetailViewBtn;
    public UnityEngine.UI.Button CloseDetailViewBtn
    {
        get { return closeDetailViewBtn; }
        set { closeDetailViewBtn = value; }
    }
    /// <summary>
    /// Template for list rows. The mediator hands it to Scroll_rect.OpenControl together with a
    /// callback that fills a row by index.
    /// </summary>
    private Transform mailItemPrefab;
    public Transform MailItemPrefab
    {
        get { return mailItemPrefab; }
        set { mailItemPrefab = value; }
    }

    public Transform RewardRootTrasform
    {
        get
        {
            return rewardRootTrasform;
        }

        set
        {
            rewardRootTrasform = value;
        }
    }

    public Transform RewardItemContentTransform
    {
        get
        {
            return rewardItemContentTransform;
        }

        set
        {
            rewardItemContentTransform = value;
        }
    }

    /// <summary>
    /// Template cloned by the mediator when its pool of reward items is empty. The clones are
    /// parented to RewardItemContentTransform.
    /// </summary>
    public Transform RewardItemPrefab
    {
        get
        {
            return rewardItemPrefab;
        }

        set
        {
            rewardItemPrefab = value;
        }
    }

    public Utils.UIScrollControl Scroll_rect
    {
        get
        {
            return scroll_rect;
        }

        set
        {
            scroll_rect = value;
        }
    }

    private Transform rewardItemPrefab;
    private Utils.UIScrollControl scroll_rect;
    /// <summary>
    /// Label of the reward button. The mediator switches it between a delete caption and a claim
    /// caption, depending on whether the mail's reward was received.
    /// </summary>
    private UnityEngine.UI.Text getRewardText;
    public UnityEngine.UI.Text GetRewardText
    {
        get { return getRewardText; }
        set { getRewardText = value; }
    }
    /// <summary>
    /// Shown by the mediator when the mail list is empty and hidden otherwise.
    /// </summary>
    private GameObject noMailItemTipObj;
    public GameObject NoMailItemTipObj
    {
        get { return noMailItemTipObj; }
        set { noMailItemTipObj = value; }
    }
    public override void OnInit()
    {
        viewRoot = LaunchUIView("Prefab/UI/Hall/MailView", null);
        BackButton = viewRoot.transform.Find("BackButton").GetComponent<UnityEngine.UI.Button>();
        MailItemParentTrasnfrom = viewRoot.transform.Find("background/Scroll View/Viewport/Content");
        // The detail panel's controls are found relative to mailDetailMsgMask, so Transform.Find
        // still reaches them while the panel is inactive.
        ItemDetailMsgObj = viewRoot.transform.Find("mailDetailMsgMask").gameObject;
        TitleText = ItemDetailMsgObj.transform.Find("background/TitleText").GetComponent<UnityEngine.UI.Text>();
        TimeText = ItemDetailMsgObj.transform.Find("background/timeText").GetComponent<UnityEngine.UI.Text>();
        ContentText = ItemDetailMsgObj.transform.Find("background/contentText").GetComponent<UnityEngine.UI.Text>();
        rewardRootTrasform = ItemDetailMsgObj.transform.Find("background/rewardItems");
        rewardItemContentTransform = rewardRootTrasform.Find("Scroll View/Viewport/Content");
        // The reward template "item_1" sits inside the reward root itself, outside the scroll
        // content where the clones are placed.
        RewardItemPrefab = rewardRootTrasform.Find("item_1");
        getRewardBtn = ItemDetailMsgObj.transform.Find("background/getrewardButton").GetComponent<UnityEngine.UI.Button>();
        GetRewardText = getRewardBtn.transform.Find("Text").GetComponent<UnityEngine.UI.Text>();
        closeDetailViewBtn = ItemDetailMsgObj.transform.Find("background/closeBtn").GetComponent<UnityEngine.UI.Button>();
        scroll_rect = viewRoot.transform.Find("background/Scroll View").GetComponent<Utils.UIScrollControl>();
        MailItemPrefab = viewRoot.transform.Find("mailItem").transform;
        NoMailItemTipObj = viewRoot.transform.Find("background/NoMailItemTips").gameObject;
        ApplicationFacade.Instance.RegisterMediator(new MailViewMediator("MAIL_MEDIATOR", this));
    }

    public override void LoadUI()
    {
        viewRootCache = UnityEngine.Resources.Load<GameObject>("Prefab/UI/Hall/MailView");
    }

    public override void OnDestroy()
    {
        base.OnDestroy();

        ApplicationFacade.Instance.RemoveMediator("MAIL_MEDIATOR");
    }
}
