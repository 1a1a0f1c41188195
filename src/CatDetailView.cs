/*
 * Shows one unlocked cat's details in the hall: head and feature icons, name, level, cleanliness,
 * idle income and upgrade cost, with buttons to upgrade, clean, rename and step to the
 * neighbouring cat. InitView is the entry point. It copies the state 1 cats from the hall proxy
 * into activeCatMessages and records the chosen cat's position. After that, the arrow buttons move
 * currentCatIndex around that list and SetCatDetailView redraws from catMessage. Upgrade and
 * rename only send requests, and the screen changes again only when InitView, RenameCat or
 * CleanCat is called. oldcleanNumber and oldguajiNumber remember the last drawn values so a redraw
 * animates only the values that changed.
 */
using UnityEngine;
using UnityEngine.UI;
using Platform.Net;
using System.Collections.Generic;
using Utils;
using Platform.Utils;

public class CatDetailView : UIView
{
    private Button backButton;
    private Image headIconImage;
    private Text nameText;
    private Text levelText;
    private Button renameBtn;
    private Text cleanText;
    private Text offlineText;
    private GameObject levelUpObj;
    private Text levelUpText;
    private Text maxLevelTipText;
    private Button levelUpBtn;
    private Button cleanBtn;
    private GameObject renameObj;
    private InputField renameInputField;
    private Text renameNeedcoinNumberText;
    private Button renameBuyBtn;
    private Button renameCloseBtn;
    private CatMessage catMessage;
    private HallProxy hallProxy;
    private int currentCatId;
    private Animator cleanTextAni;
    private Animator guajiTextAni;
    /// <summary>
    /// These hold the last drawn cleanliness and idle income. SetCatDetailView compares against
    /// them to decide which animations to trigger, and they start at 100 and 4 until the first
    /// draw.
    /// </summary>
    private int oldcleanNumber = 100;
    private double oldguajiNumber = 4;
    private GameObject btnRootsObj;
    private Button leftBtn;
    private Button rightBtn;
    private Image catFeatureImage;
    private List<CatMessage> activeCatMessages;
    private int currentCatIndex;

    #region override
    /// <summary>
    /// The getter always reports SCENE_HALL. A value given to the setter goes to the base but is
    /// not what this getter returns.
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
    /// Looks up each child control by its fixed path in the launched prefab, then wires the
    /// buttons. If a prefab node is renamed, Find returns null and the chained GetComponent call
    /// throws. The hall proxy is fetched once here and later supplies the cat list to InitView.
    /// </summary>
    public override void OnInit()
    {
        viewRoot = LaunchUIView("Prefab/UI/Hall/CatDetailView");
        headIconImage = viewRoot.transform.Find("background/TopView/catHeadBg/Image").GetComponent<Image>();
        catFeatureImage = viewRoot.transform.Find("background/TopView/catHeadBg/featureIcon").GetComponent<Image>();
        nameText = viewRoot.transform.Find("background/TopView/nameText").GetComponent<Text>();
        levelText = viewRoot.transform.Find("background/TopView/levelText").GetComponent<Text>();
        cleanText = viewRoot.transform.Find("background/TopView/cleanBg/Text").GetComponent<Text>();
        offlineText = viewRoot.transform.Find("background/TopView/offlineRewardBg/Text").GetComponent<Text>();
        levelUpObj = viewRoot.transform.Find("background/smallBackground/levelUpTips").gameObject;
        levelUpText = viewRoot.transform.Find("background/smallBackground/levelUpTips/tipText").GetComponent<Text>();
        maxLevelTipText = viewRoot.transform.Find("background/smallBackground/MaxLeveltipText").GetComponent<Text>();
        backButton = viewRoot.transform.Find("closeButton").GetComponent<Button>();
        renameBtn = viewRoot.transform.Find("background/TopView/renameButton").GetComponent<Button>();
        levelUpBtn = viewRoot.transform.Find("background/smallBackground/levelUpButton").GetComponent<Button>();
        cleanBtn = viewRoot.transform.Find("background/smallBackground/cleanButton").GetComponent<Button>();
        cleanTextAni = viewRoot.transform.Find("background/TopView/cleanBg/Ani").GetComponent<Animator>();
        guajiTextAni = viewRoot.transform.Find("background/TopView/offlineRewardBg/Ani").GetComponent<Animator>();
        btnRootsObj = viewRoot.transform.Find("background/Btns").gameObject;
        leftBtn = viewRoot.transform.Find("background/Btns/LeftBtn").GetComponent<Button>();
        rightBtn = viewRoot.transform.Find("background/Btns/RightBtn").GetComponent<Button>();

        ButtonAddListening(backButton, OnBackBtnClick);
        ButtonAddListening(renameBtn, OnRenameClick);
        ButtonAddListening(levelUpBtn, OnLevelUpClick);
        ButtonAddListening(cleanBtn, OnCleanClick);
        ButtonAddListening(leftBtn, OnLeftBtnClick);
        ButtonAddListening(rightBtn, OnRightBtnClick);

        renameObj = viewRoot.transform.Find("renameView").gameObject;
        renameInputField = viewRoot.transform.Find("renameView/background/NameInputField").GetComponent<InputField>();
        renameNeedcoinNumberText = viewRoot.transform.Find("renameView/background/CoinIcon/Text").GetComponent<Text>();
        renameBuyBtn = viewRoot.transform.Find("renameView/background/BuyButton").GetComponent<Button>();
        renameCloseBtn = viewRoot.transform.Find("renameView/closeButton").GetComponent<Button>();
        ButtonAddListening(renameBuyBtn, OnRenameBuyBtnClick);
        ButtonAddListening(renameCloseBtn, () =>
        {
            // The rename panel's close button only hides the panel.
            renameObj.SetActive(false);
        });
        hallProxy = (HallProxy)ApplicationFacade.Instance.RetrieveProxy("HALL_PROXY");
    }

    /// <summary>
    /// Loads the same prefab path that OnInit launches into viewRootCache.
    /// </summary>
    public override void LoadUI()
    {
        viewRootCache = Resources.Load<GameObject>("Prefab/UI/Hall/CatDetailView");
    }

    public override void OnDestroy()
    {
        base.OnDestroy();
    }

    #endregion;
    #region private method
    /// <summary>
    /// Steps to the previous active cat, wrapping from the first to the last: with 3 cats, index 0
    /// becomes 2. Redrawing with false keeps the value animations from firing on a cat switch.
    /// </summary>
    private void OnLeftBtnClick()
    {
        int cout = activeCatMessages.Count;
        currentCatIndex = currentCatIndex >= 1 ? --currentCatIndex : cout - 1;
        catMessage = activeCatMessages[currentCatIndex];
        SetCatDetailView(false);
    }

    /// <summary>
    /// Steps to the next active cat, wrapping past the end: with 3 cats, index 2 becomes 0.
    /// </summary>
    private void OnRightBtnClick()
    {
        int catCout = activeCatMessages.Count;
        currentCatIndex = currentCatIndex < catCout - 1 ? ++currentCatIndex : 0;
        catMessage = activeCatMessages[currentCatIndex];
        SetCatDetailView(false);
    }

    private void OnBackBtnClick()
    {
        UIManager.Instance.HideUI(UIViewID.CATDETAIL_VIEW);
    }

    private void OnRenameClick()
    {
        renameObj.SetActive(true);
    }
    /// <summary>
    /// 升级
    /// </summary>
    private void OnLevelUpClick()
    {
        // 300 is the level cap, the same one SetCatDetailView uses to hide the upgrade cost. At or
        // above it, only a tip is shown.
        if (catMessage.catlevel >= 300)
        {
            (UIManager.Instance.ShowUI(UIViewID.TIP_VIEW) as TipView).TipStr = "猫咪已达到最高等级！";
            return;
        }
        // The cost is the upconsumecount string of the upgrade row for the current level, parsed
        // as a double; a non-numeric string makes double.Parse throw. If the fish total is short,
        // the resource view opens instead of a request being sent.
        UpgradeMessage skill = ResourcesMgr.Instance.GetUpgradeMessage(catMessage.catid,catMessage.catlevel);
        double needFishCountTotal = double.Parse(skill.upconsumecount);
        if (GlobalData.fishCountTotal<needFishCountTotal)
        {
            (UIManager.Instance.ShowUI(UIViewID.GETCATCOIN_VIEW) as GetCatCoinView).SetWatchType(AdsUseId.InsufficientRes, GetFishType.COIN_INSUFFICIENT);
            return;
        }

        var catids = new List<string>();
        // The request names the target level, not the current one: cat 3 at level 12 is sent as
        // "3-13". Nothing changes on screen here; the redraw happens when InitView runs again.
        catids.Add(string.Format("{0}-{1}", catMessage.catid, catMessage.catlevel + 1));
        LevelUpCatC2S levelUpCatC2S = new LevelUpCatC2S()
        {
            userid = GlobalData.UserName,
            catidList = catids
        };
        NetMgr.Instance.SendBuff(MsgNoC2S.C2S_LEVELUPCATMSG.GetHashCode(), levelUpCatC2S);
        
    }
    /// <summary>
    /// 清洁
    /// </summary>
    private void OnCleanClick()
    {
        // Only exactly 100 counts as full. Any lower value shows the interactive view first, then
        // sends MEDI_INTERACTIVE_INIT with viewType clean and this cat's id.
        if (catMessage.cleanliness == 100)
        {
            (UIManager.Instance.ShowUI(UIViewID.TIP_VIEW) as TipView).TipStr = "猫咪清洁度已满，不需要清洁！";
            return;
        }
        UIManager.Instance.ShowUI(UIViewID.INTERACTIVE_VIEW);
        InteractiveItem interactiveItem = new InteractiveItem()
        {
            viewType = "clean",
            catId = catMessage.catid
        };
        ApplicationFacade.Instance.SendNotification("MEDI_INTERACTIVE_INIT", interactiveItem);
    }

    private void OnRenameBuyBtnClick()
    {
        // Rejects an empty name, an unchanged name, or a cat coin count under 1000, each with its
        // own tip. A valid request is only sent, and the panel stays open until RenameCat hides
        // it.
        if (renameInputField.text=="")
        {
            (UIManager.Instance.ShowUI(UIViewID.TIP_VIEW) as TipView).TipStr = "姓名不能为空";
            return;
        }
        if (renameInputField.text==catMessage.name)
        {
            (UIManager.Instance.ShowUI(UIViewID.TIP_VIEW) as TipView).TipStr = "猫咪已经是该名字啦";
            return;
        }
        if (GlobalData.catCoinCount<1000)
        {
            (UIManager.Instance.ShowUI(UIViewID.TIP_VIEW) as TipView).TipStr = "当前喵币不足";
            return;
        }

        RenameCatC2S renameCatC2S = new RenameCatC2S
        {
            userid = GlobalData.UserName,
            catid = catMessage.catid,
            name = renameInputField.text,
            id = catMessage.id
        };
        NetMgr.Instance.SendBuff(MsgNoC2S.C2S_RENAMECAT.GetHashCode(), renameCatC2S);
    }

    /// <summary>
    /// 设置猫详情界面
    /// </summary>
    private void SetCatDetailView(bool isPlayAni = true)
    {
        int catCout = activeCatMessages.Count;
        if (catCout == 1)
        {
            btnRootsObj.SetActive(false);
        }
        else
        {
            btnRootsObj.SetActive(true);
        }
        // GetCurrentCatId returns this value, so a later refresh can find the same cat again by
        // id.
        currentCatId = catMessage.catid;
        headIconImage.overrideSprite = ResourcesMgr.Instance.GetCatHeadIcon(catMessage.catid.ToString());
        int catFeatureId = ResourcesMgr.Instance.GetCatNameMessage(catMessage.catid).featureid;
        catFeatureImage.overrideSprite = ResourcesMgr.Instance.GetCatFeatureIcon(catFeatureId.ToString());
        nameText.text = catMessage.name;
        cleanText.text = string.Format("清洁度：{0}%", catMessage.cleanliness);
        offlineText.text = "挂机收益：" + Tools.UnitConversion(catMessage.guaji, 2) + "/秒";
        levelText.text = string.Format("等级：{0}", catMessage.catlevel);
        if (catMessage.catlevel < 300)
        {
            levelUpObj.SetActive(true);
            double levelupCost = double.Parse(ResourcesMgr.Instance.GetUpgradeMessage(catMessage.catid, catMessage.catlevel).upconsumecount);
            levelUpText.text = Tools.UnitConversion(levelupCost, 2);
            maxLevelTipText.text = "";
        }
        else
        {
            levelUpObj.SetActive(false);
            maxLevelTipText.text = "最高等级";
        }

        if (!isPlayAni)
        {
            oldcleanNumber = catMessage.cleanliness;
            oldguajiNumber = catMessage.guaji;
            return;
        }

        if (oldcleanNumber!= catMessage.cleanliness)
        {
            oldcleanNumber = catMessage.cleanliness;
            cleanTextAni.SetTrigger("play");
            cleanText.GetComponent<Animator>().SetTrigger("play");
        }
        // The two comparisons together fire when the income rose or fell.
        if (oldguajiNumber > catMessage.guaji || oldguajiNumber < catMessage.guaji)
        {
            oldguajiNumber = catMessage.guaji;
            guajiTextAni.SetTrigger("play");
            offlineText.GetComponent<Animator>().SetTrigger("play");
        }
    }
    #endregion;

    #region public method
    /// <summary>
    /// 初始化
    /// </summary>
    public void InitView(CatMessage message,bool isPlayAni=true)
    {
        // catMessage is assigned before the null check, so a null message leaves the current cat
        // null and draws nothing.
        catMessage = message;
        if (catMessage==null)
        {
            return;
        }
        // Rebuilds the active list from the proxy on every call, keeping only state 1 entries in
        // proxy order. currentCatIndex becomes the position of the entry whose catid matches
        // message. If no active entry matches, currentCatIndex keeps its earlier value.
        List<CatMessage> catMessages = hallProxy.catMessageDataList;
        if (activeCatMessages == null)
        {
            activeCatMessages = new List<CatMessage>();
        }
        activeCatMessages.Clear();
        for (int i = 0; i < catMessages.Count; i++)
        {
            if (catMessages[i].state == 1)
            {
                activeCatMessages.Add(catMessages[i]);
                if (message.catid==catMessages[i].catid)
                {
                    currentCatIndex = activeCatMessages.Count - 1;
                }
            }
        }
        SetCatDetailView(isPlayAni);
    }


    /// <summary>
    /// Returns the catid of the last cat drawn.
    /// </summary>
    public int GetCurrentCatId()
    {
        return currentCatId;
    }

    /// <summary>
    /// 改名成功
    /// </summary>
    public void RenameCat(string newName)
    {
        nameText.text = newName;
        (UIManager.Instance.ShowUI(UIViewID.TIP_VIEW) as TipView).TipStr = "改名成功";
        renameObj.SetActive(false);
    }
    /// <summary>
    /// 清洁成功
    /// </summary>
    public void CleanCat(string cleanNumber)
    {
        cleanText.text = "清洁度" + cleanNumber;
        (UIManager.Instance.ShowUI(UIViewID.TIP_VIEW) as TipView).TipStr = "清洁成功";
    }

    #endregion;
}
