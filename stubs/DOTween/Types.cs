// Stand-in for DOTween's enums, callback delegate and path (DOTween is not available here).
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public enum Ease
    {
        Linear,
        InSine
    }

    public enum PathType
    {
        Linear,
        CatmullRom
    }

}

// DialogMsgVO.cs imports this namespace and uses nothing from it (DOTween's option structs); a type must exist for the namespace to.
namespace DG.Tweening.Plugins.Options
{
    internal struct NoOptions { }
}

namespace DG.Tweening.Plugins.Core.PathCore
{
    // The way points of a DOPath tween; the stand-in walks them in straight lines (CatmullRom included).
    internal class Path
    {
        private readonly Vector3[] wps;

        internal Path(Vector3[] wps)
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
