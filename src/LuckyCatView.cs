/*
 * Builds the lucky cat panel for the hall scene. OnInit instantiates the prefab through
 * LaunchUIView, looks up its buttons, icons, currency text, guide and background by child path,
 * then registers a LuckyCatMediator under "LUCKYCAT_MEDIATOR" and keeps a reference to it. The
 * mediator reaches these controls through the read-only properties, and GetButton can also be
 * reassigned. OnShow forwards to the stored mediator, so OnInit has to have run first. OnDestroy
 * removes the mediator by the same name.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using Platform.Utils;
using Utils;

public class LuckyCatView : UIView
{
    /// <summary>
    /// Set in OnInit by retrieving the mediator just registered under the same name, and null until
    /// then.
    /// </summary>
    LuckyCatMediator luckyCatMediator;

    UnityEngine.UI.Button getBtn;
    public UnityEngine.UI.Button GetButton
    {
        get
        {
            return getBtn;
        }

        set
        {
            getBtn = value;
        }
    }
    UnityEngine.UI.Image rewardIcon;
    public UnityEngine.UI.Image RewardIcon
    {
        get
        {
            return rewardIcon;
        }
    }
    UnityEngine.UI.Image currencyIcon;
    public UnityEngine.UI.Image CurrencyIcon
    {
        get
        {
            return currencyIcon;
        }
    }
    UnityEngine.UI.Text currencyNumber;
    public UnityEngine.UI.Text CurrencyNumber
    {
        get
        {
            return currencyNumber;
        }
    }
    UnityEngine.UI.Button closeButton;
    public UnityEngine.UI.Button CloseButton
    {
        get
        {
            return closeButton;
        }
    }
    GameObject guide;
    public GameObject Guide
    {
        get
        {
            return guide;
        }
    }
    UnityEngine.UI.Button luckyCatButton;
    public UnityEngine.UI.Button LuckyCatButton
    {
        get
        {
            return luckyCatButton;
        }
    }
    GameObject background;
    public GameObject Background
    {
        get
        {
            return background;
        }
    }

    /// <summary>
    /// The getter reports SCENE_HALL whatever value the setter passed on to the base class.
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

    public override void OnInit()
    {
        // Every lookup below depends on the prefab hierarchy. Most controls sit under
        // "background", while Guide and LuckyCatButton are direct children of the root. If a child
        // is renamed, Find returns null and the following GetComponent call throws.
        viewRoot = LaunchUIView("Prefab/UI/Hall/LuckyCatView", null);
        getBtn = viewRoot.transform.Find("background/Button").GetComponent<UnityEngine.UI.Button>();
        rewardIcon = viewRoot.transform.Find("background/GetIcon").GetComponent<UnityEngine.UI.Image>();
        currencyIcon = viewRoot.transform.Find("background/CurrencyIcon").GetComponent<UnityEngine.UI.Image>();
        currencyNumber = viewRoot.transform.Find("background/CurrencyNumber").GetComponent<UnityEngine.UI.Text>();
        closeButton = viewRoot.transform.Find("background/closeButton").GetComponent<UnityEngine.UI.Button>();
        guide = viewRoot.transform.Find("Guide").gameObject;
        luckyCatButton = viewRoot.transform.Find("LuckyCatButton").GetComponent<UnityEngine.UI.Button>();
        background = viewRoot.transform.Find("background").gameObject;
        ApplicationFacade.Instance.RegisterMediator(new LuckyCatMediator("LUCKYCAT_MEDIATOR", this));
        luckyCatMediator = ApplicationFacade.Instance.RetrieveMediator("LUCKYCAT_MEDIATOR") as LuckyCatMediator;
    }

    public override void OnShow()
    {
        base.OnShow();
        luckyCatMediator.OnShow();
    }

    public override void LoadUI()
    {
        viewRootCache = UnityEngine.Resources.Load<GameObject>("Prefab/UI/Hall/LuckyCatView");
    }

    public override void OnDestroy()
    {
        base.OnDestroy();

        ApplicationFacade.Instance.RemoveMediator("LUCKYCAT_MEDIATOR");
    }
}
