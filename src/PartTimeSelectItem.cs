/*
 * Holds the two cat slots of the inline panel shown under a job row. It draws each slot from
 * selectCatList and reports the picks back to that row. InitComp must run first: it finds the slot
 * parts and creates the two-entry list, and its delete buttons empty a slot and redraw.
 * RefreshCats and SetCurrentPartTimeData both pass the list to the attached row's
 * SetRequestItemNum, so a row must be attached before redrawing. Reset empties the slots, has the
 * old row clear its request display, and detaches it.
 */
using Platform.Net;
using Platform.Utils;
using UnityEngine;
using UnityEngine.UI;

public class PartTimeSelectItem : MonoBehaviour
{
    /// <summary>
    /// Valid only while a row is attached, because Reset sets parentPartTimeViewItem to null.
    /// </summary>
    public int ptjobID
    {
        get
        {
            return this.parentPartTimeViewItem.currentPartTimeData.ptjobid;
        }
    }

    public void InitComp()
    {
        // Guards against adding the delete listeners twice and against replacing selectCatList
        // with a new empty array.
        if (this.hasInit)
        {
            return;
        }
        this.hasInit = true;
        this.cat01_Item = base.transform.Find("item01");
        this.cat01_btn = base.transform.Find("item01/add").GetComponent<Button>();
        this.cat01_icon = base.transform.Find("item01/icon").GetComponent<Image>();
        this.cat01_specialty = base.transform.Find("item01/specialty").GetComponent<Image>();
        this.cat01_delete = base.transform.Find("item01/delete").gameObject;
        this.cat01_deleteBtn = base.transform.Find("item01/delete/icon").GetComponent<Button>();
        this.cat01_deleteBtn.onClick.AddListener(delegate ()
        {
            this.selectCatList[0] = null;
            this.RefreshCats();
        });
        this.cat02_Item = base.transform.Find("item02");
        this.cat02_btn = base.transform.Find("item02/add").GetComponent<Button>();
        this.cat02_icon = base.transform.Find("item02/icon").GetComponent<Image>();
        this.cat02_specialty = base.transform.Find("item02/specialty").GetComponent<Image>();
        this.cat02_delete = base.transform.Find("item02/delete").gameObject;
        this.cat02_deleteBtn = base.transform.Find("item02/delete/icon").GetComponent<Button>();
        this.cat02_deleteBtn.onClick.AddListener(delegate ()
        {
            this.selectCatList[1] = null;
            this.RefreshCats();
        });
        this.sendBtn = base.transform.Find("sendBtn").GetComponent<Button>();
        this.selectBtn = base.transform.Find("selectBtn").GetComponent<Button>();
        // Index 0 backs item01 and index 1 backs item02.
        this.selectCatList = new CatMessage[2];
    }

    public void Reset()
    {
        this.ResetCatList();
        this.selectCatList[0] = null;
        this.selectCatList[1] = null;
        // The Unity object check is false both for null and for a destroyed row, so neither is
        // called.
        if (this.parentPartTimeViewItem)
        {
            this.parentPartTimeViewItem.ResetRequestItemNum();
        }
        this.parentPartTimeViewItem = null;
    }

    public void ResetCatList()
    {
        // Returns both slots to their empty look: the add button showing, and the icon, specialty
        // and delete controls hidden with their sprites cleared.
        this.cat01_icon.sprite = null;
        this.cat01_icon.gameObject.SetActive(false);
        this.cat01_specialty.sprite = null;
        this.cat01_specialty.gameObject.SetActive(false);
        this.cat01_delete.gameObject.SetActive(false);
        this.cat01_btn.gameObject.SetActive(true);
        this.cat02_icon.sprite = null;
        this.cat02_icon.gameObject.SetActive(false);
        this.cat02_specialty.sprite = null;
        this.cat02_specialty.gameObject.SetActive(false);
        this.cat02_delete.gameObject.SetActive(false);
        this.cat02_btn.gameObject.SetActive(true);
    }

    public void RefreshCats()
    {
        // Each redraw starts from the empty look, so a slot set to null goes back to its add
        // button.
        this.ResetCatList();
        for (int i = 0; i < this.selectCatList.Length; i++)
        {
            CatMessage catMessage = this.selectCatList[i];
            if (i == 0 && catMessage != null)
            {
                this.cat01_icon.sprite = this.GetCatIcon(catMessage.catid);
                this.cat01_icon.gameObject.SetActive(true);
                this.cat01_specialty.sprite = ResourcesMgr.Instance.GetCatFeatureIcon(catMessage.feature.ToString());
                this.cat01_specialty.gameObject.SetActive(true);
                this.cat01_delete.gameObject.SetActive(true);
                this.cat01_btn.gameObject.SetActive(false);
            }
            else if (i == 1 && catMessage != null)
            {
                this.cat02_icon.sprite = this.GetCatIcon(catMessage.catid);
                this.cat02_icon.gameObject.SetActive(true);
                this.cat02_specialty.sprite = ResourcesMgr.Instance.GetCatFeatureIcon(catMessage.feature.ToString());
                this.cat02_specialty.gameObject.SetActive(true);
                this.cat02_delete.gameObject.SetActive(true);
                this.cat02_btn.gameObject.SetActive(false);
            }
        }
        // The picks are pushed to the attached row after every redraw.
        this.parentPartTimeViewItem.SetRequestItemNum(this.selectCatList);
    }

    public void SetCurrentPartTimeData(PartTimeViewItem _item)
    {
        this.parentPartTimeViewItem = _item;
        // Lets the newly attached row reflect the current picks at once.
        this.parentPartTimeViewItem.SetRequestItemNum(this.selectCatList);
    }

    /// <summary>
    /// num 0 hides both slots, 1 shows item01 only, and 2 or more shows both.
    /// </summary>
    private void SetCatNum(int num)
    {
        this.cat01_Item.gameObject.SetActive(false);
        this.cat02_Item.gameObject.SetActive(false);
        if (num > 0)
        {
            this.cat01_Item.gameObject.SetActive(true);
        }
        if (num > 1)
        {
            this.cat02_Item.gameObject.SetActive(true);
        }
    }

    private Sprite GetCatIcon(int _iconId)
    {
        return ResourcesMgr.Instance.GetCatHeadIcon(_iconId.ToString());
    }

    public Transform cat01_Item;

    public Button cat01_btn;

    private Image cat01_icon;

    private Image cat01_specialty;

    private GameObject cat01_delete;

    private Button cat01_deleteBtn;

    public Transform cat02_Item;

    public Button cat02_btn;

    private Image cat02_icon;

    private Image cat02_specialty;

    private GameObject cat02_delete;

    private Button cat02_deleteBtn;

    public Button sendBtn;

    public Button selectBtn;

    /// <summary>
    /// The two picked cats, each null when its slot is empty; created in InitComp.
    /// </summary>
    public CatMessage[] selectCatList;

    /// <summary>
    /// The job row this panel sits under and reports to; null after Reset.
    /// </summary>
    public PartTimeViewItem parentPartTimeViewItem;

    private bool hasInit;
}
