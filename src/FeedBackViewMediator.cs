/*
 * Runs the feedback screen. On registration it wires the back and commit buttons, caps the content
 * field at 200 characters and fills the problem-type dropdown, whose listener keeps questionStr in
 * step with the chosen entry. OnCommitBtnClick packs that type, the typed content and the phone
 * details from GlobalData into a QuestionMsgC2S, sends it and resets the form without waiting for
 * a reply. The reply comes back as MEDI_PERSONMSG_QUESTIONADVICCE, and HandleNotification turns it
 * into a success or failure dialog.
 */
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine.Events;
using UnityEngine;
using UnityEngine.UI;
using PureMVC.Patterns;
using PureMVC.Interfaces;
using Platform.Net;
using Newtonsoft.Json;

/// <summary>
/// 反馈界面     FeedBackViewMediator
/// </summary>
public class FeedBackViewMediator : Mediator, IMediator
{
    /// <summary>
    /// 当前选择问题类型
    /// </summary>
    private string questionStr;
    private string phoneSysStr;

    /// <summary>
    /// 问题字符串数组
    /// </summary>
    private readonly string[] questionStrArray =
      {"卡死崩溃","数据异常", "优化建议", "其他"};

    public FeedBackViewMediator(string mediatorName, object viewComponent) : base(mediatorName, viewComponent)
    {
    }

    /// <summary>
    /// 获取该中介对应的View
    /// </summary>
    public FeedBackView View
    {
        get { return (FeedBackView)ViewComponent; }
    }

    public override void OnRegister()
    {
        base.OnRegister();
        View.ButtonAddListening(View.BackButton, OnBackBtnClick);
        View.ButtonAddListening(View.CommitBtn, OnCommitBtnClick);
        // Runs on every edit. Pasting 250 characters keeps the first 200 and shows the alert. The
        // truncating assignment fires the listener again with exactly 200 characters, which passes
        // without a second alert.
        View.Content.onValueChanged.AddListener((string contentString) =>
          {
              int strMaxCount = 200;
              if (contentString.Length > strMaxCount)
              {
                  View.Content.text = View.Content.text.Substring(0, strMaxCount);
                  GameMgr.Instance.ShowMsgDialogView(DialogType.ALERT, "提示！", "超出字数限制(最多200字)\\n\\n无法继续输入!", null, null, "", true);
              }
          });
        InitDropDownData();
    }

    private void InitDropDownData()
    {
        // Set here so that a commit made without touching the dropdown sends the first type.
        questionStr = questionStrArray[0];
        View.QuestionDropdown.ClearOptions();
        List<Dropdown.OptionData> optionList = new List<Dropdown.OptionData>();
        for (int i = 0; i < questionStrArray.Length; i++)
        {
            optionList.Add(new Dropdown.OptionData(questionStrArray[i]));
        }

        View.QuestionDropdown.AddOptions(optionList);
        View.QuestionDropdown.onValueChanged.AddListener((int item) =>
            {
                questionStr = questionStrArray[item];
            }
        );
    }

    public override IList<string> ListNotificationInterests()
    {
        List<string> notificationList = new List<string>();
        notificationList.Add(NotificationConstant.MEDI_PERSONMSG_QUESTIONADVICCE);
        return notificationList;
    }

    public override void HandleNotification(INotification notification)
    {
        // Replies that arrive while the view is hidden are dropped, so no dialog appears for them.
        if (!View.isShow)
        {
            return;
        }
        string viewEvent = notification.Name;
        switch (viewEvent)
        {
            case NotificationConstant.MEDI_PERSONMSG_QUESTIONADVICCE:
                SignMsgS2C msg = notification.Body as SignMsgS2C;
                // Only status 1 counts as success; any other status shows the retry message.
                if (msg.data.status == 1)
                {
                    GameMgr.Instance.ShowMsgDialogView(DialogType.ALERT, "操作成功！", "反馈成功，谢谢您的反馈！", null, null, "", false);
                }
                else
                {
                    GameMgr.Instance.ShowMsgDialogView(DialogType.ALERT, "操作失败！", "很抱歉，请稍后再试！", null, null, "", false);
                }
                break;
        }
    }

    public override void OnRemove()
    {
        base.OnRemove();
    }

    /// <summary>
    /// 点击关闭按钮
    /// </summary>
    private void OnBackBtnClick()
    {
        UIManager.Instance.HideUI(UIViewID.FEEDBACK_VIEW);
    }

    //提交反馈类型和内容
    private void OnCommitBtnClick()
    {
        // Only the exact empty string is rejected; text made only of spaces is sent as it is.
        if (View.Content.text == "")
        {
            GameMgr.Instance.ShowMsgDialogView(DialogType.ALERT, "提示", "反馈内容不能为空喔！", null, null, "", false);
            return;
        }

        QuestionMsgC2S questionMsgC2S = new QuestionMsgC2S
        {
            content = Get_Utf8_String(View.Content.text),
            type = Get_Utf8_String(questionStr),
            phonesys = Get_Utf8_String(GlobalData.phonesys),
            phonetype = Get_Utf8_String(GlobalData.phoneband)
        };

        NetMgr.Instance.SendBuff((int) MsgNoC2S.C2S_FEEDBACKOPERATE, questionMsgC2S);

        View.Content.text = "";
        // Puts the form back to the state InitDropDownData leaves. Setting value to 0 fires the
        // dropdown listener when the index changes, which restores questionStr. The caption is set
        // directly for the case where the index is already 0.
        View.QuestionDropdown.captionText.text = questionStrArray[0];
        View.QuestionDropdown.value = 0;
    }

    private string Get_Utf8_String(string unicodeString)
    {
        // Encodes to UTF-8 and decodes back, so well-formed text returns unchanged. An unpaired
        // surrogate comes back as the replacement character, because this encoder is built without
        // throwing on invalid input.
        UTF8Encoding utf8 = new UTF8Encoding();
        Byte[] encodedBytes = utf8.GetBytes(unicodeString);
        String decodedString = utf8.GetString(encodedBytes);
        return decodedString;
    }
}
