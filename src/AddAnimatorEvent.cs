using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// Adds an AnimationEvent to a clip of the animator on this object; the event calls back here.
/// A clip the controller does not list yet gets its event once it appears.
/// </summary>
public class AddAnimatorEvent : MonoBehaviour
{
    private Animator targetAnimator;
    private List<AnimationEvent> pending = new List<AnimationEvent>();
    private Dictionary<string, UnityAction> callBacks = new Dictionary<string, UnityAction>();

    public void AddEvent(Animator animator, string clipName, UnityAction callback, float time)
    {
        targetAnimator = animator;
        callBacks[clipName] = callback;
        AnimationEvent evt = new AnimationEvent();
        evt.functionName = "OnAnimatorEvent";
        evt.stringParameter = clipName;
        evt.time = time;
        pending.Add(evt);
        AttachPending();
    }

    void Update()
    {
        if (pending.Count > 0)
        {
            AttachPending();
        }
    }

    private void AttachPending()
    {
        foreach (AnimationClip clip in targetAnimator.runtimeAnimatorController.animationClips)
        {
            for (int i = pending.Count - 1; i >= 0; i--)
            {
                if (clip.name == pending[i].stringParameter)
                {
                    clip.AddEvent(pending[i]);
                    pending.RemoveAt(i);
                }
            }
        }
    }

    private void OnAnimatorEvent(string clipName)
    {
        callBacks[clipName]();
    }
}
