/*
 * Builds the hall's feedback screen. OnInit finds the back and commit buttons, the input field,
 * the question-type dropdown and a description label. It then registers a FeedBackViewMediator
 * under Mediators.FEEDBACKVIEW_MEDIATOR, which OnDestroy removes again. Every control except the
 * description label is exposed through a property.
 */
using UnityEngine;
using UnityEngine.UI;

public class FeedBackView : UIView
{
    private FeedBackViewMediator mediator;
    private Button backButton;
    private Button commitBtn;
    private InputField content;
    private Dropdown questionDropdown;
    private Text desText;

    /// <summary>
    /// Always returns SCENE_HALL; the setter only forwards to the base.
    /// </summary>
    public override ESceneID UISceneID
    {
        get
        {
            return ESceneID.SCENE_HALL;
        }

        set
        {
            base.UISceneID = value;
        }
    }

    public Button BackButton
    {
        get
        {
            return backButton;
        }

        set
        {
            backButton = value;
        }
    }

    public Button CommitBtn
    {
        get
        {
            return commitBtn;
        }

        set
        {
            commitBtn = value;
        }
    }

    public InputField Content
    {
        get
        {
            return content;
        }

        set
        {
            content = value;
        }
    }

    public Dropdown QuestionDropdown
    {
        get
        {
            return questionDropdown;
        }

        set
        {
            questionDropdown = value;
        }
    }

    public override void OnInit()
    {
        viewRoot = LaunchUIView("Prefab/UI/Hall/FeedBackView");
        BackButton = viewRoot.transform.Find("background/BackButton").GetComponent<Button>();
        CommitBtn = viewRoot.transform.Find("background/commitBtn").GetComponent<Button>();
        Content = viewRoot.transform.Find("background/InputBackground/InputField").GetComponent<InputField>();
        questionDropdown = viewRoot.transform.Find("background/QuestionType/Dropdown").GetComponent<Dropdown>();
        desText = viewRoot.transform.Find("background/des").GetComponent<Text>();
        // GlobalData.feedBackStr replaces the prefab's description only when it is longer than 10
        // characters; a null or shorter value leaves the prefab text.
        if (GlobalData.feedBackStr!=null&&GlobalData.feedBackStr.Length>10)
        {
            desText.text =GlobalData.feedBackStr;
        }
        // Registered last, so the controls are already assigned when the mediator is created.
        ApplicationFacade.Instance.RegisterMediator(new FeedBackViewMediator(Mediators.FEEDBACKVIEW_MEDIATOR, this));
    }

    public override void LoadUI()
    {
        viewRootCache = Resources.Load<GameObject>("Prefab/UI/Hall/FeedBackView");
    }

    public override void OnDestroy()
    {
        base.OnDestroy();
        ApplicationFacade.Instance.RemoveMediator(Mediators.FEEDBACKVIEW_MEDIATOR);
    }
}
