/*
 * Shows one theme entry in the scroll list and, when clicked, asks the mediator to open the theme
 * panel for it. InitThemeViewItem sets the title and background from the entry. From the owned and
 * total counts it also decides whether the collected icon shows and whether clicks are accepted,
 * and the click handler wired in Start reads that flag.
 */
using Platform.Net;
using Platform.Utils;
using PureMVC.Patterns;
using UnityEngine;
using UnityEngine.UI;

public class ThemeItem : MonoBehaviour
{
    private Image backgroundImage;
    private Button themeItemBtn;

    //ui子物体
    private Text titleText;
    private GameObject haveGatherIconObj;

    private FurnitureMessage furnitureMessage;
    private bool isCanClick = false;

    void Start()
    {
        themeItemBtn = GetComponent<Button>();

        themeItemBtn.onClick.AddListener(() =>
        {
            if (!isCanClick)
            {
                return;
            }
            GameMgr.Instance.StartCoroutine(AudioSystem.Instance.PlayEffectAudio("MusicRes/click"));
            // The entry's furnitureid goes as the body, and the mediator reads it as a theme id.
            ApplicationFacade.Instance.SendNotification("MEDI_FURNITUREVIEW_OPENTHEMEMSG", furnitureMessage.furnitureid);
        });
    }

    /// <summary>
    /// Components are looked up lazily because the scroll control can call this before Start.
    /// Example: total 4 and owned 4 shows the icon and blocks clicks, while owned 2 hides it and
    /// allows them.
    /// </summary>
    public void InitThemeViewItem(FurnitureMessage message, HaveFurnituresMsg msg)
    {
        furnitureMessage = message;
        if (!backgroundImage)
        {
            backgroundImage = GetComponent<Image>();
        }
        if (!titleText)
        {
            titleText = transform.Find("TitleBg/TitleText").GetComponent<Text>();
        }
        if (!haveGatherIconObj)
        {
            haveGatherIconObj = transform.Find("GatherIcon").gameObject;
        }

        titleText.text = furnitureMessage.name;

        backgroundImage.overrideSprite = ResourcesMgr.Instance.GetThemeSprite(furnitureMessage.furnitureid.ToString());

        if (msg != null)
        {
            haveGatherIconObj.SetActive(msg.totalnumber == msg.havenumber);
            isCanClick = !(msg.totalnumber == msg.havenumber);
        }
        else
        {
            // With no count data the collected icon shows, and the item is not clickable.
            haveGatherIconObj.SetActive(true);
            isCanClick = false;
        }
    }
}
