/*
 * Shows one furniture entry. InitFurnitureViewItem caches child widgets on first use and stores
 * the FurnitureMessage. It then fills the icon, name, comfort value and cost, plus the owned count
 * when ownership data is given. Start binds the item's button, which plays a click sound and
 * raises MEDI_FURNITUREVIEW_OPENFURNITUREMSG with the furniture id. It does so only while
 * isCanClickItem is true, that is, while the owned count differs from the total.
 */
using PureMVC.Interfaces;
using PureMVC.Patterns;
using UnityEngine;
using DG.Tweening;
using Platform.Net;
using Platform.Utils;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// 家具专属item
/// </summary>
public class FurnitureItem : MonoBehaviour
{
    /// <summary>
    /// 按钮
    /// </summary>
    private Button furnitureItemBtn;
    /// <summary>
    /// 标题
    /// </summary>
    private Text titleText;
    /// <summary>
    /// 舒适度
    /// </summary>
    private Text softNumText;
    /// <summary>
    /// 获取图钉
    /// </summary>
    private Text needCatText;
    /// <summary>
    /// 数量
    /// </summary>
    private Text countText;
    /// <summary>
    /// MessageVO
    /// </summary>
    private FurnitureMessage furnitureMessage;
    /// <summary>
    /// 获取
    /// </summary>
    private GameObject GatherIconObj;
    /// <summary>
    /// 图标
    /// </summary>
    private Image furnitureIcon;
    /// <summary>
    /// 能否点击
    /// </summary>
    private bool isCanClickItem;

    private void Start()
    {
        furnitureItemBtn = transform.GetComponent<Button>();

        furnitureItemBtn.onClick.AddListener(() =>
        {
            // isCanClickItem starts false and is set only when ownership data is passed. An item
            // filled without that data ignores clicks unless an earlier fill enabled them.
            if (!isCanClickItem)
                return;
            // 播放点击音效
            GameMgr.Instance.StartCoroutine(
                AudioSystem.Instance.PlayEffectAudio("MusicRes/click"));
            // 打开家具层级
            ApplicationFacade.Instance.SendNotification(NotificationConstant.MEDI_FURNITUREVIEW_OPENFURNITUREMSG, furnitureMessage.furnitureid);
        });
    }
    /// <summary>
    /// 初始化家具数据
    /// </summary>
    public void InitFurnitureViewItem(FurnitureMessage message, HaveFurnituresMsg msg = null)
    {
        // Lookups run lazily using Unity's object truth check, so this method works before Start
        // and can be called again to refill a reused item.
        if (!titleText)
            titleText = transform.Find("NameText").GetComponent<Text>();
        if (!softNumText)
            softNumText = transform.Find("SoftNumText").GetComponent<Text>();
        if (!needCatText)
            needCatText = transform.Find("CatCoinItem/Text").GetComponent<Text>();
        if (!countText)
            countText = transform.Find("CountText").GetComponent<Text>();
        if (!GatherIconObj)
            GatherIconObj = transform.Find("GatherIcon").gameObject;
        if (!furnitureIcon)
            furnitureIcon = transform.Find("IconBg/icon").GetComponent<Image>();
        furnitureMessage = message;
        SetImageSprite(ResourcesMgr.Instance.GetFurnitureSprite(furnitureMessage.furnitureid.ToString()));
        titleText.text = message.name;
        softNumText.text = "舒适度：" + message.comfortnum;
        needCatText.text = GetNeedFurniture(message.gainneed);
        if (msg != null)
        {
            // Example: 2 of 5 shows "数量：2/5", hides the gather icon and allows clicks. 5 of 5
            // shows the icon and blocks clicks.
            countText.text = $"数量：{msg.havenumber}/{msg.totalnumber}";
            GatherIconObj.SetActive(msg.havenumber == msg.totalnumber);
            isCanClickItem = !(msg.havenumber == msg.totalnumber);
        }

    }

    /// <summary>
    /// 设置图片资源
    /// </summary>
    /// <param name="sprite"></param>
    private void SetImageSprite(Sprite sprite)
    {
        // Fits the sprite into a 100-unit box while keeping its aspect ratio. For example, 50x200
        // gives (25,100), 300x150 gives (100,50), and a square gives (100,100).
        Vector2 spriteSize = new Vector2(sprite.textureRect.width, sprite.textureRect.height);
        if ((spriteSize.x / spriteSize.y) < 1)
        {
            furnitureIcon.GetComponent<RectTransform>().sizeDelta = new Vector2((spriteSize.x * 100 / spriteSize.y), 100);
        }
        else
        {
            furnitureIcon.GetComponent<RectTransform>().sizeDelta = new Vector2(100, (spriteSize.y * 100 / spriteSize.x));
        }
        furnitureIcon.overrideSprite = sprite;
    }

    private string GetNeedFurniture(string str)
    {
        // The groups are greedy, so group 2 is the text after the last comma before "]]". For
        // example, "[[a,500]]" gives "500" and "[[1,2,3]]" gives "3". With no match the result is
        // an empty string.
        string pattern = @"\[\[(.+),(.+)\]\]";
        System.Text.RegularExpressions.Regex reg = new System.Text.RegularExpressions.Regex(pattern);
        return reg.Match(str).Groups[2].Value;
    }
}
