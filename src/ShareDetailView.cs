/*
 * Builds the share screen: it loads the prefab, finds the share buttons and the card's text and
 * image widgets by path, and registers a ShareDetailMediator that does the work. ViewMediator
 * looks the mediator up lazily. OnInit clears that cache, so a rebuilt view never keeps a mediator
 * from an earlier instance. Showing the view delegates to the mediator and toggles the commit
 * object from GlobalData.isCommit; destroying it unregisters the mediator.
 */
using Platform.Net;
using Platform.Utils;
using UnityEngine;
using UnityEngine.UI;

public class ShareDetailView : UIView
{
    private ShareDetailMediator _shareMediator;
    private string prefabPath = "Prefab/UI/Task/ShareDetailView";

    public Button btnBack;
    public Button btn_ShareQ;
    public Button btn_ShareW;

    public Transform transSelectSharePanel;
    public GameObject go_share_panel;
    public RawImage rawImage_IconHead;
    public Image rawImage_IconRaw;

    public Text text_name_share;
    public Text text_grade_share;
    public Text text_id_share;
    public Image imageBg;

    /// <summary>
    /// Fetched from the facade on first use after OnInit and then cached.
    /// </summary>
    private ShareDetailMediator ViewMediator
    {
        get
        {
            if (this._shareMediator == null)
                this._shareMediator =
                    ApplicationFacade.Instance.RetrieveMediator(Mediators.SHARE_DETAIL_MEDIATOR) as
                        ShareDetailMediator;
            return this._shareMediator;
        }
    }

    public override void LoadUI()
    {
        viewRootCache = Resources.Load<GameObject>(prefabPath);
    }

    public override void OnInit()
    {
        // Cleared because OnDestroy removes the old mediator and a new one is registered below.
        _shareMediator = null;
        viewRoot = LaunchUIView(prefabPath);
        transSelectSharePanel = viewRoot.gameObject.transform.Find("sharePanel/share");
        btnBack = viewRoot.transform.Find("sharePanel/share/closeBtn").GetComponent<Button>();
        btn_ShareQ = viewRoot.transform.Find("sharePanel/share/qshare").GetComponent<Button>();
        btn_ShareW = viewRoot.transform.Find("sharePanel/share/wshare").GetComponent<Button>();

        go_share_panel = viewRoot.transform.Find("sharePanel/infoBg").gameObject;
        rawImage_IconHead = viewRoot.transform.Find("sharePanel/infoBg/headIcon").GetComponent<RawImage>();
        rawImage_IconRaw = viewRoot.transform.Find("sharePanel/infoBg/codeIcon").GetComponent<Image>();
        text_name_share = viewRoot.transform.Find("sharePanel/infoBg/name").GetComponent<Text>();
        text_grade_share = viewRoot.transform.Find("sharePanel/infoBg/grade/num").GetComponent<Text>();
        text_id_share = viewRoot.transform.Find("sharePanel/infoBg/id/num").GetComponent<Text>();
        imageBg = viewRoot.transform.Find("sharePanel/bg").GetComponent<Image>();
        
        // Shown only while GlobalData.isCommit is false; this is reapplied on every show.
        isCommitObj = viewRoot.transform.Find("sharePanel/isCommit").gameObject;
        
        ApplicationFacade.Instance.RegisterMediator(new ShareDetailMediator(Mediators.SHARE_DETAIL_MEDIATOR,
            this));
    }

    public override void OnDestroy()
    {
        base.OnDestroy();
        ApplicationFacade.Instance.RemoveMediator(Mediators.SHARE_DETAIL_MEDIATOR);
    }

    public override void OnShow()
    {
        base.OnShow();
        // The mediator resets the head icon and the share panels each time the view opens.
        ViewMediator.OnShow();
        
        isCommitObj.SetActive(!GlobalData.isCommit);
        
    }

    GameObject isCommitObj;
}
