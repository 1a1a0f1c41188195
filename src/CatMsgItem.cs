/*
 * Draws one cat's card in the cat list and opens the detail view when an unlocked card is clicked.
 * CatViewMediator calls SetCatMsgItemView for each cat, which stores the data and draws it. Child
 * references are looked up on first use and cached, so a card can be filled before Start has run.
 * A state 0 cat shows a black silhouette, no level, and the player level needed to unlock it.
 * Other cats show name, level, feature icon and picture.
 */
using Platform.Net;
using Platform.Utils;
using UnityEngine;
using UnityEngine.UI;

public class CatMsgItem : MonoBehaviour
{
    private Text catNameText;
    private Image catPicture;
    private GameObject lockCatbackgroundObj;
    private GameObject lockBgObj;
    private Image catIconImage;
    private GameObject catLevelObj;
    private Text catLevelText;
    private Button catDetailViewBtn;
    private CatMessage catmessage;
    private Image featureImage;

    private void Start()
    {
        catDetailViewBtn = transform.GetComponent<Button>();
        // The handler reads catmessage at click time, so it uses whatever SetCatMsgItemView stored
        // last. A card with no data or a state 0 cat is ignored; otherwise the detail view opens
        // with animations off.
        catDetailViewBtn.onClick.AddListener(() =>
        {
            if (catmessage==null)
            {
                return;
            }
            if (catmessage.state == 0)
            {
                //未解锁猫咪
                return;
            }
            (UIManager.Instance.ShowUI(UIViewID.CATDETAIL_VIEW) as CatDetailView).InitView(catmessage,false);
            // The click sound runs as a coroutine on the GameMgr instance, not on this card.
            GameMgr.Instance.StartCoroutine(AudioSystem.Instance.PlayEffectAudio("MusicRes/click"));
        });
    }

    public void SetCatMsgItemView(CatMessage message) {
        catmessage = message;

        if (lockBgObj==null)
        {
            lockBgObj = transform.Find("Lockbg").gameObject;
        }
        if (catNameText == null)
        {
            catNameText = transform.Find("NameText").GetComponent<Text>();
        }
        if (catPicture == null)
        {
            catPicture = transform.Find("catPicture").GetComponent<Image>();
        }
        if (lockCatbackgroundObj == null)
        {
            lockCatbackgroundObj = transform.Find("Lockbg").gameObject;
        }
        if (catIconImage == null)
        {
            catIconImage = transform.Find("catPicture").GetComponent<Image>();  
        }
        if (!catLevelObj)
        {
            catLevelObj = transform.Find("catLevelBg").gameObject;
        }
        if (!catLevelText)
        {
            catLevelText = catLevelObj.transform.Find("Text").GetComponent<Text>();
        }
        if (!featureImage)
        {
            featureImage = transform.Find("BottomBg/featureIcon").GetComponent < Image>();
        }

        // Any state below 1 shows the lock overlay, while only state 0 takes the silhouette branch
        // below.
        lockBgObj.SetActive(catmessage.state < 1);
  
        if (catmessage.state == 0)
        {
            catIconImage.color = new Color(0, 0, 0, 1);
            catLevelObj.SetActive(false);
            int unLockLevel = ResourcesMgr.Instance.GetCatNameMessage(catmessage.catid).unlocklevel;
            catNameText.text = string.Format("人物等级{0}解锁", unLockLevel);
            return;
        }
        
        catIconImage.color = Color.white;
        catLevelObj.SetActive(true);
        catLevelText.text = string.Format("等级：{0}", catmessage.catlevel);
        catNameText.text = catmessage.name;
        // Color and font size are set only in the unlocked branch; the locked branch leaves them
        // as they were.
        catNameText.color = new Color(0.1098f, 0.2823f, 0.5882f, 1);
        catNameText.fontSize = 30;
        int featureId =  ResourcesMgr.Instance.GetCatNameMessage(catmessage.catid).featureid;
        
        featureImage.overrideSprite = ResourcesMgr.Instance.GetCatFeatureIcon(featureId.ToString());

        catIconImage.overrideSprite = ResourcesMgr.Instance.GetCatPicture(catmessage.catid.ToString());
    }
}
