/*
 * PureMVC mediator for the about screen: once registered, it wires the view's back button so that
 * a click hides the about view through UIManager.
 */
using PureMVC.Patterns;
using UnityEngine.UI;
using UnityEngine.Events;
using Utils;
using UnityEngine;
using Platform.Utils;
using PureMVC.Interfaces;


public class AboutAppMediator : Mediator, IMediator
{

    public new AboutAppView View
    {
        get { return (AboutAppView)base.ViewComponent; }
    }
    public AboutAppMediator(string mediatorName, object viewComponent) : base(mediatorName, viewComponent)
    {
    }

    void OnBackBtnClick()
    {
        UIManager.Instance.HideUI(UIViewID.ABOUTAPP_VIEW);
    }

    

    public override void OnRegister()
    {
        base.OnRegister();
        // OnRegister runs when AboutAppView.OnInit registers this mediator, which happens after
        // btnBack has been found.
        View.ButtonAddListening(View.btnBack, OnBackBtnClick);
    }
}
