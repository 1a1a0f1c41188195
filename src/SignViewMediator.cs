/*
 * Drives the sign-in panel. InitUI asks SignProxy for the list, and HandleNotification then reacts
 * to the list, sign, double-reward and ad-watched messages. On a successful sign it plays the slot
 * animation if the panel is visible and then closes the panel. It advances the cached continueDays
 * and opens a reward dialog: confirming there starts an ad, and cancelling plays the coin
 * animation. After the ad, the double-reward request is sent, and its reply opens a second dialog.
 * The later cases read currentSignViewData, which only the list reply sets, so the list must
 * arrive first.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using PureMVC.Patterns;
using PureMVC.Interfaces;
using Platform.Net;

public class SignViewMediator : Mediator, IMediator
{
    public SignView _signView
    {
        get { return (SignView)ViewComponent; }
    }
    /// <summary>
    /// Last list reply; SignSuccess changes its continueDays locally instead of waiting for a new
    /// list.
    /// </summary>
    SignMsgS2C currentSignViewData;
    SignProxy signProxy;

    public SignViewMediator(string mediatorName, object viewComponent) : base(mediatorName, viewComponent)
    {
    }

    public override void OnRegister()
    {
        base.OnRegister();
        signProxy = Facade.RetrieveProxy("SIGN_PROXY") as SignProxy;
        _signView.ButtonAddListening(_signView.BtnClose, OnCloseBtnClick);
        _signView.ButtonAddListening(_signView.BtnSign, OnSignBtnClick);
    }

    public override IList<string> ListNotificationInterests()
    {
        var list = new List<string>();
        list.Add("MEDI_SIGN_GETLIST");
        list.Add("MEDI_SIGN_OPERATE");
        list.Add("MEDI_SIGN_REAWRDDOUBLE");
        list.Add("MEDI_SUCCESS_WATCHADS");
        return list;
    }

    public override void HandleNotification(INotification notification)
    {
        switch (notification.Name)
        {
            case "MEDI_SIGN_GETLIST":
                {
                    currentSignViewData = (SignMsgS2C)notification.Body;
                    RefreshDailyItems(currentSignViewData.data);
                    // Status 2 shows the signed marker; the same value marks an already-signed day
                    // in the failed-sign branch below.
                    _signView.TranSigned.gameObject.SetActive(currentSignViewData.data.status == 2);
                    break;
                }
            case "MEDI_SIGN_OPERATE":
                {
                    var operateData = (SignMsgS2C)notification.Body;
                    if (operateData.data.status == 1)// 签到成功
                    {
                        // Animates only when the panel is showing, and the callback closes it
                        // before SignSuccess; otherwise the reward is given at once.
                        if (_signView.viewRoot.gameObject.activeSelf)
                        {
                            // continueDays counts signed days, so as an index it picks the next
                            // unsigned slot: with 2 days signed it targets child 2, the third
                            // item.
                            _signView.CompSignViewAnim.Play(_signView.TarnsDailyItemsRoot.GetChild(currentSignViewData.data.continueDays).transform, () =>
                            {
                                OnCloseBtnClick();
                                SignSuccess(operateData);
                            });
                        }
                        else
                        {
                            SignSuccess(operateData);
                        }
                    }
                    else
                    {
                        // A failed sign is told apart by the cached list status, not by the reply
                        // itself.
                        if (currentSignViewData.data.status == 2)
                        {
                            GameMgr.Instance.ShowMsgDialogView(DialogType.ALERT, "通知", "您今天已经签到了，明天再来吧！", null, null, "", true);
                        }
                        else
                        {
                            GameMgr.Instance.ShowMsgDialogView(DialogType.ALERT, "未知错误！", "请稍后再试！", null,null,"",true);
                        }
                    }
                    break;
                }
            case "MEDI_SIGN_REAWRDDOUBLE":
                {
                    var doubleData = (SignMsgS2C)notification.Body;
                    // This reply counts code 200 as success, unlike the status checks above.
                    if (doubleData.code == 200)
                    {
                        GameMgr.Instance.ShowDoubleRewardView(GetDoubleRewardMsg(doubleData.data));
                    }
                    else
                    {
                        TipView tip = UIManager.Instance.ShowUI(UIViewID.TIP_VIEW) as TipView;
                        tip.TipStr = "未知错误！";
                    }
                    break;
                }
            case "MEDI_SUCCESS_WATCHADS":
                {
                    SuccussWatchAds();
                    break;
                }
        }
    }

    /// <summary>
    /// 签到成功进行的操作
    /// </summary>
    private void SignSuccess(SignMsgS2C resultData)
    {
        // Incremented before RefreshDailyItems, so the slot just signed is drawn as Signed and the
        // next one as Signing.
        currentSignViewData.data.continueDays++;
        GameMgr.Instance.ShowDoubleRewardView(GetSignRewardMsg(resultData.data));
        RefreshDailyItems(currentSignViewData.data);
        _signView.TranSigned.gameObject.SetActive(true);
        // Sends sign = 0 in a RedPointInfo notification so listeners can clear the sign marker.
        ApplicationFacade.Instance.SendNotification("MEDI_FUNCTION_RED_POINT", new RedPointInfo() { sign = 0 });
    }

    private void SuccussWatchAds()
    {
        // Ad completion is shared, so only the ad started from the sign reward dialog is handled
        // here, and the id is reset so it is not handled twice.
        if (GlobalData.currentAdsID == AdsUseId.SignReward_double)
        {
            UIManager.Instance.HideUI(UIViewID.DOUBLEREWARD_VIEW);
            GlobalData.currentAdsID = AdsUseId.NONE;
            // Uses the continueDays value already incremented by SignSuccess.
            signProxy.SendBuff_DoubleReward(currentSignViewData.data.continueDays);
        }
    }

    private DoubleRewardMsgVO GetDoubleRewardMsg(SignMsgData signMsgData)
    {
        var reward = new DoubleRewardMsgVO();
        // Confirming here only plays the coin animation for the doubled prizes.
        reward.IsDoubleReward = false;
        reward.IsDoubleRewardTitle = true;
        reward.confirmCallBack = () =>
        {
            PlayRewardTween(signMsgData);
        };

        foreach (var item in signMsgData.prizelist)
        {
            reward.rewardList.Add(new DoubleRewardItemData(int.Parse(item.prizeid), item.prizecount));
        }

        return reward;
    }

    private DoubleRewardMsgVO GetSignRewardMsg(SignMsgData signMsgData)
    {
        var reward = new DoubleRewardMsgVO();
        // Declining the ad still plays the coin animation for the base prizes.
        reward.cancelCallBack = () =>
        {
            PlayRewardTween(signMsgData);
        };

        // 观看广告
        reward.confirmCallBack = () =>
        {
            AndroidSdkInterface.watchAds(AdsUseId.SignReward_double, (int)AndroidJniTellType.DoubleRedDialog);
        };

        foreach (var item in signMsgData.prizelist)
        {
            reward.rewardList.Add(new DoubleRewardItemData(int.Parse(item.prizeid), item.prizecount));
        }

        return reward;
    }

    private void PlayRewardTween(SignMsgData signMsgData)
    {
        // Zero counts are dropped; a prize id repeated in prizelist makes Add throw.
        Dictionary<string, int> rewardDict = new Dictionary<string, int>();
        foreach (var item in signMsgData.prizelist)
        {
            if (item.prizecount > 0)
            {
                rewardDict.Add(item.prizeid, item.prizecount);
            }
        }

        CoinAnimatView coinAnimatView = UIManager.Instance.ShowUI(UIViewID.COINANIMAT_VIEW) as CoinAnimatView;

        string YGID = "20001";
        string CATCOINID = "20002";
        string LEARNID = "20003";

        // The three fixed prize ids map to animation slots 1, 2 and 3; other ids get no animation.
        if (rewardDict.ContainsKey(YGID))
        {
            coinAnimatView.SetView(rewardDict[YGID], 1);
        }

        if (rewardDict.ContainsKey(CATCOINID))
        {
            coinAnimatView.SetView(rewardDict[CATCOINID], 2);
        }

        if (rewardDict.ContainsKey(LEARNID))
        {
            coinAnimatView.SetView(rewardDict[LEARNID], 3);
        }
    }

    public void InitUI()
    {
        signProxy.SendBuff_GetList();
        // With null, each slot gets state None and an empty id and is skipped, so the items stay
        // as they were until the list reply.
        RefreshDailyItems(null);
    }

    private void RefreshDailyItems(SignMsgData signData = null)
    {
        for (int i = 0; i < _signView.TarnsDailyItemsRoot.childCount; i++)
        {
            SignViewItemState _state = SignViewItemState.None;
            string prizeid = "";
            int prizecount = 0;
            if (signData != null)
            {
                SignPrizeListData prizeData = signData.prizelist[i];
                prizeid = prizeData.prizeid;
                prizecount = prizeData.prizecount;
                // Example with continueDays 3: slots 0 to 2 are Signed, slot 3 is Signing and the
                // rest are None.
                if (i < signData.continueDays)
                {
                    _state = SignViewItemState.Signed;
                }
                else if (i == signData.continueDays)
                {
                    _state = SignViewItemState.Signing;
                }
            }


            if (prizeid!= "")
            {
                _signView.TarnsDailyItemsRoot.GetChild(i).transform.GetComponent<SignViewItemData>().InitItem(_state, prizeid, prizecount);
            }
        }
    }

    private void OnCloseBtnClick()
    {
        UIManager.Instance.HideUI(UIViewID.SIGN_VIEW);
    }

    /// <summary>
    /// Only sends the request; the UI changes wait for the MEDI_SIGN_OPERATE reply.
    /// </summary>
    private void OnSignBtnClick()
    {
        signProxy.SendBuff_SignOperate();
    }
}
