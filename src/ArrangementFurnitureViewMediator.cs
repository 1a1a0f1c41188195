/*
 * Drives the furniture arrangement panel. It reads category lists from the hall proxy and keeps
 * one deduplicated list for the category chosen by the type buttons. It reorders that list by the
 * chosen sort toggle and feeds rows to View.UiScrollControl through InitItem. A second path groups
 * all furniture messages by topic and shows, in the same scroll control, the topics that appear
 * among category 1 entries. oldFlag and oldToggleIsOnId hold the current category and sort, so
 * clicking the same button or toggle again does nothing. The save, clear and theme-tip buttons
 * call FurnitureMagage and then re-sort, and notifications rebuild or refresh the lists.
 */
using PureMVC.Interfaces;
using PureMVC.Patterns;
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using System;
using Platform.Net;
using UnityEngine.UI;

public class ArrangementFurnitureViewMediator : Mediator, IMediator
{
    /// <summary>
    /// 大厅数据
    /// </summary>
    HallProxy hallProxy;
    /// <summary>
    /// 当前显示的家具数据
    /// </summary>
    List<ArrangementFurnitureItemData> currentArrangementFurnitureDataList;
    /// <summary>
    /// 家具预设数据
    /// </summary>
    Dictionary<int,List<ArrangementFurnitureItemData>> arrangementDataDic;
    /// <summary>
    /// 是否展示排序选项
    /// </summary>
    bool isShowToggleGroup = false;
    /// <summary>
    /// 排序选项
    /// </summary>
    List<Toggle> toggleList;
    /// <summary>
    /// 旧选项
    /// </summary>
    int oldToggleIsOnId = 0;
    /// <summary>
    /// 排序标签
    /// </summary>
    int oldFlag = 1;
    /// <summary>
    /// 场景id
    /// </summary>
    private int ThemeID;
    /// <summary>
    /// 保存主题家具字典 key=topicid value = 对应topicid的家具list
    /// </summary>
    private Dictionary<int, List<FurnitureMessage>> themeHasFurnitureDic;
    /// <summary>
    /// Topic ids kept by SetThemeItemView, one entry per category 1 item whose furnitureid equals
    /// the topic id; InitThemeItemView uses it to map a row index to a topic.
    /// </summary>
    private List<int> topicId;

    public ArrangementFurnitureViewMediator(string mediatorName, object viewComponent) : base(mediatorName, viewComponent)
    {

    }

    public ArrangementFurnitureView View
    {
        get { return (ArrangementFurnitureView)ViewComponent; }
    }

    public override void OnRegister()
    {
        base.OnRegister();
        // Button i selects category i + 1, so the first button shows category 1; the clicked
        // button's image is made opaque and all others fully transparent.
        for (int i = 0; i < View.FurnitureTypeBtnList.Count; i++)
        {
            // Copied into a local so each listener keeps its own index rather than the loop
            // variable's final value.
            int buttonIndex = i;
            View.ButtonAddListening(View.FurnitureTypeBtnList[i], delegate () {
                ShowCurrentScollView(buttonIndex + 1);
                for (int j = 0; j < View.FurnitureTypeBtnImageList.Count; j++)
                {
                    if (j == buttonIndex)
                    {
                        View.FurnitureTypeBtnImageList[j].color = new Color(1,1,1,1);
                    }
                    else
                    {
                        View.FurnitureTypeBtnImageList[j].color = new Color(1,1,1, 0);
                    }
                }
            });
        }

        View.ButtonAddListening(View.SortBtn, OnSortBtnClick);
        View.ButtonAddListening(View.GetFurnitureBtn, OnGetFurnitureBtnClick);
        View.ButtonAddListening(View.PreservationBtn, OnPreservationBtnClick);
        View.ButtonAddListening(View.CleanBtn, OnCleanBtnClick);
        View.ButtonAddListening(View.cleanBotton, OnCleanSureClick);
        View.ButtonAddListening(View.saveBtn, OnSaveClick);
        View.ButtonAddListening(View.saveCloseBtn, OnSaveCloseClick);
        View.ButtonAddListening(View.cleanCloseBtn, OnCleanCloseClick);
        View.ButtonAddListening(View.ThemeTipBtn, OnThemeTipClick);
        View.ButtonAddListening(View.ThemeTipCloseBtn, OnThemeTipCloseClick);

        // Toggle i stands for sort type i as read by SortFurnitureData, so the child order under
        // the group must stay default, comfort, count.
        toggleList = new List<Toggle>(View.ChooseFurnitureDataToggleGroup.GetComponentsInChildren<Toggle>());
        for (int i = 0; i < toggleList.Count; i++)
        {
            int toggleIndex = i;
            toggleList[i].onValueChanged.AddListener((bool isOn)=> {
                // Only a toggle turning on with an index other than the last applied one re-sorts;
                // turning off, or re-checking the current option, is ignored.
                if (isOn && oldToggleIsOnId != toggleIndex)
                {
                    SortFurnitureData(toggleIndex);
                    oldToggleIsOnId = toggleIndex;
                }
            });
        }
        // Both calls fill View.UiScrollControl, and the theme list is opened second.
        SetArrangementFurnitureView();
        SetThemeItemView();
    }
    /// <summary>
    /// 设置场景item
    /// </summary>
    void SetThemeItemView()
    {
        // The proxy is fetched once and cached in the field; SetArrangementFurnitureView does the
        // same.
        if (hallProxy == null)
        {
            hallProxy = ApplicationFacade.Instance.RetrieveProxy("HALL_PROXY") as HallProxy;
        }
        arrangementDataDic = hallProxy.ArrangementFurnitureDataDic;
        // Theme rows depend only on category 1; with no such category, or an empty one, the scroll
        // control is left as it was.
        if (!arrangementDataDic.ContainsKey(1))
        {
            return;
        }
        if (arrangementDataDic[1].Count == 0)
        {
            return;
        }
        themeHasFurnitureDic = GetThemeHasFurnitureDicView();
        topicId = new List<int>();
        // Example: topics 3 and 5 exist and category 1 holds entries with furnitureid 5 and 8, so
        // topicId becomes [5]. A topic matched by two entries is added twice.
        foreach (var item in themeHasFurnitureDic)
        {
            for (int i = 0; i < arrangementDataDic[1].Count; i++)
            {
                if (arrangementDataDic[1][i].furnitureid == item.Key)
                {
                    topicId.Add(item.Key);
                }
            }
        }
        // The row count equals topicId.Count, and each row is built by InitThemeItemView.
        View.UiScrollControl.OpenControl(View.FurnitureItemPrefab, topicId.Count, 165f, InitThemeItemView, -90f);
    }
    /// <summary>
    /// 初始化场景item
    /// </summary>
    /// <param name="index"></param>
    /// <param name="obj"></param>
    private void InitThemeItemView(int index, GameObject obj)
    {
        // Row i shows the category 1 entry of the i-th matched topic.
        ArrangementFurnitureItemData itemData = arrangementDataDic[1].Find(p => p.furnitureid == topicId[index]);
        obj.GetComponent<ArrangementFurnitureItem>().SetThemeView(itemData);
    }

    /// <summary>
    /// 获得场景包含家具的字典
    /// </summary>
    /// <returns></returns>
    private Dictionary<int, List<FurnitureMessage>> GetThemeHasFurnitureDicView()
    {
        Dictionary<int, List<FurnitureMessage>> themeHasFurnitureDic = new Dictionary<int, List<FurnitureMessage>>();
        List<FurnitureMessage> allFurnitureDataList = Platform.Utils.ResourcesMgr.Instance.GetFurnitureMessages();
        // Builds a fresh map on each call and skips topicid 0, so only furniture tied to a topic
        // is grouped. Example: topicids 0, 4, 4, 6 give {4: two messages, 6: one message}.
        for (int i = 0; i < allFurnitureDataList.Count; i++)
        {
            FurnitureMessage messageData = allFurnitureDataList[i];
            if (messageData.topicid == 0)
            {
                continue;
            }
            if (!themeHasFurnitureDic.ContainsKey(messageData.topicid))
            {
                List<FurnitureMessage> list = new List<FurnitureMessage>();
                list.Add(messageData);
                themeHasFurnitureDic.Add(messageData.topicid, list);
            }
            else
            {
                themeHasFurnitureDic[messageData.topicid].Add(messageData);
            }
        }
        return themeHasFurnitureDic;
    }

    /// <summary>
    /// 排序家具数据 0-默认排序 1-舒适排序 2-数量排序
    /// </summary>
    private void SortFurnitureData(int type)
    {
        // An unknown type sorts nothing, but the list is still reopened in its current order.
        switch (type)
        {
            case 0:
                SortByDefault();
                break;
            case 1:
                SortByComfortable();
                break;
            case 2:
                SortByNumber();
                break;
        }
        // Reopens the scroll control so rows are rebuilt from the reordered list.
        View.UiScrollControl.OpenControl(View.FurnitureItemPrefab, currentArrangementFurnitureDataList.Count, 165f, InitItem, -90f);
    }

    /// <summary>
    /// 刷新界面
    /// </summary>
    void RefreshUI()
    {
        // Sorts again by the option the user last chose.
        SortFurnitureData(oldToggleIsOnId);
    }
    /// <summary>
    /// 根据id排序
    /// </summary>
    void SortByDefault()
    {
        // Sorts ascending by id with in-place swaps over every pair, so the cost is quadratic in
        // the list length. Example: ids 9, 2, 5 become 2, 5, 9.
        for (int i = 0; i < currentArrangementFurnitureDataList.Count; i++)
        {
            for (int j = i + 1; j < currentArrangementFurnitureDataList.Count; j++)
            {
                if (currentArrangementFurnitureDataList[i].id > currentArrangementFurnitureDataList[j].id)
                {
                    ArrangementFurnitureItemData temp = currentArrangementFurnitureDataList[i];
                    currentArrangementFurnitureDataList[i] = currentArrangementFurnitureDataList[j];
                    currentArrangementFurnitureDataList[j] = temp;
                }
            }
        }
    }
    /// <summary>
    /// 根据comfortnum排序
    /// </summary>
    void SortByComfortable()
    {
        for (int i = 0; i < currentArrangementFurnitureDataList.Count; i++)
        {
            for (int j = i + 1; j < currentArrangementFurnitureDataList.Count; j++)
            {
                // Looks up comfortnum for both entries on each comparison and orders ascending,
                // lowest comfort first.
                if (Platform.Utils.ResourcesMgr.Instance.GetFurnitureMessage(currentArrangementFurnitureDataList[i].furnitureid).comfortnum > Platform.Utils.ResourcesMgr.Instance.GetFurnitureMessage(currentArrangementFurnitureDataList[j].furnitureid).comfortnum)
                {
                    ArrangementFurnitureItemData temp = currentArrangementFurnitureDataList[i];
                    currentArrangementFurnitureDataList[i] = currentArrangementFurnitureDataList[j];
                    currentArrangementFurnitureDataList[j] = temp;
                }
            }
        }
    }
    /// <summary>
    /// 根据数量排序
    /// </summary>
    void SortByNumber()
    {
        // Maps each distinct furnitureid to the maxNumber from FurnitureMagage, looked up once per
        // id.
        Dictionary<int, int> dic = new Dictionary<int, int>();
        for (int i = 0; i < currentArrangementFurnitureDataList.Count; i++)
        {
            int furnitureId= currentArrangementFurnitureDataList[i].furnitureid;
            if (!dic.ContainsKey(furnitureId))
            {
                FurnitureInfo value= FurnitureMagage.Instance.GetFurnitureValue(furnitureId);
                dic.Add(furnitureId, value.maxNumber);
            }
        }
        // Orders ascending by maxNumber, then gathers entries group by group. Example: furnitureid
        // 7 with maxNumber 5 and furnitureid 3 with maxNumber 2 give the order 3, 7.
        var sortDic = from objDic in dic orderby objDic.Value select objDic;
        var sortedList = new List<ArrangementFurnitureItemData>();
        foreach (KeyValuePair<int, int> kvp in sortDic)
        {
            for (int i = 0; i < currentArrangementFurnitureDataList.Count; i++)
            {
                if (currentArrangementFurnitureDataList[i].furnitureid == kvp.Key)
                {
                    sortedList.Add(currentArrangementFurnitureDataList[i]);
                }
            }
        }
        // The old list instance is emptied before the field is pointed at the new one.
        currentArrangementFurnitureDataList.Clear();
        currentArrangementFurnitureDataList = sortedList;
    }
    /// <summary>
    /// 排序按钮被点击时
    /// </summary>
    private void OnSortBtnClick()
    {
        // Showing the group only flips visibility. Hiding it also resets the choice to the first
        // toggle, which re-sorts by id unless that option was already applied.
        isShowToggleGroup = !isShowToggleGroup;
        View.ChooseFurnitureDataToggleGroup.gameObject.SetActive(isShowToggleGroup);
        if (!isShowToggleGroup)
        {
            for (int i = 0; i < toggleList.Count; i++)
            {
                toggleList[i].isOn = false;
            }
            toggleList[0].isOn = true;
        }
    }
    /// <summary>
    /// 获取家具按钮按下时
    /// </summary>
    private void OnGetFurnitureBtnClick()
    {
        UIManager.Instance.ShowUI(UIViewID.GETFURNITURE_VIEW);
    }
    /// <summary>
    /// 预设按钮按下时
    /// </summary>
    private void OnPreservationBtnClick()
    {
        // Opens the save dialog; saving happens in OnSaveClick.
        View.Save.SetActive(true);
    }

    /// <summary>
    /// 清空按钮被点击时
    /// </summary>
    private void OnCleanBtnClick()
    {
        // Opens the confirm dialog; clearing happens in OnCleanSureClick.
        View.Clean.gameObject.SetActive(true);
    }
    private void OnCleanSureClick()
    {
        Debug.LogError("点击清空按钮");
        // Clears the arrangement, re-sorts the current list, closes the dialog and then hides the
        // whole panel.
        FurnitureMagage.Instance.DecorateClear();
        RefreshUI();
        View.Clean.SetActive(false);
        UIManager.Instance.HideUI(UIViewID.ARRAGEMENTFURNITURE_VIEW);
    }

    /// <summary>
    /// 点击保存按钮
    /// </summary>
    private void OnSaveClick()
    {
        // On a false result nothing else runs and the save dialog stays open.
        bool isSave = FurnitureMagage.Instance.DecorateSave();
        if (isSave)
        {
            RefreshUI();
            View.Save.SetActive(false);
            UIManager.Instance.HideUI(UIViewID.ARRAGEMENTFURNITURE_VIEW);
        }
    }

    private void OnThemeTipClick()
    {
        View.ThemeTip.SetActive(false);
        // ThemeID is set by the theme tip notification; before that notification arrives it holds
        // 0.
        FurnitureMagage.Instance.SetFurnitureValue(ThemeID, 1);
        FurnitureMagage.Instance.ReceiveFurniture(ThemeID);
        RefreshUI();
    }

    private void OnCleanCloseClick()
    {
        View.Clean.SetActive(false);
    }
    private void OnSaveCloseClick()
    {
        View.Save.SetActive(false);
    }
    private void OnThemeTipCloseClick()
    {
        View.ThemeTip.SetActive(false);
    }

    /// <summary>
    /// These names are the ones handled in HandleNotification.
    /// </summary>
    public override IList<string> ListNotificationInterests()
    {
        List<string> list = new List<string>();
        list.Add("MEDI_INIT_ARRANGEMENTFURNITUREVIEW");
        list.Add("MEDI_FURNITUREINFO");
        list.Add("MEDI_SETARRANGEMENTVIEW");
        list.Add("MEDI_ARRANGEMENTFURNITUREVIEW_THEMETIP");
        return list;
    }

    public override void HandleNotification(INotification notification)
    {
        switch (notification.Name)
        {
            // Full reload: rebuilds the current category list, then the theme list.
            case "MEDI_INIT_ARRANGEMENTFURNITUREVIEW":
                SetArrangementFurnitureView();
                SetThemeItemView();
                break;
            // Re-sorts the existing list without rereading hall data.
            case "MEDI_FURNITUREINFO":
                RefreshUI();
                break;
            case "MEDI_SETARRANGEMENTVIEW":
                SetThemeItemView();
                break;
            case "MEDI_ARRANGEMENTFURNITUREVIEW_THEMETIP":
                View.ThemeTip.SetActive(true);
                // The body must be a boxed int or the cast throws; the value is kept for
                // OnThemeTipClick.
                ThemeID = (int)notification.Body;
                break;
        }
    }
    /// <summary>
    /// 初始化布置列表
    /// </summary>
    private void SetArrangementFurnitureView()
    {
        if (hallProxy == null)
        {
            hallProxy = ApplicationFacade.Instance.RetrieveProxy("HALL_PROXY") as HallProxy;
        }
        arrangementDataDic = hallProxy.ArrangementFurnitureDataDic;
        // oldFlag decides which category is loaded; a missing key leaves the previous list and
        // rows untouched.
        if (!arrangementDataDic.ContainsKey(oldFlag))
        {
            return;
        }
        currentArrangementFurnitureDataList = new List<ArrangementFurnitureItemData>();
        // Keeps the first entry for each furnitureid. Example: furnitureid 7, 7, 9 give a list of
        // 7, 9.
        for (int i = 0; i < arrangementDataDic[oldFlag].Count; i++)
        {
            ArrangementFurnitureItemData itemData = arrangementDataDic[oldFlag][i];
            if (currentArrangementFurnitureDataList.Find(p=>p.furnitureid == itemData.furnitureid) == null)
            {
                currentArrangementFurnitureDataList.Add(itemData);
            }
        }
        View.UiScrollControl.OpenControl(View.FurnitureItemPrefab, currentArrangementFurnitureDataList.Count, 165f, InitItem, -90f);
    }
    /// <summary>
    /// 显示需要展示的界面
    /// </summary>
    /// <param name="flag">1-家具 2-摆件 3-壁饰</param>
    private void ShowCurrentScollView(int flag)
    {
        // Choosing the same category does nothing. oldFlag is updated before the key check, so a
        // missing category still counts as selected while the previous list stays.
        if (flag != oldFlag)
        {
            oldFlag = flag;
            if (!arrangementDataDic.ContainsKey(oldFlag))
            {
                return;
            }
            currentArrangementFurnitureDataList = new List<ArrangementFurnitureItemData>();
            for (int i = 0; i < arrangementDataDic[oldFlag].Count; i++)
            {
                ArrangementFurnitureItemData itemData = arrangementDataDic[oldFlag][i];
                if (currentArrangementFurnitureDataList.Find(p => p.furnitureid == itemData.furnitureid) == null)
                {
                    currentArrangementFurnitureDataList.Add(itemData);
                }
            }
            // With the sort options visible, the choice returns to the first toggle, re-sorting by
            // id when another option was active; otherwise the list keeps the order of the hall
            // data.
            if (isShowToggleGroup)
            {
                for (int i = 0; i < toggleList.Count; i++)
                {
                    toggleList[i].isOn = false;
                }
                toggleList[0].isOn = true;
            }
            View.UiScrollControl.OpenControl(View.FurnitureItemPrefab, currentArrangementFurnitureDataList.Count, 165f, InitItem, -90f);
        }
    }
    /// <summary>
    /// 初始化item
    /// </summary>
    /// <param name="index"></param>
    /// <param name="obj"></param>
    private void InitItem(int index, GameObject obj)
    {
        // index must be below currentArrangementFurnitureDataList.Count, the count passed to
        // OpenControl.
        ArrangementFurnitureItemData itemData = currentArrangementFurnitureDataList[index];
        obj.GetComponent<ArrangementFurnitureItem>().SetItemView(itemData);
    }
    /// <summary>
    /// 关闭界面
    /// </summary>
    private void OnCloseViewBtnClick()
    {
        UIManager.Instance.HideUI(UIViewID.ARRAGEMENTFURNITURE_VIEW);
    }
    /// <summary>
    /// 界面打开时，设置部分默认值
    /// </summary>
    public void OnShow()
    {
        // Switching to 2 first forces category 1 to be rebuilt, since ShowCurrentScollView skips a
        // category equal to oldFlag. Afterwards category 1 is shown and the first type button is
        // highlighted.
        ShowCurrentScollView(2);
        ShowCurrentScollView(1);
        for (int i = 0; i < View.FurnitureTypeBtnImageList.Count; i++)
        {
            if (i==0)
            {
                View.FurnitureTypeBtnImageList[i].color = new Color(1, 1, 1, 1);
            }
            else
            {
                View.FurnitureTypeBtnImageList[i].color = new Color(1, 1, 1, 0);
            }
        }
    }
}
