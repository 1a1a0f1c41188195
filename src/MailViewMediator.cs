/*
 * Drives the mail screen. On "MEDI_MAIL_INITMAILVIEW" it reads the mail list from HallProxy, moves
 * state-0 mails to the front and lets the scroll control build rows. On "MEDI_MAIL_OPENDETAILMSG"
 * it finds the mail by id, fills the detail panel and lays out rewards from a pool of item
 * objects. The reward button then acts on the id and data stored by the last OpenMailDetailMsg.
 */
using UnityEngine;
using System.Collections;
using PureMVC.Patterns;
using System.Collections.Generic;
using UnityEngine.UI;
using Platform.Net;
using System;
using Platform.Utils;
using Utils;
using PureMVC.Interfaces;

public class MailViewMediator : Mediator, IMediator
{
    private int openMailId;
    private List<MailMsgItemData> mailData;
    private MailMsgItemData curOpenMailMsgData;
    HallProxy hallProxy;
    public MailViewMediator(string mediatorName, object viewComponent) : base(mediatorName, viewComponent)
    {
    }
    public MailView View
    {
        get { return (MailView)ViewComponent; }
    }
    public override void OnRegister()
    {
        base.OnRegister();
        View.ButtonAddListening(View.BackButton, OnBackBtnClick);
        View.ButtonAddListening(View.GetRewardBtn, OnGetRewardBtnClick);
        View.ButtonAddListening(View.CloseDetailViewBtn, OnCloseDetailViewBtnClick);

        // Fetched by name, so the "HALL_PROXY" proxy has to be registered before this mediator.
        hallProxy = ApplicationFacade.Instance.RetrieveProxy("HALL_PROXY") as HallProxy;
    }
    private void OnBackBtnClick()
    {
        UIManager.Instance.HideUI(UIViewID.MAIL_VIEW);
    }
    private void OnGetRewardBtnClick()
    {
        // Relies on OpenMailDetailMsg having set curOpenMailMsgData and openMailId.
        if (curOpenMailMsgData.isreceive == 0)
        {
            GetMailRewardC2S msg = new GetMailRewardC2S();
            msg.userid = GlobalData.UserName;
            msg.mailid = openMailId;
            msg.type = 1;
            NetMgr.Instance.SendBuff<GetMailRewardC2S>((int)MsgNoC2S.C2S_GETMAILREWARD, msg);

        }
        else
        {
            // The dialog warns that a deleted mail can no longer be viewed. The type 2 request is
            // sent from the callback passed to the dialog, not right away.
            GameMgr.Instance.ShowMsgDialogView(DialogType.ALERT, "提示", "删除后您将无法再查看该邮件！", delegate() {

                GetMailRewardC2S msg = new GetMailRewardC2S();
                msg.userid = GlobalData.UserName;
                msg.mailid = openMailId;
                msg.type = 2;
                NetMgr.Instance.SendBuff<GetMailRewardC2S>((int)MsgNoC2S.C2S_GETMAILREWARD, msg);

            }, null);
        }
        // The panel closes at once in both branches, without waiting for the dialog or a server
        // reply. The shown reward items stay in showRewardItemObjList until the next mail is
        // opened.
        View.ItemDetailMsgObj.gameObject.SetActive(false);
    }
    public override IList<string> ListNotificationInterests()
    {
        List<string> notifications = new List<string>();
        notifications.Add("MEDI_MAIL_INITMAILVIEW");
        notifications.Add("MEDI_MAIL_OPENDETAILMSG");
        notifications.Add("MEDI_MAIL_GETMAILREWARD");
        return notifications;
    }
    public override void HandleNotification(INotification notification)
    {
        switch (notification.Name)
        {
            case "MEDI_MAIL_INITMAILVIEW":
                InitMailView();
                break;
            case "MEDI_MAIL_OPENDETAILMSG":
                OpenMailDetailMsg((int)notification.Body);
                break;
       }
    }

    private void InitMailView()
    {
        mailData = hallProxy.mailMsgItemDatas;
        if (mailData.Count == 0)
        {
            View.NoMailItemTipObj.SetActive(true);
        }
        else
        {
            View.NoMailItemTipObj.SetActive(false);
            SortMailData();
        }
        
        // Called with a count of zero as well, so an empty list still goes through the scroll
        // control.
        View.Scroll_rect.OpenControl(View.MailItemPrefab.gameObject, mailData.Count, 180, InitMainItems);
    }

    /// <summary>
    /// For each position holding a state-1 mail, swaps in the first later state-0 mail. With only
    /// states 0 and 1, all state-0 mails end up first in their original order, while the order of
    /// state-1 mails can change. For example, [1a,0b,1c,0d] becomes [0b,1a,1c,0d] at i=0, then
    /// [0b,0d,1c,1a] at i=1.
    /// </summary>
    private void SortMailData()
    {
        for (int i = 0; i < mailData.Count; i++)
        {
            for (int j = i + 1; j < mailData.Count; j++)
            {
                if (mailData[i].state == 1 && mailData[j].state == 0)
                {
                    MailMsgItemData readMail = mailData[i];
                    mailData[i] = mailData[j];
                    mailData[j] = readMail;
                    break;
                }
            }
        }
    }

    /// <summary>
    /// The index selects from mailData in the sorted order that InitMailView left it in.
    /// </summary>
    private void InitMainItems(int index, GameObject obj)
    {
        MailMsgItemData mailMsgItemData = mailData[index];
        obj.GetComponent<MailItem>().SetItemView(mailMsgItemData);
    }

    private void OpenMailDetailMsg(int mailId)
    {
        //打开详细邮件显示界面
        mailData = hallProxy.mailMsgItemDatas;
        //获得哪条未领取的邮件，领取对应的物资

        openMailId = mailId;
        View.ItemDetailMsgObj.gameObject.SetActive(true);
        int mailIndex = 0;
        for (int i = 0; i < mailData.Count; i++)
        {
            if (mailData[i].id == mailId)
            {
                mailIndex = i;
                break;
            }
        }
        if (showRewardItemObjList == null)
        {
            showRewardItemObjList = new List<GameObject>();
        }
        // Hides the rewards shown for the previous mail and moves them back into the free pool
        // before new ones are taken.
        for (int j = 0; j < showRewardItemObjList.Count; j++)
        {
            showRewardItemObjList[j].SetActive(false);
            rewardObjList.Add(showRewardItemObjList[j]);
        }
        showRewardItemObjList.Clear();
        curOpenMailMsgData = mailData[mailIndex];
        View.TitleText.text = curOpenMailMsgData.title;
        // An escaped "\n" in the mail text is a line break.
        View.ContentText.text = curOpenMailMsgData.detail.Replace("\\n", "\n");
        View.TimeText.text = curOpenMailMsgData.timedes;
        if (curOpenMailMsgData.isreceive == 1)
        {
            View.GetRewardText.text = "删除邮件";
        }
        else
        {
            View.GetRewardText.text = "立即领取";
        }
        // Mail without awards returns here. The reward area keeps whatever it showed for the
        // previous mail.
        if (curOpenMailMsgData.award.Count == 0)
        {
            return;
        }
        View.RewardItemContentTransform.gameObject.SetActive(true);
        for (int i = 0; i < curOpenMailMsgData.award.Count; i++)
        {
            if (curOpenMailMsgData.award[i] == "")
            {
                continue;
            }
            // Each award entry reads as an icon key and an amount joined by '-'. For example,
            // "3-1500" gives icon key "3" and amount 1500, which Tools.UnitConversion formats for
            // the label.
            string[] rewardItemIndexAndNum = curOpenMailMsgData.award[i].Split('-');
            GameObject rewardItem = GetRewardItem();
            rewardItem.SetActive(true);
            showRewardItemObjList.Add(rewardItem);
            rewardItem.GetComponent<Image>().overrideSprite = ResourcesMgr.Instance.GetIcon(rewardItemIndexAndNum[0], 1);
            rewardItem.GetComponent<Image>().SetNativeSize();
            rewardItem.transform.Find("Text").GetComponent<Text>().text = Tools.UnitConversion(double.Parse(rewardItemIndexAndNum[1]), 2);
        }
    }

    private void OnCloseDetailViewBtnClick()
    {
        View.ItemDetailMsgObj.gameObject.SetActive(false);
        for (int j = 0; j < showRewardItemObjList.Count; j++)
        {
            showRewardItemObjList[j].SetActive(false);
            rewardObjList.Add(showRewardItemObjList[j]);
        }
        showRewardItemObjList.Clear();
    }


    /// <summary>
    /// Free reward items. Entries are taken from the front by GetRewardItem and appended when a
    /// detail panel is reopened or closed.
    /// </summary>
    private List<GameObject> rewardObjList;
    private List<GameObject> showRewardItemObjList;

    /// <summary>
    /// Takes the oldest object from the free pool, or clones RewardItemPrefab under the reward
    /// content when the pool is empty. The caller activates the object and tracks it in
    /// showRewardItemObjList.
    /// </summary>
    private GameObject GetRewardItem()
    {
        if (rewardObjList==null)
        {
            rewardObjList = new List<GameObject>();
        }
        if (rewardObjList.Count < 1)
        {
            return UnityEngine.Object.Instantiate<Transform>(View.RewardItemPrefab, View.RewardItemContentTransform, false).gameObject;
        }
        GameObject obj = rewardObjList[0];
        rewardObjList.RemoveAt(0);
        return obj;
    }

    public override void OnRemove()
    {
        base.OnRemove();
    }
}
