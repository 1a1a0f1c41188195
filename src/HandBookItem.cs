/*
 * Shows one guide entry in the handbook list. SetHandBookItem fills the text, icon and button
 * visibility from a FunctionalModuleMessage. The button's click opens the view for that message's
 * function id and then closes the handbook. Awake caches the child widgets, so SetHandBookItem
 * depends on Awake having already run on the new item.
 */
using UnityEngine;
using UnityEngine.UI;

public class HandBookItem : MonoBehaviour
{
    private Image iconImage;
    private Text desText;
    private Button goOnBtn;
    /// <summary>
    /// Set by SetHandBookItem and read later by the click handler, so the button acts on whichever
    /// message was bound most recently.
    /// </summary>
    private FunctionalModuleMessage functionalModuleMessage;
    void Awake()
    {
        iconImage = transform.Find("bg/Icon").GetComponent<Image>();
        desText = transform.Find("bg/Des").GetComponent<Text>();
        goOnBtn = transform.Find("bg/Button").GetComponent<Button>();

    }
    // Start is called before the first frame update
    void Start()
    {
        // The listener is registered once in Start and reads functionalModuleMessage when clicked,
        // so rebinding the item needs no new listener.
        goOnBtn.onClick.AddListener(delegate ()
        {
            GameMgr.Instance.StartCoroutine(AudioSystem.Instance.PlayEffectAudio("MusicRes/click", 0, false));
            // An id with no matching case opens nothing, but the handbook is still hidden after
            // the switch.
            switch (functionalModuleMessage.functionid)
            {
                case FuntionModuleId.dailyTask:
                    UIManager.Instance.ShowUI(UIViewID.TASK_VIEW);
                    break;
                case FuntionModuleId.dailySign:
                    UIManager.Instance.ShowUI(UIViewID.SIGN_VIEW);
                    break;
                case FuntionModuleId.lottery:
                    UIManager.Instance.ShowUI(UIViewID.LOTTERY_VIEW);
                    break;
                case FuntionModuleId.catView:
                    UIManager.Instance.ShowUI(UIViewID.CAT_VIEW);
                    break;
                case FuntionModuleId.work:
                    UIManager.Instance.ShowUI(UIViewID.PARTTIME_VIEW);
                    break;
                case FuntionModuleId.getRes:
                    UIManager.Instance.ShowUI(UIViewID.GETFURNITURE_VIEW);
                    break;
                case FuntionModuleId.arrangementFurniture:
                    UIManager.Instance.ShowUI(UIViewID.ARRAGEMENTFURNITURE_VIEW);
                    break;
                case FuntionModuleId.invitation:
                    UIManager.Instance.ShowUI(UIViewID.SHARE_VIEW);
                    break;
                case FuntionModuleId.friend:
                    UIManager.Instance.ShowUI(UIViewID.FRIEND_VIEW);
                    break;
                // Achievement entries open the same task view as daily tasks.
                case FuntionModuleId.achievement:
                    UIManager.Instance.ShowUI(UIViewID.TASK_VIEW);
                    break;
            }
            UIManager.Instance.HideUI(UIViewID.HANDBOOK_VIEW);

        });
    }
    public void SetHandBookItem(FunctionalModuleMessage msg)
    {
        functionalModuleMessage = msg;
        // Turns each two-character backslash-n sequence in the stored content into a real line
        // break.
        desText.text = msg.content.Replace("\\n","\n");
        // Achievement entries use the daily task icon; every other module uses its own id as the
        // sprite key.
        int iconModuleId = msg.moduleid == FuntionModuleId.achievement ? FuntionModuleId.dailyTask : msg.moduleid;
        iconImage.overrideSprite = Platform.Utils.ResourcesMgr.Instance.GetFunctionSprite(iconModuleId.ToString());
        // Entries with function id 0 get no go-on button; any other id shows it.
        if (msg.functionid == 0)
        {
            goOnBtn.gameObject.SetActive(false);
        }
        else
        {
            goOnBtn.gameObject.SetActive(true);
        }
    }
}
