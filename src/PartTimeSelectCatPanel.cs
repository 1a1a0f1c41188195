/*
 * Shows the player's cats in a modal picker and returns one chosen cat through a callback.
 * InitComp finds the parts by path once and keeps the first child of the content as a hidden row
 * template. Init then stores the callback and spawns one row per cat. Tapping a row's icon makes
 * it the single selection. Confirm passes it to the callback, and confirm, close and the
 * background mask all clear the callback, hide the panel and destroy the spawned rows.
 */
using System;
using System.Collections.Generic;
using Platform.Net;
using Platform.Utils;
using UnityEngine;
using UnityEngine.UI;

public class PartTimeSelectCatPanel : MonoBehaviour
{
    private Transform spawnRoot;

    private GameObject scrollViewItem;

    public Button btnSelectCatSure;

    public Button btnCloseSelectCat;

    public Button btnMask;

    /// <summary>
    /// Guards InitComp so that repeated calls do not add the button listeners twice.
    /// </summary>
    private bool hasInit;

    private Action<CatMessage> sureCallback;

    private GameObject lastSelectCatIcon;

    private CatMessage lastSelectCatData;

    public void InitComp()
    {
        if (this.hasInit)
        {
            return;
        }
        this.hasInit = true;
        this.spawnRoot = base.transform.Find("bg/ScrollView/Viewport/Content");
        this.scrollViewItem = this.spawnRoot.GetChild(0).gameObject;
        this.scrollViewItem.gameObject.SetActive(false);
        this.btnSelectCatSure = base.transform.Find("bg/sureBtn").GetComponent<Button>();
        this.btnSelectCatSure.onClick.AddListener(new UnityEngine.Events.UnityAction(this.OnBtnSelectCatSure));
        this.btnCloseSelectCat = base.transform.Find("bg/closeBtn").GetComponent<Button>();
        this.btnCloseSelectCat.onClick.AddListener(new UnityEngine.Events.UnityAction(this.OnBtnCloseSelectCat));
        this.btnMask = base.transform.Find("mask").GetComponent<Button>();
        this.btnMask.onClick.AddListener(new UnityEngine.Events.UnityAction(this.OnBtnCloseSelectCat));
    }

    private void OnBtnSelectCatSure()
    {
        this.PlayClickAudio();
        // Confirm needs a tapped cat; without one a tip is shown and the panel stays open.
        if (this.lastSelectCatData == null)
        {
            (UIManager.Instance.ShowUI(UIViewID.TIP_VIEW) as TipView).TipStr = "请先选中任意一只猫咪";
            return;
        }
        if (this.sureCallback != null)
        {
            this.sureCallback(this.lastSelectCatData);
        }
        this.OnBtnCloseSelectCat();
    }

    private void OnBtnCloseSelectCat()
    {
        this.PlayClickAudio();
        // The callback is dropped on every close, so each opening needs a fresh Init with its own
        // callback.
        this.sureCallback = null;
        base.gameObject.SetActive(false);
        this.ResetCatScrollView();
    }

    public void Init(List<CatMessage> catMessageDataList, CatMessage exceptMsg, Action<CatMessage> sureCallback)
    {
        this.sureCallback = sureCallback;
        this.RefreshCatScrollView(catMessageDataList, exceptMsg);
    }

    private void RefreshCatScrollView(List<CatMessage> catMessageDataList, CatMessage exceptMsg)
    {
        // An empty list leaves the previous rows and selection untouched.
        if (catMessageDataList.Count > 0)
        {
            this.ResetCatScrollView();
            for (int i = 0; i < catMessageDataList.Count; i++)
            {
                CatMessage goalData = catMessageDataList[i];
                Transform newItem = UnityEngine.Object.Instantiate<GameObject>(this.scrollViewItem, Vector3.zero, Quaternion.identity, this.spawnRoot).transform;
                newItem.gameObject.SetActive(true);
                // A row is masked when its ptjobstate is 1 or when its id matches the cat chosen
                // in the other slot; the mask label differs between the two cases.
                bool pickedInOtherSlot = exceptMsg != null && exceptMsg.id == goalData.id;
                newItem.Find("mask").gameObject.SetActive(goalData.ptjobstate == 1 || pickedInOtherSlot);
                newItem.Find("mask/Text").GetComponent<Text>().text = ((!pickedInOtherSlot) ? "打工中" : "已选择");
                newItem.Find("select").gameObject.SetActive(false);
                newItem.Find("specialty").GetComponent<Image>().sprite = ResourcesMgr.Instance.GetCatFeatureIcon(goalData.feature.ToString());
                Button iconBtn = newItem.Find("icon").GetComponent<Button>();
                iconBtn.image.sprite = ResourcesMgr.Instance.GetCatHeadIcon(goalData.catid.ToString());
                iconBtn.onClick.AddListener(delegate ()
                {
                    this.PlayClickAudio();
                    // Only one highlight is shown at a time: the previous row's select mark is
                    // turned off before this row's mark is turned on and its cat stored.
                    if (this.lastSelectCatIcon != null)
                    {
                        this.lastSelectCatIcon.SetActive(false);
                    }
                    this.lastSelectCatIcon = newItem.Find("select").gameObject;
                    this.lastSelectCatIcon.SetActive(true);
                    this.lastSelectCatData = goalData;
                });
            }
        }
    }

    private void ResetCatScrollView()
    {
        for (int i = 0; i < this.spawnRoot.childCount; i++)
        {
            GameObject child = this.spawnRoot.GetChild(i).gameObject;
            // Rows are told apart from the template by name. Destroy is deferred, so the loop's
            // indices stay valid.
            if (child.name != this.scrollViewItem.name)
            {
                UnityEngine.Object.Destroy(child.gameObject);
            }
        }
        // Clearing the selection means a reopened panel needs a new tap before confirm will work.
        this.lastSelectCatIcon = null;
        this.lastSelectCatData = null;
    }

    private void PlayClickAudio()
    {
        GameMgr.Instance.StartCoroutine(AudioSystem.Instance.PlayEffectAudio("MusicRes/click", 0f, false));
    }
}
