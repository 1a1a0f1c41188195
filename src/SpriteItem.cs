/*
 * Registers itself with SpriteSortManage under key while it is enabled, and removes itself when
 * disabled. The manager calls SetLoc_z to set its depth. SetLoc_z writes the new z to this
 * transform and to each transform in arry, keeping their x and y.
 */
using System.Collections.Generic;
using UnityEngine;

public class SpriteItem : MonoBehaviour
{
    public int key;
    Transform _Item;
    public Transform Item
    {
        get
        {
            if(_Item==null)
            {
                _Item = transform;
            }
            return _Item;
        }
    }
    /// <summary>
    /// Optional extra transforms that receive the same z. When it is null or empty, only this
    /// object moves.
    /// </summary>
    public List<Transform> arry { get; set; }

    private void OnEnable()
    {
        SpriteSortManage.instance.RegisteredSprite(key, this);
    }
    private void OnDisable()
    {
        SpriteSortManage.instance.RemoveSprite(key, this);
    }
    public void SetLoc_z(float z)
    {
        var loc= Item.localPosition;
        Item.localPosition = new Vector3(loc.x, loc.y, z);
        if (arry!=null&& arry.Count>0)
        {
            for (int i = 0,length= arry.Count; i < length; i++)
            {
                Vector3 temp= arry[i].localPosition;
                arry[i].localPosition = new Vector3(temp.x, temp.y, z);
            }
        }    
    }
}
