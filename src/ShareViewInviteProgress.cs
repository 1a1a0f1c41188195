/*
 * Shows invite progress as a bar with six milestones at 1, 3, 5, 10, 15 and 20 invites. Init finds
 * the bar and the icon children once, resets every icon, then walks the milestones. Each milestone
 * reached fills the bar to its fixed fraction and switches its icon to the reached look. The first
 * milestone not reached adds a partial fill in proportion to the invites between it and the
 * previous milestone.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Platform.Utils;
using Platform;

public class ShareViewInviteProgress : MonoBehaviour
{
    List<ShareViewInviteProgressIcon> iconList = new List<ShareViewInviteProgressIcon>();

    /// <summary>
    /// Parallel arrays: levelArray[i] invites fill the bar to levelProgressArray[i]. Both must stay
    /// the same length, and iconList needs at least that many entries.
    /// </summary>
    private int[] levelArray = new int[6] { 1, 3, 5, 10, 15, 20 };
    private float[] levelProgressArray = new float[6] { 0.05f, 0.15f, 0.3f, 0.5f, 0.7f, 1 };
    private Image progress;

    Sprite normalIconSprite
    {
        get
        {
            return ResourcesMgr.Instance.GetIcon("20002", 1);
        }
    }

    /// <summary>
    /// Taken from the first icon child's prefab sprite during InitComp and never replaced.
    /// </summary>
    Sprite grayIconSprite = null;

    Color grayColor;
    Color normalColor;

    private bool hasInit = false;

    /// <summary>
    /// 初始化控件
    /// </summary>
    private void InitComp()
    {
        this.hasInit = true;
        this.progress = this.transform.Find("progress").GetComponent<Image>();
        // Starts at child 1, so the first child is not treated as an icon; every later child must
        // have icon, num01 and num02 children.
        for (int i = 1; i < this.transform.childCount; i++)
        {
            Transform item = this.transform.GetChild(i);
            ShareViewInviteProgressIcon shareViewProcessIcon = new ShareViewInviteProgressIcon();
            shareViewProcessIcon.icon = item.transform.GetComponent<Image>();
            shareViewProcessIcon.currentSignal = item.transform.Find("icon").gameObject;
            shareViewProcessIcon.num01 = item.transform.Find("num01").GetComponent<Text>();
            shareViewProcessIcon.num02 = item.transform.Find("num02").GetComponent<Text>();
            this.iconList.Add(shareViewProcessIcon);

            if (this.grayIconSprite == null)
            {
                this.grayIconSprite = shareViewProcessIcon.icon.sprite;
            }
        }
        this.grayColor = new Color(0.7137255f, 0.7137255f, 0.7137255f, 1);
        this.normalColor = new Color(0.14901961f, 0.2509804f, 0.42352942f, 1);
    }

    /// <summary>
    /// The hasInit check makes InitComp run once; a second run would add every icon to iconList
    /// again.
    /// </summary>
    public void Init(int hasInvitedNum = 0)
    {
        if (!this.hasInit)
        {
            this.InitComp();
        }

        ResetIconList();
        InitProgress(hasInvitedNum);
    }


    private void ResetIconList()
    {
        for (int i = 0; i < this.iconList.Count; i++)
        {
            // normalIconSprite is looked up through ResourcesMgr on each read.
            this.iconList[i].icon.sprite = this.normalIconSprite;
            this.iconList[i].currentSignal.SetActive(false);
            this.iconList[i].num01.color = this.normalColor;
            this.iconList[i].num02.color = this.normalColor;
        }
    }



    /// <summary>
    /// 初始化icon
    /// </summary>
    /// <param name="index"></param>
    private void InitIcon(int index)
    {
        ShareViewInviteProgressIcon icon = this.iconList[index];
        icon.icon.sprite = this.grayIconSprite;
        icon.currentSignal.SetActive(false);
        icon.num01.color = grayColor;
        icon.num02.color = grayColor;

        // Turns on the next milestone's marker, so after the walk the marker sits just past the
        // last milestone reached; the final milestone has no next one.
        if (index < (this.iconList.Count - 1))
        {
            this.iconList[index + 1].currentSignal.SetActive(true);
        }
    }

    /// <summary>
    /// 初始化进度条
    /// </summary>
    /// <param name="hasInvitedNum"></param>
    private void InitProgress(int hasInvitedNum = 0)
    {

        // Zero or negative counts leave an empty bar and every icon in its reset look.
        if (hasInvitedNum <= 0)
        {
            this.progress.fillAmount = 0;
            return;
        }
        else
        {
            for (int i = 0; i < this.levelArray.Length; i++)
            {
                if (hasInvitedNum >= this.levelArray[i])
                {
                    this.progress.fillAmount = this.levelProgressArray[i];
                    InitIcon(i);
                }
                else if (hasInvitedNum < this.levelArray[i])
                {
                    // i is at least 1 here, because any positive count reaches the first milestone
                    // of 1. Example: 7 invites fill to 0.3 at milestone 5, then add (7 - 5) / 5 *
                    // (0.5 - 0.3) = 0.08, giving 0.38. At 20 or more every milestone is reached
                    // and the bar ends at 1.
                    float range = this.levelArray[i] - this.levelArray[i - 1];
                    // Because range is a float, the division is fractional rather than integer.
                    float _currentProgress = ((hasInvitedNum - this.levelArray[i - 1]) / range) * (this.levelProgressArray[i] - this.levelProgressArray[i - 1]);
                    this.progress.fillAmount += _currentProgress;
                    return;
                }
            }
        }
    }
}
