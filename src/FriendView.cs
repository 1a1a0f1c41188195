/*
 * Builds the friend screen from its prefab. OnInit finds the back button, the scroll control, the
 * row template and the no-friend panel with its two share buttons and more button. It then
 * registers a FriendViewMediator under "FRIENDVIEW_MEDIATOR", and OnDestroy removes it by the same
 * name. Each OnShow requests the player's friend list from the server, and the mediator rebuilds
 * the rows when MEDI_FRIENDLIST_VIEW arrives.
 */
using UnityEngine;
using UnityEngine.UI;
using Platform.Net;
using PureMVC.Interfaces;
using Utils;

/// <summary>
/// 好友界面
/// </summary>
public class FriendView : UIView
{
    public Button btnBack;
    private UIScrollControl scroll_rect;
    public UIScrollControl Scroll_rect
    {
        get { return scroll_rect; }
        set { scroll_rect = value; }
    }
    private Transform friendItemPrefab;
    public Transform FriendItemPrefab
    {
        get { return friendItemPrefab; }
        set { friendItemPrefab = value; }
    }

    private GameObject nofriendViewObj;
    public GameObject NofriendViewObj
    {
        get { return nofriendViewObj; }
        set { nofriendViewObj = value; }
    }

    private Button qShareBtn;

    public Button QShareBtn
    {
        get { return qShareBtn; }
        set { qShareBtn = value; }
    }

    private Button wShareBtn;

    public Button WShareBtn
    {
        get { return wShareBtn; }
        set { wShareBtn = value; }
    }

    private Button abountMoreBtn;

    public Button AbountMoreBtn
    {
        get { return abountMoreBtn; }
        set { abountMoreBtn = value; }
    }
    
    public override void OnInit()
    {
        viewRoot = LaunchUIView("Prefab/UI/Hall/FriendView");
        btnBack = viewRoot.transform.Find("BackButton").GetComponent<Button>();
        scroll_rect = viewRoot.transform.Find("background/Scroll View").GetComponent<UIScrollControl>();
        // The row template is a child of the view itself; the mediator passes its GameObject to
        // the scroll control when filling rows.
        friendItemPrefab = viewRoot.transform.Find("friendItem").transform;
        //无好友界面
        nofriendViewObj = viewRoot.transform.Find("NoFriendView").gameObject;
        qShareBtn = nofriendViewObj.transform.Find("TopView/Qshare").GetComponent<Button>();
        wShareBtn = nofriendViewObj.transform.Find("TopView/WShare").GetComponent<Button>();
        abountMoreBtn = nofriendViewObj.transform.Find("BottomView/AboutMoreBtn").GetComponent<Button>();
        // PureMVC runs the mediator's OnRegister during this call, and it reads the button fields,
        // so they must be assigned first.
        ApplicationFacade.Instance.RegisterMediator(new FriendViewMediator("FRIENDVIEW_MEDIATOR",this));
    }

    public override void OnDestroy()
    {
        base.OnDestroy();
        // Must match the name used in OnInit, or the mediator stays registered after the view is
        // destroyed.
        ApplicationFacade.Instance.RemoveMediator("FRIENDVIEW_MEDIATOR");
    }

    public override void LoadUI()
    {
        viewRootCache = Resources.Load<GameObject>("Prefab/UI/Hall/FriendView");
    }

    public override void OnShow()
    {
        base.OnShow();
        FriendListC2S friendListC2S = new FriendListC2S
        {
            userid = GlobalData.UserName
        };
        // Sent on every show, so the list is fetched again each time the screen opens.
        NetMgr.Instance.SendBuff((int)MsgNoC2S.C2S_FRIEND, friendListC2S);
    }
}
