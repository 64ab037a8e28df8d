/*
 * Moves the camera toward the hip rigidbody of the local fighter, or of a living teammate once the
 * local fighter is dead or absent, then keeps it inside the level rectangle. Start turns the two
 * corner transforms and the orthographic view size into a range of allowed camera centres. Follow
 * runs each LateUpdate through CameraAI_4v4: it picks a target, smooths toward it on the enabled
 * axes and then clamps.
 */
using UnityEngine;

public class CameraFollow_4v4 : Singleton<CameraFollow_4v4>
{
    public bool NeedXFollow;
    public bool NeedYFollow;
    public Transform m_leftUpPoint;
    public Transform m_rightDownPoint;
    [HideInInspector]
    public Rigidbody m_Targethip;
    [HideInInspector]
    public Vector3 m_hipPos;


    private Player_4v4 m_TargetPlayer;
    private Transform m_tempGridLeftUp;
    private Transform m_tempGridRightDown;
    private Vector3 m_currentVelocity;
    private Vector3 m_targetPos;

    /// <summary>
    /// Smooth-time factors multiplied by Time.deltaTime. At 60 fps, 30 gives about 0.5 s and 80
    /// about 1.33 s, so a larger value means a slower catch-up.
    /// </summary>
    public float m_smallSmoothing = 30;
    public float m_bigSmoothing = 80;
    private float m_Smoothing = (80);

    /// <summary>
    /// While the target is within 5 units on x and 2.5 on y, the slow big smoothing is used;
    /// farther away, the faster small one is used.
    /// </summary>
    public float m_CameraYClimp = 2.5f;
    public float m_CameraXClimp = 5;

    Camera m_camera;
    ETeam m_team;

    float m_left = 0;
    float m_right = 0;
    float m_up = 0;
    float m_down = 0;

    float m_CameraSize_x = 0;
    float m_CameraSize_y = 0;


    void Start()
    {
        m_camera = Camera.main;

        m_CameraSize_y = m_camera.orthographicSize;

        // Half-width comes from the half-height times the aspect ratio. For example, size 5 at
        // 1920x1080 gives 5 / 0.5625 ≈ 8.89.
        m_CameraSize_x = m_CameraSize_y / ((float)(Screen.height) / Screen.width);

        // If either corner is missing, all four bounds stay at zero.
        if (m_leftUpPoint == null || m_rightDownPoint == null)
            return;

        // Each edge is inset by the half view size so the whole visible area, not just its centre,
        // stays inside the corners. up is the top y and down is the bottom y.
        m_left = m_leftUpPoint.position.x + m_CameraSize_x;
        m_right = m_rightDownPoint.position.x - m_CameraSize_x;
        m_up = m_leftUpPoint.position.y - m_CameraSize_y;
        m_down = m_rightDownPoint.position.y + m_CameraSize_y;
    }


    public void Follow()
    {
        DetectionFllowTarget();

        // With no target, or a destroyed rigidbody, the camera does not move.
        if (!m_Targethip)
            return;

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

        // Places the camera 10 units toward negative z from the hip. The single-axis branches keep
        // the current z instead.
        m_targetPos = m_hipPos - Vector3.forward * (10);

        if (NeedXFollow && NeedYFollow)
        {
            transform.position = Vector3.SmoothDamp(transform.position, m_targetPos, ref m_currentVelocity, m_Smoothing * Time.deltaTime);
        }
        else if (NeedXFollow && !NeedYFollow)
        {
            transform.position = Vector3.SmoothDamp(transform.position, new Vector3(m_targetPos.x, transform.position.y, transform.position.z), ref m_currentVelocity, m_Smoothing * Time.deltaTime);
        }
        else if (!NeedXFollow && NeedYFollow)
        {
            transform.position = Vector3.SmoothDamp(transform.position, new Vector3(transform.position.x, m_targetPos.y, transform.position.z), ref m_currentVelocity, m_Smoothing * Time.deltaTime);
        }
        ClampCameraPos();
    }

    void DetectionFllowTarget()
    {
        Player_4v4 myPlayer = p4v4ClientRoomMgr.getMe().getMySelf();
        // When the local fighter is dead or missing, the first living player in room order on the
        // last recorded team is chosen. If none is found, the previous target is kept.
        if (myPlayer == null || myPlayer.isDead())
        {
            for (int i = 0; i < p4v4ClientRoomMgr.getMe().m_roomplayerMap.Count; i++)
            {
                Player_4v4 p = p4v4ClientRoomMgr.getMe().m_roomplayerMap.getDataByIndex(i);
                if (p.isDead())
                    continue;

                if (p.m_team == m_team)
                {
                    m_TargetPlayer = p;
                    m_Targethip = m_TargetPlayer.m_PlayerRigidBodyMgr.m_HipRigidBody;
                    break;
                }
            }
        }
        else
        {
            m_TargetPlayer = myPlayer;
            m_Targethip = m_TargetPlayer.m_PlayerRigidBodyMgr.m_HipRigidBody;
            // The team is recorded only here, from the local fighter, and later drives the
            // teammate search.
            m_team = m_TargetPlayer.m_team;
        }
    }

    void ClampCameraPos()
    {
        float x, y;
        if (NeedXFollow && NeedYFollow)
        {
            x = Mathf.Clamp(transform.position.x, m_left, m_right);
            y = Mathf.Clamp(transform.position.y, m_down, m_up);
            transform.position = new Vector3(x, y, transform.position.z);
        }
        else if (NeedXFollow && !NeedYFollow)
        {
            x = Mathf.Clamp(transform.position.x, m_left, m_right);
            transform.position = new Vector3(x, transform.position.y, transform.position.z);
        }
        else if (!NeedXFollow && NeedYFollow)
        {
            y = Mathf.Clamp(transform.position.y, m_down, m_up);
            transform.position = new Vector3(transform.position.x, y, transform.position.z);
        }
    }
}
