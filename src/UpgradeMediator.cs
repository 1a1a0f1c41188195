/*
 * Shows the level-up dialog when MEDI_USER_UPGRADEMSG arrives. It plays a sound, opens the view,
 * writes the level, fills the unlock row with a cat, a functional module or nothing, and fills the
 * share reward row from wages. Share opens the share detail view with a callback that requests the
 * reward when one is shown and then closes the dialog. A code-1 reply to that request opens a
 * reward dialog whose confirm plays coin animations. Closing sends MEDI_USER_UNLOCKFUNCMSG when a
 * function unlock was shown. currentUpgradeData is kept between these steps.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using PureMVC.Patterns;
using PureMVC.Interfaces;
using Platform.Net;
using Platform.Utils;
using DG.Tweening;

public class UpgradeMediator : Mediator, IMediator
{
    public UpgradeView _upgradeView
    {
        get { return (UpgradeView)ViewComponent; }
        // The setter replaces the view component, so the view returned by ShowUI becomes the one
        // this mediator works on.
        set { ViewComponent = value; }
    }

    public override IList<string> ListNotificationInterests()
    {
        var list = new List<string>();
        list.Add("MEDI_USER_UPGRADEMSG");
        list.Add("MEDI_UPGRADE_SHARE_REWARD");
        return list;
    }

    UserUpgradeMsgS2C currentUpgradeData;
    /// <summary>
    /// Guards InitComp so the button listeners are added once per mediator, even across several
    /// level-ups.
    /// </summary>
    bool hasRegist = false;

    public UpgradeMediator(string mediatorName, object viewComponent) : base(mediatorName, viewComponent)
    {
    }

    public override void OnRegister()
    {
        base.OnRegister();
    }

    public override void HandleNotification(INotification notification)
    {
        switch (notification.Name)
        {
            case "MEDI_USER_UPGRADEMSG":
                {
                    GameMgr.Instance.StartCoroutine(AudioSystem.Instance.PlayEffectAudio("MusicRes/playerUpgrade"));
                    // InitComp runs after the view is assigned, because it returns early while
                    // _upgradeView is null.
                    _upgradeView = (UpgradeView)UIManager.Instance.ShowUI(UIViewID.UPGRADE_VIEW);
                    InitComp();
                    currentUpgradeData = (UserUpgradeMsgS2C)notification.Body;
                    string level = currentUpgradeData.data.pleve;
                    _upgradeView.TextUpgradeNum.text = level;
                    // Both containers are shown first and both tip texts hidden; the branches
                    // below reveal only what applies.
                    _upgradeView.TextCatTips.transform.parent.gameObject.SetActive(true);
                    _upgradeView.ImageIcon.transform.parent.parent.gameObject.SetActive(true);

                    _upgradeView.TextFuncTips.gameObject.SetActive(false);
                    _upgradeView.TextCatTips.gameObject.SetActive(false);

                    var catData = ResourcesMgr.Instance.GetCatNameByGrade(level);
                    if (catData != null)
                    {
                        // Keeps the current text up to and including its first '(' and appends the
                        // cat name, so "Unlocked (x)" with catname Tom becomes "Unlocked (Tom)".
                        // With no '(' the index is -1, and only the name and ')' remain.
                        int bracketIndex = _upgradeView.TextCatTips.text.IndexOf("(");
                        _upgradeView.TextCatTips.text = _upgradeView.TextCatTips.text.Substring(0, bracketIndex + 1) + catData.catname + ")";
                        _upgradeView.TextCatTips.gameObject.SetActive(true);
                        _upgradeView.ImageIcon.sprite = ResourcesMgr.Instance.GetCatPicture(catData.catid.ToString());
                        _upgradeView.ImageIcon.SetNativeSize();
                    }
                    else if (ResourcesMgr.Instance.GetFunctionalModuleByGrade(level) != null)
                    {
                        var functionalData = ResourcesMgr.Instance.GetFunctionalModuleByGrade(level);
                        // OnCloseBtnClick later checks whether TextFuncTips is active.
                        _upgradeView.TextFuncTips.gameObject.SetActive(true);
                        _upgradeView.ImageIcon.sprite = ResourcesMgr.Instance.GetFunctionSprite(functionalData.moduleid.ToString());
                        _upgradeView.ImageIcon.SetNativeSize();
                    }
                    else
                    {
                        _upgradeView.TextCatTips.transform.parent.gameObject.SetActive(false);
                        _upgradeView.ImageIcon.transform.parent.parent.gameObject.SetActive(false);
                    }

                    if (currentUpgradeData.wages != null)
                    {
                        _upgradeView.ImageShareGetIcon.transform.parent.gameObject.SetActive(true);
                        int rewardId = 0;
                        double rewardNum = 0;
                        // Only one reward is shown: the first with a positive amount, checked in
                        // the order catbi, yugan, plerice.
                        if (currentUpgradeData.wages.catbinum > 0)
                        {
                            rewardId = currentUpgradeData.wages.catbi;
                            rewardNum = currentUpgradeData.wages.catbinum;
                        }
                        else if (currentUpgradeData.wages.yugannum > 0)
                        {
                            rewardId = currentUpgradeData.wages.yugan;
                            rewardNum = currentUpgradeData.wages.yugannum;
                        }
                        else if (currentUpgradeData.wages.plericenum > 0)
                        {
                            rewardId = currentUpgradeData.wages.plerice;
                            rewardNum = currentUpgradeData.wages.plericenum;
                        }
                        else
                        {
                            // The icon is still loaded with id 0 after hiding, but the row is
                            // no longer visible.
                            _upgradeView.ImageShareGetIcon.transform.parent.gameObject.SetActive(false);
                        }
                        _upgradeView.ImageShareGetIcon.sprite = Resources.Load<Sprite>("Icon/RewardIcon/" + rewardId);
                        _upgradeView.TextShareGetNum.text = Utils.Tools.UnitConversion(rewardNum);
                    }
                    else
                    {
                        // OnShareBtnClick skips the reward request when this text is "0".
                        _upgradeView.TextShareGetNum.text = "0";
                        _upgradeView.ImageShareGetIcon.transform.parent.gameObject.SetActive(false);
                    }
                    break;
                }
            case "MEDI_UPGRADE_SHARE_REWARD":
                {
                    var msg = (TaskCompleteTipsShareMsgS2C)notification.Body;
                    // This reply counts code 1 as success.
                    if (msg.code == 1)
                    {
                        GameMgr.Instance.ShowDoubleRewardView(GetDoubleRewardMsg());
                    }
                    else
                    {
                        TipView tip = UIManager.Instance.ShowUI(UIViewID.TIP_VIEW) as TipView;
                        tip.TipStr = "网络错误";
                    }
                    break;
                }
        }
    }

    private void InitComp()
    {
        if (_upgradeView == null || hasRegist) return;
        hasRegist = true;
        _upgradeView.ButtonAddListening(_upgradeView.BtnShare, OnShareBtnClick);
        _upgradeView.ButtonAddListening(_upgradeView.BtnSure, OnCloseBtnClick);
    }

    private DoubleRewardMsgVO GetDoubleRewardMsg()
    {
        // Captured now, so the confirm callback keeps these wages even if a later level-up
        // replaces currentUpgradeData.
        TaskCompleteTipsReward cacheData = currentUpgradeData.wages;

        DoubleRewardMsgVO reward = new DoubleRewardMsgVO
        {
            IsDoubleReward = false,
            confirmCallBack = () =>
            {
                CoinAnimatView coinAnimatView = UIManager.Instance.ShowUI(UIViewID.COINANIMAT_VIEW) as CoinAnimatView;
                if (cacheData.yugannum > 0)
                {
                    coinAnimatView.SetView(cacheData.yugannum, 1);
                }

                if (cacheData.catbinum > 0)
                {
                    coinAnimatView.SetView(cacheData.catbinum, 2);
                }

                if (cacheData.plericenum > 0)
                {
                    coinAnimatView.SetView(cacheData.plericenum, 3);
                }
            }
        };
        // All three rewards are listed, even with zero amounts, while the confirm animation skips
        // zeros.
        reward.rewardList.Add(new DoubleRewardItemData(cacheData.yugan, cacheData.yugannum));
        reward.rewardList.Add(new DoubleRewardItemData(cacheData.catbi, cacheData.catbinum));
        reward.rewardList.Add(new DoubleRewardItemData(cacheData.plerice, cacheData.plericenum));
        return reward;
    }

    private void OnCloseBtnClick()
    {
        UIManager.Instance.HideUI(UIViewID.UPGRADE_VIEW);

        // activeSelf reflects the text's own flag, not whether the hidden dialog is still visible.
        if (_upgradeView.TextFuncTips.gameObject.activeSelf)
        {
            ApplicationFacade.Instance.SendNotification("MEDI_USER_UNLOCKFUNCMSG");
        }
    }

    private void OnShareBtnClick()
    {
        UIManager.Instance.ShowUI(UIViewID.SHAREDETAIL_VIEW);
        ApplicationFacade.Instance.SendNotification("USE_SHARE_DETAIL_VIEW", new ShareDetailViewData()
        {
            actionCallBack = () =>
            {
                if (_upgradeView.TextShareGetNum.text != "0")
                {
                    // The message number is the enum's hash code, which for an enum is its
                    // underlying value.
                    GetCatMessageC2S c2SMsg = new GetCatMessageC2S() { userid = GlobalData.UserName };
                    NetMgr.Instance.SendBuff<GetCatMessageC2S>(MsgNoC2S.C2S_UPGRADE_SHARE_REWARDMSG.GetHashCode(), c2SMsg);
                }
                // Closes the dialog whether or not a reward was requested.
                OnCloseBtnClick();
            }
        });
    }
}
