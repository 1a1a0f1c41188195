/*
 * Builds the hall's cat list screen: a top bar with cat coin, fish and income texts, and a scroll
 * list whose existing child cards act as the pool of CatMsgItem slots. OnInit finds the controls,
 * collects those cards in child order, and registers a CatViewMediator under CATVIEW_MEDIATOR.
 * That mediator wires the buttons and fills the cards. OnDestroy removes the mediator, so a later
 * OnInit can register a new one. Each OnShow refreshes the coin text and sends C2S_GETCATMSG to
 * ask for the cat list.
 */
using Platform.Net;
using Platform.Utils;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CatView : UIView
{


    #region 参数
    /// <summary>
    /// 返回按钮
    /// </summary>
    private Button backButton;
    /// <summary>
    /// 猫咪信息条数组
    /// </summary>
    List<CatMsgItem> catMsgItemList;
    /// <summary>
    /// 头顶UItransf
    /// </summary>
    private Transform topFitScreenTs;
    /// <summary>
    /// 头顶UI位置
    /// </summary>
    private Vector2 topTsPosition;
    //顶部相关控件参数
    //顶部相关参数
    private Text catCoinText;
    private Text fishText;
    private Text accelerateText;
    private Button catCoinBtn;
    private Button addFishBtn;
    private GameObject decenterObj;

    #endregion

    #region public
    /// <summary>
    /// Always reports SCENE_HALL, whatever the setter passes to the base.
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

    /// <summary>
    /// Controls are exposed as read/write properties so the mediator can attach handlers and set
    /// texts.
    /// </summary>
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

    public List<CatMsgItem> CatMsgItemList
    {
        get
        {
            return catMsgItemList;
        }

        set
        {
            catMsgItemList = value;
        }
    }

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
    #endregion

    #region override
    public override void OnInit()
    {
        viewRoot = LaunchUIView("Prefab/UI/Hall/CatView");
        topFitScreenTs = viewRoot.transform.Find("background/TopView").transform;
        backButton = viewRoot.transform.Find("background/TopView/BackButton").GetComponent<Button>();
        ///UI
        Transform catMsgContentTsfm = viewRoot.transform.Find("background/Scroll View/Viewport/Content");
        ///顶部相关控件参数
        catCoinText = viewRoot.transform.Find("background/TopView/CatCoinItem/Text").GetComponent<Text>();
        fishText = viewRoot.transform.Find("background/TopView/FishItem/Text").GetComponent<Text>();
        catCoinBtn = viewRoot.transform.Find("background/TopView/CatCoinItem").GetComponent<Button>();
        addFishBtn = viewRoot.transform.Find("background/TopView/FishItem").GetComponent<Button>();
        decenterObj = viewRoot.transform.Find("background/TopView/CatCoinItem/package").gameObject;
        accelerateText = viewRoot.transform.Find("background/TopView/accelerateText/Text").GetComponent<Text>();
        ///对象池

        catMsgItemList = new List<CatMsgItem>();
        // Each direct child of the scroll content is taken as a card, in sibling order. The
        // mediator fills cards by index, so the prefab needs at least as many children as there
        // are cats, each with a CatMsgItem component.
        foreach (Transform itemTsfm in catMsgContentTsfm)
        {
            catMsgItemList.Add(itemTsfm.GetComponent<CatMsgItem>());
        }
        ///注册中介者
        ApplicationFacade.Instance.RegisterMediator(new CatViewMediator("CATVIEW_MEDIATOR", this));
        topTsPosition = topFitScreenTs.localPosition;
      
    }
    public override void OnShow()
    {
        base.OnShow();
        // When GlobalData.isCommit is set, the package icon is hidden and the coin button is
        // disabled; nothing here turns them back on.
        if (GlobalData.isCommit)
        {
            decenterObj.SetActive(false);
            catCoinBtn.interactable = false;
        }
        // The coin text is set from GlobalData on each show; the fish and income texts are filled
        // by the mediator.
        catCoinText.text = GlobalData.catCoinCount.ToString();
        GetCatMessageC2S getCatMessageC2S = new GetCatMessageC2S
        {
            userid = GlobalData.UserName
        };
        NetMgr.Instance.SendBuff(MsgNoC2S.C2S_GETCATMSG.GetHashCode(), getCatMessageC2S);
       
    }
    /// <summary>
    /// Sets only the coin label to 0, without changing GlobalData.catCoinCount.
    /// </summary>
    public void GuideResetCatRes()
    {
        catCoinText.text = "0";
    }
    public override void LoadUI()
    {
        viewRootCache = Resources.Load<GameObject>("Prefab/UI/Hall/CatView");
    }


    /// <summary>
    /// The mediator is removed under the same name it was registered with, so the next OnInit can
    /// register a new one.
    /// </summary>
    public override void OnDestroy()
    {
        base.OnDestroy();
        ApplicationFacade.Instance.RemoveMediator("CATVIEW_MEDIATOR");
    }
    #endregion;
}
