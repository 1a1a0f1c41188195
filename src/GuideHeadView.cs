/*
 * Runs a step-by-step guide overlay in which each child of the loaded prefab is one step, shown
 * alone with its text typed out by a DOTween tween. OnInit hides every step, saves each step's
 * prefab text as a fallback, blanks the label, wires the root button and then shows step 0 through
 * StartNextGuide. A click on the root first finishes a running tween and otherwise moves to the
 * next step, except at step 1, which advances only through its head button. guideIndex and
 * guideTweener are shared by the click handlers, the tween callbacks and StartNextGuide, and
 * moving past the last child hides the view.
 */
using System.Collections.Generic;
using DG.Tweening;
using Platform.Utils;
using UnityEngine;
using UnityEngine.UI;

public class GuideHeadView : UIView
{

    private string prefabPath = "Prefab/UI/Hall/GuideHeadView";

    /// <summary>
    /// Index of the step now on screen; -1 means nothing is shown yet, so the first StartNextGuide
    /// call lands on 0.
    /// </summary>
    private int guideIndex = -1;
    /// <summary>
    /// Filled in child order by OnInit together with guideItemContentList, so a step's transform
    /// and its saved prefab text share the same index.
    /// </summary>
    private List<Transform> guideItemList = new List<Transform>();
    private List<string> guideItemContentList = new List<string>();

    /// <summary>
    /// Non-null only while a step's text is still typing; each OnComplete callback sets it back to
    /// null, which is how the root click tells typing apart from waiting.
    /// </summary>
    private Tweener guideTweener;

    public override void OnInit()
    {
        viewRoot = LaunchUIView(prefabPath);

        for (int index = 0; index < viewRoot.transform.childCount; index++)
        {
            Transform child = viewRoot.transform.GetChild(index);
            child.gameObject.SetActive(false);
            guideItemList.Add(child);

            // The prefab text is kept before the label is cleared so GetGuideText can fall back to
            // it, and the empty label is what DOText later types into.
            Text des = GetGuideDesComponent(child.transform);
            guideItemContentList.Add(des.text);
            des.text = "";
        }

        var bt = viewRoot.GetComponent<Button>();
        bt.onClick.RemoveAllListeners();
        ButtonAddListening(bt, () =>
        {
            if (guideTweener != null)
            {
            guideTweener.Complete();
            return;
            }

            // Step 1 waits for its own head button, so background clicks are ignored there.
            if (guideIndex == 1)
            {
                return;
            }

            StartNextGuide();
        });

        guideIndex = -1;
        StartNextGuide();
    }

    public override void OnDestroy()
    {
        base.OnDestroy();

        guideItemList.Clear();
        guideItemContentList.Clear();
    }

    public override void LoadUI()
    {
        viewRootCache = Resources.Load<GameObject>(prefabPath);
    }

    private string GetGuideText()
    {
        // Config id is the step index plus 10, so step 2 reads entry 12; literal backslash-n
        // sequences in the config become real line breaks.
        GuideMessage msg = ResourcesMgr.Instance.GetGuideMessage(guideIndex + 10);
        if (msg != null)
            return msg.dialoguecontent.Replace("\\n", "\n");

        Debug.LogError("新手他引导配置表数据异常");
        // With no config entry, the text saved from the prefab for this step is used instead.
        return guideItemContentList[guideIndex];
    }

    private void StartNextGuide()
    {
        // Hides the previous step; skipped on the first call, while the index is still -1.
        if (guideIndex >= 0)
        {
            guideItemList[guideIndex].gameObject.SetActive(false);
        }

        guideIndex++;

        // Running past the last child ends the guide and hides this view.
        if (guideIndex < 0 || guideIndex > guideItemList.Count - 1)
        {
            UIManager.Instance.HideUI(UIViewID.GUIDEHEAD_VIEW);
            return;
        }

        Transform targetItem = guideItemList[guideIndex];
        string targetTxt = GetGuideText();

        targetItem.gameObject.SetActive(true);
        switch (guideIndex)
        {
            // Step 1 keeps the head button hidden until the text finishes, then shows it with the
            // hand; pressing it opens the person view, sends a person-message request for the
            // current user, shows this view again and advances.
            case 1:
                Button headBtn = GetGuideHeadBtnComponent(targetItem);
                guideTweener = GetGuideDesComponent(targetItem).DOText(targetTxt, GetTextShowTime(targetTxt)).SetEase(Ease.Linear).OnComplete(() =>
                {
                    (GetGuideHandComponent(targetItem)).gameObject.SetActive(true);
                    guideTweener = null;
                    headBtn.gameObject.SetActive(true);
                });
                headBtn.gameObject.SetActive(false);
                ButtonAddListening(headBtn, () =>
                {
                    UIManager.Instance.ShowUI(UIViewID.PERSONMSG_VIEW);
                    Platform.Net.PersonMsgC2S msg = new Platform.Net.PersonMsgC2S { userid = GlobalData.UserName };
                    Platform.Net.NetMgr.Instance.SendBuff(Platform.Net.MsgNoC2S.C2S_PERSONMSG.GetHashCode(), msg);
                    UIManager.Instance.ShowUI(UIViewID.GUIDEHEAD_VIEW);
                    StartNextGuide();
                });
                break;

            // Other listed steps reveal their tips node once the text is typed; an index above 4
            // is shown with no text and no tween.
            case 0:
            case 2:
            case 3:
            case 4:
                guideTweener = GetGuideDesComponent(targetItem).DOText(targetTxt, GetTextShowTime(targetTxt)).SetEase(Ease.Linear).OnComplete(() =>
                {
                    (GetGuideTipsComponent(targetItem)).gameObject.SetActive(true);
                    guideTweener = null;
                });
                break;

            default:
                break;
        }

    }

    /// <summary>
    /// One second per 17 characters, line breaks not counted: a 34-character text types in 2
    /// seconds.
    /// </summary>
    private float GetTextShowTime(string str)
    {
        return   str.Replace("\n",string.Empty).Length / 17f;
    }

    /// <summary>
    /// Each step child needs desBg/des, tips, hand and headBtn nodes; Find returns null for a
    /// missing path.
    /// </summary>
    private Text GetGuideDesComponent(Transform trans)
    {
        return trans.Find("desBg/des").GetComponent<Text>();
    }

    private Transform GetGuideTipsComponent(Transform trans)
    {
        return trans.Find("tips");
    }

    private Transform GetGuideHandComponent(Transform trans)
    {
        return trans.Find("hand");
    }

    private Button GetGuideHeadBtnComponent(Transform trans)
    {
        return trans.Find("headBtn").GetComponent<Button>();
    }
}
