/*
 * Builds the furniture collection screen from its prefab, exposes its widgets through properties
 * and hands control to a mediator. OnInit loads the prefab, then looks up the top bar, the tab
 * buttons, the two item templates, the scroll control and the two detail panels. Only after that
 * does it register GetFurnitureViewMediator under a fixed name and keep a reference to it. OnShow
 * asks that mediator to load data each time the screen appears. OnDestroy removes the mediator so
 * that a later OnInit registers a fresh one.
 */
using System.Collections.Generic;
using PureMVC.Patterns;
using UnityEngine;
using UnityEngine.UI;

public class GetFurnitureView : UIView
{
    private GetFurnitureViewMediator mediator;

    private Button backButton;
    /// <summary>
    /// The getter returns SCENE_HALL whatever was assigned; the setter only stores the value in the
    /// base class.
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

    public Button BackButton
    {
        get
        {
            return backButton;
        }

        set
        {
            backButton = value;
        }
    }

    private List<Button> bottomButtonList;

    public List<Button> BottomButtonList
    {
        get
        {
            return bottomButtonList;
        }

        set
        {
            bottomButtonList = value;
        }
    }

    private FurnitureMsgView furnitureMsgView;
    public FurnitureMsgView FurnitureMsgView
    {
        get
        {
            return furnitureMsgView;
        }

        set
        {
            furnitureMsgView = value;
        }
    }
    private ThemeMsgView themeMsgView;

    public ThemeMsgView ThemeMsgView
    {
        get
        {
            return themeMsgView;
        }

        set
        {
            themeMsgView = value;
        }
    }

    private GameObject themeItemPrefab;
    public GameObject ThemeItemPrefab
    {
        get
        {
            return themeItemPrefab;
        }

        set
        {
            themeItemPrefab = value;
        }
    }
    private GameObject furnitureItemPrefab;
    public GameObject FurnitureItemPrefab
    {
        get
        {
            return furnitureItemPrefab;
        }

        set
        {
            furnitureItemPrefab = value;
        }
    }
    private Utils.UIScrollControl uiScrollControl;
    public Utils.UIScrollControl UiScrollControl
    {
        get
        {
            return uiScrollControl;
        }

        set
        {
            uiScrollControl = value;
        }
    }
    //顶栏数据text
    private Text catCoinText;
    private Text fishText;
    private Text accelerateText;

    public Text CatCoinText
    {
        get
        {
            return catCoinText;
        }

        set
        {
            catCoinText = value;
        }
    }
    public Text FishText
    {
        get
        {
            return fishText;
        }

        set
        {
            fishText = value;
        }
    }
    public Text AccelerateText
    {
        get
        {
            return accelerateText;
        }

        set
        {
            accelerateText = value;
        }
    }
    private List<Image> bottomBtnImageList;

    public List<Image> BottomBtnImageList
    {
        get
        {
            return bottomBtnImageList;
        }

        set
        {
            bottomBtnImageList = value;
        }
    }

    private Button catCoinBtn;
    private Button addFishBtn;

    private GameObject decenterObj;

    public Button CatCoinBtn
    {
        get
        {
            return catCoinBtn;
        }

        set
        {
            catCoinBtn = value;
        }
    }

    public Button AddFishBtn
    {
        get
        {
            return addFishBtn;
        }

        set
        {
            addFishBtn = value;
        }
    }

    private Transform topFitScreenTs;
    Vector2 topTsPosition;

    public override void OnInit()
    {
        // Every later Find is relative to this root, so it must be created first.
        viewRoot = LaunchUIView("Prefab/UI/Hall/GetFurnitureView");

        BackButton = viewRoot.transform.Find("background/TopView/BackButton").GetComponent<Button>();
        // The two item objects are templates the mediator passes to the scroll control: the theme
        // template for tab type 1, the furniture template for the other types.
        themeItemPrefab = viewRoot.transform.Find("background/ThemeItemPrefab").gameObject;
        furnitureItemPrefab = viewRoot.transform.Find("background/FurnitureItemPrefab").gameObject;
        uiScrollControl = viewRoot.transform.Find("background/UiScrollControl").GetComponent<Utils.UIScrollControl>();

        bottomButtonList = new List<Button>();
        BottomBtnImageList = new List<Image>();
        // Children of BottomBtnList are read in order, each giving a button and its Image child,
        // so the two lists share indexes; the mediator maps index i to furniture type i + 1.
        foreach (Transform bottomButton in viewRoot.transform.Find("background/UiScrollControl/BottomBtnList").transform)
        {
            bottomButtonList.Add(bottomButton.GetComponent<Button>());
            BottomBtnImageList.Add(bottomButton.Find("Image").GetComponent<Image>());
        }

        // The detail panels are components on child objects; the mediator calls OpenView and
        // SetView on them.
        FurnitureMsgView = viewRoot.transform.Find("furnitureMsgView").GetComponent<FurnitureMsgView>();
        ThemeMsgView = viewRoot.transform.Find("themeMsgView").GetComponent<ThemeMsgView>();

        catCoinText = viewRoot.transform.Find("background/TopView/CatCoinItem/Text").GetComponent<Text>();
        fishText = viewRoot.transform.Find("background/TopView/FishItem/Text").GetComponent<Text>();
        accelerateText = viewRoot.transform.Find("background/TopView/accelerateText/Text").GetComponent<Text>();

        catCoinBtn = viewRoot.transform.Find("background/TopView/CatCoinItem").GetComponent<Button>();
        addFishBtn = viewRoot.transform.Find("background/TopView/FishItem").GetComponent<Button>();
        // The package object is hidden in OnShow when GlobalData.isCommit is set.
        decenterObj = viewRoot.transform.Find("background/TopView/CatCoinItem/package").gameObject;
        topFitScreenTs = viewRoot.transform.Find("background/TopView").transform;
        topTsPosition = topFitScreenTs.localPosition;


        // Registration comes last because PureMVC runs the mediator's OnRegister during
        // registration, and that reads BottomButtonList, the templates, the scroll control and the
        // top bar texts, so all of them must be assigned by then.
        ApplicationFacade.Instance.RegisterMediator(new GetFurnitureViewMediator("GETFURNITURE_MEDIATOR", this));
        // The name must match the one removed in OnDestroy.
        mediator = ApplicationFacade.Instance.RetrieveMediator("GETFURNITURE_MEDIATOR") as GetFurnitureViewMediator;
    }

    public override void LoadUI()
    {
        // Loads the same prefab path that OnInit launches and stores it in viewRootCache.
        viewRootCache = Resources.Load<GameObject>("Prefab/UI/Hall/GetFurnitureView");
    }

    public override void OnShow()
    {
        base.OnShow();

        // When isCommit is set, the package badge is hidden and the cat coin button is disabled;
        // this method never turns them back on.
        if (GlobalData.isCommit)
        {
            decenterObj.SetActive(false);
            catCoinBtn.interactable = false;
        }
        // Runs on every show; the mediator decides whether to request counts from the server or
        // reuse the hall proxy's.
        mediator.GetData();
    }

    public override void OnDestroy()
    {
        base.OnDestroy();
        // Removing the mediator by name lets the next OnInit register and retrieve a new one bound
        // to the new view.
        ApplicationFacade.Instance.RemoveMediator("GETFURNITURE_MEDIATOR");
    }
}
