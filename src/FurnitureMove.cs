/*
 * Drags a piece of furniture with the pointer and snaps it to matching grid cells. OnBeginDrag
 * records the grab offset and the current facing, and stops camera movement. OnDrag moves the
 * hidden moveItem under the pointer, then tests each footprint offset in
 * control.startGridLocalPosion against nearby Grid-layer cells. The first hit places Root on that
 * cell; if nothing matches, Root simply follows moveItem. OnEndDrag asks control.IsPutDown whether
 * the spot is accepted, then either commits Root's position to the whole model or resets it and
 * restores the facing. Finally it re-enables camera movement.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using System.Collections.Generic;
using System;

public class FurnitureMove : MonoBehaviour,IBeginDragHandler,IDragHandler,IEndDragHandler
{
    Camera _camera;
    /// <summary>
    /// Fetched lazily from FurnitureMagage.Instance.sceneCamera, and fetched again whenever the
    /// cached value is null.
    /// </summary>
    Camera camera
    {
        get
        {
            if (_camera == null)
            {
                _camera = FurnitureMagage.Instance.sceneCamera;
            }
            return _camera;
        }
    }
    Transform _cameraPos;
    public Transform cameraPos
    {
        get
        {
            if (_cameraPos == null)
            {
                _cameraPos = camera.transform;
            }
            return _cameraPos;
        }
    }
    /// <summary>
    /// A fixed buffer for the overlap query: OverlapBoxNonAlloc fills at most 10 colliders, and any
    /// further overlaps are dropped.
    /// </summary>
    Collider2D[] collidersArry = new Collider2D[10];
    List<FloorItem> currentArry = new List<FloorItem>();
    public PartsControl currentPartsControl;
    Vector3 startPoint;
    Transform rootItem;
    FurnitureControl control;
    bool IsForward;
    Vector2 offset;
    Vector2 lastLocal;
    Vector2 nowLocal;
    bool IsSpace;
    int count;
    void Start()
    {
        // Walks up four parents, from Move to UI, PanelControl, Root and then the model object,
        // which matches the paths used in FurnitureModelView. The FurnitureControl must sit on
        // that model object.
        rootItem = transform.parent.parent.parent.parent;
        control = rootItem.GetComponent<FurnitureControl>();
        startPoint = control.view.moveItem.position;
    }
    public void OnBeginDrag(PointerEventData eventData)
    {
        startPoint = control.view.moveItem.position;
        FurnitureMagage.Instance.IsCameraMove = false;
        IsForward = control.IsForward;
        // The grab offset between the click point and moveItem. OnDrag subtracts it, so the item
        // keeps its position relative to the pointer instead of jumping its origin under the
        // cursor.
        offset = control.view.clickTransform.position - control.view.moveItem.position;
    }
    public void OnDrag(PointerEventData eventData)
    {
        if(FurnitureMagage.Instance.IsCameraMove)
        {
            FurnitureMagage.Instance.IsCameraMove = false;
        }
        // The depth is set to the camera's distance along z, so for a camera at z = -10 the depth
        // is 10 and the world point lands on the z = 0 plane.
        var pos = new Vector3(Input.mousePosition.x, Input.mousePosition.y, -cameraPos.position.z);
        nowLocal = camera.ScreenToWorldPoint(pos);
        control.view.moveItem.position = nowLocal - offset;
        
        // Snapping only runs when the pointer's world position has changed since the previous drag
        // event.
        if (lastLocal != nowLocal)
        {
            control.RotatingSet();
            IsSpace = false;
            // Tries each footprint offset added to moveItem's position. The first offset that
            // finds an accepted cell has already moved Root inside ResetPosion, and the search
            // stops there.
            for (int i = 0,length = control.startGridLocalPosion.Length; i < length; i++)
            {
                if (ResetPosion(control.startGridLocalPosion[i] + (Vector2)control.view.moveItem.position))
                {
                    IsSpace = true;
                    break;
                }
            }
            // No cell matched, so Root follows moveItem freely. Only x and y are copied, which
            // sets z to 0.
            if(!IsSpace)
            {
                control.view.Root.position = (Vector2)control.view.moveItem.position;
            }
        }
        lastLocal = nowLocal;
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        // Accepted: the model takes Root's world position. Root and moveItem then return to local
        // zero, so Root ends up where it was placed.
        if(control.IsPutDown())
        {
            control.view.transform.position = control.view.Root.position;
            control.view.Root.localPosition = Vector2.zero;
            control.view.moveItem.localPosition = Vector2.zero;
        }
        else
        {
            // Rejected: both children return to the model's origin, and the facing saved at drag
            // start is restored.
            control.view.moveItem.localPosition = Vector2.zero;
            control.view.Root.localPosition = Vector2.zero;
            control.IsForward = IsForward;
        }
        FurnitureMagage.Instance.IsCameraMove = true;
    }
    /// <summary>
    /// Looks for Grid-layer colliders inside a 0.2 × 0.2 box at local whose tag is in
    /// control.tagArry. It takes the nearest one, stores its tag in control.gridType and shifts
    /// Root by the probe's distance to that cell's itemParent. When nothing matches, it returns
    /// false and changes nothing.
    /// </summary>
    public bool ResetPosion(Vector2 local)
    {
        currentArry.Clear();
        count=Physics2D.OverlapBoxNonAlloc(
            local,
            new Vector2(0.2f,0.2f),
            0,
            collidersArry,
            1<<LayerMask.NameToLayer("Grid"));
        for (int i = 0; i < count; i++)
        {
            for (int j = 0,length= control.tagArry.Length; j < length; j++)
            {
                if(collidersArry[i].CompareTag(control.tagArry[j]))
                { 
                    currentArry.Add(collidersArry[i].GetComponent<FloorItem>());
                }
            }
        }
        if (currentArry.Count>0)
        {
            ArrySort(local);
            control.gridType = currentArry[0].tag;
            if (control.gridType == "furnitureGrid")
            {
                // On another furniture's grid, the host PartsControl is found three parents above
                // the cell's itemParent. On any other tag it is cleared.
                currentPartsControl = currentArry[0].itemParent.parent.parent.GetComponent<PartsControl>();
            }
            else
            {
                currentPartsControl = null;
            }
            // For example, a probe at (1.1, 2.0) and a cell at (1.0, 2.0) give a difference of
            // (0.1, 0), so Root is placed 0.1 to the left of moveItem.
            Vector2 difference = local - (Vector2)currentArry[0].itemParent.position;
            control.view.Root.position = (Vector2)control.view.moveItem.position- difference;
            return true;
        }
        else
        {
            return false;
        }
    }
    /// <summary>
    /// Orders the candidates nearest first, by distance from local to each cell's itemTransform
    /// position.
    /// </summary>
    void ArrySort(Vector2 local)
    {
        currentArry.Sort(delegate (FloorItem x,FloorItem y) {
            float xDis = Vector2.Distance(local, x.itemTransform.position);
            float yDis = Vector2.Distance(local, y.itemTransform.position);
            return xDis.CompareTo(yDis);
        });
    }
}
