/*
 * Represents one row of the furniture arrangement list. SetItemView fills a row for ordinary
 * furniture, showing the used and maximum counts and greying the row when the count is reached.
 * SetThemeView fills a theme row and greys the current theme. The click handler in Start re-reads
 * the counts from FurnitureMagage each time. If pieces remain, it places one more; theme rows
 * raise the theme tip instead. Once every piece is placed, the handler cycles through the placed
 * models.
 */
using Platform.Net;
using PureMVC.Interfaces;
using UnityEngine;
using UnityEngine.UI;

public class ArrangementFurnitureItem : MonoBehaviour
{
    //装饰物名称
    private Text nametext;
    //装饰物舒适度
    private Text softText;
    //放置装饰物按钮
    private Button itemBtn;
    //装饰物图标
    private Image furnitureIcon;
    //装饰物信息
    private FurnitureMessage furnitureMessage;
    //置灰
    private GameObject mask;
    //已放置数量/总数量
    private Text numberText;

    /// <summary>
    /// Snapshot of the counts from FurnitureMagage. It is refreshed on every click, so the manager
    /// stays the source of truth.
    /// </summary>
    private FurnitureInfo furnitureInfo;

    /// <summary>
    /// Which placed copy the next click on a full row selects, kept per row.
    /// </summary>
    private int index = 0;

    private bool isSelect;
    private void Awake()
    {
        nametext = this.transform.Find("TitleText").GetComponent<Text>();
        softText = this.transform.Find("SoftText").GetComponent<Text>();
        furnitureIcon = this.transform.Find("IconBg/Image").GetComponent<Image>();
        mask = this.transform.Find("mask").gameObject;
        numberText = this.transform.Find("NumberText").GetComponent<Text>();
    }
    // Start is called before the first frame update
    void Start()
    {

        itemBtn = this.GetComponent<Button>();
        itemBtn.onClick.AddListener(() =>
        {
            GameMgr.Instance.StartCoroutine(AudioSystem.Instance.PlayEffectAudio("MusicRes/click"));
            furnitureInfo = FurnitureMagage.Instance.GetFurnitureValue(furnitureMessage.furnitureid);
            // Once every copy is used, the row stops placing pieces. For non-bottom types it steps
            // the index modulo maxNumber: with maxNumber 3 the clicks pass 1, 2, 0, 1 to
            // FurnitureModelOperation. Bottom theme, wallpaper and floor rows just return.
            if (furnitureInfo.useNumber >= furnitureInfo.maxNumber)
            { 
                if (furnitureMessage.type != FurnitureType.bottom_theme && furnitureMessage.type != FurnitureType.bottom_wallpaper && furnitureMessage.type != FurnitureType.bottom_floor)
                {
                    index++;
                    index %= furnitureInfo.maxNumber;
                    FurnitureMagage.Instance.FurnitureModelOperation(furnitureMessage.furnitureid,index);
                }
                return;
            }
            // Any model still being dragged is released before a new piece is added.
            if (FurnitureMagage.Instance.IsCurrentFurnitureMove)
            {
                FurnitureMagage.Instance.CurrentFurnitureModel.IsMove = false;
            }
            if (furnitureMessage.type == FurnitureType.bottom_theme)
            {
                ApplicationFacade.Instance.SendNotification(NotificationConstant.MEDI_ARRANGEMENTFURNITUREVIEW_THEMETIP, furnitureMessage.furnitureid);
            }
            else
            {
                // The manager adds one use and returns the new count, which drives both the label
                // and the grey mask before the piece is placed.
                furnitureInfo.useNumber = FurnitureMagage.Instance.SetFurnitureValue(furnitureMessage.furnitureid, 1).useNumber;
                numberText.text = furnitureInfo.useNumber + "/" + furnitureInfo.maxNumber;
                if (furnitureInfo.useNumber >= furnitureInfo.maxNumber)
                {
                    mask.SetActive(true);
                }
                else
                {
                    mask.SetActive(false);
                }
                FurnitureMagage.Instance.ReceiveFurniture(furnitureMessage.furnitureid);

            }
        });

    }

    //加载当前已有物件
    public void SetItemView(ArrangementFurnitureItemData msg)
    {
        // Rows can be filled before Awake has run, because Unity wakes inactive objects only on
        // activation, so each reference is looked up here if still unset.
        if (!nametext)
            nametext = this.transform.Find("TitleText").GetComponent<Text>();
        if (!softText)
            softText = this.transform.Find("SoftText").GetComponent<Text>();
        if (!furnitureIcon)
            furnitureIcon = this.transform.Find("IconBg/Image").GetComponent<Image>();
        if (!mask)
            mask = this.transform.Find("mask").gameObject;
        if (!numberText)
            numberText = this.transform.Find("NumberText").GetComponent<Text>();
        furnitureMessage = Platform.Utils.ResourcesMgr.Instance.GetFurnitureMessage(msg.furnitureid);

        furnitureIcon.sprite = Platform.Utils.ResourcesMgr.Instance.GetFurnitureSprite(msg.furnitureid.ToString());
        furnitureIcon.SetNativeSize();

        double scaleFactor;


        // Scales the icon so that its longer side spans 100 units. For example, a 200 by 50 icon
        // is wider than tall, so the scale is 100 / 200 = 0.5.
        if (furnitureIcon.sprite.rect.width > furnitureIcon.sprite.rect.height)
        {

            scaleFactor = 100d / furnitureIcon.rectTransform.rect.width;

        }
        else
        {
            scaleFactor = 100d / furnitureIcon.rectTransform.rect.height;
        }

        furnitureIcon.transform.localScale = new Vector3((float)scaleFactor, (float)scaleFactor, 1f);

        furnitureInfo = FurnitureMagage.Instance.GetFurnitureValue(msg.furnitureid);
        numberText.text = furnitureInfo.useNumber + "/" + furnitureInfo.maxNumber;
        if (furnitureInfo.useNumber >= furnitureInfo.maxNumber)
        {
            mask.SetActive(true);
        }
        else
        {
            mask.SetActive(false);
        }
        if (furnitureMessage != null)
        {
            nametext.text = furnitureMessage.name;
            softText.text = string.Format("舒适度：{0}", furnitureMessage.comfortnum);
        }
        // Theme rows hide the count label, since themes are not counted per piece.
        if (furnitureMessage != null && furnitureMessage.type == FurnitureType.bottom_theme)
        {
            numberText.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Uses the references set in Awake, looked up here when a row made under the hidden view has not
    /// woken yet. The current theme is greyed out.
    /// </summary>
    public void SetThemeView(ArrangementFurnitureItemData msg)
    {
        if (!mask)
            Awake();
        if (msg.furnitureid == MapManager.Instance.GetCurrentThmeID())
        {
            mask.SetActive(true);
            isSelect = true;
        }
        else
        {
            mask.SetActive(false);
            isSelect = false;
        }
        // The stored message also lets the click handler send a theme row to the theme tip rather
        // than placing it.
        furnitureMessage = Platform.Utils.ResourcesMgr.Instance.GetFurnitureMessage(msg.furnitureid);
        nametext.text = furnitureMessage.name;
        furnitureIcon.sprite = Platform.Utils.ResourcesMgr.Instance.GetFurnitureSprite(msg.furnitureid.ToString());
        furnitureIcon.SetNativeSize();
        // Theme rows show no count.
        numberText.text = "";
    }

}
