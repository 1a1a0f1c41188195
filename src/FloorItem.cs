/*
 * Reports whether one layout cell is free for placement. GetStatus picks a check by gridType, asks
 * GridControl about the parent's position, and caches the outcome in status: 0 when the check
 * passes, 1 when it fails. The GameObject and Transform accessors fetch their component on first
 * use and keep it.
 */
using UnityEngine;

public class FloorItem : MonoBehaviour
{
	protected GameObject _itemGameobject;
	protected Transform _itemTransform;
	protected Transform _itemParent;
	/// <summary>
	/// Keeps its previous value when gridType matches no case, because the default branch returns
	/// false without writing it.
	/// </summary>
	protected int _status;
    public string gridType;
    public int status
    {
		get 
		{
			return _status;
		}
	}
    public GameObject itemGameobject
    {
        get
        {
            if (_itemGameobject == null)
            {
                _itemGameobject = gameObject;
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
                _itemTransform = transform;
            }
            return _itemTransform;
        }
    }

    /// <summary>
    /// Cached on first read, so a later re-parenting of this cell is not reflected here.
    /// </summary>
    public Transform itemParent
    {
        get
        {
            if (_itemParent == null)
            {
                _itemParent = transform.parent;
            }
            return _itemParent;
        }
    }
	 public  bool GetStatus()
    {
        switch (gridType)
        {
            case "floor":
               return GetStatusFloor();
                
            case "leftWall":
                return GetStatusWall();
               
            case "rightWall":
                return GetStatusWall();
               
            case "furniture":
                return GetStatusFurniture();
               
            default:
                return false;
        }

    }
    private bool GetStatusFloor()
    {
        if (GridControl.Instance.IsFloorSapce(itemParent.position))
        {
            _status = 0;
            return true;
        }
        else
        {
            _status = 1;
            return false;
        }
    }
    private bool GetStatusWall()
    {
        // Wall cells pass when GridControl finds an obstacleGrid target in a 0.3 by 0.3 box on the
        // Grid layer. Furniture cells below use the same test with obstacle_furniture and no layer
        // mask.
        if (GridControl.Instance.IsHaveTaget(itemParent.position, new Vector2(0.3f, 0.3f), "obstacleGrid", 1 << LayerMask.NameToLayer("Grid")))
        {
            _status = 0;
            return true;
        }
        else
        {
            _status = 1;
            return false;
        }
    }
    private bool GetStatusFurniture()
    {
        if (GridControl.Instance.IsHaveTaget(itemParent.position, new Vector2(0.3f, 0.3f), "obstacle_furniture"))
        {
            _status = 0;
            return true;
        }
        else
        {
            _status = 1;
            return false;
        }
    }
}
