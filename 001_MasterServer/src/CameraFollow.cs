/*
 * Smoothly moves the camera toward the hip rigidbody of the followed player and keeps it inside
 * bounds set by two corner transforms. Start measures half the camera's view in world units and
 * derives the bounds from it. Follow runs each frame from the follow state: it picks a target,
 * damps toward it on the enabled axes, then clamps. The local player is followed first; after it
 * dies, another living player is chosen.
 */
using UnityEngine;

public class CameraFollow : Singleton<CameraFollow>
{
    //相机跟的人
    private player m_TargetPlayer_DaLuandou;
    //摄像机跟的对象
    public Rigidbody m_Targethip;
    //对象位置
    public Vector3 m_hipPos;

    //xy方向是否需要跟随
    public bool NeedXFollow;
    public bool NeedYFollow;
    //阻尼
    public float m_smallSmoothing = 30f;
    public float m_bigSmoothing = 80f;
    private float m_Smoothing = 80f;
    public float m_CameraYClimp = 2.5f;
    public float m_CameraXClimp = 5f;
    //左上角节点
    public Transform m_leftUpPoint;
    //右下角节点
    public Transform m_rightDownPoint;
    //保存格子节点
    Transform m_tempGridLeftUp;
    Transform m_tempGridRightDown;
    //当前速度
    private Vector3 m_currentVelocity;
    //目标位置
    private Vector3 m_targetPos;
    //相机组建
    private Camera m_camera;
    //四个边界值
    private float m_left, m_right, m_up, m_down;
    //相机区域
    private float m_CameraSize_x;
    private float m_CameraSize_y;

    // Use this for initialization
    void Start()
    {
        m_camera = Camera.main;

        Vector3 vector1 = m_camera.ScreenToWorldPoint(new Vector2(0, 0));
        Vector3 vector2 = m_camera.ScreenToWorldPoint(new Vector2(Screen.width, Screen.height));
        Debug.Log("vector1" + vector1);
        Debug.Log("vector2" + vector2);
        // Half the width and height of the view, taken from the world points at the screen's
        // bottom-left and top-right corners.
        m_CameraSize_y = (vector2.y - vector1.y) / 2;
        m_CameraSize_x = (vector2.x - vector1.x) / 2;
        // Without both corners the bounds stay 0, and clamping then pins the camera to 0 on each
        // followed axis.
        if (m_leftUpPoint == null || m_rightDownPoint == null)
        {
            return;
        }
        float gridWidth = m_camera.WorldToScreenPoint(m_rightDownPoint.position).x -
        m_camera.WorldToScreenPoint(m_leftUpPoint.position).x;
        float gridHeight = m_camera.WorldToScreenPoint(m_rightDownPoint.position).y -
       m_camera.WorldToScreenPoint(m_leftUpPoint.position).y;
        // If the grid appears narrower on screen than the screen itself, horizontal following is
        // turned off; vertical following is not changed here.
        if (Screen.width > gridWidth)
        {
            NeedXFollow = false;
        }
        // The bounds are pulled in by half the view, so the view's edge stops at the corners: a
        // left corner at x −20 with a half width of 8 gives m_left −12.
        m_left = m_leftUpPoint.position.x + m_CameraSize_x;
        m_right = m_rightDownPoint.position.x - m_CameraSize_x;
        m_up = m_leftUpPoint.position.y - m_CameraSize_y;
        m_down = m_rightDownPoint.position.y + m_CameraSize_y;
    }







    public void Follow()
    {
        DetectionFllowTarget();

        if (!m_Targethip)
        {
            return;
        }

        // Near the target (within 5 on X and 2.5 on Y by default) the larger value is used. It is
        // a smooth time, so the camera eases slowly near the target and catches up faster when
        // far. At 60 fps, 80 × 0.0167 ≈ 1.33 s versus 30 × 0.0167 ≈ 0.5 s.
        if (Mathf.Abs(transform.position.x - m_Targethip.transform.position.x) < m_CameraXClimp
            && Mathf.Abs(transform.position.y - m_Targethip.transform.position.y) < m_CameraYClimp)
        {
            m_Smoothing = m_bigSmoothing;
        }
        else
        {
            m_Smoothing = m_smallSmoothing;
        }

        m_hipPos = m_Targethip.position;
        // Places the camera 10 units behind the target on Z.
        m_targetPos = m_hipPos - Vector3.forward * 10f;
        // With both follow flags off the camera does not move here.
        if (NeedXFollow && NeedYFollow)
        {
            transform.position = Vector3.SmoothDamp(transform.position, m_targetPos,
            ref m_currentVelocity, m_Smoothing * Time.deltaTime);
        }
        else
            if (NeedXFollow && !NeedYFollow)
            {
                transform.position = Vector3.SmoothDamp(transform.position,
                    new Vector3(m_targetPos.x, transform.position.y, transform.position.z),
                    ref m_currentVelocity, m_Smoothing * Time.deltaTime);
            }
            else
                if (!NeedXFollow && NeedYFollow)
                {
                    transform.position = Vector3.SmoothDamp(transform.position,
                        new Vector3(transform.position.x, m_targetPos.y, transform.position.z),
                    ref m_currentVelocity, m_Smoothing * Time.deltaTime);
                }

        ClampCameraPos();
    }

    /// <summary>
    /// Uses the same axis choice as Follow; Y is held between m_down and m_up, with m_up as the
    /// upper limit.
    /// </summary>
    private void ClampCameraPos()
    {
        if (NeedXFollow && NeedYFollow)
        {
            float x = Mathf.Clamp(transform.position.x, m_left, m_right);
            float y = Mathf.Clamp(transform.position.y, m_down, m_up);
            transform.position = new Vector3(x, y, transform.position.z);

        }
        else 
        if (NeedXFollow && !NeedYFollow)
        {
            float x = Mathf.Clamp(transform.position.x, m_left, m_right);
            transform.position = new Vector3(x, transform.position.y, transform.position.z);
        }
        else
            if (!NeedXFollow && NeedYFollow)
            {
                float y = Mathf.Clamp(transform.position.y, m_down, m_up);
                transform.position = new Vector3(transform.position.x, y, transform.position.z);
            }
    }

    /// <summary>
    /// If no target is set yet, takes the local player. If the target is still missing or has died,
    /// switches to another player.
    /// </summary>
    private void DetectionFllowTarget()
    {
        if (!m_TargetPlayer_DaLuandou)
        {
            player _player = pClientRoomMgr.getMe().getMySelf();
            if (_player != null)
            {
                m_Targethip = _player.m_PlayerRigidBodyMgr.m_HipRigidBody;
                m_TargetPlayer_DaLuandou = _player;
            }
        }

        if (m_TargetPlayer_DaLuandou && !m_TargetPlayer_DaLuandou.isDead())
        {
            return;
        }
        ChangeFllowTarget();
    }

    private void ChangeFllowTarget()
    {
        // The loop has no break, so the last living player in the map's order wins; if none is
        // alive, the previous target stays.
        for (int i = 0; i < pClientRoomMgr.getMe().m_roomplayerMap.Count; i++)
        {
            player player = pClientRoomMgr.getMe().m_roomplayerMap.getDataByIndex(i);
            if (!player.isDead())
            {
                m_TargetPlayer_DaLuandou = player;
                m_Targethip = m_TargetPlayer_DaLuandou.m_PlayerRigidBodyMgr.m_HipRigidBody;

            }
        }
    }
}
