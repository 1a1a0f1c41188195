/*
 * Builds the part-time task list screen from its prefab, caches its widgets by hierarchy path and
 * registers a PartTimeMediator that it passes itself to. OnInit must run before OnShow, because
 * OnShow uses the mediator field that OnInit sets. Each show sends a list request for the current
 * user, hides the row template and the selection row, and then hands control to the mediator.
 * Hiding forwards to the mediator, and destruction unregisters it.
 */
using Platform;
using Platform.Net;
using UnityEngine;
using UnityEngine.UI;

public class PartTimeView : UIView
{
    private string prefabPath = "Prefab/UI/Task/PartTimeView";
    private PartTimeMediator mediator;

    public Button btnClose;
    public ScrollRect scrollRect;
    public GameObject goScrollViewContentItem;
    public PartTimeSelectItem goScrollViewContentItemSelect;
    public PartTimeSelectCatPanel partTimeSelectCatPanel;

    public Text catNumberText;
    public Button headBtn;

    public Text furnitureNumberText;
    public Button furnitureBtn;

    public Text refreshCountText;
    public Button refreshBtn;

    public GameObject completeTips;

    public override void OnInit()
    {
        viewRoot = LaunchUIView(this.prefabPath);
        btnClose = viewRoot.transform.Find("partTimeList/closeBtn").GetComponent<Button>();
        scrollRect = viewRoot.transform.Find("partTimeList/ScrollView").GetComponent<ScrollRect>();
        // The scroll content's first child is the row template and its second is the cat-selection
        // row, so the prefab must keep that child order.
        goScrollViewContentItem = scrollRect.content.GetChild(0).gameObject;
        goScrollViewContentItemSelect = scrollRect.content.GetChild(1).transform.GetComponent<PartTimeSelectItem>();
        partTimeSelectCatPanel = viewRoot.transform.Find("selectCatList").GetComponent<PartTimeSelectCatPanel>();

        goScrollViewContentItemSelect.InitComp();
        partTimeSelectCatPanel.InitComp();
        catNumberText = viewRoot.transform.Find("partTimeList/topBar/CatItem/Text").GetComponent<Text>();
        headBtn = viewRoot.transform.Find("partTimeList/topBar/CatItem/btn").GetComponent<Button>();
        furnitureNumberText = viewRoot.transform.Find("partTimeList/topBar/FishItem/Text").GetComponent<Text>();
        furnitureBtn = viewRoot.transform.Find("partTimeList/topBar/FishItem/btn").GetComponent<Button>();
        refreshBtn = viewRoot.transform.Find("partTimeList/topBar/refreshBtn").GetComponent<Button>();
        refreshCountText = viewRoot.transform.Find("partTimeList/topBar/refreshTimer").GetComponent<Text>();
        completeTips = viewRoot.transform.Find("partTimeList/ScrollView/completeTips").gameObject;

        // Registering before retrieving means this.mediator holds the instance just stored under
        // PART_TIME_MEDIATOR.
        ApplicationFacade.Instance.RegisterMediator(new PartTimeMediator(Mediators.PART_TIME_MEDIATOR, this));
        this.mediator =
            ApplicationFacade.Instance.RetrieveMediator(Mediators.PART_TIME_MEDIATOR) as PartTimeMediator;
        // When GlobalData.isCommit is true, the package marker and both top-bar buttons are
        // hidden.
        viewRoot.transform.Find("partTimeList/topBar/CatItem/package").gameObject.SetActive(!GlobalData.isCommit);
        headBtn.gameObject.SetActive(!GlobalData.isCommit);
        furnitureBtn.gameObject.SetActive(!GlobalData.isCommit);
    }

    public override void LoadUI()
    {
        this.viewRootCache = Resources.Load<GameObject>(this.prefabPath);
    }

    public override void OnShow()
    {
        base.OnShow();
        PersonMsgC2S data = new PersonMsgC2S();
        data.userid = GlobalData.UserName;
        // The reply is not awaited here; the template and selection widgets are reset right after
        // the request is sent.
        NetMgr.Instance.SendBuff(MsgNoC2S.C2S_GETPARTTIMELIST.GetHashCode(), data);

        goScrollViewContentItem.SetActive(false);
        partTimeSelectCatPanel.gameObject.SetActive(false);
        // Reset runs on every show, so the selection row starts from its reset state each time the
        // view opens.
        goScrollViewContentItemSelect.Reset();
        goScrollViewContentItemSelect.gameObject.SetActive(false);
        this.mediator.OnShow();
    }

    public override void OnHide()
    {
        base.OnHide();
        this.mediator.OnHide();
    }
    
    public override void OnDestroy()
    {
        base.OnDestroy();
        // This pairs with the registration in OnInit, so a later OnInit can register a new
        // mediator under the same name.
        ApplicationFacade.Instance.RemoveMediator(Mediators.PART_TIME_MEDIATOR);
    }
}
