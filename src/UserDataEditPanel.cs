/*
 * Lets the user type level, experience, yugan and coin values and sends them to the server as an
 * EditDataC2S. It then shows a success or failure tip based on the EditDataS2C reply. The reply
 * handler is registered under the same message number used for sending. Back only plays a click
 * and hides the panel.
 */
using UnityEngine;
using UnityEngine.UI;
using Platform.Net;
using Platform.Utils;

[System.Serializable]
public class EditDataS2C
{
    public int code;
    public UserUpgradeData data;
}

public class UserDataEditPanel : MonoBehaviour
{
    /// <summary>
    /// One number serves both as the request id and, cast to MsgNoS2C, as the reply handler key.
    /// </summary>
    int MSG_NO = 1001;

    public InputField inputField_level;
    public InputField inputField_exp;
    public InputField inputField_y;
    public InputField inputField_c;

    public Button btnSure;
    public Button btnBack;

    void Start()
    {
        inputField_level = transform.Find("background/level/InputField").GetComponent<InputField>();
        inputField_exp = transform.Find("background/experience/InputField").GetComponent<InputField>();
        inputField_y = transform.Find("background/yugan/InputField").GetComponent<InputField>();
        inputField_c = transform.Find("background/coin/InputField").GetComponent<InputField>();
        btnSure = transform.Find("background/commitBtn").GetComponent<Button>();
        btnBack = transform.Find("BackButton").GetComponent<Button>();
        btnSure.onClick.AddListener(OnCommitBtnClick);
        btnBack.onClick.AddListener(OnCloseBtnClick);

        // The handler is added on Start and removed when the panel goes.
        GameMgr.Instance.AddMsgHandler((MsgNoS2C)MSG_NO, OnResponse);
    }

    void OnDestroy()
    {
        GameMgr.Instance.RemoveMsgHandler((MsgNoS2C)MSG_NO, OnResponse);
    }

    private void OnCommitBtnClick()
    {
        GameMgr.Instance.StartCoroutine(AudioSystem.Instance.PlayEffectAudio("MusicRes/click"));
        // Empty fields are written back as "0" before parsing, so the user sees the values that
        // were sent.
        if (inputField_level.text == "")
        {
            inputField_level.text = "0";
        }

        if (inputField_exp.text == "")
        {
            inputField_exp.text = "0";
        }

        if (inputField_y.text == "")
        {
            inputField_y.text = "0";
        }

        if (inputField_c.text == "")
        {
            inputField_c.text = "0";
        }

        // Non-numeric text such as "abc" makes Parse throw, and nothing is sent.
        EditDataC2S c2SMsg = new EditDataC2S() {level=int.Parse(inputField_level.text),experience=int.Parse(inputField_exp.text),yugan=double.Parse(inputField_y.text),coin=int.Parse(inputField_c.text)};
        NetMgr.Instance.SendBuff<EditDataC2S>(MSG_NO, c2SMsg);

    }

    private void OnResponse(byte[] bytes)
    {
        EditDataS2C s2CMsg = NetMgr.Instance.DeSerializes<EditDataS2C>(bytes);
        // Any code other than 1 is shown as a failure.
        if (s2CMsg.code == 1)
        {
            TipView tip = UIManager.Instance.ShowUI(UIViewID.TIP_VIEW) as TipView;
            tip.TipStr = "操作成功!";
        }
        else
        {
            TipView tip = UIManager.Instance.ShowUI(UIViewID.TIP_VIEW) as TipView;
            tip.TipStr = "操作失败!";
        }

    }

    private void OnCloseBtnClick()
    {
        GameMgr.Instance.StartCoroutine(AudioSystem.Instance.PlayEffectAudio("MusicRes/click"));
        // Only deactivates the panel; OnDestroy does not run, so the reply handler stays
        // registered.
        this.gameObject.SetActive(false);
    }

}
