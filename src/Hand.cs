/*
 * Records which registered areas the dragged hand object enters, sharing both lists with
 * HandButton through Init, which must run before any trigger event.
 */
using System.Collections.Generic;
using UnityEngine;

public class Hand : MonoBehaviour {

    private List<AreaItem> areaList;
    private List<GameObject> AreaList;

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (AreaList.Contains(collision.gameObject))
        {
            // Re-entering an area that is already listed refreshes its countdown instead of adding
            // a duplicate.
            AreaItem areaItem = areaList.Find(p => p.target.Equals(collision.gameObject));
            if (areaItem == null)//list里没有
            {
                areaList.Add(new AreaItem(areaList, collision.gameObject));
            }
            else
            {
                areaItem.ResetTime();
            }
        }
    }

    public void Init(List<AreaItem> areas, List<GameObject> gameObjects)
    {
        areaList = areas;
        AreaList = gameObjects;
    }
}
