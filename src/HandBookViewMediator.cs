/*
 * Drives the handbook window. On registration it groups all functional module messages by tab key,
 * wires the tab and close buttons, and fills the scroll list for tab "1". Switching tabs moves the
 * highlight and refills the list from the grouped data; tab index i reads key i+1.
 */
using PureMVC.Patterns;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using Utils;

public class HandBookViewMediator : Mediator
{
    /// <summary>
    /// 玩法指引中间key值，包含FunctionalModuleMessage的信息
    /// </summary>
    private Dictionary<string, List<FunctionalModuleMessage>> FunctionModuleDic = new Dictionary<string, List<FunctionalModuleMessage>>();

    /// <summary>
    /// Index of the highlighted tab; it starts at 0, matching the key "1" list that OnRegister
    /// shows first.
    /// </summary>
    private int currentInex=0;

    public HandBookViewMediator(string mediatorName, object viewComponent) : base(mediatorName, viewComponent)
    {
    }

    public HandBookView _view
    {
        get { return (HandBookView)ViewComponent; }
    }

    public override void OnRegister()
    {
        base.OnRegister();
        for (int i = 0; i < _view.TopBtns.Count; i++)
        {
            // Copies the loop variable so that each listener captures its own tab index.
            var tabIndex = i;
            _view.ButtonAddListening(_view.TopBtns[i], delegate () 
            {
                // Clicking the tab that is already selected does nothing. Otherwise the old
                // highlight is cleared and the new one is set to opaque white before the list
                // reloads.
                if (currentInex != tabIndex)
                {
                    _view.BtnImages[currentInex].color = Color.clear;
                    currentInex = tabIndex;
                    _view.BtnImages[currentInex].color = new Color(1, 1, 1, 1);
                    InitCurrentItemView((tabIndex + 1).ToString());
                }
            });
        }

        _view.ButtonAddListening(_view.BtnClose, OnCloseBtnClick);
        SetHandBookData();
        InitCurrentItemView("1");
    }

    /// <summary>
    /// 设置中间玩法指引数据
    /// </summary>
    private void SetHandBookData()
    {
        Debug.LogError("1132");
        List<FunctionalModuleMessage> moduleMessages = Platform.Utils.ResourcesMgr.Instance.GetFunctionalModuleMessages();
        for (int i = 0; i < moduleMessages.Count; i++)
        {
            string[] typeIdArray = GetTypeArray(moduleMessages[i].type);
            if (typeIdArray == null)
            {
                continue;
            }
            for (int j = 0; j < typeIdArray.Length; j++)
            {
                // A "0" ends the scan of that type string, so "1,3,0,2" files the message under
                // "1" and "3" only.
                if (typeIdArray[j] == "0")
                {
                    break;
                }
                if (!FunctionModuleDic.ContainsKey(typeIdArray[j]))
                {
                    List<FunctionalModuleMessage> msgList = new List<FunctionalModuleMessage>() { moduleMessages[i] };
                    FunctionModuleDic.Add(typeIdArray[j], msgList);
                }
                else
                {
                    FunctionModuleDic[typeIdArray[j]].Add(moduleMessages[i]);
                }
            }
        }
    }

    private string[] GetTypeArray(string typeStr)
    {
        // Null or empty type strings yield null, and the caller skips those messages entirely.
        if(typeStr == null || typeStr == "")
        {
            return null;
        }
        return typeStr.Split(',');
    }

    /// <summary>
    /// 显示中间玩法指引数据
    /// </summary>
    /// <param name="itemIndex"></param>
    private void InitCurrentItemView(string itemIndex)
    {
        // A tab with no messages returns before OpenControl, so the list keeps its previous
        // contents.
        if (!FunctionModuleDic.ContainsKey(itemIndex))
        {
            return;
        }
        List<FunctionalModuleMessage> currentDataList = FunctionModuleDic[itemIndex];
        // Opens the scroll list with one slot per message; the callback binds the message at each
        // index to that slot's HandBookItem.
        _view.UIScrollControlComp.OpenControl(_view.GoScrollViewItem, currentDataList.Count, 150, (index, obj) => {
            obj.GetComponent<HandBookItem>().SetHandBookItem(currentDataList[index]);
        });
    }


    void OnCloseBtnClick()
    {
        UIManager.Instance.HideUI(UIViewID.HANDBOOK_VIEW);
    }
}
