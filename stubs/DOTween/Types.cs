// Stand-in for DOTween's enums, callback delegate, plugin option structs and path type (DOTween is not available here).
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public enum Ease
    {
        Unset,
        Linear,
        InSine
    }

    public enum PathType
    {
        Linear,
        CatmullRom
    }

    public enum PathMode
    {
        Ignore,
        Full3D,
        TopDown2D,
        Sidescroller2D
    }

    public enum ScrambleMode
    {
        None,
        All,
        Uppercase,
        Lowercase,
        Numerals,
        Custom
    }
}

namespace DG.Tweening.Plugins.Options
{
    public struct VectorOptions { }
    public struct FloatOptions { }
    public struct ColorOptions { }
    public struct StringOptions { }
    public struct PathOptions { }
}

namespace DG.Tweening.Plugins.Core.PathCore
{
    // The way points of a DOPath tween; the stand-in walks them in straight lines (CatmullRom included).
    public class Path
    {
        public Vector3[] wps;

        public Path(Vector3[] wps)
        {
            this.wps = wps;
        }

        // Point at fraction t of the polyline start -> wps[0] -> wps[1] ..., by length.
        internal Vector3 Evaluate(Vector3 start, float t)
        {
            float total = 0f;
            Vector3 prev = start;
            foreach (Vector3 p in wps)
            {
                total += (p - prev).magnitude;
                prev = p;
            }
            float left = t * total;
            prev = start;
            foreach (Vector3 p in wps)
            {
                float len = (p - prev).magnitude;
                if (left <= len && len > 0f)
                {
                    return prev + (p - prev) * (left / len);
                }
                left -= len;
                prev = p;
            }
            return prev;
        }
    }
}
