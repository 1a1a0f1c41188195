/*
 * Plays a reward animation placed over a target transform and, while it runs, lays a fully
 * transparent full-screen image above the panel. Play stores the callback, starts the Animation
 * and creates that mask. OnComplete hides every child captured in Awake, runs the callback and
 * destroys the mask. Disabling the object also destroys the mask, so it does not outlive the
 * animation object.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SignViewAnimation : MonoBehaviour
{
    /// <summary>
    /// 完成回调
    /// </summary>
    public System.Action completeAction;
    Animation animationComp;
    GameObject goMask;
    /// <summary>
    /// Filled once in Awake, so children added later are not hidden by OnComplete.
    /// </summary>
    List<Transform> childList = new List<Transform>();

    public void DestoryMask()
    {
        if (goMask)
        {
            Destroy(goMask.gameObject);
        }
    }

    private void Awake()
    {
        animationComp = transform.GetComponent<Animation>();
        for (int i = 0; i < transform.childCount; i++)
        {
            childList.Add(transform.GetChild(i));
        }
    }

    /// <summary>
    /// 创建遮罩
    /// </summary>
    public void CreateMask()
    {
        goMask = new GameObject();
        var color = new Color(0,0,0,0);
        goMask.AddComponent<Image>().color = color;
        goMask.name = "mask0";
        // Parented two levels up, so the mask is not among the children that OnComplete hides.
        goMask.transform.SetParent(this.transform.parent.parent);
        goMask.transform.GetComponent<RectTransform>().sizeDelta = new Vector2(Screen.width,Screen.height);
        goMask.transform.localPosition = Vector3.zero;
    }

    /// <summary>
    /// 动画结束后通知
    /// </summary>
    public void OnComplete()
    {
        for (int i = 0; i < childList.Count; i++)
        {
            childList[i].gameObject.SetActive(false);
        }

        if (completeAction != null)
        {
            completeAction();
        }

        DestoryMask();
    }

    /// <summary>
    /// 开始播放
    /// </summary>
    public void Play(Transform goalParent, System.Action _completeAction)
    {
        // Play can run before Awake if the object starts inactive, so the component is fetched
        // again here.
        if (animationComp == null)
        {
            animationComp = transform.GetComponent<Animation>();
        }

        this.transform.position = goalParent.transform.position;
        completeAction = _completeAction;
        animationComp.gameObject.SetActive(true);
        animationComp.Play();

        CreateMask();
    }

    private void OnDisable()
    {
        DestoryMask();
    }

    public void PlayAudio()
    {
        GameMgr.Instance.StartCoroutine(AudioSystem.Instance.PlayEffectAudio("MusicRes/reward"));
    }
}
