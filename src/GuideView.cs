/*
 * Runs a fixed eight-step tutorial in the hall scene, where each child of the loaded prefab is one
 * step panel used in hierarchy order. Click handlers only raise nextStep. Update calls
 * ShowNextStep whenever nextStep differs from curStep, which hides the old panel, shows the new
 * one and sets up that step. Text steps type their message with a DOTween typewriter, and a tap
 * can cut the typing short. The shared flags then decide whether the next tap advances, waits for
 * a second control, or enables the step's hand button. The last step sends an upgrade request,
 * hides the view and resets the step pair.
 */
using DG.Tweening;
using Platform.Net;
using Platform.Utils;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class GuideView : UIView
{
    /// <summary>
    /// Step panels indexed by step number, so the prefab's child order defines the step sequence.
    /// </summary>
    List<GameObject> StepObjs;
    /// <summary>
    /// Index of the panel now shown, or -1 before the first step. Any difference from nextStep
    /// triggers a step change on the next Update.
    /// </summary>
    int curStep = -1;
    int nextStep;
    /// <summary>
    /// Set when typing finishes on a btnType 1 step, so the next tap anywhere advances once and
    /// clears it.
    /// </summary>
    bool isClickAnySpace = false;
    /// <summary>
    /// Lets a hand-button step act on its button's click, once its text has finished or been cut
    /// short.
    /// </summary>
    bool isCanClickHandBtn = false;
    int btnType = -1;   //1为Space，2为BtnHand
    Button anySpaceBtn;
    Button stopTextBtn;
    /// <summary>
    /// True while the current step's typewriter tween runs. A tap during it shows the full text
    /// instead of advancing.
    /// </summary>
    bool isPlayingText = false;
    /// <summary>
    /// Marks that typing on a hand-button step was cut short, so the next hand-button click is
    /// allowed to act.
    /// </summary>
    bool isClickBtnCutOutText = false;

    /// <summary>
    /// The getter always reports the hall scene. The setter passes its value to the base, but the
    /// getter never reads it back.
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

    public override void OnInit()
    {
        viewRoot = LaunchUIView("Prefab/UI/Hall/GuideView");
        StepObjs = new List<GameObject>();
        // Every direct child is added, including the StopTextBtn child found below.
        foreach (Transform item in viewRoot.transform)
        {
            StepObjs.Add(item.gameObject);
        }
        // The root's own Button is the tap-anywhere target.
        anySpaceBtn = viewRoot.GetComponent<Button>();
        stopTextBtn = viewRoot.transform.Find("StopTextBtn").GetComponent<Button>();
        ButtonAddListening(anySpaceBtn, () =>
        {
            // A tap during typing pauses the tween and writes the full text at once. The tween is
            // paused, not completed, so its OnComplete does not run, and this branch shows Tips or
            // Hand instead.
            if (isPlayingText)
            {
                isPlayingText = false;
                StepObjs[curStep].transform.Find("TextBg/Text").GetComponent<Text>().DOPause();
                StepObjs[curStep].transform.Find("TextBg/Text").GetComponent<Text>().text = GetGuideText();
                // On a tap-to-continue step, cut-short text advances through stopTextBtn, because
                // isClickAnySpace stays false here.
                if (btnType == 1)
                {
                    StepObjs[curStep].transform.Find("Tips").gameObject.SetActive(true);
                    stopTextBtn.gameObject.SetActive(true);
                }
                else
                {
                    // On a hand-button step, flag the cut so the step's own button handler treats
                    // its next click as permitted.
                    isClickBtnCutOutText = true;
                    StepObjs[curStep].transform.Find("Hand").gameObject.SetActive(true);
                }
            }

            // Checked after the typing branch, so a tap that cuts text never also advances. A tap
            // only advances once typing has finished on its own.
            if (isClickAnySpace)
            {
                isClickAnySpace = false;
                nextStep++;
            }
        });

        // Hides itself before advancing so it cannot be tapped again for the same step.
        ButtonAddListening(stopTextBtn, () =>
        {
            stopTextBtn.gameObject.SetActive(false);
            if (btnType == 1)
            {
                nextStep++;
            }
        });
    }

    public override void LoadUI()
    {
        // Loads the same prefab path that OnInit passes to LaunchUIView.
        viewRootCache = Resources.Load<GameObject>("Prefab/UI/Hall/GuideView");
    }

    public override void OnDestroy()
    {
        base.OnDestroy();
    }

    public override void Update()
    {
        base.Update();
        // A handler that raised nextStep is acted on here, so the step change happens on the next
        // frame after the click.
        if (nextStep != curStep)
        {
            ShowNextStep();
        }
    }

    /// <summary>
    /// The message is looked up by curStep, so it must be read after ShowNextStep has updated
    /// curStep.
    /// </summary>
    string GetGuideText()
    {
        // Escaped "\n" sequences in the stored text become line breaks.
        return ResourcesMgr.Instance.GetGuideMessage(curStep).dialoguecontent.Replace("\\n", "\n");
    }

    /// <summary>
    /// Typing runs at 20 characters per second, with line breaks not counted. For example, 60
    /// characters plus two line breaks type over 3 seconds.
    /// </summary>
    float GetTextShowTime(string str)
    {
        return str.Replace("\n", string.Empty).Length / 20f;
    }

    void ShowNextStep()
    {
        // On the first call curStep is -1, so panel 0 is hidden and then shown again. Later calls
        // hide the old panel and show the nextStep panel.
        curStep = curStep == -1 ? 0 : curStep;
        StepObjs[curStep].SetActive(false);
        curStep = nextStep;
        StepObjs[curStep].SetActive(true);
        switch (curStep)
        {
            // Steps 0, 2, 4 and 6 share one pattern: type the message, then show Tips and let one
            // tap anywhere advance.
            case 0:
                isPlayingText = true;
                btnType = 1;
                StepObjs[curStep].transform.Find("TextBg/Text").GetComponent<Text>().DOText(GetGuideText(), GetTextShowTime(GetGuideText())).SetEase(Ease.Linear).OnComplete(() =>
                {
                    StepObjs[curStep].transform.Find("Tips").gameObject.SetActive(true);
                    isClickAnySpace = true;
                    isPlayingText = false;
                });
                break;
            // Step 1 has no typed text. Its button advances and activates cat model 10001 with the
            // guaji of the first cat whose state is 1, or with 0 if no cat matches.
            case 1:
                GameMgr.Instance.StartCoroutine(AudioSystem.Instance.PlayEffectAudio("MusicRes/reward"));
                Button nextBtn = StepObjs[curStep].transform.Find("Button").GetComponent<Button>();
                ButtonAddListening(nextBtn, () =>
                {
                    nextStep++;
                    List<CatMessage> catList = (ApplicationFacade.Instance.RetrieveProxy("HALL_PROXY") as HallProxy).catMessageDataList;
                    double monthValue = 0;
                    for (int i = 0; i < catList.Count; i++)
                    {
                        if (catList[i].state == 1)
                        {
                            monthValue = catList[i].guaji;
                            break;
                        }
                    }

                    CatModelManager.Instance.ActivationCatModel(10001, monthValue);
                });
                break;
            case 2:
                isPlayingText = true;
                btnType = 1;
                StepObjs[curStep].transform.Find("TextBg/Text").GetComponent<Text>().DOText(GetGuideText(), GetTextShowTime(GetGuideText())).SetEase(Ease.Linear).OnComplete(() =>
                {
                    StepObjs[curStep].transform.Find("Tips").gameObject.SetActive(true);
                    isClickAnySpace = true;
                    isPlayingText = false;
                });
                break;
            // Steps 3 and 5 wait on the step's own button. The Hand marker appears when typing
            // ends or is cut short.
            case 3:
                isPlayingText = true;
                btnType = 2;
                Button LevelUncbtn = StepObjs[curStep].transform.Find("Button").GetComponent<Button>();
                StepObjs[curStep].transform.Find("TextBg/Text").GetComponent<Text>().DOText(GetGuideText(), GetTextShowTime(GetGuideText())).SetEase(Ease.Linear).OnComplete(() =>
                {
                    StepObjs[curStep].transform.Find("Hand").gameObject.SetActive(true);
                    isPlayingText = false;
                    isCanClickHandBtn = true;
                });
                // The cut flag is checked before the playing flag. A click during typing only sets
                // the cut flag while isCanClickHandBtn stays false, so the action runs on the next
                // click.
                ButtonAddListening(LevelUncbtn, () =>
                {
                    if (isClickBtnCutOutText)
                    {
                        isClickBtnCutOutText = false;
                        isCanClickHandBtn = true;
                    }
                    if (isPlayingText)
                    {
                        isPlayingText = false;
                        StepObjs[curStep].transform.Find("TextBg/Text").GetComponent<Text>().DOPause();
                        StepObjs[curStep].transform.Find("TextBg/Text").GetComponent<Text>().text = GetGuideText();
                        StepObjs[curStep].transform.Find("Hand").gameObject.SetActive(true);
                        isClickBtnCutOutText = true;
                    }
                    // Requests cat data, opens the cat view with its guide reset, then shows the
                    // guide view again before moving to step 4.
                    if (isCanClickHandBtn)
                    {
                        isCanClickHandBtn = false;
                        GetCatMessageC2S _info = new GetCatMessageC2S()
                        {
                            userid = GlobalData.UserName
                        };
                        NetMgr.Instance.SendBuff(MsgNoC2S.C2S_GETCATMSG.GetHashCode(), _info);
                        (UIManager.Instance.ShowUI(UIViewID.CAT_VIEW) as CatView).GuideResetCatRes();
                        UIManager.Instance.ShowUI(UIViewID.GUIDE_VIEW);
                        nextStep++;
                    }
                });
                break;
            case 4:
                isPlayingText = true;
                btnType = 1;
                StepObjs[curStep].transform.Find("TextBg/Text").GetComponent<Text>().DOText(GetGuideText(), GetTextShowTime(GetGuideText())).SetEase(Ease.Linear).OnComplete(() =>
                {
                    StepObjs[curStep].transform.Find("Tips").gameObject.SetActive(true);
                    isClickAnySpace = true;
                    isPlayingText = false;
                });
                break;
            case 5:
                btnType = 2;
                isPlayingText = true;

                StepObjs[curStep].transform.Find("TextBg/Text").GetComponent<Text>().DOText(GetGuideText(), GetTextShowTime(GetGuideText())).SetEase(Ease.Linear).OnComplete(() =>
                {
                    StepObjs[curStep].transform.Find("Hand").gameObject.SetActive(true);
                    isCanClickHandBtn = true;
                    isPlayingText = false;
                });
                Button nextBtn1 = StepObjs[curStep].transform.Find("Button").GetComponent<Button>();
                ButtonAddListening(nextBtn1, () =>
                {
                    if (isClickBtnCutOutText)
                    {
                        isClickBtnCutOutText = false;
                        isCanClickHandBtn = true;
                    }
                    if (isPlayingText)
                    {
                        isPlayingText = false;
                        StepObjs[curStep].transform.Find("TextBg/Text").GetComponent<Text>().DOPause();
                        StepObjs[curStep].transform.Find("TextBg/Text").GetComponent<Text>().text = GetGuideText();
                        StepObjs[curStep].transform.Find("Hand").gameObject.SetActive(true);
                        isClickBtnCutOutText = true;
                    }
                    // Closes the cat view opened in step 3 and moves on to step 6.
                    if (isCanClickHandBtn)
                    {
                        isCanClickHandBtn = false;
                        UIManager.Instance.HideUI(UIViewID.CAT_VIEW);

                        nextStep++;
                    }
                });
                break;
            case 6:
                btnType = 1;
                isPlayingText = true;
                StepObjs[curStep].transform.Find("TextBg/Text").GetComponent<Text>().DOText(GetGuideText(), GetTextShowTime(GetGuideText())).SetEase(Ease.Linear).OnComplete(() =>
                {
                    StepObjs[curStep].transform.Find("Tips").gameObject.SetActive(true);
                    isClickAnySpace = true;
                    isPlayingText = false;
                });
                break;
            // The final step shows fixed reward amounts of 10000 and 50, not values from the guide
            // message.
            case 7:
                GameMgr.Instance.StartCoroutine(AudioSystem.Instance.PlayEffectAudio("MusicRes/reward"));
                ResourcesMgr.Instance.GetGuideMessage(curStep);
                Text moneyText = StepObjs[curStep].transform.Find("Icon_1/Text").GetComponent<Text>();
                Text fishText = StepObjs[curStep].transform.Find("Icon_2/Text").GetComponent<Text>();
                moneyText.text = "10000";
                fishText.text = "50";
                Button nextBtn2 = StepObjs[curStep].transform.Find("Button").GetComponent<Button>();
                ButtonAddListening(nextBtn2, () =>
                {
                    UIManager.Instance.HideUI(UIViewID.GUIDE_VIEW);
                    GetCatMessageC2S _info = new GetCatMessageC2S()
                    {
                        userid = GlobalData.UserName
                    };
                    NetMgr.Instance.SendBuff(MsgNoC2S.C2S_USERUPGRADEMSG.GetHashCode(), _info);
                    // Restores the starting pair, curStep -1 and nextStep 0, so the next Update
                    // starts the guide again from step 0.
                    curStep = -1;
                    nextStep = 0;
                    (UIManager.Instance.ShowUI(UIViewID.COINANIMAT_VIEW) as CoinAnimatView).SetView(10000, 1);
                });
                break;
        }
    }
}
