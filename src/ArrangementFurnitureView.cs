/*
 * Builds the furniture arrangement panel from its prefab. It caches child references by hierarchy
 * path and registers the mediator that drives the panel. Showing the panel sets FurnitureMagage's
 * on-view flag and empties its modification list before the mediator's OnShow runs. Hiding or
 * removing it clears the flag. Every show, hide or remove sends MEDI_FURNITURE_VIEW so listeners
 * can react. OnInit must run before OnShow, because OnShow calls the mediator reference that
 * OnInit stores.
 */
using Platform.Net;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Utils;

public class ArrangementFurnitureView : UIView
{
    

    private UIScrollControl uiScrollControl;
    private GameObject furnitureItemPrefab;

    //装饰物类型，传给服务器
    private List<Button> furnitureTypeBtnList;
    private List<Image> furnitureTypeBtnImageList;

    
    private Button sortBtn;
    public GameObject Clean { get;  set; }
    public GameObject Save { get; set; }
    private Button getFurnitureBtn;
    private Button preservationBtn;
    private Button cleanBtn;
    private ToggleGroup chooseFurnitureDataToggleGroup;
    private ArrangementFurnitureViewMediator mediator;
    public Button cleanBotton { get; set; }
    public Button saveBtn { get; set; }
    public Button cleanCloseBtn { get; set; }
    public Button saveCloseBtn { get; set; }
    public ScrollRect scroll { get; set; }

    public GameObject ThemeTip { get; set; }
    public Button ThemeTipBtn { get; set; }
    public Button ThemeTipCloseBtn { get; set; }

    /// <summary>
    /// The getter always reports the hall scene. Whatever the setter passes to the base is not read
    /// back here.
    /// </summary>
    public override ESceneID UISceneID
    {
        get { return ESceneID.SCENE_HALL; }
        set
        {
            base.UISceneID = value;
        }
    }

    public UIScrollControl UiScrollControl {
        get {
            return uiScrollControl;
        }
        set
        {
            uiScrollControl = value;
        }
    }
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
    public List<Button> FurnitureTypeBtnList
    {
        get
        {
            return furnitureTypeBtnList;
        }
        set
        {
            furnitureTypeBtnList = value;
        }
    }
    public Button SortBtn
    {
        get
        {
            return sortBtn;
        }
        set
        {
            sortBtn = value;
        }
    }
    public Button GetFurnitureBtn
    {
        get
        {
            return getFurnitureBtn;
        }
        set
        {
            getFurnitureBtn = value;
        }
    }


    public Button CleanBtn
    {
        get
        {
            return cleanBtn;
        }
        set
        {
            cleanBtn = value;
        }
    }
    public ToggleGroup ChooseFurnitureDataToggleGroup
    {
        get
        {
            return chooseFurnitureDataToggleGroup;
        }
        set
        {
            chooseFurnitureDataToggleGroup = value;
        }
    }
    public Button PreservationBtn
    {
        get
        {
            return preservationBtn;
        }
        set
        {
            preservationBtn = value;
        }
    }
    public List<Image> FurnitureTypeBtnImageList
    {
        get
        {
            return furnitureTypeBtnImageList;
        }

        set
        {
            furnitureTypeBtnImageList = value;
        }
    }



    /// <summary>
    /// Every Find path must match the prefab. A missing child makes the chained GetComponent throw,
    /// leaving the view only partly wired.
    /// </summary>
    public override void OnInit()
    {
        viewRoot = LaunchUIView("Prefab/UI/Hall/"+ nameof(ArrangementFurnitureView));
        UiScrollControl = viewRoot.transform.Find("background/UIScrollControl").GetComponent<UIScrollControl>();
        FurnitureItemPrefab = viewRoot.transform.Find("background/ArrangementFurnitureItem").gameObject;

        Transform chooseBtns = viewRoot.transform.Find("background/chooseBtns");

        sortBtn = viewRoot.transform.Find("background/sortBtn").GetComponent<Button>();
        cleanBtn = viewRoot.transform.Find("background/Layout/Item2/cleanBtn").GetComponent<Button>();
        PreservationBtn = viewRoot.transform.Find("background/Layout/Item2/PreservationBtn").GetComponent<Button>();

        GetFurnitureBtn = viewRoot.transform.Find("background/getFurnitureBtn").GetComponent<Button>();

        chooseFurnitureDataToggleGroup = viewRoot.transform.Find("background/SortToggleGroup").GetComponent<ToggleGroup>();
        Clean = viewRoot.transform.Find("Tip/Clean").gameObject;
        Save = viewRoot.transform.Find("Tip/Save").gameObject;

        this.cleanBotton= viewRoot.transform.Find("Tip/Clean/cleanBtn").GetComponent<Button>();

        this.saveBtn = viewRoot.transform.Find("Tip/Save/saveBtn").GetComponent<Button>();

        this.cleanCloseBtn= viewRoot.transform.Find("Tip/Clean/closeBtn").GetComponent<Button>();

        this.saveCloseBtn= viewRoot.transform.Find("Tip/Save/closeBtn").GetComponent<Button>();

        scroll = viewRoot.transform.Find("background/UIScrollControl").GetComponent<ScrollRect>();

        ThemeTip = viewRoot.transform.Find("Tip/ThemeTip").gameObject;

        ThemeTipBtn = viewRoot.transform.Find("Tip/ThemeTip/confirmBtn").GetComponent<Button>();
        ThemeTipCloseBtn = viewRoot.transform.Find("Tip/ThemeTip/closeBtn").GetComponent<Button>();


        // The clean, save and theme tip dialogs start hidden and are opened later by button
        // handlers.
        Clean.gameObject.SetActive(false);
        Save.gameObject.SetActive(false);
        ThemeTip.SetActive(false);


        furnitureTypeBtnList = new List<Button>();
        furnitureTypeBtnImageList = new List<Image>();

        // Type buttons and their icons are collected in the child order of chooseBtns, so index i
        // refers to the same button in both lists. Each child needs a Button and an "Image" child.
        foreach (Transform child in chooseBtns)
        {
            furnitureTypeBtnList.Add(child.GetComponent<Button>());
            furnitureTypeBtnImageList.Add(child.Find("Image").GetComponent<Image>());
        }

        // The mediator is registered under a fixed name and then fetched back to keep a typed
        // reference. OnDestroy removes it under the same name.
        ApplicationFacade.Instance.RegisterMediator(new ArrangementFurnitureViewMediator("ARRANGEMENT_FURNITURE_MEDIATOR", this));
        mediator = ApplicationFacade.Instance.RetrieveMediator("ARRANGEMENT_FURNITURE_MEDIATOR") as ArrangementFurnitureViewMediator;
    }

    public override void LoadUI()
    {
        // Loads the same prefab path that OnInit launches, so the cache and the live view come
        // from one asset.
        viewRootCache = Resources.Load<GameObject>("Prefab/UI/Hall/" + nameof(ArrangementFurnitureView));
    }

    public override void OnDestroy()
    {
        base.OnDestroy();
        // Removing the mediator also drops its notification interests, so it stops reacting once
        // the view is gone.
        ApplicationFacade.Instance.RemoveMediator("ARRANGEMENT_FURNITURE_MEDIATOR");
    }

    public override void OnShow()
    {
        base.OnShow();

        // The flag is set before Status() so that Status reads the new value. The modification
        // list is emptied before mediator.OnShow so this visit starts with no pending edits.
        FurnitureMagage.Instance.IsOnFurnitureView = true;
        FurnitureMagage.Instance.Status();
        FurnitureMagage.Instance.FurnitureModifyArry.Clear();
        mediator.OnShow();
        ApplicationFacade.Instance.SendNotification("MEDI_FURNITURE_VIEW");
    }

    /// <summary>
    /// Hiding only clears the flag and notifies. The modification list is left as it is until the
    /// next show.
    /// </summary>
    public override void OnHide()
    {
        base.OnHide();
        FurnitureMagage.Instance.IsOnFurnitureView = false;
        FurnitureMagage.Instance.Status();
        ApplicationFacade.Instance.SendNotification("MEDI_FURNITURE_VIEW");
    }

    /// <summary>
    /// Remove takes the same path as hide, so the flag is cleared even if the view is removed
    /// without being hidden first.
    /// </summary>
    public override void OnRemove()
    {
        base.OnRemove();
        FurnitureMagage.Instance.IsOnFurnitureView = false;
        FurnitureMagage.Instance.Status();
        ApplicationFacade.Instance.SendNotification("MEDI_FURNITURE_VIEW");
    }
}
