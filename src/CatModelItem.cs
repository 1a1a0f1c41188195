/*
 * Controls one cat in the hall: it loads the cat's model prefab, lets it idle and wander on its
 * own, and shows prompts and rewards tied to the cat's data in HallProxy. Update runs a timed
 * state machine that alternates random static poses with short walks, and FixedUpdate moves the
 * cat along currentAngle, turning away from Wall colliders. A repeating Timer callback reads
 * cleanliness and the stroke flag to show the clean or touch button, and LateUpdate keeps a
 * screen-edge pointer toward an off-screen cat. isPlayerInterActive pauses the state machine while
 * a click reaction plays, and GlobalData.isCatTalking lets only one cat show a speech bubble at a
 * time.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using Utils;
using Platform.Net;
using Platform.Utils;

public class CatModelItem : MonoBehaviour
{
    /// <summary>
    /// Config id used to find this cat in hallProxy.catMessageDataList. InitCatModel overwrites the
    /// default with the loaded id.
    /// </summary>
    private int item_CatId = 10001;  //猫咪配置表ID
    /// <summary>
    /// Setting true cancels any pending StrokigClose and arms a new one for 30 s, so a stroke
    /// prompt expires 30 s after it was last set. Setting false arms nothing.
    /// </summary>
    public bool IsStrokig
    {
        get { return isStrokig; }
        set
        {
            isStrokig = value;
            if (isStrokig)
            {
                CancelInvoke("StrokigClose");
                Invoke("StrokigClose", 30);
            }
        }
    }
    /// <summary>
    /// Magnitude of the model's scale. The facing code flips only the sign of X, so this must match
    /// the scale InitCatModel gives the model.
    /// </summary>
    private readonly float scaleParam = 0.5f;
    private bool isCanDoubleClick = true;
    /// <summary>
    /// Cleanliness at or below this value makes the cat ask for a bath.
    /// </summary>
    int cleanCount = 50;
    float showCatTalkTime = 5f;
    string[] dynamicAction = new string[] { "walk", "run"};   //奔跑动画
    string[] staticAction = new string[] { "idle", "sit", "shenjiao","goProne", "lickHand"};  //静态动画
    /// <summary>
    /// -1 means no pose is remembered, so the next static pick always fires its trigger.
    /// </summary>
    int oldStaticId = -1; //记录上次随机到的静态动画

    int itemTimeId;
    GameObject btnsObj;
    Button cleanBtn;
    Button cleanBtn_body;
    Button touchBtn;
    Button touchBtn_body;
    Button exclamationmarkBtn;
    GameObject cleanTip;
    GameObject touchTip;
    Text popRewardText;  //猫咪浮动奖励（+xx）
    Image popFishIconImage; //猫咪浮动奖励（+xx）金币icon
    Vector3 popRewardInitPos; //猫咪浮动奖励（+xx）起始位置
    int popRewardtimeId;
    double itemRewardNum;
    int exclamationmarkTimeId;
    bool isStrokig = false;
    int DetectionCatStateTimeId;
    LoginProxy loginProxy;
    HallProxy hallProxy;
    Transform tipPosition;
    Transform catTip;
    Camera camera;
    GameObject catCleanTip;
    GameObject catStrockTip;
    Transform tipPosition_camera;
    Button doubletouchBtn;
    GameObject catTalkObj;
    Text catTalkText;
    float showCatTalkGapTime;
    int cleanValue;
    Animator upgradecatAnitor;
    private List<GameObject> upgradeTextObjList;
    private GameObject upgradeTextPrefab;
    CircleCollider2D circleCollider2D;
    public Animator CatModelAnimator;
    public GameObject shadownObj;
    float curTime;
    bool isShowCatTalk;
    bool isPlayingTalk;
    bool isCatDynamic;
    float currentAniTime;
    float totalStaticActionTime;
    float runOrWalkSpeed;
    float walkOrRunTime;
    public bool isPlayerInterActive;
    float currentAngle;
    void Start()
    {
        loginProxy = ApplicationFacade.Instance.RetrieveProxy("LOGIN_PROXY") as LoginProxy;
        hallProxy = ApplicationFacade.Instance.RetrieveProxy("HALL_PROXY") as HallProxy;
        btnsObj = transform.Find("Canvas/Btns").gameObject;
        cleanBtn = transform.Find(@"Canvas/Btns/bathBtn").GetComponent<Button>();
        cleanBtn_body = transform.Find(@"Canvas/Btns/bathBtn/bathBtn_body").GetComponent<Button>();
        touchBtn = transform.Find(@"Canvas/Btns/touchBtn").GetComponent<Button>();
        touchBtn_body = transform.Find(@"Canvas/Btns/touchBtn/touchBtn_body").GetComponent<Button>();
        exclamationmarkBtn = transform.Find(@"Canvas/ExclamationmarkBtn").GetComponent<Button>();
        popRewardText = transform.Find(@"Canvas/Text").GetComponent<Text>();
        popFishIconImage = transform.Find(@"Canvas/Text/Image").GetComponent<Image>();
        popRewardInitPos = popRewardText.transform.localPosition;
        cleanTip = transform.Find(@"Canvas/Btns/bathBtn/tip").gameObject;
        touchTip = transform.Find(@"Canvas/Btns/touchBtn/tip").gameObject;
        catTalkObj = transform.Find(@"Canvas/TalkBg").gameObject;
        catTalkText = catTalkObj.transform.Find(@"Text").GetComponent<Text>();
        tipPosition = transform.Find(@"Canvas/Tip/tipPosition");
        catTip = transform.Find(@"UI/tip");
        camera = GameObject.Find("Camera").GetComponent<Camera>();
        catCleanTip = transform.Find(@"UI/tip/clean").gameObject;
        catStrockTip = transform.Find(@"UI/tip/strock").gameObject;
        // Helper object parented to the camera rather than the cat, so OnDestroy removes it
        // explicitly.
        tipPosition_camera = new GameObject().transform;
        tipPosition_camera.SetParent(camera.transform);
        // The id is kept so OnDestroy can cancel the callback that refreshes the clean and touch
        // buttons.
        DetectionCatStateTimeId = Timer.Instance.AddTimer(1f, 0, 5f, DetectionCatState);
        exclamationmarkBtn.gameObject.SetActive(false);
        upgradecatAnitor = transform.Find("Upgrade_cat").GetComponent<Animator>();
        cleanBtn.onClick.AddListener(OnCleanClick);
        cleanBtn_body.onClick.AddListener(OnCleanClick);
        touchBtn.onClick.AddListener(OnTouchClick);
        touchBtn_body.onClick.AddListener(OnTouchClick);
        // Exclamation click: the cat sits, stops wandering and walking, shows the action buttons
        // and faces with unmirrored scale.
        exclamationmarkBtn.onClick.AddListener(
            ()=> {
                CutoverAnimation(staticAction[1]);
                isPlayerInterActive = true;
                btnsObj.SetActive(true);
                exclamationmarkBtn.gameObject.SetActive(false);
                walkOrRunTime = 0;
                CatModelAnimator.transform.localScale = new Vector3(scaleParam, scaleParam, scaleParam);
            });
        doubletouchBtn = transform.Find(@"Canvas/DoubleTouchButton").GetComponent<Button>();
        doubletouchBtn.onClick.AddListener(OnDoubleTouchCatClik);
        // Integer Range excludes its max, so the first speech bubble comes after 5 to 9 seconds.
        showCatTalkGapTime = UnityEngine.Random.Range(5, 10);

        circleCollider2D = GetComponent<CircleCollider2D>();
        upgradeTextObjList = new List<GameObject>();
        upgradeTextPrefab = transform.Find(@"Upgrade_Text").gameObject;
        // The scene's own Upgrade_Text object is the first pooled entry, so UpgradeCat animates it
        // before cloning any copies.
        upgradeTextObjList.Add(upgradeTextPrefab);
    }
    /// <summary>
    /// Two clicks within 0.5 s make the cat walk in a random direction for 2 seconds. A first or
    /// slow click only records its time in curTime.
    /// </summary>
    private void OnDoubleTouchCatClik()
    {
        if (!isCanDoubleClick)
        {
            return;
        }
        if (Time.time - curTime < 0.5f)
        {
            // Blocks further double clicks until the timer callback below ends the walk and resets
            // the state.
            isCanDoubleClick = false;
            walkOrRunTime = 2;
            // Pauses Update's pose state machine. FixedUpdate still moves the cat because
            // walkOrRunTime is set.
            isPlayerInterActive = true;
            CutoverAnimation(dynamicAction[0], 1.5f);
            runOrWalkSpeed = 1;
            currentAngle = UnityEngine.Random.Range(0, 360);
            // Headings between 90 and 270 degrees point left and keep positive X scale; other
            // headings negate it. The bubble is mirrored along with the model while its text is
            // mirrored again, so the text stays readable.
            if (currentAngle > 90 && currentAngle < 270)
            {
                CatModelAnimator.transform.localScale = new Vector3(scaleParam, scaleParam, scaleParam);
                catTalkObj.transform.localScale = new Vector3(1, 1, 1);
                catTalkText.transform.localScale = new Vector3(1, 1, 1);
            }
            else
            {
                CatModelAnimator.transform.localScale = new Vector3(-scaleParam, scaleParam, scaleParam);
                catTalkObj.transform.localScale = new Vector3(-1, 1, 1);
                catTalkText.transform.localScale = new Vector3(-1, 1, 1);
            }
            Timer.Instance.AddDeltaTimer(0, 1, 2, () =>
            {
                isPlayerInterActive = false;
                walkOrRunTime = 0;
                runOrWalkSpeed = 0;
                CutoverAnimation(staticAction[0], 1);
                isCanDoubleClick = true;
            });
        }
        else
        {
            curTime = Time.time;
        }
    }
    void StrokigClose()
    {
        isStrokig = false;
    }
    /// <summary>
    /// Handles the stroke button. It acts only while a stroke is pending, then sends the stroking
    /// request for this cat's message id, plays the tickling reaction and records the cat's screen
    /// point in hallProxy.catPointArry.
    /// </summary>
    void OnTouchClick()
    {
        if (!isStrokig)
        {
            return;
        }
        // Cleared first, so a second click before the next state check returns early.
        isStrokig = false;
        var catMessage = hallProxy.catMessageDataList.Find(p => p.catid == item_CatId);
        hallProxy.StrokingRequest(catMessage.id, item_CatId);
        btnsObj.SetActive(false);
        isPlayerInterActive = true;
        walkOrRunTime = 0;
        CutoverAnimation("tickling");
        // Ends the interaction pause through the Timer, so Update resumes picking poses after the
        // reaction.
        Timer.Instance.AddTimer(0, 1, 2, () => { isPlayerInterActive = false; });
        exclamationmarkBtn.gameObject.SetActive(false);
        btnsObj.SetActive(false);
        StartCoroutine(AudioSystem.Instance.PlayEffectAudio("MusicRes/reward", 0f, false));
        // Pooled effect, placed 0.8 units above the cat and then handed back to the pool for
        // recycling.
        GameObject clickEffect  = ObjectPoolingManage.instance.GetObj("clickEffect", transform);
        clickEffect.transform.localPosition = new Vector3(0, 0.8f, 0);
        clickEffect.gameObject.SetActive(true);
        ObjectPoolingManage.instance.RecyclingGameObject(clickEffect, 2);
        Vector3 targetScreenPos = camera.WorldToScreenPoint(transform.localPosition);
        hallProxy.catPointArry.Add(targetScreenPos);
    }
    /// <summary>
    /// Opens the interactive view in clean mode for this cat and hides the buttons. Unlike touch,
    /// it sets isPlayerInterActive to false, so wandering continues.
    /// </summary>
    void OnCleanClick()
    {
        UIManager.Instance.ShowUI(UIViewID.INTERACTIVE_VIEW);
        InteractiveItem interactiveItem = new InteractiveItem
        {
            viewType = "clean",
            catId = item_CatId
        };
        ApplicationFacade.Instance.SendNotification("MEDI_INTERACTIVE_INIT", interactiveItem);
        btnsObj.SetActive(false);
        isPlayerInterActive = false;
        exclamationmarkBtn.gameObject.SetActive(false);
        btnsObj.SetActive(false);
    }
    void OnExclamationmarkTimeOut()
    {
        isPlayerInterActive = false;
        exclamationmarkBtn.gameObject.SetActive(true);
        btnsObj.SetActive(false);
    }
    /// <summary>
    /// Refreshes the action buttons from cleanliness and the stroke flag, with cleaning taking
    /// priority. At cleanliness 50 (the threshold is inclusive) only the clean button shows; at 51
    /// with a pending stroke only the touch button shows; with neither condition all buttons hide.
    /// </summary>
    void DetectionCatState()
    {
        // Nothing is checked before the hall data has loaded, and cleanValue keeps its last value.
        if (hallProxy==null|| hallProxy.catMessageDataList.Count == 0)
        {
            return;
        }
        cleanValue = hallProxy.catMessageDataList.Find(p => p.catid == item_CatId).cleanliness;
        if (isStrokig || cleanValue <= cleanCount)
        {
            btnsObj.SetActive(true);
            if (cleanValue <= cleanCount)
            {
                // The button slides up from y -60 to 40 over one second only when it is first
                // shown, so repeated checks do not restart the slide.
                if (!cleanBtn.gameObject.activeSelf)
                {
                    cleanBtn.transform.localPosition = new Vector3(0, -60, 0);
                    cleanBtn.gameObject.SetActive(true);
                    cleanBtn.transform.DOLocalMoveY(40, 1);
                }
                touchBtn.gameObject.SetActive(false);

                catCleanTip.SetActive(true);
                catStrockTip.SetActive(false);
            }
            else
            {
                if (isStrokig)
                {
                    cleanBtn.gameObject.SetActive(false);

                    catCleanTip.SetActive(false);
                    catStrockTip.SetActive(true);
                    if (!touchBtn.gameObject.activeSelf)
                    {
                        touchBtn.transform.localPosition = new Vector3(0, -60, 0);
                        touchBtn.gameObject.SetActive(true);
                        touchBtn.transform.DOLocalMoveY(40, 1);
                    }
                }
            }
        }
        else
        {
            btnsObj.SetActive(false);
            return;
        }
    }
    /// <summary>
    /// Keeps a pointer on the screen edge while the cat's tip anchor is off screen. The bounds are
    /// ±375 horizontally in the pointer's parent space and 375 times height/width vertically, for
    /// example 210.9 for a 1920x1080 screen.
    /// </summary>
    void CatTip()
    {
        var borderX = 375f;
        var borderY = ((float)Screen.height / (float)Screen.width) * 375f;
        var tipDis = 20f;
        Vector3 tipScreenPos = camera.WorldToScreenPoint(tipPosition.position);
        catTip.position = tipScreenPos;
        Vector3 pos = catTip.localPosition;
        // The pointer shows only once the anchor is more than 20 past a border. It is then clamped
        // 20 inside that border, so an x of 500 becomes 355.
        if (catTip.localPosition.x > borderX + tipDis || catTip.localPosition.x < -borderX - tipDis ||
            catTip.localPosition.y > borderY + tipDis || catTip.localPosition.y < -borderY - tipDis)
        {
            if (!catTip.gameObject.activeSelf)
            {
                catTip.gameObject.SetActive(true);
            }
            if (catTip.localPosition.x > borderX - tipDis)
            {
                pos.x = borderX - tipDis;
            }
            else if (catTip.localPosition.x < -borderX + tipDis)
            {
                pos.x = -borderX + tipDis;
            }
            if (catTip.localPosition.y > borderY - tipDis)
            {
                pos.y = borderY - tipDis;
            }
            else if (catTip.localPosition.y < -borderY + tipDis)
            {
                pos.y = -borderY + tipDis;
            }
            catTip.localPosition = pos;

            // Direction from the real anchor to the clamped pointer. Vector2.Angle is unsigned, so
            // the sign is restored from y, and the pointer's Z rotation becomes the signed heading
            // of that direction. The two icons get the opposite rotation, so they stay upright.
            Vector2 tipDirection = (Vector2)(catTip.position - tipScreenPos);
            float angle = Vector2.Angle(new Vector2(1, 0), tipDirection);
            if (tipDirection.y > 0)
            {
                angle = -angle;
            }
            catTip.eulerAngles = new Vector3(0, 0, -angle);
            catCleanTip.transform.localEulerAngles = new Vector3(0, 0, angle);
            catStrockTip.transform.localEulerAngles = new Vector3(0, 0, angle);
        }
        else
        {
            if (catTip.gameObject.activeSelf)
            {
                catTip.gameObject.SetActive(false);
            }
        }
    }
    /// <summary>
    /// Loads Prefab/CatModel/{catId} from Resources. If the prefab is missing, nothing changes,
    /// including item_CatId.
    /// </summary>
    public void InitCatModel(int catId)
    {
        GameObject catModelObj = Resources.Load<GameObject>(string.Format("Prefab/CatModel/{0}", catId));
        if (catModelObj == null)
        {
            return;
        }
        GameObject childGameObject = GameObject.Instantiate(catModelObj, this.transform, false);
        childGameObject.transform.localScale = Vector3.one * scaleParam;
        childGameObject.transform.localPosition = new Vector3(0.15f, 1f, 0f);

        //组着shadown
        shadownObj.transform.SetParent(childGameObject.transform, false);
        // The shadow now lives under the model, which is scaled 0.5, so scale 2 gives it a net
        // scale of 1 and it mirrors along with the model.
        shadownObj.transform.localPosition = new Vector3(0.5f, -2f, 0f);
        shadownObj.transform.localScale = Vector3.one * 2f;
        CatModelAnimator = childGameObject.gameObject.GetComponent<Animator>();
        item_CatId = catId;

        // Starts the repeating reward popup. ActivationCat later replaces this timer, cancelling
        // the old id first.
        popRewardtimeId = Timer.Instance.AddDeltaTimer(5f, 0, 3f, PopRewardTextAni);
        Timer.Instance.SetFixTimer(popRewardtimeId);
    }
    /// <summary>
    /// Runs from FixedUpdate, so it counts down in fixed steps. When the gap reaches zero, a new
    /// gap of 15 to 34 seconds is drawn (integer 10 to 29, plus 5). The cat speaks only if no other
    /// cat holds GlobalData.isCatTalking; otherwise it waits for the next gap.
    /// </summary>
    private void ShowCatTalk()
    {
        if (showCatTalkGapTime > 0)
        {
            showCatTalkGapTime -= Time.deltaTime;
        }
        else
        {
            showCatTalkGapTime = UnityEngine.Random.Range(10,30)+5;
            if (!GlobalData.isCatTalking)
            {
                isShowCatTalk = true;
                GlobalData.isCatTalking = true;
            }
        }
        if (isShowCatTalk)
        {
            isShowCatTalk = false;
            // The bubble stays up for 5 seconds and shows one of messages 0 to 9.
            showCatTalkTime = 5;
            catTalkObj.SetActive(true);
            int randomValue = UnityEngine.Random.Range(0, 10);
            catTalkText.text = ResourcesMgr.Instance.GetCatTalkMessage(randomValue).content;
            isPlayingTalk = true;
        }
        if (isPlayingTalk)
        {
            if (showCatTalkTime > 0)
            {
                showCatTalkTime -= Time.deltaTime;
            }
            else
            {
                // Releasing the shared flag lets another cat talk.
                GlobalData.isCatTalking = false;
                catTalkObj.SetActive(false);
                isPlayingTalk = false;
            }
        }
    }
    private void PopRewardTextAni()
    {
        // Timer callback. If the text has been destroyed, it cancels its own timer.
        if (!popRewardText)
        {
            Timer.Instance.CancelTimer(popRewardtimeId);
            return;
        }
        popRewardText.text = @"+" + Tools.UnitConversion(itemRewardNum, 2);
        // Raises the label to y 70 and fades the coin icon in. The 1 second colour tween sets how
        // long the popup shows, after which the text, position and icon alpha reset for the next
        // popup.
        popRewardText.transform.DOLocalMoveY(70, 0.2f);
        popFishIconImage.DOFade(1, 0.02f);
        popRewardText.DOColor(Color.white, 1).OnComplete(
            () =>
            {
                popRewardText.text = @"";
                popRewardText.transform.localPosition = popRewardInitPos;
                popFishIconImage.color = new Color(1, 1, 1, 0);
            }
            );
    }
    void CutoverAnimation(string aniName, float timeScale = 1)
    {
        // Changes animation by firing an Animator trigger of that name, so each name used must
        // exist as a trigger on the model's controller.
        CatModelAnimator.SetTrigger(aniName);
    }
    /// <summary>
    /// Pose state machine, with currentAniTime counting down the current pose or walk. A walk is
    /// followed by one static pose of 3 to 10 s that resets totalStaticActionTime. Each later
    /// static pose adds to that total until TurnDynamicAction starts a 2 to 5 s walk. Both fields
    /// are 0 at start, so the first frame picks a static pose.
    /// </summary>
    void Update()
    {
        // Click reactions own the animator until they clear this flag.
        if (isPlayerInterActive)
        {
            return;
        }
        if (isCatDynamic)
        {
            if (currentAniTime <= 0)
            {
                walkOrRunTime = 0;
                isCatDynamic = false;
                totalStaticActionTime = 0;
                currentAniTime = UnityEngine.Random.Range(3f, 10f);
                totalStaticActionTime += currentAniTime;
                int staticId = UnityEngine.Random.Range(0, staticAction.Length);
                CutoverAnimation(staticAction[staticId]);
                oldStaticId = staticId;
            }
            else
            {
                currentAniTime -= Time.deltaTime;
            }
        }
        else
        {
            if (currentAniTime <= 0)
            {
                bool isturnDynamic = TurnDynamicAction();

                if (isturnDynamic)
                {
                    totalStaticActionTime = 0;
                    isCatDynamic = true;
                    oldStaticId = -1;
                    currentAniTime = UnityEngine.Random.Range(2f, 5f);
                    int probability = 0;
                    // FixedUpdate moves the cat for exactly as long as this walk lasts.
                    walkOrRunTime = currentAniTime;
                    if (probability < 1)
                    {
                        runOrWalkSpeed = 1;
                        CutoverAnimation(dynamicAction[0]);
                    }
                    else
                    {
                        runOrWalkSpeed = 3.5f;
                        CutoverAnimation(dynamicAction[1], 1.5f);
                    }

                    currentAngle = UnityEngine.Random.Range(0, 360);
                    if (currentAngle > 90 && currentAngle < 270)
                    {
                        CatModelAnimator.transform.localScale = new Vector3(scaleParam, scaleParam, scaleParam);
                        catTalkObj.transform.localScale = new Vector3(1, 1, 1);
                        catTalkText.transform.localScale = new Vector3(1, 1, 1);
                    }
                    else
                    {
                        CatModelAnimator.transform.localScale = new Vector3(-scaleParam, scaleParam, scaleParam);
                        catTalkObj.transform.localScale = new Vector3(-1, 1, 1);
                        catTalkText.transform.localScale = new Vector3(-1, 1, 1);
                    }
                }
                else
                {
                    walkOrRunTime = 0;
                    // Later poses share a 10 s budget. With 6 s already spent, the next pose lasts
                    // 0 to 4 s, so the total grows toward the point where walking is forced.
                    currentAniTime = UnityEngine.Random.Range(0f, 10f - totalStaticActionTime);
                    totalStaticActionTime += currentAniTime;
                    int staticId = UnityEngine.Random.Range(0, staticAction.Length);
                    // A repeated pose does not refire its trigger but still adds its time.
                    if (staticId != oldStaticId)
                    {
                        CutoverAnimation(staticAction[staticId]);
                    }
                    oldStaticId = staticId;
                }
            }
            else
            {
                currentAniTime -= Time.deltaTime;
            }
        }
    }
    /// <summary>
    /// Walking runs here regardless of isPlayerInterActive, which is how the double-click walk
    /// moves the cat while Update is paused.
    /// </summary>
    void FixedUpdate()
    {
        ShowCatTalk();
        if (walkOrRunTime > 0)
        {
            walkOrRunTime -= Time.deltaTime;
            CatWalkOrRun();
        }
    }
    void LateUpdate()
    {
        //更新猫tip
        if (isStrokig || cleanValue <= cleanCount)
        {
            // Before the first state check cleanValue is 0, which is at or below the threshold, so
            // the pointer logic also runs then.
            CatTip();
        }
        else
        {
            if (catTip.gameObject.activeSelf)
            {
                catTip.gameObject.SetActive(false);
            }
        }
    }
    /// <summary>
    /// Casts a line one collider radius long from the collider's centre along currentAngle and
    /// reports whether anything on the Wall layer lies on it.
    /// </summary>
    protected bool IsCrossWall()
    {        
        float radius = circleCollider2D.radius;
        Vector2 position = new Vector2(transform.position.x + circleCollider2D.offset.x, transform.position.y + circleCollider2D.offset.y);
        Vector2 target = new Vector2(position.x + radius * GetCosAngle(currentAngle) * 1, position.y + radius * GetSinAngle(currentAngle) * 1);
        // The cat's own collider is disabled so the linecast does not hit itself, and re-enabled
        // after it, hit or not.
        circleCollider2D.enabled = false;
        if (Physics2D.Linecast(position, target, 1 << LayerMask.NameToLayer("Wall")).transform != null)
        {
            circleCollider2D.enabled = true;
            return true;
        }
        circleCollider2D.enabled = true;
        return false;
    }
    private void OnDestroy()
    {
        Timer.Instance.CancelTimer(DetectionCatStateTimeId);
        // A cat destroyed while talking releases the shared flag, or no cat would ever talk again.
        if (isPlayingTalk)
        {
            GlobalData.isCatTalking = false;
        }
        if (tipPosition_camera)
        {
            // The helper sits under the camera, so without this it would outlive the cat.
            Destroy(tipPosition_camera.gameObject);
        }
    }
    void CatWalkOrRun()
    {
        // With a wall ahead, the heading jumps to a random angle in the opposite quarter. Up (45
        // to 135) becomes 225 to 314, down becomes 45 to 134, right becomes 135 to 224, and left
        // becomes 0 to 44; integer Range excludes its max.
        if (IsCrossWall())
        {
            if (currentAngle > 45 && currentAngle <= 135)
            {
                currentAngle = UnityEngine.Random.Range(225, 315);
            }
            else if (currentAngle > 135 && currentAngle <= 225)
            {
                currentAngle = UnityEngine.Random.Range(0, 45);
            }
            else if (currentAngle > 225 && currentAngle <= 315)
            {
                currentAngle = UnityEngine.Random.Range(45, 135);
            }
            else
            {
                currentAngle = UnityEngine.Random.Range(135, 225);
            }
            if (currentAngle >= 90 && currentAngle < 270)
            {
                CatModelAnimator.transform.localScale = new Vector3(scaleParam, scaleParam, scaleParam);
                catTalkObj.transform.localScale = new Vector3(1, 1, 1);
                catTalkText.transform.localScale = new Vector3(1, 1, 1);
            }
            else
            {
                CatModelAnimator.transform.localScale = new Vector3(-scaleParam, scaleParam, scaleParam);
                catTalkObj.transform.localScale = new Vector3(-1, 1, 1);
                catTalkText.transform.localScale = new Vector3(-1, 1, 1);
            }
        }
        // Each tick the Lerp moves the cat a deltaTime fraction of the way to a point one
        // speed-length ahead. At speed 1 with a 0.02 s fixed step that is 0.02 units, about 1 unit
        // per second, and Z is eased toward GetPosZ's value.
        Vector3 target = new Vector3(transform.position.x + GetCosAngle(currentAngle) * runOrWalkSpeed, transform.position.y + GetSinAngle(currentAngle) * runOrWalkSpeed, GetPosZ(transform.position.y + GetSinAngle(currentAngle) * runOrWalkSpeed));
        transform.position = Vector3.Lerp(transform.position, target, Time.deltaTime);
    }
    float GetPosZ(float posY)
    {
        return 0;
    }
    float GetSinAngle(float angle)
    {
        // Angles are in degrees, with 0 pointing right and 90 pointing up.
        return Mathf.Sin(angle * Mathf.Deg2Rad);
    }
    float GetCosAngle(float angle)
    {
        return Mathf.Cos(angle * Mathf.Deg2Rad);
    }

    readonly float min_posX = -5.5f;
    readonly float max_posX = 5.5f;
    readonly float min_posY = -4f;
    readonly float max_posY = 2.5f;
    bool TurnDynamicAction()
    {
        // Below 5 s of accumulated static time the cat stays still, and above 8 s it always walks.
        // In between, integer Range(0, 2) gives 0 or 1, a 50% chance.
        if (totalStaticActionTime > 8)
        {
            return true;
        }
        else if (totalStaticActionTime < 5)
        {
            return false;
        }
        float probability = UnityEngine.Random.Range(0, 2);
        if (probability < 1)
        {
            return true;
        }
        else
        {
            return false;
        }
    }
    //猫咪的出现和消失
    /// <summary>
    /// 激活猫咪
    /// </summary>
    /// <param name="pos"></param>
    public void ActivationCat(Vector2 pos)
    {
        // Places and shows the cat, then replaces any popup timer so only one drives
        // PopRewardTextAni. An id of 0 is treated as no timer.
        transform.position = pos;
        if (!gameObject.activeSelf)
        {
            gameObject.SetActive(true);
        }
        if (popRewardtimeId != 0)
        {
            Timer.Instance.CancelTimer(popRewardtimeId);
        }
        popRewardtimeId = Timer.Instance.AddTimer(5f, 0, 5f, PopRewardTextAni);
        Timer.Instance.SetFixTimer(popRewardtimeId);
    }
    /// <summary>
    /// 取消激活猫咪
    /// </summary>
    public void CancelActivationCat()
    {
        // Hides the cat and stops its reward popup.
        if (gameObject.activeSelf)
        {
            gameObject.SetActive(false);
        }
        Timer.Instance.CancelTimer(popRewardtimeId);
    }
    /// <summary>
    /// 设置猫咪浮动奖励值
    /// </summary>
    /// <param name="num"></param>
    public void SetRewardNum(double num)
    {
        itemRewardNum = num;
    }
    /// <summary>
    /// 设置是否是双倍奖励
    /// </summary>
    /// <param name="isDouble"></param>
    public void SetDoubleReward(bool isDouble)
    {
        // Scales the stored value in place, so calls must pair up. 100 becomes 200 with true and
        // returns to 100 with false, while two false calls from 100 give 25.
        if (isDouble)
        {
            itemRewardNum = itemRewardNum * 2;
        }
        else
        {
            itemRewardNum = itemRewardNum * 0.5f;
        }
    }
    public void UpgradeCat(double num, bool isPlayAni)
    {
        if (isPlayAni)
        {
            upgradecatAnitor.SetTrigger("Upgrade");
            GameObject upgradeTextAniObj;
            // Reuses a pooled label if one is free. While every label is still animating, a new
            // copy is cloned at the template's world position. Each label grows from scale 1 to 2
            // over 2 s, then hides and returns to the pool.
            if (upgradeTextObjList.Count>0)
            {
                upgradeTextAniObj = upgradeTextObjList[0];
                upgradeTextAniObj.SetActive(true);
                upgradeTextObjList.RemoveAt(0);
            }
            else
            {
                upgradeTextAniObj = GameObject.Instantiate(upgradeTextPrefab, transform);
                upgradeTextAniObj.transform.position = upgradeTextPrefab.transform.position;
            }
            upgradeTextAniObj.transform.localScale = Vector3.one;
            upgradeTextAniObj.transform.DOScale(Vector3.one * 2, 2).OnComplete(delegate ()
            {
                upgradeTextAniObj.SetActive(false);
                upgradeTextObjList.Add(upgradeTextAniObj);
            });
        }
        // The reward value is set whether or not the animation plays.
        itemRewardNum = num;
    }
}
