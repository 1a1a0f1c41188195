/*
 * Fills the account binding panel from user info returned by the Android SDK and starts the bind
 * flows. InitUI asks the SDK for user info. The reply arrives as a notification, and its body
 * updates the name and phone texts and shows either the bind button or the bound marker for each.
 * A bind result notification calls InitUI again, so the panel is reread after every bind attempt.
 */
using Platform.Net;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using Platform.Utils;

public class BindAccountMediator : Mediator, IMediator
{
    public BindAccountMediator(string mediatorName, object viewComponent) : base(mediatorName, viewComponent)
    {

    }

    public BindAccountView View
    {
        get { return (BindAccountView)ViewComponent; }
    }

    public override void OnRegister()
    {
        base.OnRegister();
        View.ButtonAddListening(View.BackButton, OnCloseBtnClick);
        View.ButtonAddListening(View.WBindBtn, OnWeBtnClick);
        View.ButtonAddListening(View.PhoneBindBtn, OnPhoneBtnClick);
    }

    /// 监听
    public override IList<string> ListNotificationInterests()
    {
        IList<string> list = new List<string>();
        list.Add(NotificationConstant.SDK_GET_USER_INFO_MSG);
        list.Add(NotificationConstant.SDK_BIND_INFO_RESULT_MSG);
        return list;
    }
    /// 处理监听
    public override void HandleNotification(INotification notification)
    {
        switch (notification.Name)
        {
            case NotificationConstant.SDK_GET_USER_INFO_MSG:
                {
                    SDK_UserInfoBackMsg userInfo = (SDK_UserInfoBackMsg)notification.Body;
                    // Only the string "1" counts as bound; any other value shows the unbound text
                    // and the bind button.
                    if (userInfo.bindw == "1")
                    {
                        View.TextWName.text = userInfo.wname;
                        View.WBindBtn.gameObject.SetActive(false);
                        View.GoWNameBinded.gameObject.SetActive(true);
                    }
                    else
                    {
                        View.TextWName.text = "未绑定";
                        View.WBindBtn.gameObject.SetActive(true);
                        View.GoWNameBinded.gameObject.SetActive(false);
                    }
                    // For the phone, an empty value shows the unbound state and any other value is
                    // shown as the number.
                    if (userInfo.phone == "")
                    {
                        View.TextPhone.text = "未绑定";
                        View.PhoneBindBtn.gameObject.SetActive(true);
                        View.GoPhoneBinded.gameObject.SetActive(false);
                    }
                    else
                    {
                        View.TextPhone.text = userInfo.phone;
                        View.PhoneBindBtn.gameObject.SetActive(false);
                        View.GoPhoneBinded.gameObject.SetActive(true);
                    }
                    break;
                }
            case NotificationConstant.SDK_BIND_INFO_RESULT_MSG:
                {
                    InitUI();
                    break;
                }
        }
    }

    private void OnCloseBtnClick()
    {
        UIManager.Instance.HideUI(UIViewID.BINDACCOUNT_VIEW);
    }


    public void InitUI()
    {
        // Only sends the request; the panel changes when SDK_GET_USER_INFO_MSG arrives.
        AndroidSdkInterface.getUserInfo();
    }
    public void OnWeBtnClick()
    {
        AndroidSdkInterface.bindWechat();
    }
    public void OnPhoneBtnClick()
    {
        AndroidSdkInterface.bindPhone();
    }

}
