/*
 * Caches references to the parts of a furniture model object, found by fixed child paths under its
 * Root and MoveItem children. Initialize runs once from the constructor, and again whenever it is
 * called directly. It also records the Icon's starting sort orders and local position. Other
 * classes, such as FurnitureMove and PartsControl, read and move these references rather than
 * searching the hierarchy themselves. The Parts child is optional. All the other paths are
 * required.
 */
using UnityEngine;
using UnityEngine.UI;
public class FurnitureModelView
{
    /// <summary>
    /// 拖拽根节点(隐藏)
    /// </summary>
    public Transform moveItem;
    /// <summary>
    /// 用户点击的点
    /// </summary>
    public Transform clickTransform;
    public Transform panelControl;
    public Transform Root;
    public SpriteRenderer IconSpriteRenderer;
    //Icon层级
    public int IconSpriteRendererOrder;
    public PartsControl partsControl;
    public Button confirmBtn;
    public Button cancelBtn;
    public Button rotatingBtn;
    public Button clickBtn;
    public Transform GridRoot;
    public Transform Icon;
    public SpriteItem spriteItem;
    public GameObject panel;
    public Transform UI;
    public GameObject move;
    public GameObject obstacleRoot;
    public Canvas UICanvas;
    public int UICanvasOrder;
    public Vector3 IconStartPosition;
    /// <summary>
    /// Set to the model passed to Initialize, together with transform below.
    /// </summary>
    public GameObject gameibject { get; set; }
    public Transform transform { get; set; }
    public FurnitureMove furnitureMove;
    public FurnitureModelView(GameObject model)
    {
        Initialize(model);
    }
    /// <summary>
    /// Transform.Find returns null for a missing path, so any absent required child makes the
    /// following GetComponent or gameObject call throw a NullReferenceException. Only Parts is
    /// null-checked.
    /// </summary>
    public void Initialize(GameObject model)
    {
        gameibject = model;
        transform = model.transform;
        Root = transform.Find("Root");
        panelControl = transform.Find("Root/PanelControl");
        UI = transform.Find("Root/PanelControl/UI");
        confirmBtn = transform.Find("Root/PanelControl/UI/panel/confirmBtn").GetComponent<Button>();
        cancelBtn = transform.Find("Root/PanelControl/UI/panel/cancelBtn").GetComponent<Button>();
        rotatingBtn = transform.Find("Root/PanelControl/UI/panel/rotatingBtn").GetComponent<Button>();
        GridRoot = transform.Find("Root/PanelControl/GridRoot");
        Icon = transform.Find("Root/PanelControl/Icon");
        panel = transform.Find("Root/PanelControl/UI/panel").gameObject;
        clickBtn = transform.Find("Root/PanelControl/UI/Click").GetComponent<Button>();
        move = transform.Find("Root/PanelControl/UI/Move").gameObject;
        obstacleRoot = transform.Find("Root/PanelControl/obstacleRoot").gameObject;

        Transform parts = transform.Find("Root/PanelControl/Parts");

        clickTransform = clickBtn.transform;
        if (parts != null)
            partsControl = parts.GetComponent<PartsControl>();
        IconSpriteRenderer = Icon.GetComponent<SpriteRenderer>();
        UICanvas = UI.GetComponent<Canvas>();
        moveItem = transform.Find("MoveItem");
        furnitureMove = move.GetComponent<FurnitureMove>();
        spriteItem = Icon.GetComponent<SpriteItem>();
        // Puts the Parts transform into the SpriteItem's list, so the z value set during depth
        // sorting is also applied to the parts. Without Parts, arry stays unset and only the Icon
        // gets the new z.
        if (spriteItem != null && parts != null)
        {
            spriteItem.arry = new System.Collections.Generic.List<Transform>();
            spriteItem.arry.Add(parts);
        }
        // These are the values read when Initialize runs. This class never updates them
        // afterwards, so they keep the Icon's original sort orders and position.
        UICanvasOrder = UICanvas.sortingOrder;
        IconSpriteRendererOrder = IconSpriteRenderer.sortingOrder;
        IconStartPosition = Icon.localPosition;
    }

}
