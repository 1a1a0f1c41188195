/*
 * Shows the detail panel for one furniture entry, lets the player choose how many to claim, and
 * sends the claim request. OpenView fills the labels and limits from the entry and from the hall
 * proxy's owned and total counts, then activates the panel. Start wires the buttons and the input
 * field, which all change the one shared count, getnumber, and its price. The input field's change
 * handler reparses getnumber whenever its text is set. After a request the claim button stays
 * disabled until SetView re-enables it, and on success SetView also hides the panel.
 */
using DG.Tweening;
using Platform.Net;
using Platform.Utils;
using PureMVC.Patterns;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class FurnitureMsgView : MonoBehaviour
{
    private Button closeViewBtn;


    private Text nameText;//名字
    private Image iconImage;//图标
    private Text softText;//舒适度
    private Text typeNumText;//类型数量

    private Button leftBtn;
    private Button rightBtn;
    private InputField numberInputField;//数量输入框
    /// <summary>
    /// Kept between openings; only the close button resets it to 1, so a panel reopened after a
    /// successful claim starts from the last count.
    /// </summary>
    private int getnumber = 1;//获取数量

    private Text valueText;//价值
    private Button getFurnitureBtn;//领取按钮

    private int hasNumber;//拥有数量
    private int MaxGetNumer;//最大数量
    private int perValue;//单价

    private FurnitureMessage furnitureMessage;

    private HallProxy hallProxy;

    /// <summary>
    /// Start runs only once the object is first active, which is at the end of OpenView, so
    /// OpenView looks up the fields it needs itself.
    /// </summary>
    void Start()
    {
        closeViewBtn = transform.Find("closeBtn").GetComponent<Button>();

        leftBtn = transform.Find("background/chooseBg/leftBtn").GetComponent<Button>();
        rightBtn = transform.Find("background/chooseBg/rightBtn").GetComponent<Button>();
        getFurnitureBtn = transform.Find("background/getButton").GetComponent<Button>();


        closeViewBtn.onClick.AddListener(() =>
        {
            GameMgr.Instance.StartCoroutine(AudioSystem.Instance.PlayEffectAudio("MusicRes/click"));
            getnumber = 1;
            numberInputField.text = "1";
            valueText.text = "0";
            gameObject.SetActive(false);
        });
        leftBtn.onClick.AddListener(() =>
        {
            // Decrements but stops at 0, e.g. 1 becomes 0 and 0 stays 0; a count of 0 is refused
            // when claiming.
            getnumber = 0 >= getnumber ? 0 : --getnumber;
            valueText.text = (getnumber * perValue).ToString();

            numberInputField.text = getnumber.ToString();

        });
        rightBtn.onClick.AddListener(() =>
        {
            getnumber++;
            // Caps at the total count, not at what is still unowned; the claim button checks the
            // remaining amount.
            getnumber = getnumber > MaxGetNumer ? MaxGetNumer : getnumber;

            valueText.text = (getnumber * perValue).ToString();
            numberInputField.text = getnumber.ToString();
        });
        // Setting numberInputField.text elsewhere invokes this handler, so getnumber follows the
        // text; text that does not parse sets getnumber to 0.
        numberInputField.onValueChanged.AddListener((value) =>
        {
            int.TryParse(value, out getnumber);
            valueText.text = (getnumber * perValue).ToString();

        });
        getFurnitureBtn.onClick.AddListener(() =>
        {
            // Example: total 5, owned 3, chosen 4 gives 7 > 5, so the input is reset to 2 and the
            // price to 2 × perValue; setting the text also sets getnumber to 2 through the change
            // handler.
            if (getnumber + hasNumber > MaxGetNumer)
            {
                ((UIManager.Instance.ShowUI(UIViewID.TIP_VIEW)) as TipView).TipStr = "超出最大数量,请重新输入";
                valueText.text = ((MaxGetNumer - hasNumber) * perValue).ToString();
                numberInputField.text = (MaxGetNumer - hasNumber).ToString();
                return;
            }
            if (getnumber == 0)
            {
                ((UIManager.Instance.ShowUI(UIViewID.TIP_VIEW)) as TipView).TipStr = "购买数量不能为0！";
                return;
            }
            List<int> list = new List<int>();
            // Adds the id once per unit, so a count of 3 sends a list of three identical ids.
            for (int i = 0; i < getnumber; i++)
            {
                list.Add(furnitureMessage.furnitureid);
            }

            GetFurnitureC2S messageInfo = new GetFurnitureC2S { data = list };
            NetMgr.Instance.SendBuff(MsgNoC2S.C2S_GETFURNITUREMSG.GetHashCode(), messageInfo, 0, false);
            // Stays disabled until SetView runs, which the mediator calls on its close
            // notification.
            getFurnitureBtn.interactable = false;
        });
    }

    public void OpenView(FurnitureMessage message)
    {
        if (message == null)
        {
            return;
        }
        furnitureMessage = message;
        // Fields are looked up lazily here because OpenView runs before Start has run on this
        // inactive object.
        if (!nameText)
        {
            nameText = transform.Find("background/furnitureDetailObj/name").GetComponent<Text>();
        }
        if (!iconImage)
        {
            iconImage = transform.Find("background/furnitureDetailObj/icon/Image").GetComponent<Image>();
        }
        if (!softText)
        {
            softText = transform.Find("background/furnitureDetailObj/softNum").GetComponent<Text>();
        }
        if (!typeNumText)
        {
            typeNumText = transform.Find("background/furnitureDetailObj/typeNum").GetComponent<Text>();
        }
        if (hallProxy == null)
        {
            hallProxy = ApplicationFacade.Instance.RetrieveProxy("HALL_PROXY") as HallProxy;
        }

        if (valueText == null)
        {
            valueText = transform.Find("background/valueObj/valueText").GetComponent<Text>();
        }
        if (!numberInputField)
        {
            numberInputField = transform.Find("background/chooseBg/InputField").GetComponent<InputField>();
        }
        // The unit price is the second captured field of gainneed, parsed as an int.
        perValue = int.Parse(GetNeedFurniture(message.gainneed));

        nameText.text = message.name;
        softText.text = string.Format("舒适度：{0}", message.comfortnum);
        var ownedCounts = hallProxy.haveFurnitureNumDic[message.furnitureid];
        typeNumText.text = string.Format("数量：{0}/{1}", ownedCounts.havenumber, ownedCounts.totalnumber);

        iconImage.overrideSprite = ResourcesMgr.Instance.GetFurnitureSprite(furnitureMessage.furnitureid.ToString());
        // The total count is the ceiling and hasNumber is what is already owned; the claim button
        // uses both to bound a request.
        MaxGetNumer = ownedCounts.totalnumber;
        hasNumber = ownedCounts.havenumber;

        // Uses the kept getnumber, so a count from an earlier opening carries over.
        valueText.text = (getnumber * perValue).ToString();
        numberInputField.text = getnumber.ToString();

        gameObject.SetActive(true);
    }



    /// <summary>
    /// Re-enables the claim button after a reply and hides the panel only on success; the button is
    /// looked up here too in case Start has not run.
    /// </summary>
    public void SetView(bool isSuccuss)
    {
        if (getFurnitureBtn == null)
        {
            getFurnitureBtn = transform.Find("background/getButton").GetComponent<Button>();
        }
        getFurnitureBtn.interactable = true;
        if (isSuccuss)
        {
            gameObject.SetActive(false);
        }
    }

    private string GetNeedFurniture(string str)
    {
        // Group 1 is greedy, so group 2 is the text after the last comma: "[[1,200]]" gives "200"
        // and "[[1,2,300]]" gives "300"; without a match the value is empty and int.Parse in
        // OpenView throws.
        Match match = new Regex(@"\[\[(.+),(.+)\]\]").Match(str);
        return match.Groups[2].Value;
    }
}
