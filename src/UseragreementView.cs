/*
 * Hall-scene view that loads the user agreement prefab from Resources and wires its BackButton to
 * hide this view through UIManager.
 */
using UnityEngine;
using UnityEngine.UI;

public class UseragreementView : UIView
{
    public override ESceneID UISceneID
    {
        // The getter always returns SCENE_HALL, whatever value the setter passes to the base.
        get { return ESceneID.SCENE_HALL; }

        set { base.UISceneID = value; }
    }

    private Button backButton;
    public Button BackButton
    {
        get { return backButton; }
        set { backButton = value; }
    }

    public override void OnInit()
    {
        viewRoot = LaunchUIView("Prefab/UI/Common/UseragreementView");
        BackButton = viewRoot.transform.Find("BackButton").GetComponent<Button>();
        backButton.onClick.AddListener(delegate () {
            UIManager.Instance.HideUI(UIViewID.USERAGREEMENT_VIEW);
        });
    }

    public override void LoadUI()
    {
        viewRootCache = Resources.Load<GameObject>("Prefab/UI/Common/UseragreementView");
    }

    public override void OnDestroy()
    {
        base.OnDestroy();
    }
}
