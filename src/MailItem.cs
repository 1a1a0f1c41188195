/*
 * Shows one mail row in the mail list and reacts to its look button. SetItemView fills the title,
 * a shortened body, the time text and the background from a MailMsgItemData, and remembers the
 * mail id and state. The click handler then uses that state to choose its action. It either sends
 * a read request to the server or asks the mail mediator, through a notification, to open the
 * detail panel.
 */
using UnityEngine;
using Platform.Net;
using Utils;
using Platform.Utils;
using UnityEngine.UI;
using System.Collections.Generic;

public class MailItem : MonoBehaviour
{
    private UnityEngine.UI.Text itemTitle;
    private UnityEngine.UI.Text itemContent;
    private UnityEngine.UI.Text itemTime;
    private UnityEngine.UI.Button lookButton;
    private int mailId;
    public List<Sprite> bgSprites;
    private Image itemBackgroundImage;
    /// <summary>
    /// State copied from the data. A value of 0 makes a click send a read request, and 1 selects
    /// the second background sprite.
    /// </summary>
    private int mailState;
    private MailMsgItemData mailMsgItemData;

    // Use this for initialization
    void Start()
    {
        lookButton = this.transform.Find("SeeButton").GetComponent<UnityEngine.UI.Button>();
        lookButton.onClick.AddListener(OnClickLookBtn);
    }

    void OnClickLookBtn()
    {
        GameMgr.Instance.StartCoroutine(AudioSystem.Instance.PlayEffectAudio("MusicRes/click"));
        if (mailState == 0)
        {
            ReadMailMsgC2S msg = new ReadMailMsgC2S();
            msg.userid = GlobalData.UserName;
            msg.mailid = mailId;
            NetMgr.Instance.SendBuff<ReadMailMsgC2S>((int)MsgNoC2S.C2S_READMAIL, msg);
        }
        else
        {
            ApplicationFacade.Instance.SendNotification("MEDI_MAIL_OPENDETAILMSG", mailId);
        }
    }

    /// <summary>
    /// 设置Item显示
    /// </summary>
    public void SetItemView(MailMsgItemData data)
    {
        mailMsgItemData = data;
        itemTitle = this.transform.Find("Title").GetComponent<UnityEngine.UI.Text>();
        itemContent = this.transform.Find("Content").GetComponent<UnityEngine.UI.Text>();
        itemTime = this.transform.Find("ApplyTime").GetComponent<UnityEngine.UI.Text>();
        // SetItemView can be called before Start has run, so the button is looked up here too.
        if ( lookButton== null)
        {
            lookButton = this.transform.Find("SeeButton").GetComponent<UnityEngine.UI.Button>();
        }
        itemBackgroundImage = this.transform.GetComponent<UnityEngine.UI.Image>();
        itemTitle.text = mailMsgItemData.title;
        // Keeps at most the first 16 characters and always appends the dots. For example, a
        // 40-character body shows 16 characters plus "......", and a 5-character one shows all 5
        // plus the dots.
        itemContent.text = mailMsgItemData.detail.Substring(0, Mathf.Min(16, mailMsgItemData.detail.Length))+"......";
        itemTime.text = mailMsgItemData.timedes;
        mailId = mailMsgItemData.id;
        mailState = mailMsgItemData.state;

        if (mailState == 1)
        {
            itemBackgroundImage.overrideSprite = bgSprites[1];
        }
        else
        {
            itemTitle.color = Color.black;
            itemContent.color = Color.black;
            itemTime.color = Color.black;
            itemBackgroundImage.overrideSprite = bgSprites[0];
        }
    }
}
