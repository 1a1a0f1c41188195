/*
 * Answers placement questions against 2D physics in the scene, and is reachable through the static
 * Instance that Awake sets. Awake turns the points of the "grid" PolygonCollider2D into segments,
 * one for every pair of points, and collects the GridItem of every child under hallScene/road.
 * IsFloorSapce raycasts each segment, shifted to a position, and fails on any "obstacle" hit. The
 * IsHaveTaget overloads return true when a box overlaps no collider with the given tag.
 * GetSpaceLocal picks random road cells until one reports room for a given size.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class GridControl : MonoBehaviour
{
    /// <summary>
    /// One entry per pair of polygon points. For example, a 4-point polygon gives 6 entries,
    /// covering its 4 edges and 2 diagonals.
    /// </summary>
    List<GridCollerData> CollerDataArry = new List<GridCollerData>();
    /// <summary>
    /// A shared overlap buffer: each query sees at most 50 colliders, and any beyond that are
    /// ignored.
    /// </summary>
    Collider2D[] tagetArry = new Collider2D[50];
    List<GridItem> gridItemsArry = new List<GridItem>();
    public Vector2[] pointArry;
    public static GridControl Instance;
    private void Awake()
    {
        // Whichever instance runs Awake last is the one Instance refers to.
        Instance = this;
        var polygon = transform.Find("grid").GetComponent<PolygonCollider2D>();
        pointArry = polygon.points;
        for (int i = 0; i < pointArry.Length-1; i++)
        {
            for (int j = i+1; j < pointArry.Length; j++)
            {
                GridCollerData collerData = new GridCollerData();
                collerData.satrtPoint = pointArry[i];
                collerData.direction = pointArry[j]-pointArry[i];
                collerData.distance = Vector2.Distance(pointArry[i], pointArry[j]);
                CollerDataArry.Add(collerData);
            }
        }
        // Requires a scene object named hallScene with a child named road. Each child's GridItem,
        // or null if it has none, is added in child order.
        Transform roadRoot = GameObject.Find("hallScene").transform.Find("road");
        for (int i = 0; i < roadRoot.childCount; i++)
        {
            gridItemsArry.Add(roadRoot.GetChild(i).GetComponent<GridItem>());
        }
    }
    /// <summary>
    /// Returns true only when no segment, shifted by local, hits an obstacle-tagged collider. With
    /// fewer than two polygon points there are no segments, so the result is true.
    /// </summary>
    public bool IsFloorSapce(Vector2 local)
    {
        for (int i = 0; i < CollerDataArry.Count; i++)
        {
            if(!IsWalking(CollerDataArry[i].satrtPoint + local, CollerDataArry[i].direction, CollerDataArry[i].distance))
            {
                return false;
            }
        }
        return true;
    }
    /// <summary>
    /// Returns false as soon as an overlapped collider has the tag, and true otherwise, so true
    /// means the box is free of that tag.
    /// </summary>
    public bool IsHaveTaget(Vector2 local,Vector2 size,string tag)
    {
        // All overloads share tagetArry, so the lock stops concurrent callers from reading each
        // other's overlap results.
        lock (tagetArry)
        {
            int count = Physics2D.OverlapBoxNonAlloc(local, size, 0, tagetArry);
            for (int i = 0; i < count; i++)
            {
                if (tagetArry[i].CompareTag(tag))
                {
                    return false;
                }

            }
        }
        return true;
    }
    /// <summary>
    /// Same as above, but any one of the tags blocks the box. An empty tags array always returns
    /// true.
    /// </summary>
    public bool IsHaveTaget(Vector2 local, Vector2 size, string[] tags)
    {
        lock (tagetArry)
        {
            int count = Physics2D.OverlapBoxNonAlloc(local, size, 0, tagetArry);
            for (int i = 0; i < count; i++)
            {
                for (int j = 0,length=tags.Length; j < length; j++)
                {
                    if (tagetArry[i].CompareTag(tags[j]))
                    {
                        return false;
                    }
                }

            }
        }
        return true;
    }
    /// <summary>
    /// Same as the single-tag overload, but only colliders on the given layer mask are considered.
    /// </summary>
    public bool IsHaveTaget(Vector2 local, Vector2 size, string tag,LayerMask layer)
    {
        lock (tagetArry)
        {
            int count = Physics2D.OverlapBoxNonAlloc(local, size, 0, tagetArry, layer);
            for (int i = 0; i < count; i++)
            {
                if (tagetArry[i].CompareTag(tag))
                {
                    return false;
                }

            }
        }
        return true;
    }
    Collider2D[] hit = new Collider2D[50];
    /// <summary>
    /// Tests the axis-aligned area between two corner points and returns false if any collider in
    /// it is tagged obstacle.
    /// </summary>
    private bool IsWalking(Vector2 start,Vector2 end)
    {
        lock (hit)
        {
            int count = Physics2D.OverlapAreaNonAlloc(start, end, hit);
            for (int i = 0; i < count; i++)
            {
                if (hit[i].CompareTag("obstacle"))
                {
                    return false;
                }
            }
        }
        return true;
    }
    RaycastHit2D[] hitArry = new RaycastHit2D[20];
    
    /// <summary>
    /// The hit count from the most recent raycast, kept as a field rather than a local.
    /// </summary>
    int hit_count;
    /// <summary>
    /// Casts a ray of length dis from start. Only the first 20 hits fit in hitArry, and any
    /// obstacle among them returns false.
    /// </summary>
    private bool IsWalking(Vector2 start , Vector2 direction,float dis)
    {
        lock (hitArry)
        {
            hit_count = Physics2D.RaycastNonAlloc(start, direction, hitArry,dis);
            for (int i = 0; i < hit_count; i++)
            {
                if (hitArry[i].collider.CompareTag("obstacle"))
                {
                    return false;
                }
            }
        }
        return true;
    }
    public Vector3 GetCatSpaceLocal()
    {
        return GetSpaceLocal(new Vector2(3, 3));
    }
    /// <summary>
    /// Draws road cells at random without repeating any, until one reports room for size, and
    /// returns that cell's ItemPosition. If no cell qualifies, or there are no cells, it returns
    /// the default (0, 0, 1).
    /// </summary>
    public Vector3 GetSpaceLocal(Vector2 size)
    {
        List<int> untriedIndexes = new List<int>();
        for (int i = 0,length= gridItemsArry.Count; i < length; i++)
        {
            untriedIndexes.Add(i);
        }
        Vector3 target = new Vector3(0, 0, 1);
        // i counts the untried indexes. Random.Range with ints excludes its upper bound, so each
        // draw picks among the i remaining entries.
        for (int i = untriedIndexes.Count; i > 0;)
        {
            int index = untriedIndexes[UnityEngine.Random.Range(0, i)];
            var item = gridItemsArry[index];
            if (item.IsWalking(size))
            {
                target = item.ItemPosition.position;
                break;
            }
            // Removing by value works here because every index appears only once in the list.
            untriedIndexes.Remove(index);
            i--;
            if (i <= 0)
            {
                Debug.Log("没有空位");
            }
        }
        return target;
    }
}
/// <summary>
/// One polygon segment: a start point in the collider's local space, the unnormalized vector to the
/// other point, and that vector's length.
/// </summary>
public class GridCollerData
{
    public Vector2 satrtPoint;
    public Vector2 direction;
    public float distance;
}
