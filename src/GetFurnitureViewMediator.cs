/*
 * Drives the furniture collection screen. It groups the furniture table into tabs by type, fills
 * the scroll list for the chosen tab, and reacts to notifications from items, panels and the
 * network side. OnRegister wires the back, tab and top bar buttons and builds the type and theme
 * groupings once, opening tab 1 with the theme template. Owned and total counts come from the hall
 * proxy; RefreshFurnitureView copies them into haveFurnituresNumDic, sorts the current tab and
 * rebuilds its list. currentFurniteMessageList and oldFlag are shared by tab switching, refresh,
 * sorting and the item callbacks.
 */
using System.Collections.Generic;
using Platform.Net;
using Platform.Utils;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using UnityEngine;
using UnityEngine.Events;

public class GetFurnitureViewMediator : Mediator, IMediator
{
    private List<FurnitureMessage> furnitureMessageDataList;
    /// <summary>
    /// Keyed by type and holding only entries whose table havenumber is 0.
    /// </summary>
    private Dictionary<int, List<FurnitureMessage>> furnitureTypeMsgDic;
    private Dictionary<int, List<FurnitureMessage>> themeContailFurnitureDic;
    private List<FurnitureMessage> currentFurniteMessageList;
    private HallProxy hallProxy;
    /// <summary>
    /// Stays null until the first refresh; while it is null, items get no count data and sorting
    /// does nothing.
    /// </summary>
    private Dictionary<int, HaveFurnituresMsg> haveFurnituresNumDic;
    /// <summary>
    /// Built from the whole table, keyed by topicid and skipping topicid 0, so unlike the type
    /// groups it includes entries with havenumber above 0.
    /// </summary>
    private Dictionary<int, List<FurnitureMessage>> themeHasFurnitureDic;
    /// <summary>
    /// Type number of the tab shown; starts at 1 to match the list InitFurnitureView opens.
    /// </summary>
    private int oldFlag = 1;
    public GetFurnitureViewMediator(string mediatorName, object viewComponent) : base(mediatorName, viewComponent)
    {
    }

    public GetFurnitureView View
    {
        get
        {
            return (GetFurnitureView)ViewComponent;
        }
    }

    public override void OnRegister()
    {
        base.OnRegister();

        hallProxy = ApplicationFacade.Instance.RetrieveProxy("HALL_PROXY") as HallProxy;
        View.ButtonAddListening(View.BackButton, OnBackBtnClick);
        // buttonIndex holds its own copy of i so each listener keeps its own index rather than the last
        // one.
        for (int i = 0; i < View.BottomButtonList.Count; i++)
        {
            int buttonIndex = i;
            View.ButtonAddListening(View.BottomButtonList[i], () =>
            {

                // Tab index maps to type: the first button shows type 1, the second type 2.
                ShowCurrentScollView(buttonIndex + 1);
                // Marks the chosen tab by making its image opaque and giving every other tab image
                // alpha 0.
                for (int j = 0; j < View.BottomBtnImageList.Count; j++)
                {
                    if (j == buttonIndex)
                    {
                        View.BottomBtnImageList[j].color = new Color(1, 1, 1, 1);
                    }
                    else
                    {
                        View.BottomBtnImageList[j].color = new Color(1, 1, 1, 0);
                    }
                }
            });
        }
        // Requires at least one bottom button.
        View.BottomButtonList[0].Select();

        furnitureTypeMsgDic = new Dictionary<int, List<FurnitureMessage>>();
        themeContailFurnitureDic = new Dictionary<int, List<FurnitureMessage>>();
        InitFurnitureView();

        View.ButtonAddListening(View.CatCoinBtn, () => { UIManager.Instance.ShowUI(UIViewID.PERSONMSG_VIEW); });
        View.ButtonAddListening(View.AddFishBtn, () => { ((UIManager.Instance.ShowUI(UIViewID.GETCATCOIN_VIEW)) as GetCatCoinView).SetWatchType(AdsUseId.ResGift, GetFishType.COIN_GIFT); });

        themeHasFurnitureDic = GetThemeHasFurnitureDic();
    }

    /// <summary>
    /// Called on each show. With no counts in the proxy it requests them from the server; otherwise
    /// it refreshes from the proxy only if this mediator has not yet taken them, and with both
    /// present it leaves the current list as it is.
    /// </summary>
    public void GetData()
    {
        //网络
        if (hallProxy.haveFurnitureNumDic == null)
        {
            var outBody = new GetHaveFurnitureDataC2S { userid = GlobalData.UserName };
            NetMgr.Instance.SendBuff(MsgNoC2S.C2S_FURNITUREVIEWMSG.GetHashCode(), outBody, 0, false);
        }
        else if (haveFurnituresNumDic == null)
        {
            // A mediator made after the reply, as when the view is built again, takes the proxy's
            // counts.
            RefreshFurnitureView();
        }
    }

    private Dictionary<int, List<FurnitureMessage>> GetThemeHasFurnitureDic()
    {
        var themeFurnitureDic = new Dictionary<int, List<FurnitureMessage>>();
        var FurnitureMsgList = ResourcesMgr.Instance.GetFurnitureMessages();

        for (int i = 0; i < FurnitureMsgList.Count; i++)
        {
            FurnitureMessage furnitureMessage = FurnitureMsgList[i];
            // Entries with topicid 0 are not grouped.
            if (furnitureMessage.topicid == 0)
            {
                continue;
            }
            if (!themeFurnitureDic.ContainsKey(furnitureMessage.topicid))
            {
                List<FurnitureMessage> messageList = new List<FurnitureMessage>();
                messageList.Add(furnitureMessage);
                themeFurnitureDic.Add(furnitureMessage.topicid, messageList);
            }
            else
            {
                themeFurnitureDic[furnitureMessage.topicid].Add(furnitureMessage);
            }
        }

        return themeFurnitureDic;

    }
    private void InitFurnitureView()
    {
        // The table is read once and kept for OpenFurnitureMsgView's lookups.
        if (furnitureMessageDataList == null)
        {
            furnitureMessageDataList = ResourcesMgr.Instance.GetFurnitureMessages();
        }

        for (int i = 0; i < furnitureMessageDataList.Count; i++)
        {
            // Entries with havenumber above 0 are skipped, so they appear in no tab.
            if (furnitureMessageDataList[i].havenumber > 0)
            {
                continue;
            }
            FurnitureMessage furnitureMessage = furnitureMessageDataList[i];
            int type = furnitureMessage.type;
            int themeid = furnitureMessage.topicid;

            if (!furnitureTypeMsgDic.ContainsKey(type))
            {
                List<FurnitureMessage> messageList = new List<FurnitureMessage>();
                messageList.Add(furnitureMessage);
                furnitureTypeMsgDic.Add(type, messageList);
            }
            else
            {
                furnitureTypeMsgDic[type].Add(furnitureMessage);
            }

            if (themeid != 0)
            {
                if (!themeContailFurnitureDic.ContainsKey(themeid))
                {
                    List<FurnitureMessage> messageList = new List<FurnitureMessage>();
                    messageList.Add(furnitureMessage);
                    themeContailFurnitureDic.Add(themeid, messageList);
                }
                else
                {
                    themeContailFurnitureDic[themeid].Add(furnitureMessage);
                }
            }
        }

        // With no type-1 entries nothing is opened, and currentFurniteMessageList stays null until
        // another tab is chosen.
        if (furnitureTypeMsgDic.ContainsKey(1))
        {
            List<FurnitureMessage> messageList = furnitureTypeMsgDic[1];
            // This is the same list object as the one in the dictionary, so later sorting reorders
            // the stored group too.
            currentFurniteMessageList = furnitureTypeMsgDic[1];
            View.UiScrollControl.OpenControl(View.ThemeItemPrefab, messageList.Count, 250, InitThemeItems);
        }

        SetTopViewText();
    }

    /// <summary>
    /// Moves fully collected entries (havenumber equals totalnumber) behind the others by pairwise
    /// swaps, and entries without count data are never swapped. Example: [A full, B, C] becomes [B,
    /// A, C] after i = 0 and [B, C, A] after i = 1. The swaps work in place on the shared list, so
    /// the order persists in furnitureTypeMsgDic.
    /// </summary>
    private void SortFurnitursData()
    {
        if (haveFurnituresNumDic == null)
        {
            return;
        }
        for (int i = 0; i < currentFurniteMessageList.Count; i++)
        {
            for (int j = i + 1; j < currentFurniteMessageList.Count; j++)
            {
                if (haveFurnituresNumDic.ContainsKey(currentFurniteMessageList[i].furnitureid) && haveFurnituresNumDic.ContainsKey(currentFurniteMessageList[j].furnitureid))
                {
                    HaveFurnituresMsg iMsg = haveFurnituresNumDic[currentFurniteMessageList[i].furnitureid];
                    HaveFurnituresMsg jMsg = haveFurnituresNumDic[currentFurniteMessageList[j].furnitureid];
                    if (iMsg.havenumber == iMsg.totalnumber && jMsg.havenumber != jMsg.totalnumber)
                    {
                        FurnitureMessage iFurMsg = currentFurniteMessageList[i];
                        currentFurniteMessageList[i] = currentFurniteMessageList[j];
                        currentFurniteMessageList[j] = iFurMsg;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Scroll control callback: index is a position in currentFurniteMessageList, and the item gets
    /// null count data when none is known for its id.
    /// </summary>
    private void InitThemeItems(int index, GameObject obj)
    {
        FurnitureMessage furnitureMessage = currentFurniteMessageList[index];
        HaveFurnituresMsg haveFurnituresMsg = null;
        if (haveFurnituresNumDic != null && haveFurnituresNumDic.ContainsKey(furnitureMessage.furnitureid))
        {
            haveFurnituresMsg = haveFurnituresNumDic[furnitureMessage.furnitureid];
        }
        obj.GetComponent<ThemeItem>().InitThemeViewItem(currentFurniteMessageList[index], haveFurnituresMsg);
    }
    /// <summary>
    /// Same lookup as InitThemeItems, for the furniture template used by every tab except type 1.
    /// </summary>
    private void InitFurnitureItems(int index, GameObject obj)
    {
        FurnitureMessage furnitureMessage = currentFurniteMessageList[index];
        HaveFurnituresMsg haveFurnituresMsg = null;
        if (haveFurnituresNumDic != null && haveFurnituresNumDic.ContainsKey(furnitureMessage.furnitureid))
        {
            haveFurnituresMsg = haveFurnituresNumDic[furnitureMessage.furnitureid];
        }
        obj.GetComponent<FurnitureItem>().InitFurnitureViewItem(currentFurniteMessageList[index], haveFurnituresMsg);
    }

    /// <summary>
    /// Rebuilds only when the tab changes, so pressing the shown tab again does nothing; flag must
    /// be a key of furnitureTypeMsgDic or the lookup throws.
    /// </summary>
    private void ShowCurrentScollView(int flag)
    {
        if (flag != oldFlag)
        {
            oldFlag = flag;
            List<FurnitureMessage> messageList = furnitureTypeMsgDic[oldFlag];
            currentFurniteMessageList = furnitureTypeMsgDic[oldFlag];
            // Sorting runs before the list is opened so items are created in the new order.
            SortFurnitursData();
            if (oldFlag != 1)
            {
                View.UiScrollControl.OpenControl(View.FurnitureItemPrefab, messageList.Count, 155, InitFurnitureItems);
            }
            else
            {
                View.UiScrollControl.OpenControl(View.ThemeItemPrefab, messageList.Count, 250, InitThemeItems);
            }

        }
    }


    public override IList<string> ListNotificationInterests()
    {
        List<string> list = new List<string>();
        list.Add("MEDI_FURNITUREVIEW_REFRESHFURNITUREVIEW");
        list.Add("MEDI_FURNITUREVIEW_OPENFURNITUREMSG");
        list.Add("MEDI_FURNITUREVIEW_CLOSEFURNITUREMSG");
        list.Add("MEDI_FURNITUREVIEW_OPENTHEMEMSG");
        list.Add("MEDI_HALL_REFRESHUSERINFO");

        return list;
    }

    /// <summary>
    /// Each case casts the body: an int furniture id, a bool success flag or an int theme id; a
    /// body of another type fails the cast.
    /// </summary>
    public override void HandleNotification(INotification notification)
    {
        switch (notification.Name)
        {
            case "MEDI_FURNITUREVIEW_REFRESHFURNITUREVIEW":
                RefreshFurnitureView();
                break;
            case "MEDI_FURNITUREVIEW_OPENFURNITUREMSG":
                OpenFurnitureMsgView((int)notification.Body);
                break;
            case "MEDI_FURNITUREVIEW_CLOSEFURNITUREMSG":
                SetFurnitureMsgView((bool)notification.Body);
                break;
            case "MEDI_FURNITUREVIEW_OPENTHEMEMSG":
                OpenThemeMsgView((int)notification.Body);
                break;
            case "MEDI_HALL_REFRESHUSERINFO":
                SetTopViewText();
                break;
        }
    }

    private void SetTopViewText()
    {
        View.CatCoinText.text = GlobalData.catCoinCount.ToString();
        View.FishText.text = Utils.Tools.UnitConversion(GlobalData.fishCountTotal, 2);
        View.AccelerateText.text = GlobalData.furnitureCountTotal.ToString();
    }

    private void RefreshFurnitureView()
    {
        // Assigns the proxy's dictionary itself, not a copy, so items see whatever counts the
        // proxy holds.
        haveFurnituresNumDic = hallProxy.haveFurnitureNumDic;

        // Rebuilds the tab showing now; a start tab with no entries stays empty, as in the first
        // build.
        if (!furnitureTypeMsgDic.ContainsKey(oldFlag))
        {
            return;
        }
        List<FurnitureMessage> messageList = furnitureTypeMsgDic[oldFlag];
        currentFurniteMessageList = furnitureTypeMsgDic[oldFlag];
        SortFurnitursData();
        if (oldFlag != 1)
        {
            View.UiScrollControl.OpenControl(View.FurnitureItemPrefab, messageList.Count, 155, InitFurnitureItems);
        }
        else
        {
            View.UiScrollControl.OpenControl(View.ThemeItemPrefab, messageList.Count, 250, InitThemeItems);
        }
    }

    private void SetFurnitureMsgView(bool isSuccuss)
    {
        View.FurnitureMsgView.SetView(isSuccuss);
    }

    /// <summary>
    /// Searches the full table, owned entries included; if no id matches, null is passed and
    /// OpenView returns without showing anything.
    /// </summary>
    private void OpenFurnitureMsgView(int furnitureId)
    {
        FurnitureMessage temp = null;
        for (int i = 0; i < furnitureMessageDataList.Count; i++)
        {
            if (furnitureMessageDataList[i].furnitureid == furnitureId)
            {
                temp = furnitureMessageDataList[i];
                break;
            }
        }

        View.FurnitureMsgView.OpenView(temp);
    }

    /// <summary>
    /// ThemeItem sends its entry's furnitureid as this id, and it is looked up as a topicid key in
    /// themeHasFurnitureDic.
    /// </summary>
    private void OpenThemeMsgView(int themeId)
    {
        View.ThemeMsgView.OpenView(themeHasFurnitureDic[themeId]);
    }

    private void OnBackBtnClick()
    {
        UIManager.Instance.HideUI(UIViewID.GETFURNITURE_VIEW);
    }

}
