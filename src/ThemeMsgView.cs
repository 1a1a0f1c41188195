/*
 * Shows one theme's furniture in a scrolling list, with unfinished items first, and lets the
 * player request every missing piece at once. OpenView reads owned and total counts from the hall
 * proxy's dictionary, sorts the list and fills each scroll item through InitFurnitureItems. It
 * also shows the value still needed: a fixed target minus the value of owned pieces, where each
 * piece is worth the number parsed from its gainneed text. Start wires the close and collect-all
 * buttons, which use the list and dictionary that OpenView stored.
 */
using Platform.Net;
using Platform.Utils;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Utils;

public class ThemeMsgView : MonoBehaviour
{
    private Button closeViewBtn;
    private UIScrollControl uIScrollControl;
    private GameObject furnitureItemPrefab;
    private List<FurnitureMessage> currentFurnitureMessages;
    private Button totalFurnitureGetBtn;
    private Image showCurThemeImage;
    /// <summary>
    /// Owned and total counts per furniture id. Lookups here use the indexer, so an id missing from
    /// the dictionary throws KeyNotFoundException.
    /// </summary>
    private Dictionary<int, HaveFurnituresMsg> haveFurnitureNumDic;
    private HallProxy hallProxy;
    private Text themeTitleText;
    private Text furnitureValueText;

    void Start()
    {
        closeViewBtn = transform.Find("closeBtn").GetComponent<Button>();
        totalFurnitureGetBtn = transform.Find("background/TotalGetButton").GetComponent<Button>();

        closeViewBtn.onClick.AddListener(() =>
        {
            GameMgr.Instance.StartCoroutine(AudioSystem.Instance.PlayEffectAudio("MusicRes/click"));
            gameObject.SetActive(false);
        });

        // Adds one id entry per missing piece. With totalnumber 3 and havenumber 1 the id is added
        // twice, and full items add none.
        totalFurnitureGetBtn.onClick.AddListener(() =>
        {
            GameMgr.Instance.StartCoroutine(AudioSystem.Instance.PlayEffectAudio("MusicRes/click"));
            gameObject.SetActive(false);
            List<int> furnitrueIdList = new List<int>();

            for (int i = 0; i < currentFurnitureMessages.Count; i++)
            {
                int haveNum = haveFurnitureNumDic[currentFurnitureMessages[i].furnitureid].havenumber;
                int totalNum = haveFurnitureNumDic[currentFurnitureMessages[i].furnitureid].totalnumber;
                for (int j = 0; j < totalNum - haveNum; j++)
                {
                    furnitrueIdList.Add(currentFurnitureMessages[i].furnitureid);
                }
            }
            GetFurnitureC2S msg = new GetFurnitureC2S
            {
                data = furnitrueIdList
            };
            NetMgr.Instance.SendBuff(MsgNoC2S.C2S_GETFURNITUREMSG.GetHashCode(), msg);
        });
    }

    /// <summary>
    /// Only null is rejected. An empty list fails at the index-0 lookups, so callers must pass at
    /// least one item, and the first item's topicid picks the theme image and title.
    /// </summary>
    public void OpenView(List<FurnitureMessage> furnitureMessages)
    {
        if (furnitureMessages == null)
            return;

        // Each component is looked up on the first call and cached for later calls.
        if (uIScrollControl == null)
        {
            uIScrollControl = transform.Find("background/UIScrollControl").GetComponent<UIScrollControl>();
        }

        if (furnitureItemPrefab == null)
        {
            furnitureItemPrefab = transform.Find("background/FurnitureItemPrefab").gameObject;
        }

        if (showCurThemeImage == null)
        {
            showCurThemeImage = transform.Find("background/showCurTheme").GetComponent<Image>();
        }

        if (themeTitleText == null)
        {
            themeTitleText = transform.Find("background/showCurTheme/TitleText").GetComponent<Text>();
        }

        if (furnitureValueText == null)
        {
            furnitureValueText = transform.Find("background/FurnitureItem/Text").GetComponent<Text>();
        }

        // This stores the caller's list itself, so the sort below reorders it in place.
        currentFurnitureMessages = furnitureMessages;
        showCurThemeImage.overrideSprite = ResourcesMgr.Instance.GetThemeSprite(currentFurnitureMessages[0].topicid.ToString());
        themeTitleText.text = ResourcesMgr.Instance.GetFurnitureMessage(currentFurnitureMessages[0].topicid).name;

        hallProxy = ApplicationFacade.Instance.RetrieveProxy("HALL_PROXY") as HallProxy;
        haveFurnitureNumDic = hallProxy.haveFurnitureNumDic;
        SortFurnituresData();
        // The sort runs before the scroll control asks for items, so indexes passed to
        // InitFurnitureItems refer to the sorted order.
        uIScrollControl.OpenControl(furnitureItemPrefab, furnitureMessages.Count, 150, InitFurnitureItems);
        gameObject.SetActive(true);

        // Topic 21003 uses a target of 1000 and every other topic uses 720. The shown number is
        // the target minus GetHasFurnitureValue.
        int needValue = 720;
        if (furnitureMessages[0].topicid == 21003)
        {
            needValue = 1000;
        }

        int getValue = GetHasFurnitureValue();
        needValue -= getValue;
        furnitureValueText.text = needValue.ToString();
    }

    private int GetHasFurnitureValue()
    {
        int value = 0;
        for (int i = 0; i < currentFurnitureMessages.Count; i++)
        {
            // Each owned copy adds the parsed value. For example, gainneed "[[5,40]]" with
            // havenumber 2 adds 80.
            if (haveFurnitureNumDic[currentFurnitureMessages[i].furnitureid].havenumber > 0)
            {
                var needValue = int.Parse(GetNeedFurniture(currentFurnitureMessages[i].gainneed));
                value += haveFurnitureNumDic[currentFurnitureMessages[i].furnitureid].havenumber * needValue;
            }
        }
        return value;
    }

    private void SortFurnituresData()
    {
        if (currentFurnitureMessages == null || currentFurnitureMessages.Count == 0)
        {
            return;
        }

        if (haveFurnitureNumDic == null || haveFurnitureNumDic.Count == 0)
        {
            return;
        }


        //-1，a<b
        //0,a==b
        //1,a>b
        currentFurnitureMessages.Sort((a, b) =>
        {
            //未满
            if (haveFurnitureNumDic.ContainsKey(a.furnitureid) && haveFurnitureNumDic.ContainsKey(b.furnitureid) &&
                haveFurnitureNumDic[a.furnitureid].havenumber != haveFurnitureNumDic[a.furnitureid].totalnumber &&
                haveFurnitureNumDic[b.furnitureid].havenumber == haveFurnitureNumDic[b.furnitureid].totalnumber)
            {
                FurnitureMessage furnitureTemp = a;
                a = b;
                b = furnitureTemp;

                // An item that is not yet full sorts before a full one.
                return -1;
            }

            // The reverse pair returns 1 and every other pair, the same element too, is equal.
            if (haveFurnitureNumDic.ContainsKey(a.furnitureid) && haveFurnitureNumDic.ContainsKey(b.furnitureid) &&
                haveFurnitureNumDic[a.furnitureid].havenumber == haveFurnitureNumDic[a.furnitureid].totalnumber &&
                haveFurnitureNumDic[b.furnitureid].havenumber != haveFurnitureNumDic[b.furnitureid].totalnumber)
            {
                return 1;
            }
            // List.Sort is not stable, so items that compare equal, including those whose id is
            // absent from the dictionary, may come out in any order.
            return 0;
        });
    }

    private void InitFurnitureItems(int index, GameObject obj)
    {
        var data = currentFurnitureMessages[index];
        var haveFurnitureData = haveFurnitureNumDic[data.furnitureid];
        obj.GetComponent<FurnitureItem>().InitFurnitureViewItem(data, haveFurnitureData);
    }

    /// <summary>
    /// The greedy pattern makes group 2 everything after the last comma inside the brackets, so
    /// "[[1,2,30]]" gives "30". With no match the group is empty, and the caller's int.Parse throws
    /// FormatException.
    /// </summary>
    private string GetNeedFurniture(string str)
    {
        System.Text.RegularExpressions.Regex regex = new System.Text.RegularExpressions.Regex(@"\[\[(.+),(.+)\]\]");
        return regex.Match(str).Groups[2].Value;
    }
}
