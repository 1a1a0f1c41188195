// Stand-in for UnityEngine's Camera, Canvas, CanvasGroup, Renderer and SpriteRenderer: nothing is drawn (the Unity engine is not available here).
namespace UnityEngine
{
    // A camera looking along +z. Orthographic (here unless set otherwise), screen pixels map linearly to world units
    // around its position; perspective (Unity's default), they shrink with the depth from it by its fieldOfView.
    public class Camera : Behaviour
    {
        public bool orthographic { get; set; } = true;
        public float fieldOfView { get; set; } = 60f;
        public float orthographicSize { get; set; } = 5f;
        public RenderTexture targetTexture { get; set; }

        // The first enabled camera tagged MainCamera.
        public static Camera main
        {
            get
            {
                foreach (GameObject go in Engine.objects)
                    if (go.activeInHierarchy && go.tag == "MainCamera")
                        foreach (Component c in go.components)
                            if (c is Camera cam && cam.enabledField && !cam.destroyed) return cam;
                return null;
            }
        }

        int pixelWidth => targetTexture != null ? targetTexture.width : Screen.width;
        int pixelHeight => targetTexture != null ? targetTexture.height : Screen.height;

        // World units per pixel at a depth from the camera.
        float UnitsPerPixel(float depth) =>
            (orthographic ? orthographicSize : depth * (float)System.Math.Tan(fieldOfView * Mathf.Deg2Rad / 2f)) * 2f / pixelHeight;

        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            Vector3 c = transform.position;
            float unitsPerPixel = UnitsPerPixel(p.z - c.z);
            return new Vector3((p.x - c.x) / unitsPerPixel + pixelWidth / 2f, (p.y - c.y) / unitsPerPixel + pixelHeight / 2f, p.z - c.z);
        }

        public Vector3 ScreenToWorldPoint(Vector3 s)
        {
            Vector3 c = transform.position;
            float unitsPerPixel = UnitsPerPixel(s.z);
            return new Vector3(c.x + (s.x - pixelWidth / 2f) * unitsPerPixel, c.y + (s.y - pixelHeight / 2f) * unitsPerPixel, c.z + s.z);
        }

        public Vector3 ScreenToViewportPoint(Vector3 s) => new Vector3(s.x / pixelWidth, s.y / pixelHeight, s.z);
        public Vector3 ViewportToScreenPoint(Vector3 v) => new Vector3(v.x * pixelWidth, v.y * pixelHeight, v.z);
        public Vector3 WorldToViewportPoint(Vector3 p) => ScreenToViewportPoint(WorldToScreenPoint(p));
        public Vector3 ViewportToWorldPoint(Vector3 v) => ScreenToWorldPoint(ViewportToScreenPoint(v));

        public void Render() { }
    }

    public class Canvas : Behaviour
    {
        public Camera worldCamera { get; set; }
        public int sortingOrder { get; set; }
    }

    public class CanvasGroup : Behaviour
    {
        public float alpha { get; set; } = 1f;
    }

    public class Renderer : Component
    {
        public int sortingOrder { get; set; }
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }
        public Color color { get; set; } = Color.white;
        public bool flipX { get; set; }
    }
}
