/*
 * Marks one footprint cell of a furniture piece as placeable or not. GetStatus probes the Grid
 * layer under the cell's parent for layout cells tagged with the owning FurnitureControl's
 * gridType, and succeeds when any of them reports free. Setting IsTrue paints the sprite green or
 * red. Init resolves references lazily and finds the FurnitureControl six parents up.
 */
using UnityEngine;
using DG.Tweening;
public class FurnitureGrid : MonoBehaviour
{
    private bool _IsTrue;
    public bool IsTrue	
    {
		get
		{
			return _IsTrue;
		}
		set
		{
			_IsTrue=value;
			GridState();
		}
	}
    protected GameObject _itemGameobject;
    protected Transform _itemTransform;
    protected Transform _itemParent;
    public GameObject itemGameobject
    {
        get
        {
            if (_itemGameobject == null)
            {
                Init();
            }
            return _itemGameobject;
        }
    }
    public Transform itemTransform
    {
        get
        {
            if (_itemTransform == null)
            {
                Init();
            }
            return _itemTransform;
        }
    }

    public Transform itemParent
    {
        get
        {
            if (_itemParent == null)
            {
                Init();
            }
            return _itemParent;
        }
    }
    private FurnitureControl _control;
    public FurnitureControl control
    {
        get
        {
            if (_control == null)
            {
                Init();
            }
            return _control;
        }
    }
    private SpriteRenderer Icon;
    Collider2D[] arry = new Collider2D[20];
    FloorItem itemGrid;
    public int count { get; set; }
    /// <summary>
    /// Also fills Icon. GetStatus reads itemParent before IsTrue is set, so Init has run before
    /// GridState uses Icon.
    /// </summary>
    private  void Init()
    {
        _control = transform.parent.parent.parent.parent.parent.parent.GetComponent<FurnitureControl>();
        _itemGameobject = gameObject;
        _itemTransform = transform;
        _itemParent = transform.parent;
        Icon = itemGameobject.GetComponent<SpriteRenderer>();
    }
    public bool  GetStatus()
    {
       // Reads at most 20 colliders in a 0.2 box. The first matching cell that passes ends the
       // search, and no passing match leaves the cell red.
       count= Physics2D.OverlapBoxNonAlloc(itemParent.position, new Vector2(0.2f, 0.2f), 0, arry, 1 << LayerMask.NameToLayer("Grid"));
        for (int i = 0; i < count; i++)
        {
            if (arry[i].CompareTag(control.gridType)) {
                itemGrid = arry[i].GetComponent<FloorItem>();
                if (itemGrid.GetStatus()) {
                    IsTrue = true;
                    return IsTrue;
                }
            }
        }
        IsTrue = false;
        return IsTrue;
    }
    private void GridState() {
        if (_IsTrue)
        {
            Icon.color = Color.green;
        }
        else
        {
            Icon.color = Color.red;
        }
    }
}
