/*
 * Builds the account binding panel from a prefab under Resources and looks up its buttons, texts
 * and bound markers by child path. It starts with both markers hidden and both texts set to the
 * unbound label. It then registers BindAccountMediator and keeps the registered instance, which
 * OnShow uses to request fresh user info. OnDestroy removes that mediator.
 */
using UnityEngine;
using UnityEngine.UI;

public class BindAccountView : UIView
{

    private BindAccountMediator mediator;
    private Text textWName;
    private GameObject goPhoneBinded;
    private Button wBindBtn;
    private Text textPhone;
    private Button backButton;
    private Button phoneBindBtn;
    private GameObject goWNameBinded;
    public Button PhoneBindBtn { get => phoneBindBtn; set => phoneBindBtn = value; }
    public Button WBindBtn { get => wBindBtn; set => wBindBtn = value; }
    public GameObject GoWNameBinded { get => goWNameBinded; set => goWNameBinded = value; }
    public Text TextWName { get => textWName; set => textWName = value; }
    public GameObject GoPhoneBinded { get => goPhoneBinded; set => goPhoneBinded = value; }
    public Text TextPhone { get => textPhone; set => textPhone = value; }
    public Button BackButton { get => backButton; set => backButton = value; }

    public override void OnInit()
    {
        viewRoot = LaunchUIView("Prefab/UI/Hall/BindAccount", null);
        // These paths must match the prefab's hierarchy; a missing child makes Find return null
        // and the GetComponent call throws.
        backButton = viewRoot.transform.Find("background/BackButton").GetComponent<Button>();
        wBindBtn = viewRoot.transform.Find("background/wBindBtn").GetComponent<Button>();
        phoneBindBtn = viewRoot.transform.Find("background/phoneBindBtn").GetComponent<Button>();
        textWName = viewRoot.transform.Find("background/wName/num").GetComponent<Text>();
        textPhone = viewRoot.transform.Find("background/phone/num").GetComponent<Text>();
        goWNameBinded = viewRoot.transform.Find("background/wBinded").gameObject;
        goPhoneBinded = viewRoot.transform.Find("background/phoneBinded").gameObject;
        goWNameBinded.gameObject.SetActive(false);
        goPhoneBinded.gameObject.SetActive(false);
        TextWName.text = TextPhone.text = "未绑定";
        // Registered after every field is assigned, since the mediator's OnRegister adds listeners
        // to these buttons.
        ApplicationFacade.Instance.RegisterMediator(new BindAccountMediator(Mediators.BINDACCOUNT_MEDIATOR, this));
        mediator = ApplicationFacade.Instance.RetrieveMediator(Mediators.BINDACCOUNT_MEDIATOR) as BindAccountMediator;
    }

    public override void LoadUI()
    {
        viewRootCache = Resources.Load<GameObject>("Prefab/UI/Hall/BindAccount");
    }

    public override void OnDestroy()
    {
        base.OnDestroy();
        ApplicationFacade.Instance.RemoveMediator(Mediators.BINDACCOUNT_MEDIATOR);
    }

    public override void OnShow()
    {
        base.OnShow();
        mediator.InitUI();
    }
}
