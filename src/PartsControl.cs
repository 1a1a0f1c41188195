/*
 * Manages furniture placed on top of another piece of furniture's parts area. It lazily finds its
 * owning FurnitureControl three levels up and its model child. AddModel moves a FurnitureControl's
 * view under model, disables its SpriteItem and orders the tracked items by Icon height to set
 * their depth. RemoveModel moves a view back to FurnitureMagage.Instance.FurnitureScene. State
 * raises or lowers the area and changes the Icon sort orders of the tracked items.
 */
using System.Collections.Generic;
using UnityEngine;

public class PartsControl : MonoBehaviour
{
    FurnitureControl _control;
    Transform _model;
    Transform _itemTransform;
    /// <summary>
    /// Each lazy property calls Init when its own backing field is null, and Init sets all three
    /// fields together.
    /// </summary>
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
    public Transform model
    {
        get
        {
            if (_model == null)
            {
                Init();
            }
            return _model;
        }
    }
    public int FurnitureId
    {
        get
        {
            // Read from the owning FurnitureControl's furnitureMessage. It throws if that control
            // or its message is missing.
            return control.furnitureMessage.furnitureid;
        }
    }
    public int id
    {
        get
        {
            return control.furnitureMessage.id;
        }
    }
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
    /// <summary>
    /// The furniture currently attached through AddModel, kept sorted by Icon height.
    /// </summary>
    List<FurnitureControl> list = new List<FurnitureControl>();
    void Init()
    {
        // Parts sits at Root/PanelControl/Parts, so three parents up is the furniture model object
        // that carries the owning FurnitureControl.
        _control= transform.parent.parent.parent.GetComponent<FurnitureControl>();
        _model= transform.Find("model");
        _itemTransform = transform;
    }
    //回收所有家具
    public void RecyclingFurniture()
    {
        // Loops until model has no children, calling OnCancelBtnClick on the first child each
        // time. That call must detach the child, or the loop does not end. A child without a
        // FurnitureControl throws.
        while (model.childCount>0)
        {
            model.GetChild(0).GetComponent<FurnitureControl>().OnCancelBtnClick();
        }
    }
    //重置
    public void ResetPart()
    {
      
        // Hands every tracked furniture object back to FurnitureMagage, then forgets them.
        // Children of model that are not in list are left alone.
        for (int i = 0,length= list.Count; i < length; i++)
        {
            FurnitureMagage.Instance.RecyclingFurnitureModel(list[i].view.gameibject);
        }
        list.Clear();
    }
    public void State(bool isTrue)
    {
        if (isTrue)
        {
            // True lifts the area 0.3 units and puts the tracked Icons at sort order 12. False
            // returns the area to 0 and the orders to 4, the same order AddModel assigns.
            itemTransform.localPosition = new Vector2(0f,0.3f);
        }
        else
        {
            itemTransform.localPosition = new Vector2(0f, 0f);
        }
        for (int i = 0, length = list.Count; i < length; i++)
        {
            if (isTrue)
            {
                list[i].view.IconSpriteRenderer.sortingOrder = 12;
            }
            else
            {
                list[i].view.IconSpriteRenderer.sortingOrder = 4;
            }
        }
    }
    public void AddModel(FurnitureControl furniture)
    {
        // Adding furniture that is already tracked does nothing.
        if(list.Contains(furniture))
        {
            return;
        }
        furniture.view.transform.SetParent(model);
        if (furniture.view.spriteItem!=null)
        {
            furniture.view.spriteItem.enabled = false;
        }
        furniture.view.IconSpriteRenderer.sortingOrder = 4;
        list.Add(furniture);
        // Sorts by world y, highest first. For example, items at y 2, 1 and 0 get Icon z values of
        // -0.0001, -0.0002 and -0.0003, so lower items sit at more negative z.
        list.Sort(delegate (FurnitureControl x,FurnitureControl y) {
            return -x.view.Icon.position.y.CompareTo(y.view.Icon.position.y);
        });
        for (int i = 0,length= list.Count; i < length; i++)
        {
            Vector2 pos = list[i].view.Icon.localPosition;
            list[i].view.Icon.localPosition = new Vector3(pos.x, pos.y, -(i+1)*0.0001f);
        }
    }
    public void RemoveModel(FurnitureControl furniture)
    {
        if (!list.Contains(furniture))
        {
            return;
        }
        // The world position is saved and reapplied as a Vector2, which sets the view's z to 0.
        Vector2 pos = furniture.view.transform.position;
        furniture.view.transform.SetParent(FurnitureMagage.Instance.FurnitureScene);
        furniture.view.transform.position = pos;
        if (furniture.view.spriteItem != null)
        {
            // Re-enabling fires OnEnable, which registers the SpriteItem with SpriteSortManage
            // again.
            furniture.view.spriteItem.enabled = true;
        }
        list.Remove(furniture);
    }
}
