/*
 * Shows the player's profile panel. The view loads a prefab, binds its widgets by hierarchy path
 * and registers PersonMessageViewMediator under "PERSIONMSG_MEDIATOR", which holds all of the
 * behaviour. Each time the panel is shown, the mediator scrolls the list back and asks the Android
 * SDK for user info. Profile data, the exchange list, the rule text and exchange results all
 * arrive as notifications, and the mediator drops every one of them while the view is hidden. List
 * rows are cloned from a template row and sorted by resource amount. Each row opens a confirm
 * dialog that sends an exchange request, and the response either passes the order to the SDK or
 * shows a tip.
 */
using Platform.Net;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
 
public class PersonMessageView : UIView
{
    /// <summary>
    /// Assigned in OnInit right after the mediator is registered, so OnShow must not run before
    /// OnInit.
    /// </summary>
    PersonMessageViewMediator _mediator;
 
    Button btnClose;
    //头像
    RawImage rawImageHead;
    //昵称
    Text textNickName;
    //账户ID
    Text textPlayerId;
    //玩家等级
    Text textPlayerLevel;
    /// <summary>
    /// The mediator sets its fillAmount from the player's raw experience value.
    /// </summary>
    Image imageExpProgressBar;
    Button btnCopyID;
    Text textCatNumber;
    //领取记录
    Button btnHistory;
    Text textRule;
    Button btnQuestion;
    Button btnShare;
    Button btnBind;
    Button btnAbout;
    Button btnQuit;
    Text textExpValue;
    //物品变体
    Transform transScrollViewItem;
    /// <summary>
    /// Public label whose text is appended after each exchange amount, both on the list rows and in
    /// the confirm dialog.
    /// </summary>
    public Text word;
 
    public Text TextNickName
    {
        get
        {
            return textNickName;
        }
 
        set
        {
            textNickName = value;
        }
    }
 
    public Text TextPlayerId
    {
        get
        {
            return textPlayerId;
        }
 
        set
        {
            textPlayerId = value;
        }
    }
 
    public Text TextPlayerLevel
    {
        get
        {
            return textPlayerLevel;
        }
 
        set
        {
            textPlayerLevel = value;
        }
    }
 
    public Image ImageExpProgressBar
    {
        get
        {
            return imageExpProgressBar;
        }
 
        set
        {
            imageExpProgressBar = value;
        }
    }
 
    public Button BtnCopyID
    {
        get
        {
            return btnCopyID;
        }
 
        set
        {
            btnCopyID = value;
        }
    }
 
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
 
    public Text TextCatNumber
    {
        get
        {
            return textCatNumber;
        }
 
        set
        {
            textCatNumber = value;
        }
    }
 
    public Button BtnHistory
    {
        get
        {
            return btnHistory;
        }
 
        set
        {
            btnHistory = value;
        }
    }
 
    public Text TextRule
    {
        get
        {
            return textRule;
        }
 
        set
        {
            textRule = value;
        }
    }
 
    public Button BtnQuestion
    {
        get
        {
            return btnQuestion;
        }
 
        set
        {
            btnQuestion = value;
        }
    }
 
    public Button BtnShare
    {
        get
        {
            return btnShare;
        }
 
        set
        {
            btnShare = value;
        }
    }
 
    public Button BtnBind
    {
        get
        {
            return btnBind;
        }
 
        set
        {
            btnBind = value;
        }
    }
 
    public Button BtnAbout
    {
        get
        {
            return btnAbout;
        }
 
        set
        {
            btnAbout = value;
        }
    }
 
    public Button BtnQuit
    {
        get
        {
            return btnQuit;
        }
 
        set
        {
            btnQuit = value;
        }
    }
 
    public RawImage RawImageHead
    {
        get
        {
            return rawImageHead;
        }
 
        set
        {
            rawImageHead = value;
        }
    }
 
    public Transform TransScrollViewItem
    {
        get
        {
            return transScrollViewItem;
        }
 
        set
        {
            transScrollViewItem = value;
        }
    }
 
    public Text TextExpValue
    {
        get
        {
            return textExpValue;
        }
 
        set
        {
            textExpValue = value;
        }
    }
 
    /// <summary>
    /// Instantiates the prefab and binds every widget by path. If a node is renamed in the prefab,
    /// Find returns null and the chained .gameObject or GetComponent call throws.
    /// </summary>
    public override void OnInit()
    {
        viewRoot = LaunchUIView("Prefab/UI/Hall/PersonMessageView", null);
 
        Transform root = viewRoot.transform;
 
        textNickName = root.Find("background/TopView/NickNameText").gameObject.GetComponent<Text>();
         
        btnClose = root.Find("background/BackButton").gameObject.GetComponent<Button>();
        //头像内容
        rawImageHead= root.Find("background/TopView/HeadIcon/Image").gameObject.GetComponent<RawImage>();
        textPlayerLevel = root.Find("background/TopView/LevelText").gameObject.GetComponent<Text>();
        textPlayerId = root.Find("background/TopView/IDText").gameObject.GetComponent<Text>();
        textExpValue= root.Find("background/TopView/ExpSlider/expText").gameObject.GetComponent<Text>();
        imageExpProgressBar = root.Find("background/TopView/ExpSlider/FillImage").gameObject.GetComponent<Image>();
 
        TextCatNumber = root.Find("background/MiddleView/CatMoney/catMoneyText").gameObject.GetComponent<Text>();
        btnCopyID = root.Find("background/TopView/copyBtn").gameObject.GetComponent<Button>();
        // Only the first child of the list Content is kept as the row template. The mediator
        // clones it once per entry and never destroys index 0.
        TransScrollViewItem = root.Find("background/MiddleView/list/ScrollView/Viewport/Content").GetChild(0);
 
        BtnHistory = root.Find("background/MiddleView/RechangeMessageButton").gameObject.GetComponent<Button>();
        BtnQuestion = root.Find("background/BottomView/questionButton").gameObject.GetComponent<Button>();
        TextRule = root.Find("background/BottomView/Ruledescription/Content").gameObject.GetComponent<Text>();
 
        BtnBind = root.Find("background/BottomView/bindAccountButton").gameObject.GetComponent<Button>();
        BtnShare = root.Find("background/BottomView/shareButton").gameObject.GetComponent<Button>();
        BtnQuit = root.Find("background/BottomView/quitGameButton").gameObject.GetComponent<Button>();
        BtnAbout = root.Find("background/BottomView/aboutAppButton").gameObject.GetComponent<Button>();
        word= root.Find("word").gameObject.GetComponent<Text>();
 
        // Registration comes after every widget is bound, because the mediator's OnRegister at
        // once attaches button listeners and sets the head image through these properties.
        ApplicationFacade.Instance.RegisterMediator(new PersonMessageViewMediator("PERSIONMSG_MEDIATOR", this));
        _mediator = ApplicationFacade.Instance.RetrieveMediator("PERSIONMSG_MEDIATOR") as PersonMessageViewMediator;
    }
 
    /// <summary>
    /// Loads into viewRootCache the same prefab path that OnInit launches.
    /// </summary>
    public override void LoadUI()
    {
        viewRootCache = Resources.Load<GameObject>("Prefab/UI/Hall/PersonMessageView");
    }
 
    public override void OnDestroy()
    {
        base.OnDestroy();
        // Removed under the same name it was registered with, so it gets no more notifications
        // once the view is gone.
        ApplicationFacade.Instance.RemoveMediator("PERSIONMSG_MEDIATOR");
    }
 
    /// <summary>
    /// Runs on every opening: the list scrolls back to its start and fresh user info is requested.
    /// </summary>
    public override void OnShow()
    {
        base.OnShow();
 
        _mediator.Reset();
    }
}
 
/// <summary>
/// Drives the profile panel. It reacts to server and SDK notifications, fills the view, builds the
/// exchange list and sends exchange requests through PersonMessageProxy.
/// </summary>
public class PersonMessageViewMediator
    : Mediator, IMediator
{
 
    private PersonMessageProxy _personProxy;
 
    /// <summary>
    /// Last received exchange list. It stays null until the first list notification, and
    /// RefreshScrollView hides the list in that case. RefreshScrollView also sorts its data array
    /// in place.
    /// </summary>
    PersonApplyListS2C S2C_Data_PersonApplyCache = null;
 
    /// <summary>
    /// Row the player last confirmed. The exchange response reads it to pass the resource amount to
    /// the SDK, so it has to be set before the request goes out.
    /// </summary>
    PersonApplyListMsg currentOperateDataCache = null;
 
    HallProxy hallProxy;
 
 
    public PersonMessageViewMediator(string mediatorName, object viewComponent)
        : base(mediatorName, viewComponent)
    {
    }
 
    public PersonMessageView _personView
    {
        get
        {
            return (PersonMessageView)this.ViewComponent;
        }
    }
 
    /// <summary>
    /// Dispatches by notification name. While the view is hidden every notification is dropped, so
    /// data that arrives then is lost, not queued.
    /// </summary>
    public override void HandleNotification(INotification notification)
    {
        if (!_personView.isShow)
        {
            return;
        }
      
        switch (notification.Name)
        {
            // Caches the list and rebuilds the rows, then asks for the rule text, which comes back
            // as MEDI_PERSONMSG_PERSONAPPLYOPERATETIPS.
            case "MEDI_PERSONMSG_GETPERSONAPPLYLIST": S2C_Data_PersonApplyCache = (PersonApplyListS2C)notification.Body;
                RefreshScrollView();
                _personProxy.GetPersonApplyOperateTips();
                break;
            case "MEDI_PERSONMSG_INFO":
                {
                    // Rebuilds the rows from whatever list is cached, or hides the list if none
                    // is. It then requests a fresh list, whose reply comes back through the case
                    // above.
                    RefreshScrollView();
                    _personProxy.GetPersonApplyList();
                    PersonMsgS2C personMsgS2C;
                    personMsgS2C = (PersonMsgS2C)notification.Body;
                    _personView.TextPlayerId.text = personMsgS2C.loginid;
                    _personView.TextPlayerLevel.text = personMsgS2C.pleve.ToString();
                    _personView.TextCatNumber.text = personMsgS2C.catbi.ToString();
                    // ResourcesMgr derives both the bar fill and its label from the raw experience
                    // value plerice.
                    _personView.ImageExpProgressBar.fillAmount = Platform.Utils.ResourcesMgr.Instance.GetCurrentPlayerLevelProgress(personMsgS2C.plerice);
                    _personView.TextExpValue.text = Platform.Utils.ResourcesMgr.Instance.GetCurrentPlayerLevelProgressString(personMsgS2C.plerice);
                }
                break;
            case "MEDI_PERSONMSG_PERSONAPPLYREQUEST":
                {
                    PersonApplyRequestS2C personApplyRequestS2C = (PersonApplyRequestS2C)notification.Body;
                    // Any code other than 1 clears the loading overlay that was shown when the
                    // exchange was confirmed. On code 1 the overlay stays up here.
                    if (personApplyRequestS2C.code != 1)
                    {
                        UIManager.Instance.HideUI(UIViewID.COMMONLOAD_VIEW);
                    }
                    // Success needs both code 1 and a remembered row. If the code is 1 but no row
                    // was confirmed, control falls into the else branch, and since 1 is neither 0
                    // nor -1 the generic tip is shown.
                    if (personApplyRequestS2C.code == 1 && currentOperateDataCache != null)
                    {
                        AndroidSdkInterface.drawResources(currentOperateDataCache.resource, personApplyRequestS2C.orderid, personApplyRequestS2C.time, personApplyRequestS2C.sid, personApplyRequestS2C.uid);
                    }
                    else
                    {
                        // Codes 0 and -1 each get their own tip text. Any other code, for example
                        // 2, gets the last, generic one.
                        if (personApplyRequestS2C.code == 0)
                        {
                            TipView tipView = UIManager.Instance.ShowUI(UIViewID.TIP_VIEW) as TipView;
                            tipView.TipStr = "喵币不足，无法操作";
                        }
                        else if (personApplyRequestS2C.code == -1)
                        {
                            TipView tipView = UIManager.Instance.ShowUI(UIViewID.TIP_VIEW) as TipView;
                            tipView.TipStr = "当天已申请过一次，请明天再进行操作";
                        }
                        else
                        {
                            TipView tipView = UIManager.Instance.ShowUI(UIViewID.TIP_VIEW) as TipView;
                            tipView.TipStr = "未知错误";
                        }
                    }
                }
                break;
            case "MEDI_PERSONMSG_PERSONAPPLYOPERATETIPS":
                // The rule text is replaced with the server string exactly as received.
                _personView.TextRule.text = ((PersonApplyOperateTipsS2C)notification.Body).data;
                break;
            case "SDK_GET_USER_INFO_MSG":
                SDK_UserInfoBackMsg userInfoBackMsg = (SDK_UserInfoBackMsg)notification.Body;
                _personView.TextNickName.text = userInfoBackMsg.nickname;
                // The nickname is stored globally as well as shown on screen.
                GlobalData.nickName = userInfoBackMsg.nickname;
                break;
        }
    }
    /// <summary>
    /// Besides listing the interests, this assigns _personProxy, which is fetched nowhere else.
    /// PERSONMSG_PROXY must therefore be registered before this mediator, or every proxy call here
    /// throws.
    /// </summary>
    public override IList<string> ListNotificationInterests()
    {
        List<string> attentionList = new List<string>();
        _personProxy = Facade.RetrieveProxy("PERSONMSG_PROXY") as PersonMessageProxy;
        attentionList.Add("MEDI_PERSONMSG_INFO");
        attentionList.Add("MEDI_PERSONMSG_GETPERSONAPPLYLIST");
        attentionList.Add("MEDI_PERSONMSG_PERSONAPPLYREQUEST");
        attentionList.Add("MEDI_PERSONMSG_PERSONAPPLYOPERATETIPS");
        attentionList.Add("SDK_GET_USER_INFO_MSG");
        return attentionList;
    }
    /// <summary>
    /// Runs when OnInit registers the mediator. It wires every button to its handler and loads the
    /// head image from the global user name and image URL.
    /// </summary>
    public override void OnRegister()
    {
        base.OnRegister();
        _personView.ButtonAddListening(_personView.BtnClose, OnBackBtnClick);
        _personView.ButtonAddListening(_personView.BtnCopyID, OnCopyBtnClick);
        _personView.ButtonAddListening(_personView.BtnHistory, OnPersonApplyHistoryClick);
        _personView.ButtonAddListening(_personView.BtnQuestion, OnFeedBackClick);
        _personView.ButtonAddListening(_personView.BtnShare, OnShareClick);
        _personView.ButtonAddListening(_personView.BtnBind, OnbindAccountClick);
        _personView.ButtonAddListening(_personView.BtnAbout, OnAboutAppClick);
        _personView.ButtonAddListening(_personView.BtnQuit, OnQuitGameClick);
        hallProxy = ApplicationFacade.Instance.RetrieveProxy("HALL_PROXY") as HallProxy;
 
        UIManager.Instance.SetRawImageHeadIcon(_personView.RawImageHead, GlobalData.UserName, GlobalData.ImageUrl, null);
    }
 
    /// <summary>
    /// Destroys every row clone, walking from the last child down to index 1 so the template at
    /// index 0 survives. Example: with 4 children, indices 3, 2 and 1 are destroyed.
    /// </summary>
    void ResetScollView()
    {
        Transform tansParent = _personView.TransScrollViewItem.parent;
        //跳过第一个
        for (int i = tansParent.childCount - 1; i > 0; i--)
        {
            GameObject.Destroy(tansParent.GetChild(i).gameObject);
        }
    }
 
    /// <summary>
    /// Hides the list when no list has been cached. Otherwise it shows the list and rebuilds every
    /// row.
    /// </summary>
    void RefreshScrollView()
    {
        Transform tansParent = _personView.TransScrollViewItem.parent;
        if (S2C_Data_PersonApplyCache == null)
        {
            tansParent.gameObject.SetActive(false);
            return;
        }
        else
        {
            tansParent.gameObject.SetActive(true);
        }
        ResetScollView();
        // A null discounts string is treated as empty. Splitting an empty string yields one empty
        // element, which never parses, so no row is marked special.
        string cacheDifferent = S2C_Data_PersonApplyCache.discounts == null ? "" : S2C_Data_PersonApplyCache.discounts;
        string[] differentArray = cacheDifferent.Split(',');
        // Exchange sort that orders entries by resource amount, ascending, in place on the cached
        // array. Later refreshes therefore see the sorted order. Example: resources 50, 10, 30
        // become 10, 30, 50.
        for (int i = 0; i < S2C_Data_PersonApplyCache.data.Length; i++)
        {
            for (int j = i + 1; j < S2C_Data_PersonApplyCache.data.Length; j++)
            {
                if (S2C_Data_PersonApplyCache.data[i].resource > S2C_Data_PersonApplyCache.data[j].resource)
                {
                    PersonApplyListMsg cacheM = S2C_Data_PersonApplyCache.data[i];
 
                    S2C_Data_PersonApplyCache.data[i] = S2C_Data_PersonApplyCache.data[j];
                    S2C_Data_PersonApplyCache.data[j] = cacheM;
                }
            }
        }
        for (int k = 0; k < S2C_Data_PersonApplyCache.data.Length; k++)
        {
            // One clone of the template per entry, appended under the same parent as the template.
            GameObject goal = GameObject.Instantiate(_personView.TransScrollViewItem.gameObject, tansParent);
            InitScollViewItemData(goal, S2C_Data_PersonApplyCache.data[k], differentArray);
        }
    }
 
    /// <summary>
    /// Fills one cloned row: the amount label, the special marker, the cost label, and a click
    /// handler that confirms and then sends the exchange.
    /// </summary>
    void InitScollViewItemData(GameObject goalItem, PersonApplyListMsg goalMsg, string[] differentArray)
    {
        goalItem.transform.Find("item/resouceNum").GetComponent<Text>().text = goalMsg.resource + _personView.word.text;
        bool different = false;
        
        // The row is marked special when its resource amount equals any numeric entry in the
        // discounts list. Example: discounts "10,50" with resource 50 sets different to true.
        // Non-numeric entries are skipped.
        foreach (string strResource in differentArray)
        {
            int cacheInt = 0;
            if (int.TryParse(strResource,out cacheInt))
            {
                if (cacheInt == goalMsg.resource)
                {
                    different = true;
                }
            }
        }
        goalItem.transform.Find("item/special").gameObject.SetActive(different);
        string moneyStr = Utils.Tools.UnitConversion(goalMsg.needs);
        goalItem.transform.Find("item/catNum").GetComponent<Text>().text = moneyStr;
        goalItem.transform.Find("item").GetComponent<Button>().onClick.AddListener(() =>
        {
            GameMgr.Instance.StartCoroutine(AudioSystem.Instance.PlayEffectAudio("MusicRes/click"));
 
            // The cost that is checked and shown in the dialog comes from the resource table when
            // it has an entry for this amount, and falls back to the row's own needs otherwise.
            // The row's cost label still shows goalMsg.needs.
            GetResMessage getResMessage = Platform.Utils.ResourcesMgr.Instance.GetResTableDataByNum(goalMsg.resource);
            int needs = getResMessage == null ? goalMsg.needs : getResMessage.needs;
            // Checked against the globally stored coin balance. When the balance is too low, a tip
            // is shown and no request is sent.
            if (GlobalData.catCoinCount >= needs)
            {
                string content = "是否消耗" + Utils.Tools.UnitConversion(needs) + "喵币兑换" + goalMsg.resource + _personView.word.text + "？";
                GameMgr.Instance.ShowMsgDialogView(DialogType.ALERT, "", content,
                () =>
                {
                    // Set only once the player confirms and before the request is sent, so the
                    // response handler can find the chosen row.
                    currentOperateDataCache = goalMsg;
                    UIManager.Instance.ShowUI(UIViewID.COMMONLOAD_VIEW);
                    _personProxy.GetPersonApplyItemRequest(goalMsg);
                });
            }
            else
            {
                TipView tipView = UIManager.Instance.ShowUI(UIViewID.TIP_VIEW) as TipView;
                tipView.TipStr = "喵币不足";
            }
        });
        // Clones are activated here, so the template's own active state does not carry over to
        // them.
        goalItem.gameObject.SetActive(true);
    }
 
    void OnCopyBtnClick()
    {
    }
    void OnBackBtnClick()
    {
        UIManager.Instance.HideUI(UIViewID.PERSONMSG_VIEW);
    }
 
    void OnFeedBackClick()
    {
        UIManager.Instance.ShowUI(UIViewID.FEEDBACK_VIEW);
    }

    void OnPersonApplyHistoryClick()
    {
        // Opens the history view, then asks the proxy for the records.
        UIManager.Instance.ShowUI(UIViewID.PERSONAPPLY_VIEW);
        _personProxy.GetPersonApplyRecord();
    }

    void OnbindAccountClick()
    {
        UIManager.Instance.ShowUI(UIViewID.BINDACCOUNT_VIEW);
    }
    void OnShareClick()
    {
        UIManager.Instance.ShowUI(UIViewID.SETTING_VIEW);
    }
 
    void OnQuitGameClick()
    {
        // The proxy's exit call only runs after the player confirms the dialog.
        GameMgr.Instance.ShowMsgDialogView(DialogType.ALERT, "温馨提示", "是否退出游戏！",
        () =>
        { _personProxy.OnExitGame(); });
    }
    void OnAboutAppClick()
    {
        UIManager.Instance.ShowUI(UIViewID.ABOUTAPP_VIEW);
    }
    /// <summary>
    /// Called from the view's OnShow. It moves the list content back to its start position and
    /// requests user info from the SDK; the nickname is filled in when SDK_GET_USER_INFO_MSG
    /// arrives.
    /// </summary>
    public void Reset()
    {
        _personView.TransScrollViewItem.parent.localPosition = Vector3.zero;
        GetUserInfo();
 
    }
    public void GetUserInfo()
    {
        AndroidSdkInterface.getUserInfo();
    }
}
