/*
 * Holds the controls of the application record screen. OnInit instantiates the prefab and finds
 * the back button, scroll control, row template and word text. It then registers a
 * PersonApplyViewMediator, whose OnRegister wires the back button, so the lookups have to come
 * first. OnDestroy removes that mediator by name.
 */
using UnityEngine;
using UnityEngine.UI;

public class PersonApplyView : UIView
{
    UnityEngine.UI.Button btnBack;
    Utils.UIScrollControl scrollControl;
    GameObject itemPrefab;
    /// <summary>
    /// Its text is appended after the resource value in every row title the mediator builds.
    /// </summary>
    public UnityEngine.UI.Text word;


    public GameObject ItemPrefab
    {
        get
        {
            return itemPrefab;
        }

        set
        {
            itemPrefab = value;
        }
    }

    public UnityEngine.UI.Button BackButton
    {
        get
        {
            return btnBack;
        }

        set
        {
            btnBack = value;
        }
    }

    public Utils.UIScrollControl ScrollControl
    {
        get
        {
            return scrollControl;
        }

        set
        {
            scrollControl = value;
        }
    }

    public override void OnDestroy()
    {
        base.OnDestroy();

        ApplicationFacade.Instance.RemoveMediator("PERSONAPPLY_MEDIATOR");
    }

    public override void OnInit()
    {
        viewRoot = LaunchUIView("Prefab/UI/Hall/PersonApplyView", null);
        btnBack = viewRoot.transform.Find("background/BackButton").GetComponent<UnityEngine.UI.Button>();
        scrollControl = viewRoot.transform.Find("background/Scroll View").GetComponent<Utils.UIScrollControl>();
        // The row template lives inside the prefab, and the mediator hands it to
        // ScrollControl.OpenControl.
        ItemPrefab = viewRoot.transform.Find("background/PersonApplyItem").gameObject;
        word = viewRoot.transform.Find("word").GetComponent<Text>();
        ApplicationFacade.Instance.RegisterMediator(new PersonApplyViewMediator("PERSONAPPLY_MEDIATOR", this));
    }

    public override void LoadUI()
    {
        viewRootCache = UnityEngine.Resources.Load<GameObject>("Prefab/UI/Hall/PersonApplyView");
    }
}
