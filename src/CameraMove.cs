/*
 * Pans and zooms a camera from touch drags, two-finger pinches and, when useMouse is set, the
 * mouse. Update turns input into changes to two shared values: the pivot m_CameraOffset and the
 * zoom distance. LateUpdate then clamps the pivot, places a target distance units behind it along
 * the camera's forward axis, and eases the camera toward that target each frame. Update ignores
 * all input while any view in a listed set of UI views is open, or while FurnitureMagage reports
 * that camera movement is off.
 */
using UnityEngine;

public class CameraMove : MonoBehaviour
{
    #region Camera 移动视角 变量声明

    /// <summary>
    /// Zoom distance: how far behind the pivot the camera sits along its forward axis. Pinch and
    /// wheel keep it between minDistance and maxDistance, and LateUpdate also uses it to widen the
    /// pan limits.
    /// </summary>
    public float distance = 30;
    public float scaleFactor = 2f;
    public float maxDistance = 40;
    public float minDistance = 1;
    public bool useMouse = true;

    private Vector2 oldPosition1;
    private Vector2 oldPosition2;

    /// <summary>
    /// Screen point of the previous drag sample. MoveCamera measures each step from it and then
    /// stores the new point, so it must be seeded on touch-down, or the first step would jump.
    /// </summary>
    private Vector2 lastSingleTouchPosition;

    public float xMin = -7f;
    public float xMax = 7f;
    public float zMin = -100f;
    public float zMax = 100f;
    public float yMin = -10f;
    public float yMax = 10f;
    private Vector3 m_CameraOffset;

    private Camera m_Camera;
    private bool m_IsSingleFinger;
    private bool isCanControl = true;
    private bool isOutPutLog;
    public int moveSpeed = 30;
    #endregion

    #region  MonoBehaviour Start函数

    void Start()
    {
        m_Camera = GetComponent<Camera>();
        m_CameraOffset = m_Camera.transform.position;
    }

    #endregion


    #region Camera移动视角 函数

    //求角度
    float GetXToZAngle(float x, float y)
    {
        return Mathf.Atan(x / y) * 180 / Mathf.PI;
    }

    void Update()
    {
        if (UIManager.Instance.CurrentOpenUIViewID == UIViewID.MAIL_VIEW ||
            UIManager.Instance.CurrentOpenUIViewID == UIViewID.PERSONMSG_VIEW ||
            UIManager.Instance.CurrentOpenUIViewID == UIViewID.SIGN_VIEW ||
            UIManager.Instance.CurrentOpenUIViewID == UIViewID.LOTTERY_VIEW ||
            UIManager.Instance.CurrentOpenUIViewID == UIViewID.TASK_VIEW ||
            UIManager.Instance.CurrentOpenUIViewID == UIViewID.SETTING_VIEW ||
            UIManager.Instance.CurrentOpenUIViewID == UIViewID.GETCATCOIN_VIEW ||
            UIManager.Instance.CurrentOpenUIViewID == UIViewID.GUIDE_VIEW ||
            UIManager.Instance.CurrentOpenUIViewID == UIViewID.INTERACTIVE_VIEW ||
            UIManager.Instance.CurrentOpenUIViewID == UIViewID.FEEDBACK_VIEW ||
            UIManager.Instance.CurrentOpenUIViewID == UIViewID.PARTTIME_VIEW ||
            UIManager.Instance.CurrentOpenUIViewID == UIViewID.PERSONAPPLY_VIEW ||
            UIManager.Instance.CurrentOpenUIViewID == UIViewID.ABOUTAPP_VIEW ||
            UIManager.Instance.CurrentOpenUIViewID == UIViewID.BINDACCOUNT_VIEW ||
            UIManager.Instance.CurrentOpenUIViewID == UIViewID.FRIEND_VIEW ||
            UIManager.Instance.CurrentOpenUIViewID == UIViewID.SHARE_VIEW ||
            UIManager.Instance.CurrentOpenUIViewID == UIViewID.HANDBOOK_VIEW)
        {
            isCanControl = false;
            if (!isOutPutLog)
            {
                isOutPutLog = true;
            }
        }
        else
        {
            isCanControl = true;
            isOutPutLog = false;
        }
        // In the furniture-arranging view, GetRayObj runs after the flag above is set. A mouse
        // button held over a UI element can therefore still turn control off for this frame.
        if (UIManager.Instance.CurrentOpenUIViewID == UIViewID.ARRAGEMENTFURNITURE_VIEW)
        {
            GetRayObj();
        }
        if (!isCanControl)
        {
            return;
        }

        if (!FurnitureMagage.Instance.IsCameraMove)
        {
            return;
        }
        if (Input.touchCount == 1)
        {
            // Re-seeding when the previous frame was a pinch keeps the first single-finger move
            // from jumping across the gap since the last stored point.
            if (Input.GetTouch(0).phase == TouchPhase.Began || !m_IsSingleFinger)
                lastSingleTouchPosition = Input.GetTouch(0).position;
            if (Input.GetTouch(0).phase == TouchPhase.Moved)
                MoveCamera(Input.GetTouch(0).position);
            m_IsSingleFinger = true;
        }
        else if (Input.touchCount > 1)
        {
            // On the first two-finger frame, or when a finger touches down, seed the old positions
            // so the first pinch delta starts from the current spread.
            if (m_IsSingleFinger || Input.GetTouch(0).phase == TouchPhase.Began || Input.GetTouch(1).phase == TouchPhase.Began)
            {
                oldPosition1 = Input.GetTouch(0).position;
                oldPosition2 = Input.GetTouch(1).position;
            }

            if (Input.GetTouch(0).phase == TouchPhase.Moved ||
                Input.GetTouch(1).phase == TouchPhase.Moved)
            {
                ScaleCamera();
            }
            
            m_IsSingleFinger = false;
        }
        
        //PC测试 鼠标滚轮 缩放功能
        if (useMouse)
        {
            distance -= Input.GetAxis("Mouse ScrollWheel") * scaleFactor;
            distance = Mathf.Clamp(distance, minDistance, maxDistance);

            if (Input.GetMouseButtonDown(0))
                lastSingleTouchPosition = Input.mousePosition;
            if (Input.GetMouseButton(0))
                MoveCamera(Input.mousePosition);
        }
    }

    private void GetRayObj()
    {
        if (Input.GetMouseButton(0))
        {
            if (UnityEngine.EventSystems.EventSystem.current.IsPointerOverGameObject())
            {
                isCanControl = false;
            }
            else
            {
                isCanControl = true;
            }
        }
    }

    //手机双指缩放功能
    private void ScaleCamera()
    {
        Vector2 tempPos1 = Input.GetTouch(0).position;
        Vector2 tempPos2 = Input.GetTouch(1).position;
        float newDistance = Vector3.Distance(tempPos1, tempPos2);
        float oldDistance = Vector3.Distance(oldPosition1, oldPosition2);

        // A growing spread zooms in. With scaleFactor 2, a spread that widens by 50 pixels in a
        // 0.02 s frame lowers distance by 2.
        distance -= (newDistance - oldDistance) * scaleFactor * Time.deltaTime;
        distance = Mathf.Clamp(distance, minDistance, maxDistance);

        oldPosition1 = tempPos1;
        oldPosition2 = tempPos2;
    }


    void LateUpdate()
    {
        // Each x and y limit is pushed out by the margin from GetXtoZparam or GetYtoZparam, so
        // zooming in allows wider panning. At distance 30 the margin is 0 and x stays within -7 to
        // 7.
        m_CameraOffset = new Vector3(Mathf.Clamp(m_CameraOffset.x, xMin - GetXtoZparam(), xMax + GetXtoZparam()), Mathf.Clamp(m_CameraOffset.y, yMin - GetYtoZparam(), yMax + GetYtoZparam()), Mathf.Clamp(m_CameraOffset.z, zMin, zMax));
        Vector3 targetPos = m_CameraOffset + m_Camera.transform.forward * -distance;
        // Each frame the camera covers deltaTime*10 of the remaining gap, so pan and zoom ease in
        // rather than snap; at 60 fps that is about a sixth of the gap per frame.
        m_Camera.transform.position = Vector3.Lerp(m_Camera.transform.position, targetPos, Time.deltaTime * 10);
    }

    private float GetXtoZparam()
    {
        // The margin grows as distance drops below 30 and turns negative above it. Distance 10
        // gives 7*20*0.0333 ≈ 4.66; distance 40 gives about -2.33, which narrows x to roughly
        // -4.67 to 4.67.
        return 7 * (30 - distance) * 0.0333f;
    }

    private float GetYtoZparam()
    {
        return 10 * (30 - distance) * 0.0333f;
    }

    private void MoveCamera(Vector3 scenePos)
    {
        Vector3 lastWorldPos = m_Camera.ScreenToWorldPoint(new Vector3(lastSingleTouchPosition.x, lastSingleTouchPosition.y, -1));
        // Both screen points are projected at the same depth, so their difference is the drag in
        // world units. Only its x and y move the pivot, scaled by moveSpeed.
        Vector3 worldDelta = m_Camera.ScreenToWorldPoint(new Vector3(scenePos.x, scenePos.y, -1)) - lastWorldPos;
        m_CameraOffset += new Vector3(worldDelta.x, worldDelta.y, 0) * moveSpeed;
        lastSingleTouchPosition = scenePos;
    }

    #endregion

    public void SetCameraPos(Vector3 worldPos)
    {
        // The target's screen point is dragged to the screen's centre, so the pivot moves onto it.
        var screenPos = m_Camera.WorldToScreenPoint(worldPos);
        lastSingleTouchPosition = screenPos;
        MoveCamera(new Vector3(Screen.width / 2f, Screen.height / 2f));
    }
}
