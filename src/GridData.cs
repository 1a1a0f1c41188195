/*
 * Per-object grid settings: two type codes and a size, each defaulting to 1.
 */
using UnityEngine;


public class GridData : MonoBehaviour
{
    public int FurnitureType = 1;//家具类型
    public int gridType = 1;//地板要求
    public Vector2 data = new Vector2(1,1);
}
