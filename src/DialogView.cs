/*
 * Shows a title and message with a sure button, plus a cancel button for confirm dialogs and an
 * optional "don't show again" toggle. OnInit must run before data is assigned, because the data
 * setter writes into the child components that OnInit looks up. Each button hides the dialog
 * through UIManager and then runs the callback from the current DialogMsgVO.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// 通用弹窗 (alert / confirm), filled by GameMgr.ShowMsgDialogView through data.
/// </summary>
public class DialogView : UIView
{
    private const string prefabPath = "Prefab/UI/Common/DialogView";

    private Text titleText;
    private Text contentText;
    private Button sureBtn;
    private Text sureBtnText;
    private Button cancelBtn;
    private Text cancelBtnText;
    private Toggle dontShowAgainToggle;
    private DialogMsgVO msg;

    public Button CloseBtn { get; private set; }

    public DialogMsgVO data
    {
        get { return msg; }
        set
        {
            msg = value;
            titleText.text = msg.title;
            // Callers write line breaks as the two characters \n
            contentText.text = msg.content.Replace("\\n", "\n");
            // A null or empty label falls back to the default text, so callers only set the labels
            // they want to change.
            sureBtnText.text = string.IsNullOrEmpty(msg.confirmBtnStr) ? "确定" : msg.confirmBtnStr;
            cancelBtnText.text = string.IsNullOrEmpty(msg.cancelBtnStr) ? "取消" : msg.cancelBtnStr;
            // Alert dialogs show only the sure button, but the close button stays wired to the
            // cancel callback.
            cancelBtn.gameObject.SetActive(msg.dialogType == DialogType.CONFIRM);
            dontShowAgainToggle.gameObject.SetActive(msg.showDontShowAgain);
            // The toggle is reset on every assignment, so a box ticked for an earlier message is
            // not carried over to this one.
            dontShowAgainToggle.isOn = false;
        }
    }

    public override void LoadUI()
    {
        viewRootCache = Resources.Load<GameObject>(prefabPath);
    }

    public override void OnInit()
    {
        viewRoot = LaunchUIView(prefabPath);
        titleText = viewRoot.transform.Find("background/title").GetComponent<Text>();
        contentText = viewRoot.transform.Find("background/content").GetComponent<Text>();
        sureBtn = viewRoot.transform.Find("background/sureBtn").GetComponent<Button>();
        sureBtnText = viewRoot.transform.Find("background/sureBtn/Text").GetComponent<Text>();
        cancelBtn = viewRoot.transform.Find("background/cancelBtn").GetComponent<Button>();
        cancelBtnText = viewRoot.transform.Find("background/cancelBtn/Text").GetComponent<Text>();
        CloseBtn = viewRoot.transform.Find("background/closeBtn").GetComponent<Button>();
        dontShowAgainToggle = viewRoot.transform.Find("background/dontShowAgainToggle").GetComponent<Toggle>();

        ButtonAddListening(sureBtn, OnSureBtnClick);
        ButtonAddListening(cancelBtn, OnCancelBtnClick);
        // Dismissing with the close button counts as cancelling and runs cancelCallBack.
        ButtonAddListening(CloseBtn, OnCancelBtnClick);
    }

    private void OnSureBtnClick()
    {
        // The key is recorded only when the toggle was shown, is ticked, and the user confirms;
        // cancelling never stores it.
        if (msg.showDontShowAgain && dontShowAgainToggle.isOn)
        {
            // The shared dictionary is created on first use.
            if (GlobalData.DontShowAgainDic == null)
            {
                GlobalData.DontShowAgainDic = new Dictionary<DontShowAgain, bool>();
            }
            GlobalData.DontShowAgainDic[msg.showAgainKey] = true;
        }
        Close(msg.confirmCallBack);
    }

    private void OnCancelBtnClick()
    {
        Close(msg.cancelCallBack);
    }

    /// <summary>
    /// Closes first, so a callback that opens another dialog keeps it open.
    /// </summary>
    private void Close(UnityAction callBack)
    {
        UIManager.Instance.HideUI(UIViewID.DIALOG_VIEW);
        if (callBack != null)
        {
            callBack();
        }
    }
}
