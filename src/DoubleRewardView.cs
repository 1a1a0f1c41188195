/*
 * Shows a reward dialog listing reward items, with a claim button and, in double-reward mode, a
 * close button and an ad tip. Assigning data rebuilds the list through RefreshScrollView. Only
 * items with a positive amount get a cloned grid cell, and an item with iconID 20002 also shows a
 * tip line that converts GlobalData.catCoinCount. The buttons hide the dialog as each mode
 * requires and then run the callbacks held in data.
 */
using UnityEngine;
using UnityEngine.UI;
using Platform.Utils;
using System.Collections.Generic;
using UnityEngine.EventSystems;
using System;
using DG.Tweening;

public class DoubleRewardView : UIView
{
  
 
    /// <summary>
    /// Setting this property is what fills the dialog, so data must be assigned after OnInit has
    /// found the grid and buttons.
    /// </summary>
    public DoubleRewardMsgVO data
    {
        get => _data;
        set
        {
            _data = value;
            RefreshScrollView();
        }
    }
    DoubleRewardMsgVO _data;

    Button cancelBtn;
    Button confirmBtn;



    Text tipsNum;
    Transform gridItem;
    Transform gridRoot;

    GameObject AdsTip;
    Text confirmBtnText;
    Image titleImage;
    Text word;

    #region 宝箱奖励界面
    public override void OnInit()
    {
        viewRoot = LaunchUIView("Prefab/UI/Common/DoubleRewardView");
        confirmBtn = viewRoot.transform.Find("dialogs/layout/center/sureBtn").GetComponent<Button>();
        tipsNum = viewRoot.transform.Find("dialogs/layout/tips/num").GetComponent<Text>();
        cancelBtn = viewRoot.transform.Find("dialogs/closeBtn").GetComponent<Button>();
        gridItem = viewRoot.transform.Find("dialogs/layout/grid/item");
        gridRoot = viewRoot.transform.Find("dialogs/layout/grid");
        AdsTip = viewRoot.transform.Find("dialogs/layout/center/tip").gameObject;
        confirmBtnText = viewRoot.transform.Find("dialogs/layout/center/sureBtn/Text").GetComponent<Text>();
        titleImage = viewRoot.transform.Find("dialogs/title").GetComponent<Image>();
        word = viewRoot.transform.Find("word").GetComponent<Text>();

        ButtonAddListening(confirmBtn, ConfirmCallBack);
        ButtonAddListening(cancelBtn, CancelCallBack);
        // The template cell stays hidden; RefreshScrollView clones it for each reward it shows.
        gridItem.gameObject.SetActive(false);
    }

    public override void LoadUI()
    {
        viewRootCache = Resources.Load<GameObject>("Prefab/UI/Common/DoubleRewardView");
    }


    public override void OnShow()
    {
        base.OnShow();
        GameMgr.Instance.StartCoroutine(AudioSystem.Instance.PlayEffectAudio("MusicRes/reward"));

    }
    /// <summary>
    /// 重新设置scrollView
    /// </summary>
    void ResetScollView()
    {
        // Counting down to 1 destroys every cell except the child at index 0, so cells from
        // earlier rewards do not pile up between refreshes.
        for (int i = gridRoot.childCount - 1; i > 0; i--)
        {
            UnityEngine.Object.Destroy(gridRoot.GetChild(i).gameObject);
        }
    }
    void RefreshScrollView()
    {
        gridRoot.gameObject.SetActive(data != null);
        if (data == null) return;
        if (_data.IsDoubleReward)
        {
            cancelBtn.gameObject.SetActive(true);
            AdsTip.SetActive(true);
            // In double mode the dialog stays open on confirm (see ConfirmCallBack), and the close
            // button offers the normal claim.
            confirmBtnText.text = "翻倍领取";
        }
        else
        {
            cancelBtn.gameObject.SetActive(false);
            AdsTip.SetActive(false);
            confirmBtnText.text = "马上领取";
        }
        titleImage.overrideSprite= ResourcesMgr.Instance.GetCoinGiftTitle( _data.IsDoubleRewardTitle ? "80005" : "80004");
        ResetScollView();
        bool showCoinTip = false;
        for (int i = 0; i < data.rewardList.Count; i++)
        {
            if (data.rewardList[i].num > 0)
            {
                var rewardCell = GameObject.Instantiate(gridItem.gameObject, gridRoot);
                rewardCell.gameObject.SetActive(true);
                InitScollViewItemData(rewardCell, data.rewardList[i]);
                if (data.rewardList[i].iconID == 20002)
                {
                    showCoinTip = true;
                }
            }
        }
        // 弹窗说明 不显示自动喂鱼描述
        tipsNum.transform.parent.gameObject.SetActive(!GlobalData.isCommit && showCoinTip);
        if (showCoinTip)RefreshTips();
    }

    /// <summary>
    /// 初始化scrollItem内容
    /// </summary>
    /// <param name="target"></param>
    /// <param name="data"></param>
    void InitScollViewItemData(GameObject target, DoubleRewardItemData data)
    {
        Image icon = target.transform.Find("icon").GetComponent<Image>();
        RectTransform targetRT = icon.rectTransform;
        icon.sprite = Resources.Load<Sprite>("Icon/ResIcon/" + data.iconID);
        icon.SetNativeSize();
        target.transform.Find("num").GetComponent<Text>().text = Utils.Tools.UnitConversion(data.num);
        if (data.iconID == 20001)
        {
            // A shown item with iconID 20001 also stores its amount in GlobalData.offsetFishCount.
            GlobalData.offsetFishCount = data.num;
        }
    }

    /// <summary>
    /// 刷新提示框
    /// </summary>
    private void RefreshTips()
    {
        // The count is divided by 10000 and shown with two decimals, and any result that rounds to
        // 0.00 is shown as 0.01 instead; 12345 shows 1.23 and 30 shows 0.01.
        string coinAmount = (GlobalData.catCoinCount / 10000f).ToString("f2");
        coinAmount = (float.Parse(coinAmount) > 0) ? coinAmount : "0.01";
        tipsNum.text = GlobalData.catCoinCount + "≈<color=#FF7F00>" + coinAmount + word.text + "</color>";

    }
    void ConfirmCallBack()
    {
        // Only single-reward mode hides the dialog here; in double mode it stays open while
        // confirmCallBack runs.
        if (!_data.IsDoubleReward)
        {
            UIManager.Instance.HideUI(UIViewID.DOUBLEREWARD_VIEW);
        }
        if (_data.confirmCallBack != null)
        {
            _data.confirmCallBack();
        }
    }

    void CancelCallBack()
    {
        // The dialog is hidden before cancelCallBack runs, in either mode.
        UIManager.Instance.HideUI(UIViewID.DOUBLEREWARD_VIEW);
        if (_data.cancelCallBack != null)
        {
            _data.cancelCallBack();
        }
    }
    #endregion
}
public class DoubleRewardMsgVO
{
    //是否双倍翻倍
    public bool IsDoubleRewardTitle;
    /// <summary>
    /// Defaults to double mode, so a caller building a plain claim sets this to false.
    /// </summary>
    public bool IsDoubleReward = true;

    public List<DoubleRewardItemData> rewardList = new List<DoubleRewardItemData>();

    //翻倍领取
    public UnityEngine.Events.UnityAction confirmCallBack;
    //普通领取
    public UnityEngine.Events.UnityAction cancelCallBack;
}
public class DoubleRewardItemData
{
    public int iconID;
    public double num;

    public DoubleRewardItemData(int _iconId, double _num)
    {
        iconID = _iconId;
        num = _num;
    }
}
