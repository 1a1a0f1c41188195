/*
 * Component with an empty Start; it adds no behavior to its object.
 */
using UnityEngine;

public class ArrangementThemeItem : MonoBehaviour
{
    void Start()
    {
    }
}
