/*
 * Runs a second step-by-step guide overlay built the same way: each child of the prefab is one
 * step, shown alone while its text is typed by a DOTween tween. OnInit hides every step, keeps
 * each step's prefab text as a fallback, blanks the label, wires the root button and starts step
 * 0. A root click completes a running tween or else advances, except at step 2, which advances
 * only through its own button after sending the PARTTIMEVIEW_GUIDE notification. guideIndex and
 * guideTweener are shared between the click handlers, the tween callbacks and StartNextGuide.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class GuidePartTimeView : UIView
{
    private string prefabPath = "Prefab/UI/Hall/GuidePartTimeView";

    /// <summary>
    /// -1 means no step is shown yet; StartNextGuide increments the index before using it.
    /// </summary>
    private int guideIndex = -1;
    /// <summary>
    /// Filled in child order by OnInit alongside guideItemContentList, so the same index gives a
    /// step and its saved prefab text.
    /// </summary>
    private List<Transform> guideItemList = new List<Transform>();
    private List<string> guideItemContentList = new List<string>();

    /// <summary>
    /// Set while a step's text types and cleared in each OnComplete, so a click knows whether to
    /// finish the typing or advance.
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

            // The prefab text is saved as the GetGuideText fallback, and the label is cleared so
            // the typing starts from empty.
            Text des = GetGuideDesComponent(child.transform);
            guideItemContentList.Add(des.text);
            des.text = "";
        }

        var bt = viewRoot.GetComponent<Button>();
        bt.onClick.RemoveAllListeners();

        // The handler goes on the same root button whose listeners were just cleared.
        ButtonAddListening(viewRoot.GetComponent<Button>(), () =>
        {
            if (guideTweener != null)
            {
                guideTweener.Complete();
                return;
            }

            // Step 2 is left only through its own button, so background clicks do nothing there.
            if (guideIndex == 2)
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
        // Config entries for this guide start at 15: step 0 reads 15 and step 3 reads 18; literal
        // backslash-n becomes a line break.
        GuideMessage msg = Platform.Utils.ResourcesMgr.Instance.GetGuideMessage(guideIndex + 15);
        if (msg != null)
            return msg.dialoguecontent.Replace("\\n", "\n");

        Debug.LogError("新手他引导配置表数据异常");
        // Without a config entry, the text saved from the prefab for this step is shown.
        return guideItemContentList[guideIndex];
    }

    private void StartNextGuide()
    {
        if (guideIndex >= 0)
        {
            // Hides the step being left; skipped while the index is still -1.
            guideItemList[guideIndex].gameObject.SetActive(false);
        }

        guideIndex++;

        // Running past the last child hides this view.
        if (guideIndex < 0 || guideIndex > guideItemList.Count - 1)
        {
            UIManager.Instance.HideUI(UIViewID.GUIDPARTIME_VIEW);
            return;
        }

        Transform targetItem = guideItemList[guideIndex];
        string targetTxt = GetGuideText();

        targetItem.gameObject.SetActive(true);
        switch (guideIndex)
        {
            // Step 2 hides its button until the text is typed, then shows it with the hand node.
            case 2:
                Button _btn = GetGuideBtnComponent(targetItem);
                guideTweener = GetGuideDesComponent(targetItem).DOText(targetTxt, GetTextShowTime(targetTxt)).SetEase(Ease.Linear).OnComplete(() =>
                {
                    (GetGuideHandComponent(targetItem)).gameObject.SetActive(true);
                    guideTweener = null;
                    _btn.gameObject.SetActive(true);
                });
                _btn.gameObject.SetActive(false);
                // Pressing the button sends PARTTIMEVIEW_GUIDE through the facade and then moves
                // to step 3.
                ButtonAddListening(_btn, () =>
                {
                    ApplicationFacade.Instance.SendNotification("PARTTIMEVIEW_GUIDE");
                    StartNextGuide();
                });
                break;

            case 0:
            case 1:
            case 3:
            case 4:
            case 5:
            case 6:
            case 7:
                // Other listed steps show their tips node when the typing ends and clear the tween
                // reference.
                guideTweener = GetGuideDesComponent(targetItem).DOText(targetTxt, GetTextShowTime(targetTxt)).SetEase(Ease.Linear).OnComplete(() =>
                {
                    (GetGuideTipsComponent(targetItem)).gameObject.SetActive(true);
                    guideTweener = null;
                });
                if (guideIndex == 7)
                {
                    UIManager.Instance.HideUI(UIViewID.GUIDPARTIME_VIEW);
                }
                break;

            default:
                break;
        }

    }

    private float GetTextShowTime(string str)
    {
        // One second per 17 characters, line breaks excluded: 51 characters type in 3 seconds.
        return str.Replace("\n", string.Empty).Length / 17f;
    }

    /// <summary>
    /// Step children need desBg/des, tips, hand and btn nodes; Find returns null when a path is
    /// absent.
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

    private Button GetGuideBtnComponent(Transform trans)
    {
        return trans.Find("btn").GetComponent<Button>();
    }
}
