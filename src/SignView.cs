/*
 * Builds the sign-in panel from its prefab, finds its close and sign buttons, the signed marker,
 * the row of daily items and the animation component, and registers a SignViewMediator that
 * handles the buttons and data. OnInit must run before OnShow, because OnShow calls into the
 * mediator retrieved there. OnDestroy removes that mediator by the same name.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Platform.Utils;
using PureMVC.Interfaces;
using Platform.Net;
using DG.Tweening;

public class SignView : UIView
{
    private string prefabPath = "Prefab/UI/Hall/SignView";
    private SignViewMediator _med;

    private Button btnClose;
    private Button btnSign;
    private Transform tranSigned;
    private Transform tarnsDailyItemsRoot;
    private SignViewAnimation compSignViewAnim;

    public Button BtnClose { get => btnClose; set => btnClose = value; }
    public Button BtnSign { get => btnSign; set => btnSign = value; }
    public Transform TranSigned { get => tranSigned; set => tranSigned = value; }
    public Transform TarnsDailyItemsRoot { get => tarnsDailyItemsRoot; set => tarnsDailyItemsRoot = value; }
    public SignViewAnimation CompSignViewAnim { get => compSignViewAnim; set => compSignViewAnim = value; }

    public override void OnShow()
    {
        base.OnShow();
        _med.InitUI();
    }

    public override void OnDestroy()
    {
        base.OnDestroy();
        ApplicationFacade.Instance.RemoveMediator("SIGNVIEW_MEDIATOR");
    }

    public override void OnInit()
    {
        // The lookups below depend on these exact child paths inside the prefab.
        viewRoot = LaunchUIView(prefabPath, null);
        BtnClose = viewRoot.gameObject.transform.Find("closeBtn").GetComponent<Button>();
        BtnSign = viewRoot.gameObject.transform.Find("bg/signBtn").GetComponent<Button>();
        TranSigned = viewRoot.gameObject.transform.Find("bg/signedBtn");
        TarnsDailyItemsRoot = viewRoot.gameObject.transform.Find("bg/dailyItems");
        CompSignViewAnim = viewRoot.gameObject.transform.Find("bg/signAnim").GetComponent<SignViewAnimation>();
        // The mediator's OnRegister reads BtnClose and BtnSign, so the lookups above must come
        // first.
        ApplicationFacade.Instance.RegisterMediator(new SignViewMediator("SIGNVIEW_MEDIATOR", this));
        _med = ApplicationFacade.Instance.RetrieveMediator("SIGNVIEW_MEDIATOR") as SignViewMediator;
    }

    public override void LoadUI()
    {
        // Only loads the prefab asset into viewRootCache; OnInit builds viewRoot separately.
        viewRootCache = Resources.Load<GameObject>(prefabPath);
    }
}
