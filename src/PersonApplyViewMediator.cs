/*
 * Shows a user's application records. A "MEDI_PERSONMSG_GETRECORD" notification carrying
 * PersonApplyRecordS2C stores its data array and opens the scroll list with one row per record.
 * InitItem then fills each row from that array by index. Notifications arriving while the view is
 * hidden are dropped, so the list is only rebuilt while it is shown.
 */
using UnityEngine;
using System.Collections;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using System.Collections.Generic;
using Platform.Utils;
using UnityEngine.UI;
using Platform.Net;
using System;
using Utils;

public class PersonApplyViewMediator : Mediator, IMediator
{
    /// <summary>
    /// Kept between calls because InitItem receives only an index and reads the record from here.
    /// </summary>
    PersonApplyRecordMsg[] recordData;

    public PersonApplyViewMediator(string mediatorName, object viewComponent) : base(mediatorName, viewComponent)
    {

    }

    public PersonApplyView View
    {
        get { return (PersonApplyView)ViewComponent; }
    }

    public override IList<string> ListNotificationInterests()
    {
        List<string> notifications = new List<string>();
        notifications.Add("MEDI_PERSONMSG_GETRECORD");
        return notifications;
    }

    public override void HandleNotification(INotification notification)
    {
        if (!View.isShow)
        {
            return;
        }
        switch (notification.Name)
        {
            case "MEDI_PERSONMSG_GETRECORD":
                recordData = ((PersonApplyRecordS2C)notification.Body).data;
                InitExchangeView(recordData.Length);
                break;
            default:
                break;
        }
    }

    public override void OnRegister()
    {
        base.OnRegister();
        View.ButtonAddListening(View.BackButton, OnBackBtnClick);
    }

    /// <summary>
    /// 关闭申请记录界面
    /// </summary>
    void OnBackBtnClick()
    {
        UIManager.Instance.HideUI(UIViewID.PERSONAPPLY_VIEW);
    }

    /// <summary>
    /// 打开申请记录列表
    /// </summary>
    public void InitExchangeView(int num)
    {
        View.ScrollControl.OpenControl(View.ItemPrefab, num, 170, InitItem);
    }

    /// <summary>
    /// 初始化申请记录条目
    /// </summary>
    void InitItem(int index, GameObject obj)
    {
        PersonApplyRecordMsg record = recordData[index];
        // Only status 2 counts as success. The title is the resource value, a space and the view's
        // word text.
        obj.GetComponent<PersonApplyItem>().RefreshItem(record.resource.ToString()+" "+View.word.text, "申请时间："+ TransDateTime(TimeHandle.Instance.GetDateTimeByTimestamp(record.applytime)), "完成时间："+ TransDateTime(TimeHandle.Instance.GetDateTimeByTimestamp(record.shiptime)), record.status == 2);
    }

    string TransDateTime(DateTime _time)
    {
        // The invariant culture keeps the digits and separators independent of the device locale,
        // and the literal characters mark year, month and day.
        string timeFormatStr = "yyyy年MM月dd日 HH:mm:ss";
        return _time.ToString(timeFormatStr, System.Globalization.DateTimeFormatInfo.InvariantInfo);
    }
}
