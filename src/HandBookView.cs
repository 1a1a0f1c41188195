/*
 * Builds the handbook window from its prefab and exposes its tab buttons, tab highlight images,
 * scroll list and item template to HandBookViewMediator. OnInit finds the widgets and then
 * registers the mediator under "HANDBOOKVIEW_MEDIATOR". Registering runs the mediator's
 * OnRegister, which reads these lists, so they must be filled first. OnDestroy removes the
 * mediator under the same name, so a later OnInit can register a fresh one.
 */
using PureMVC.Patterns;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Utils;

public class HandBookView : UIView
{
    private string prefabPath = "Prefab/UI/Hall/HandBook";

    private HandBookViewMediator mediator;

    private List<Button> topBtns;

    private List<Image> btnImages;


    /// <summary>
    /// 滚动列表子项目（Handbook）
    /// </summary>
    private GameObject goScrollViewItem;

    private UIScrollControl uiScrollControlComp;

    /// <summary>
    /// 关闭按钮
    /// </summary>
    private Button btnClose;

    /// <summary>
    /// Looks the mediator up on first use and caches it. OnInit clears the cache so that the next
    /// read finds the newly registered instance.
    /// </summary>
    private HandBookViewMediator Mediator
    {
        get
        {
            if (mediator == null)
                mediator = ApplicationFacade.Instance.RetrieveMediator("HANDBOOKVIEW_MEDIATOR") as HandBookViewMediator;
            return mediator;
        }
    }

    #region genterated properties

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

    public List<Button> TopBtns
    {
        get
        {
            return topBtns;
        }

        set
        {
            topBtns = value;
        }
    }

    public List<Image> BtnImages
    {
        get { return btnImages; }
        set { btnImages = value; }
    }

    #endregion genterated properties



    /// <summary>
    /// Only caches the prefab asset; OnInit creates the live view from the same path.
    /// </summary>
    public override void LoadUI()
    {
        viewRootCache = Resources.Load<GameObject>(prefabPath);
    }

    public override void OnDestroy()
    {
        base.OnDestroy();
        ApplicationFacade.Instance.RemoveMediator("HANDBOOKVIEW_MEDIATOR");
    }

    public override void OnShow()
    {
        base.OnShow();
    }

    public override void OnInit()
    {
        mediator = null;
        viewRoot = LaunchUIView(prefabPath);
        Transform BtnsTra = viewRoot.transform.Find("panel/Buttons").transform;
        // The mediator reads TopBtns and BtnImages with the same tab index. Each direct child of
        // panel/Buttons should therefore hold one Button and an Image child, in matching order.
        TopBtns = new List<Button>(BtnsTra.GetComponentsInChildren<Button>());
        BtnImages = new List<Image>();

        foreach (Transform tra in BtnsTra)
        {
            BtnImages.Add(tra.Find("Image").GetComponent<Image>());
        }

        btnClose = viewRoot.gameObject.transform.Find("closeBtn").GetComponent<Button>();

        uiScrollControlComp = viewRoot.gameObject.transform.Find("panel/ScrollView").GetComponent<UIScrollControl>();
        // Item template passed to the scroll control for building list entries.
        goScrollViewItem = viewRoot.gameObject.transform.Find("panel/HandBookItem").gameObject;
        //中介者绑定view
        ApplicationFacade.Instance.RegisterMediator(new HandBookViewMediator("HANDBOOKVIEW_MEDIATOR", this));
    }


}
