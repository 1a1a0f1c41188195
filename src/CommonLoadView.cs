/*
 * Loading view built from the common load prefab; its scene ID always reads as SCENE_HALL, because
 * the getter ignores any value given to the setter.
 */
using UnityEngine;

using UnityEngine.UI;

public class CommonLoadView : UIView
{
   
    public override ESceneID UISceneID
    {
        get
        {
            return ESceneID.SCENE_HALL;
        }
        set
        {
            base.UISceneID = value;
        }
    }

    public override void OnInit()
    {
        viewRoot = LaunchUIView("Prefab/UI/Common/CommonLoadView");
    }

    public override void LoadUI()
    {
        viewRootCache = Resources.Load<GameObject>("Prefab/UI/Common/CommonLoadView");
    }


    public override void OnDestroy()
    {
        base.OnDestroy();
    }

    
}
