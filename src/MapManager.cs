/*
 * Switches the visible map by theme id. Ids 21001, 21002 and 21003 map to MapList indexes 0, 1 and
 * 2. A switch hides the current map, shows the new one and asks CatModelManager to reposition the
 * cats. Any other id, or the id already in use, is ignored.
 */
using System.Collections.Generic;
using UnityEngine;

public class MapManager : MonoBehaviour
{
    public List<GameObject> MapList;
    /// <summary>
    /// Starts at 21001, so MapList[0] is treated as the active map until the first switch.
    /// </summary>
    int currentThemeId = 21001;      //以键值分别记录主题任务ID，默认务房ID
    public static MapManager Instance;

    void Awake()
    {
        Instance = this;
    }

    public void SetCurrentMap(int themeId)
    {
        if (themeId == 21001   //务房
            || themeId == 21002 //庭院
            || themeId == 21003    //牧场
            )
        {
            if (themeId != currentThemeId)
            {
                MapList[currentThemeId - 21001].SetActive(false);
                currentThemeId = themeId;
                MapList[currentThemeId - 21001].SetActive(true);
                CatModelManager.Instance.ChangeMapSetCatPos();
            }
        }
    }

    public int GetCurrentThmeID()
    {
        return currentThemeId;
    }
}
