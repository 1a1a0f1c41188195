/*
 * An Image that draws nothing, because its mesh is cleared, yet still receives raycasts, accepting
 * only points inside the PolygonCollider2D on the same object. With no event camera, the screen
 * point is tested against the collider directly. Otherwise it is converted to world space at the
 * camera's z distance first.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class UIPolygon : Image
{
    PolygonCollider2D _polygon;
    Camera _camera;
    Transform _cameraTransform;
    PolygonCollider2D polygon
    {
        get
        {
            if (_polygon==null)
            {
                _polygon = gameObject.GetComponent<PolygonCollider2D>();
            }
            return _polygon;
        }
    }
    protected UIPolygon()
    {
        // Makes Graphic use the VertexHelper version of OnPopulateMesh, which the override below
        // keeps empty.
        useLegacyMeshGeneration = true;
    }
    protected override void OnPopulateMesh(VertexHelper vh)
    {
        vh.Clear();
    }
    public override bool IsRaycastLocationValid(Vector2 screenPoint, Camera eventCamera)
    {
        if (eventCamera == null)
        {
            return polygon.OverlapPoint(screenPoint);
        }
        // The camera's transform is cached, and refreshed only when a different event camera
        // arrives.
        if (_camera!= eventCamera)
        {
            _camera = eventCamera;
            _cameraTransform = eventCamera.transform;
        }
        var pos = new Vector3(screenPoint.x, screenPoint.y, -_cameraTransform.position.z);
        return polygon.OverlapPoint(eventCamera.ScreenToWorldPoint(pos));
    }
}
