/*
 * Tracks one area the hand is touching, with a countdown that starts at one second.
 */
using System.Collections.Generic;
using UnityEngine;

public class AreaItem
{

    private List<AreaItem> arry;
    public GameObject target;

    private float MaxTime = 1f;
    private float currentTime = 1f;
    public float CurrentTime
    {
        get
        {
            return currentTime;
        }
        set
        {
            currentTime = value;
            // At zero or below, the item removes itself from the list passed to its constructor.
            if (currentTime <= 0)
            {
                arry.Remove(this);
            }
        }
    }

    public AreaItem(List<AreaItem> arry, GameObject target)
    {
        this.arry = arry;
        this.target = target;
    }

    public void ResetTime()
    {
        currentTime = MaxTime;
    }

}
