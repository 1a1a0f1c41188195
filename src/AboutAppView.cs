/*
 * Loads the about-screen prefab and finds its back and user-agreement buttons. The agreement
 * button opens that view, and an AboutAppMediator is registered to own the back button. Destroying
 * the view removes the mediator again.
 */
using UnityEngine.UI;
using Utils;
using UnityEngine;

public class AboutAppView : UIView
{
    public Button btnBack;
    private Button btnPrivacypolicy;
    private Button btnUseragreement;

    public override void OnInit()
    {
        viewRoot = LaunchUIView("Prefab/UI/Hall/AboutAppView");
        btnBack = viewRoot.transform.Find("background/BackButton").GetComponent<Button>();
        btnUseragreement = viewRoot.transform.Find("background/UseragreementButton").GetComponent<Button>();
        btnUseragreement.onClick.AddListener(delegate () {
            UIManager.Instance.ShowUI(UIViewID.USERAGREEMENT_VIEW);
        });

        // This comes last because the mediator's OnRegister reads btnBack, which must already be
        // assigned.
        ApplicationFacade.Instance.RegisterMediator(new AboutAppMediator(Mediators.ABOUTAPP_MEDIATOR, this));
    }
    public override void OnDestroy()
    {
        base.OnDestroy();
        ApplicationFacade.Instance.RemoveMediator(Mediators.ABOUTAPP_MEDIATOR);
    }


    public override void LoadUI()
    {
        viewRootCache = Resources.Load<GameObject>("Prefab/UI/Hall/AboutAppView");
    }
}
