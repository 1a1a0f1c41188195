/*
 * Level-up dialog view. OnInit builds it from its prefab and finds the confirm and share buttons,
 * the level text, the cat and function tip texts, the unlock icon, and the share reward amount and
 * icon. Read-only properties expose these parts to UpgradeMediator, which fills them. OnDestroy
 * removes the mediator named USERUPGRADE_MEDIATOR.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class UpgradeView : UIView
{
    public override void OnDestroy()
    {
        base.OnDestroy();
        ApplicationFacade.Instance.RemoveMediator("USERUPGRADE_MEDIATOR");
    }

    private Button btnShare;
    private Button btnSure;
    private Text textUpgradeNum;
    private Text textCatTips;
    private Text textFuncTips;
    private Image imageIcon;
    private Text textShareGetNum;
    /// <summary>
    /// Exposed as ImageShareGetIcon; the mediator hides its parent to hide the whole share reward
    /// row.
    /// </summary>
    private Image imageShareGet;

    public Button BtnSure
    {
        get
        {
            return btnSure;
        }
    }

    public Text TextUpgradeNum
    {
        get
        {
            return textUpgradeNum;
        }
    }

    /// <summary>
    /// The mediator rewrites this text in place around its first '(', so the prefab's text supplies
    /// the prefix.
    /// </summary>
    public Text TextCatTips
    {
        get
        {
            return textCatTips;
        }
    }

    public Text TextFuncTips
    {
        get
        {
            return textFuncTips;
        }
    }

    public Image ImageIcon
    {
        get
        {
            return imageIcon;
        }
    }

    public Button BtnShare
    {
        get
        {
            return btnShare;
        }
    }

    public Text TextShareGetNum
    {
        get
        {
            return textShareGetNum;
        }
    }

    public Image ImageShareGetIcon
    {
        get
        {
            return imageShareGet;
        }
    }

    public override void LoadUI()
    {
        viewRootCache = Resources.Load<GameObject>("Prefab/UI/Hall/UpgradeView");
    }

    public override void OnInit()
    {

        // The mediator walks up from the cat tip, the icon and the share icon to their parents and
        // grandparent, so these nodes must stay nested as the paths show.
        viewRoot = LaunchUIView("Prefab/UI/Hall/UpgradeView", null);
        btnSure = viewRoot.gameObject.transform.Find("background/Button").GetComponent<Button>();
        textCatTips = viewRoot.gameObject.transform.Find("background/content/lockTips/cat").GetComponent<Text>();
        imageIcon = viewRoot.gameObject.transform.Find("background/content/grid/item/icon").GetComponent<Image>();
        textFuncTips = viewRoot.gameObject.transform.Find("background/content/lockTips/func").GetComponent<Text>();
        textUpgradeNum = viewRoot.gameObject.transform.Find("background/content/upgradeTips/num").GetComponent<Text>();
        btnShare = viewRoot.gameObject.transform.Find("background/shareBtn").GetComponent<Button>();
        textShareGetNum = viewRoot.gameObject.transform.Find("background/des/num").GetComponent<Text>();
        imageShareGet = viewRoot.gameObject.transform.Find("background/des/icon").GetComponent<Image>();
    }
}
