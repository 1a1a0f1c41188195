using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// 界面基类. Not a MonoBehaviour: UIManager creates it (LoadUI, OnInit), shows/hides it and ticks
/// its Update/FixedUpdate.
/// </summary>
public abstract class UIView : IUIView
{
    public GameObject viewRoot;
    public GameObject viewRootCache;
    public bool isShow;

    private ESceneID uiSceneID;
    public virtual ESceneID UISceneID
    {
        get { return uiSceneID; }
        set { uiSceneID = value; }
    }

    public virtual void OnInit()
    {
    }

    public virtual void OnShow()
    {
        viewRoot.SetActive(true);
        isShow = true;
    }

    public virtual void OnHide()
    {
        viewRoot.SetActive(false);
        isShow = false;
    }

    public virtual void OnDestroy()
    {
        isShow = false;
        Object.Destroy(viewRoot);
    }

    public virtual void LoadUI()
    {
    }

    public virtual void OnRemove()
    {
    }

    public virtual void Update()
    {
    }

    public virtual void FixedUpdate()
    {
    }

    /// <summary>
    /// Instantiates the cached prefab (or loads it) under the UI root, or under parent if given.
    /// </summary>
    public GameObject LaunchUIView(string prefabPath, Transform parent = null)
    {
        if (viewRootCache == null)
        {
            viewRootCache = Resources.Load<GameObject>(prefabPath);
        }
        if (parent == null)
        {
            parent = UIManager.Instance.UiRoot.transform;
        }
        return Object.Instantiate(viewRootCache, parent);
    }

    /// <summary>
    /// Appends a click listener; calling it again for the same button stacks another handler.
    /// </summary>
    public void ButtonAddListening(Button btn, UnityAction action)
    {
        btn.onClick.AddListener(action);
    }
}
