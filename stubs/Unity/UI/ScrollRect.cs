// Stand-in for UnityEngine.UI's ScrollRect and CanvasScaler (the Unity engine is not available here).
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    // Nothing scrolls here; it only keeps its content.
    public class ScrollRect : UIBehaviour
    {
        RectTransform contentField;

        // The child "Viewport/Content", as in a default scroll view.
        public RectTransform content
        {
            get
            {
                if (contentField == null)
                {
                    contentField = transform.Find("Viewport/Content") as RectTransform;
                }
                return contentField;
            }
        }
    }

    public class CanvasScaler : UIBehaviour
    {
        public float matchWidthOrHeight { get; set; }
    }
}
