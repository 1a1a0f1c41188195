// Stand-in for UnityEngine.UI's graphics: Graphic, Image, RawImage, Text, VertexHelper (the Unity engine is not available here).
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    // Nothing is drawn here; a graphic only keeps its values.
    [RequireComponent(typeof(RectTransform))]
    public abstract class Graphic : UIBehaviour
    {
        public virtual Color color { get; set; } = Color.white;

        protected bool useLegacyMeshGeneration { get; set; }

        public RectTransform rectTransform
        {
            get { return transform as RectTransform; }
        }

        protected virtual void OnPopulateMesh(VertexHelper vh)
        {
            vh.Clear();
        }
    }

    // No mesh is built here, so there is nothing to hold.
    public class VertexHelper
    {
        public void Clear()
        {
        }
    }

    public class Image : Graphic
    {
        Sprite overrideSpriteField;
        float fill = 1f;

        public Sprite sprite { get; set; }

        // The sprite shown: the override when set, otherwise sprite.
        public Sprite overrideSprite
        {
            get { return overrideSpriteField != null ? overrideSpriteField : sprite; }
            set { overrideSpriteField = value; }
        }

        public float fillAmount
        {
            get { return fill; }
            set { fill = Mathf.Clamp01(value); }
        }

        // Sizes the rect to the shown sprite's pixel size.
        public virtual void SetNativeSize()
        {
            Sprite s = overrideSprite;
            if (s != null)
            {
                rectTransform.sizeDelta = new Vector2(s.rect.width, s.rect.height);
            }
        }

        public virtual bool IsRaycastLocationValid(Vector2 screenPoint, Camera eventCamera)
        {
            return true;
        }
    }

    public class RawImage : Graphic
    {
        public Texture texture { get; set; }
    }

    public class Text : Graphic
    {
        string textField = "";

        public virtual string text
        {
            get { return textField; }
            set { textField = value ?? ""; }
        }

        public int fontSize { get; set; } = 14;
    }
}
