/*
 * Marks one grid cell as walkable or blocked. It asks GridControl about a box at the cell's
 * position and the tags obstacle and FurnitureIcon. When IsHaveTaget returns true, the cell is
 * recorded as 0 and reported walkable; otherwise it is recorded as 1. Each IsWalking call
 * recomputes and stores the result.
 */
using UnityEngine;

public class GridItem : MonoBehaviour
{
    //0可行走 1障碍
    private int _roadState;
    public int roadState
    {
        get
        {
            return _roadState;
        }
        set
        {
            _roadState = value;
        }
    }

    private Transform _ItemPosition;
    public Transform ItemPosition
    {
        get
        {
            // Caches the transform on first use.
            if (_ItemPosition == null)
            {
                _ItemPosition = transform;
            }
            return _ItemPosition;
        }
    }

    private string[] tagArry = new string[] { "obstacle", "FurnitureIcon" };
    public bool IsWalking()
    {
        //单格子占位是0.7大小
        if (GridControl.Instance.IsHaveTaget((Vector2)ItemPosition.position, new Vector2(0.5f,0.5f), tagArry))
        {
            _roadState = 0;
            return true;
        }
        else
        {
            _roadState = 1;
            return false;
        }
    }

    /// <summary>
    /// Same check as above, but with a caller-given box size instead of 0.5 by 0.5.
    /// </summary>
    public bool IsWalking(Vector2 size)
    {
        //单格子占位是0.7大小
        if (GridControl.Instance.IsHaveTaget((Vector2)ItemPosition.position, size, tagArry))
        {
            _roadState = 0;
            return true;
        }
        else
        {
            _roadState = 1;
            return false;
        }
    }
}
