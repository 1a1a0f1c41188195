/*
 * Turns a drag on this object into a moving hand marker and tracks the trigger areas the marker
 * touches. Start wires the drag callbacks and a repeating 0.1-second timer. Hand adds or refreshes
 * entries in the shared area list, and each timer tick lowers their time so stale ones drop out.
 * Ending the drag or disabling the object clears the list, hides the marker and restores its
 * position.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using Utils;
using UnityEngine.UI;
using UnityEngine.Events;

public class HandButton : MonoBehaviour
{
    private List<AreaItem> areaList = new List<AreaItem>();//包含的所有物体
    public List<GameObject> AreaList = new List<GameObject>();//执行器注册的所有Area
    /// <summary>
    /// True once more than one area was touched within about a second, since each entry lasts 1
    /// second and loses 0.1 per tick.
    /// </summary>
    public bool IsStroking//是否正在划动
    {
        get
        {
            return areaList.Count > 1;
        }
    }

    private EventTrigger Event;
    /// <summary>
    /// Refreshed from IsStroking on each timer tick, so it can trail the live value by up to 0.1 s.
    /// </summary>
    public bool isStroking = false;//决定状态改变时是否需要抛出事件

    private Vector2 startPosition;
    private int updateTimerId;
    public Transform target;
    public Transform areaParent;

    #region Init
    private void Start()
    {
        if (!gameObject.GetComponent<EventTrigger>())
        {
            Event = gameObject.AddComponent<EventTrigger>();
        }
        else
        {
            Event = gameObject.GetComponent<EventTrigger>();
        }

        // Hand gets these same list instances, so its additions and the clearing here act on one
        // shared state.
        target.GetComponent<Hand>().Init(areaList, AreaList);
        ListDetection();
        AddEvent(EventTriggerType.BeginDrag, beganDrag);
        AddEvent(EventTriggerType.Drag, drag);
        AddEvent(EventTriggerType.EndDrag, endDrag);



        startPosition = target.localPosition;
        target.gameObject.SetActive(false);

        updateTimerId = Timer.Instance.AddTimer(0.1f, 0, 0.1f, () =>
        {
            isStroking = IsStroking;
            if (areaList.Count > 0)
            {
                // Runs backwards because an item whose time reaches zero removes itself from
                // areaList during the loop.
                for (int i = areaList.Count - 1; i >= 0; i--)
                {
                    areaList[i].CurrentTime -= 0.1f;
                }
            }
            // Pauses itself once this object is inactive; beganDrag resumes it.
            if (!gameObject.activeSelf) { Timer.Instance.PauseTimer(updateTimerId); }
        });
    }

    private void OnDisable()
    {
        // Skips restoring while startPosition is still its default zero, as when the object is
        // disabled before Start has run.
        if (startPosition != Vector2.zero)
        {
            target.localPosition = startPosition;
        }
        ResetStroking();
    }

    private void OnDestroy()
    {
        Timer.Instance.CancelTimer(updateTimerId);
    }


    private void beganDrag(BaseEventData data)
    {
        Timer.Instance.RecoverTimer(updateTimerId);
        target.position = Input.mousePosition;
        target.gameObject.SetActive(true);
    }

    private void drag(BaseEventData data)
    {
        if (!target.gameObject.activeSelf)
        {
            target.gameObject.SetActive(true);
        }
        target.position = Input.mousePosition;
    }

    private void endDrag(BaseEventData data)
    {
        ResetStroking();
        target.localPosition = startPosition;
        Timer.Instance.PauseTimer(updateTimerId);
    }
    #endregion

    #region Api
    private void ResetStroking()
    {
        areaList.Clear();
        target.gameObject.SetActive(false);
    }

    private void AddEvent(EventTriggerType type, System.Action<BaseEventData> action)
    {
        UnityAction<BaseEventData> callback = new UnityAction<BaseEventData>(action);
        EventTrigger.Entry entry = new EventTrigger.Entry();
        entry.eventID = type;
        entry.callback.AddListener(callback);
        Event.triggers.Add(entry);
    }
    #endregion
    #region OutEvent
    public void AddArea()
    {
        GameObject areaObj = new GameObject("area");
        BoxCollider2D col = areaObj.AddComponent<BoxCollider2D>();
        col.isTrigger = true;
        col.size = new Vector2(100, 100);
        areaObj.transform.SetParent(areaParent);
        areaObj.AddComponent<Image>();
        // Adding an Image replaces the Transform with a RectTransform, which remains after the
        // Image is destroyed.
        DestroyImmediate(areaObj.GetComponent<Image>());
        areaObj.transform.localScale = new Vector3(1, 1, 1);
        AreaList.Add(areaObj);
    }

    public void StopHand()
    {
        ResetStroking();
    }

    public void ListDetection()
    {
        if (AreaList.Count > 0)
        {
            // RemoveAt shifts later entries down, so i steps back to recheck the same index.
            for (int i = 0; i < AreaList.Count; i++)
            {
                if (AreaList[i] == null)
                {
                    AreaList.RemoveAt(i);
                    i--;
                }
            }
        }
    }

    #endregion
}
