/*
 * Drives the part-time job screen. It reacts to server replies that arrive as PureMVC
 * notifications, rebuilds one row per job in the scroll list, and opens a single shared
 * cat-selection panel under whichever row is tapped. The job rows, the row template and that panel
 * are all siblings under the scroll content. Rebuilding and panel placement therefore work by
 * sibling index and skip the two templates by name. Requests go out through the PartTimeProxy
 * fetched in OnRegister, so OnRegister must run before any handler. A timer started in OnShow
 * counts down running jobs until OnHide cancels it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using Platform.Net;
using Platform.Utils;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using UnityEngine;
using UnityEngine.UI;
using Utils;

public class PartTimeMediator : Mediator, IMediator
{
    /// <summary>
    /// The view component cast to PartTimeView; it is null if the constructor was given a component
    /// of another type.
    /// </summary>
    public PartTimeView _view
    {
        get
        {
            return this.ViewComponent as PartTimeView;
        }
    }

    public PartTimeMediator(string mediatorName, object viewComponent) : base(mediatorName, viewComponent)
    {
    }

    public override void OnRegister()
    {
        base.OnRegister();
        // The proxy is looked up under "PARTTIME_PROXY" and cast to PartTimeProxy; if that name
        // holds another type, the cast yields null and every later proxy call throws.
        this.proxy = (base.Facade.RetrieveProxy("PARTTIME_PROXY") as PartTimeProxy);
        this._view.ButtonAddListening(this._view.btnClose, new UnityEngine.Events.UnityAction(this.OnCloseBtnClick));
        this._view.ButtonAddListening(this._view.refreshBtn, new UnityEngine.Events.UnityAction(this.OnRefreshBtnClick));
        this._view.ButtonAddListening(this._view.headBtn, new UnityEngine.Events.UnityAction(this.OnHeadBtnClick));
        this._view.ButtonAddListening(this._view.furnitureBtn, new UnityEngine.Events.UnityAction(this.OnFishBtnClick));
    }

    public override IList<string> ListNotificationInterests()
    {
        // Only these names reach HandleNotification, and each one is matched there in turn.
        return new List<string>
		{
			"MEDI_PARTTIMEVIEW_GETLISTMSG",
			"MEDI_PARTTIMEVIEW_FITSELECT",
			"MEDI_PARTTIMEVIEW_GETREWARD",
			"MEDI_SUCCESS_WATCHADS",
			"MEDI_PERSONMSG_INFO",
			"PARTTIMEVIEW_GUIDE"
		};
    }

    private void PlayClickAudio()
    {
        GameMgr.Instance.StartCoroutine(AudioSystem.Instance.PlayEffectAudio("MusicRes/click", 0f, false));
    }

    public override void HandleNotification(INotification notification)
    {
        string name = notification.Name;
        if (name != null)
        {
            // The list reply is handled in the final else branch; every other listed name is
            // matched inside this block.
            if (!(name == "MEDI_PARTTIMEVIEW_GETLISTMSG"))
            {
                if (name == "MEDI_PARTTIMEVIEW_FITSELECT")
                {
                    PartTimeFitSelectS2C partTimeFitSelectS2C = (PartTimeFitSelectS2C)notification.Body;
                    if (partTimeFitSelectS2C.data != null)
                    {
                        // Server picks are copied into the panel's slots in order, index 0 then 1.
                        // A null data leaves the current picks as they are but still redraws them.
                        for (int i = 0; i < partTimeFitSelectS2C.data.Length; i++)
                        {
                            this._view.goScrollViewContentItemSelect.selectCatList[i] = partTimeFitSelectS2C.data[i];
                        }
                    }
                    this._view.goScrollViewContentItemSelect.RefreshCats();
                }
                else if (name == "MEDI_PARTTIMEVIEW_GETREWARD")
                {
                    PartTimeOperateResultS2C partTimeOperateResultS2C = (PartTimeOperateResultS2C)notification.Body;
                    // operatePartTimeData is set only when a completed row is tapped, so the popup
                    // lists that job's two wage items. Clearing it afterwards means a later reward
                    // reply with no pending job shows nothing.
                    if (this.operatePartTimeData != null)
                    {
                        GameMgr.Instance.ShowDoubleRewardView(this.GetDoubleRewardMsg());
                    }
                    this.operatePartTimeData = null;
                }
                else if (name == "MEDI_SUCCESS_WATCHADS")
                {
                    this.SuccussWatchAds();
                }
                else if (name == "MEDI_PERSONMSG_INFO")
                {
                    PersonMsgS2C personMsgS2C = (PersonMsgS2C)notification.Body;
                    // The denominator is fixed at 3. For example, a count of 2 enables the button
                    // and shows "2/3", while a count of 0 disables it and shows "0/3".
                    this._view.refreshBtn.interactable = (personMsgS2C.ptrefreshcount > 0);
                    this._view.refreshCountText.text = personMsgS2C.ptrefreshcount.ToString() + "/3";
                    this.RefreshPlayerInfo();
                }
                else if (name == "PARTTIMEVIEW_GUIDE")
                {
                    this.ShowSelectPanelGuide();
                }
            }
            else
            {
                // A new list replaces the stored jobs, rebuilds the rows and asks for person data.
                // It then clears and hides the selection panel, because the row the panel was
                // attached to is being destroyed.
                PartTimeMsgS2C partTimeMsgS2C = (PartTimeMsgS2C)notification.Body;
                this.currentPartTimeData = partTimeMsgS2C.data;
                this.RefreshPartTimeScrollView();
                this.proxy.SendGetPersonMsg();
                this._view.goScrollViewContentItemSelect.Reset();
                this._view.goScrollViewContentItemSelect.gameObject.SetActive(false);
            }
        }
    }

    public void OnShow()
    {
        this.RefreshPlayerInfo();
        // On each tick the callback walks the list rows, skipping both templates by name, and
        // takes 60 off each running job's rest time. Example: resttime 90 becomes 30 on one tick;
        // on the next it becomes -30, which is clamped to 0 and the state set to Complete, so
        // tapping the row then claims the reward.
        this.timerID = Timer.Instance.AddTimer(60f, 0, 60f, delegate
        {
            Transform content = this._view.scrollRect.content;
            for (int j = 0; j < content.childCount; j++)
            {
                Transform child = content.GetChild(j);
                if (!(child.name == this._view.goScrollViewContentItem.gameObject.name) && !(child.name == this._view.goScrollViewContentItemSelect.gameObject.name))
                {
                    PartTimeViewItem row = child.GetComponent<PartTimeViewItem>();
                    if (row.currentPartTimeData.state == (int)PartTimeActiveState.Doing)
                    {
                        row.currentPartTimeData.resttime -= 60;
                        if (row.currentPartTimeData.resttime <= 0)
                        {
                            row.currentPartTimeData.resttime = 0;
                            row.currentPartTimeData.state = (int)PartTimeActiveState.Complete;
                        }
                        row.RefreshData();
                    }
                }
            }
        });
    }

    public void OnHide()
    {
        // OnShow adds a new timer on every call, so each show needs a matching hide to stop the
        // countdown.
        Timer.Instance.CancelTimer(this.timerID);
    }

    private void RefreshPlayerInfo()
    {
        this._view.catNumberText.text = GlobalData.catCoinCount.ToString();
        this._view.furnitureNumberText.text = Tools.UnitConversion(GlobalData.furnitureCountTotal, 2);
    }

    private void SuccussWatchAds()
    {
        // Reacts only to ad completions started from this screen. The id is reset first, so a
        // repeated success notice sends no second refresh.
        if (GlobalData.currentAdsID == AdsUseId.PartTime)
        {
            GlobalData.currentAdsID = AdsUseId.NONE;
            this.proxy.SendRefreshPartTime();
        }
    }

    private DoubleRewardMsgVO GetDoubleRewardMsg()
    {
        // Caller must ensure operatePartTimeData is non-null. Both double-reward flags are off,
        // and confirming the popup re-requests person data.
        DoubleRewardMsgVO doubleRewardMsgVO = new DoubleRewardMsgVO
        {
            IsDoubleReward = false,
            IsDoubleRewardTitle = false,
            confirmCallBack = delegate ()
            {
                this.proxy.SendGetPersonMsg();
            }
        };
        doubleRewardMsgVO.rewardList.Add(new DoubleRewardItemData(this.operatePartTimeData.wages1, this.operatePartTimeData.wagescount1));
        doubleRewardMsgVO.rewardList.Add(new DoubleRewardItemData(this.operatePartTimeData.wages2, this.operatePartTimeData.wagescount2));
        return doubleRewardMsgVO;
    }

    private void OnRefreshBtnClick()
    {
        // A refresh is offered only while some job can be refreshed; otherwise a tip is shown and
        // no ad runs. The refresh request itself is sent later by SuccussWatchAds, once the ad
        // success notice arrives.
        if (!this.GetRefreshBtnState())
        {
            (UIManager.Instance.ShowUI(UIViewID.TIP_VIEW) as TipView).TipStr = "无法刷新，当您有未派遣的打工任务时才可刷新";
            return;
        }
        GameMgr.Instance.ShowMsgDialogView(DialogType.ALERT, "提示", "是否观看广告\\n\\n来刷新未进行的打工任务", delegate
        {
            AndroidSdkInterface.watchAds(AdsUseId.PartTime, GameAdsType.AD_ASSIST);
        }, null, "", true);
    }

    private bool GetRefreshBtnState()
    {
        // No job list yet (currentPartTimeData is null before the first GETLISTMSG) counts as none.
        int jobCount = (this.currentPartTimeData == null) ? 0 : this.currentPartTimeData.Length;
        // Returns true at the first job in NotStart or Failed state. An empty array, or one
        // holding only running and completed jobs, gives false.
        if (jobCount > 0)
        {
            for (int i = 0; i < jobCount; i++)
            {
                if (this.currentPartTimeData[i].state == (int)PartTimeActiveState.NotStart || this.currentPartTimeData[i].state == (int)PartTimeActiveState.Failed)
                {
                    return true;
                }
            }
        }
        return false;
    }

    private void RefreshPartTimeScrollView()
    {
        // Before any list reply arrives there is nothing to build, and the existing rows are left
        // in place.
        if (this.currentPartTimeData == null)
        {
            return;
        }
        this.ResetPartTimeScrollView();
        int jobCount = this.currentPartTimeData.Length;
        // The empty-list tip is shown only when the reply holds zero jobs.
        this._view.completeTips.gameObject.SetActive(jobCount <= 0);
        if (jobCount > 0)
        {
            for (int i = 0; i < jobCount; i++)
            {
                // goalData and newItem are declared inside the loop, so the click handlers of each
                // row capture their own job and row.
                PartTimeData goalData = this.currentPartTimeData[i];
                PartTimeViewItem newItem = UnityEngine.Object.Instantiate<GameObject>(this._view.goScrollViewContentItem, Vector3.zero, Quaternion.identity, this._view.scrollRect.content).transform.GetComponent<PartTimeViewItem>();
                newItem.gameObject.SetActive(true);
                newItem.SetData(goalData);
                newItem.resetBtn.onClick.AddListener(delegate ()
                {
                    this.PlayClickAudio();
                    GameMgr.Instance.ShowMsgDialogView(DialogType.ALERT, "提示", "取消打工将无法\\n\\n获得任何打工收益", delegate
                    {
                        // The reset is sent by job id only when the dialog is confirmed;
                        // cancelling does nothing.
                        this.proxy.SendResetPartTime(goalData.ptjobid);
                    }, null, "", true);
                });
                newItem.bgBtn.onClick.AddListener(delegate ()
                {
                    this.PlayClickAudio();
                    // Tapping an unfinished row toggles the panel. If the panel is already open
                    // directly below this row, it closes, clears the row's request display and is
                    // parked at the end of the list; otherwise it moves under this row.
                    if (goalData.state != (int)PartTimeActiveState.Complete)
                    {
                        PartTimeSelectItem goScrollViewContentItemSelect = this._view.goScrollViewContentItemSelect;
                        int siblingIndex = goScrollViewContentItemSelect.transform.GetSiblingIndex();
                        if (this._view.goScrollViewContentItemSelect.gameObject.activeSelf && siblingIndex == newItem.transform.GetSiblingIndex() + 1)
                        {
                            goScrollViewContentItemSelect.gameObject.SetActive(false);
                            newItem.ResetRequestItemNum();
                            goScrollViewContentItemSelect.transform.SetSiblingIndex(this._view.scrollRect.content.childCount - 1);
                        }
                        else
                        {
                            this.ShowSelectPanel(newItem, goalData);
                        }
                    }
                    else
                    {
                        // Tapping a completed row claims its reward and remembers the job, so the
                        // GETREWARD reply can show its wages.
                        this.proxy.SendGetReward(goalData.ptjobid);
                        this.operatePartTimeData = goalData;
                    }
                });
            }
            // Parks the hidden panel after every new row, so the sibling-index checks in the row
            // handlers start from a known place.
            this._view.goScrollViewContentItemSelect.transform.SetSiblingIndex(this._view.scrollRect.content.childCount - 1);
        }
    }

    private void ShowSelectPanelGuide()
    {
        PartTimeViewItem newItem = null;
        PartTimeData goalData = null;
        // Opens the panel for the first active child of the list, passing over inactive children;
        // if none is active, nothing happens.
        for (int i = 0; i < this._view.scrollRect.content.childCount; i++)
        {
            GameObject child = this._view.scrollRect.content.GetChild(i).gameObject;
            if (child.activeSelf)
            {
                newItem = child.transform.GetComponent<PartTimeViewItem>();
                goalData = newItem.currentPartTimeData;
                this.ShowSelectPanel(newItem, goalData);
                break;
            }
        }
    }

    private void ShowSelectPanel(PartTimeViewItem newItem, PartTimeData goalData)
    {
        PartTimeSelectItem goScrollViewContentItemSelect = this._view.goScrollViewContentItemSelect;
        // Moving the panel from a lower index shifts the rows after it up by one, hence the two
        // cases. Example: panel at 1 and row at 3; once the panel is lifted out the row sits at 2,
        // so index 3 lands directly below it. With the panel at 5 and the row at 2, the panel goes
        // to 3.
        int panelIndex = goScrollViewContentItemSelect.transform.GetSiblingIndex();
        // Reset empties both slots and detaches the previous row; it must come before
        // SetCurrentPartTimeData, which attaches the new one.
        goScrollViewContentItemSelect.Reset();
        int rowIndex = newItem.transform.GetSiblingIndex();
        if (rowIndex > panelIndex)
        {
            goScrollViewContentItemSelect.transform.SetSiblingIndex(rowIndex);
            goScrollViewContentItemSelect.gameObject.SetActive(true);
        }
        else
        {
            goScrollViewContentItemSelect.transform.SetSiblingIndex(rowIndex + 1);
            goScrollViewContentItemSelect.gameObject.SetActive(true);
        }
        // Fetches the cats for this job through the proxy; the pick buttons read
        // proxy.catMessageDataList only when tapped.
        this.proxy.GetCatList(goalData.ptjobid);
        goScrollViewContentItemSelect.SetCurrentPartTimeData(newItem);
        // This method runs each time a row is opened, so the old handlers are cleared first;
        // otherwise every open would stack another handler on the same buttons.
        goScrollViewContentItemSelect.cat01_btn.onClick.RemoveAllListeners();
        goScrollViewContentItemSelect.cat02_btn.onClick.RemoveAllListeners();
        goScrollViewContentItemSelect.selectBtn.onClick.RemoveAllListeners();
        goScrollViewContentItemSelect.sendBtn.onClick.RemoveAllListeners();
        goScrollViewContentItemSelect.cat01_btn.onClick.AddListener(delegate ()
        {
            if (!this.CheckSelectCatPanel())
            {
                (UIManager.Instance.ShowUI(UIViewID.TIP_VIEW) as TipView).TipStr = "没有符合打工要求的猫咪";
            }
            else
            {
                this.PlayClickAudio();
                this._view.partTimeSelectCatPanel.gameObject.SetActive(true);
                // The cat in the other slot is passed as exceptMsg, so the picker marks it as
                // already chosen. A null result keeps the current slot value but still redraws.
                this._view.partTimeSelectCatPanel.Init(this.proxy.catMessageDataList, goScrollViewContentItemSelect.selectCatList[1], delegate (CatMessage msg)
                {
                    if (msg != null)
                    {
                        goScrollViewContentItemSelect.selectCatList[0] = msg;
                    }
                    goScrollViewContentItemSelect.RefreshCats();
                });
            }
        });
        goScrollViewContentItemSelect.cat02_btn.onClick.AddListener(delegate ()
        {
            if (!this.CheckSelectCatPanel())
            {
                (UIManager.Instance.ShowUI(UIViewID.TIP_VIEW) as TipView).TipStr = "没有符合打工要求的猫咪";
            }
            else
            {
                this.PlayClickAudio();
                this._view.partTimeSelectCatPanel.gameObject.SetActive(true);
                // Mirror of the first slot: slot 0's cat is the exception, and the result goes
                // into slot 1.
                this._view.partTimeSelectCatPanel.Init(this.proxy.catMessageDataList, goScrollViewContentItemSelect.selectCatList[0], delegate (CatMessage msg)
                {
                    if (msg != null)
                    {
                        goScrollViewContentItemSelect.selectCatList[1] = msg;
                    }
                    goScrollViewContentItemSelect.RefreshCats();
                });
            }
        });
        this._view.ButtonAddListening(goScrollViewContentItemSelect.selectBtn, new UnityEngine.Events.UnityAction(this.OnFitSelectBtnClick));
        this._view.ButtonAddListening(goScrollViewContentItemSelect.sendBtn, new UnityEngine.Events.UnityAction(this.OnSendStartBtnClick));
    }

    private bool CheckSelectCatPanel()
    {
        return this.proxy.catMessageDataList == null || this.proxy.catMessageDataList.Count != 0;
    }

    private void OnFitSelectBtnClick()
    {
        this.PlayClickAudio();
        this.proxy.SendFitSelect(this._view.goScrollViewContentItemSelect.ptjobID);
    }

    private void OnSendStartBtnClick()
    {
        this.PlayClickAudio();
        // Starting is gated on the attached row's allowStartWork. Picked cat ids are sent in slot
        // order with empty slots left out; for example, slot 0 empty and slot 1 holding cat 7
        // sends [7].
        if (this._view.goScrollViewContentItemSelect.parentPartTimeViewItem.allowStartWork)
        {
            List<int> list = new List<int>();
            CatMessage catMessage = this._view.goScrollViewContentItemSelect.selectCatList[0];
            if (catMessage != null)
            {
                list.Add(catMessage.catid);
            }
            catMessage = this._view.goScrollViewContentItemSelect.selectCatList[1];
            if (catMessage != null)
            {
                list.Add(catMessage.catid);
            }
            // The selection is sent before the start request, and both use the same job id.
            this.proxy.SendUserSelect(this._view.goScrollViewContentItemSelect.ptjobID, list.ToArray());
            this.proxy.SendStartPartTime(this._view.goScrollViewContentItemSelect.ptjobID);
            this._view.goScrollViewContentItemSelect.gameObject.SetActive(false);
        }
        else
        {
            (UIManager.Instance.ShowUI(UIViewID.TIP_VIEW) as TipView).TipStr = "请选择符合要求的猫";
        }
    }

    private void ResetPartTimeScrollView()
    {
        Transform content = this._view.scrollRect.content;
        // Destroy is deferred to the end of the frame, so childCount and the indices stay stable
        // during this loop. The row template and the panel are kept by name.
        for (int i = 0; i < content.childCount; i++)
        {
            GameObject child = content.GetChild(i).gameObject;
            if (!(child.name == this._view.goScrollViewContentItem.gameObject.name) && !(child.name == this._view.goScrollViewContentItemSelect.gameObject.name))
            {
                UnityEngine.Object.Destroy(content.GetChild(i).gameObject);
            }
        }
        this._view.goScrollViewContentItemSelect.gameObject.SetActive(false);
    }

    private void OnCloseBtnClick()
    {
        UIManager.Instance.HideUI(UIViewID.PARTTIME_VIEW);
    }

    private void OnFishBtnClick()
    {
    }

    private void OnHeadBtnClick()
    {
        UIManager.Instance.ShowUI(UIViewID.PERSONMSG_VIEW);
        // Requests profile data for the current user, with the message number's hash code as the
        // message id.
        PersonMsgC2S personMsgC2S = new PersonMsgC2S
        {
            userid = GlobalData.UserName
        };
        NetMgr.Instance.SendBuff<PersonMsgC2S>(MsgNoC2S.C2S_PERSONMSG.GetHashCode(), personMsgC2S, 0, false);
    }

    private PartTimeProxy proxy;

    /// <summary>
    /// The job whose reward was just requested; null when no reward reply is pending.
    /// </summary>
    private PartTimeData operatePartTimeData;

    /// <summary>
    /// Jobs from the last list reply; null until one arrives.
    /// </summary>
    private PartTimeData[] currentPartTimeData;

    /// <summary>
    /// Id of the countdown timer from the latest OnShow, used by OnHide to cancel it.
    /// </summary>
    private int timerID;
}
