/*
 * Turns mobile touch and on-screen button input into player state changes, aiming and attacks for
 * the locally controlled player. Each frame, Update first resets the state to idle and then runs
 * the handlers in a fixed order. TouchHandle moves a floating joystick on the left half of the
 * screen. Mobile_Move reads the joystick vector into curVec, and Mobile_Jump then reuses it.
 * Directions come from VectorAngle as degrees from 0 to 360, measured counterclockwise from screen
 * right, and fixed angle bands map them to walk, run, squat and jump states. Attacks are
 * aim-assisted for guns and sent one frame later through a coroutine.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class KeyController_4v4 : MonoBehaviour
{
    public ScrollCircle m_ScrollCircle;
    public ButtonDrag m_attackbtn;
    public ButtonDrag m_jumpbtn;
    public ButtonDrag m_Reloadingbtn;
    public SkillBtn_4v4 m_Skillbtn;
    public Sprite m_EMPTYSpr;
    public Sprite m_GUNSpr;
    public Sprite m_SWORDSpr;

    [HideInInspector]
    public Player_4v4 m_player;
    [HideInInspector]
    public bool m_fly;

    private PlayerAttack_4v4 m_playerAttack;
    private C_Movement_4v4 m_movement;
    private BehaviorControl_4v4 m_behavior;
    private RectTransform Scrollrect;
    /// <summary>
    /// Set while an attack coroutine is pending, which allows at most one queued attack until the
    /// next frame clears it.
    /// </summary>
    private bool isattack;

    /// <summary>
    /// Joystick vector from the last Mobile_Move. Mobile_Jump reads it, so Mobile_Move must run
    /// first.
    /// </summary>
    private Vector2 curVec = Vector2.zero;
    private Vector2 startpos = Vector2.zero;
    /// <summary>
    /// Finger that placed the joystick. -1 means no finger is being tracked.
    /// </summary>
    private int m_StickFingerId = -1;

    /// <summary>
    /// Starts at 0.5, above the 0.1 jump cooldown, so the first jump is allowed immediately.
    /// </summary>
    private float m_CanJumpTimeCount = 0.5f;  

    /// <summary>
    /// The angle bands below are in degrees counterclockwise from screen right. Right covers above
    /// 330 or below 75, left covers 105 to 210, and the squats split 210 to 330 into three bands.
    /// </summary>
    private float m_RightWalkAngletop_max = 75;
    private float m_RightWalkAngledown_min = 330;
    private float m_LeftWalkAngle_min = 105;
    private float m_LeftWalkAngle_max = 210;
    private float m_leftSquatAngle_min = 210;
    private float m_leftSquatAngle_max = 255;
    private float m_SquatAngle_min = 255;
    private float m_SquatAngle_max = 285;
    private float m_rightSquatAngle_min = 285;
    private float m_rightSquatAngle_max = 330;
    /// <summary>
    /// Joystick lengths below m_MoveDir are a dead zone. Lengths up to m_RunDir walk, and longer
    /// pushes run or squat.
    /// </summary>
    private float m_MoveDir = 2f;
    private float m_RunDir = 20f;

    /// <summary>
    /// Targets more than 60 degrees off the aim are ignored. Each assist nudges the aim by at most
    /// 3 degrees.
    /// </summary>
    private float m_AimAssistAngle = 60;
    private float m_AinAssistAdjustAngle = 3;

    private void Start()
    {
        m_Skillbtn.m_player = m_player;
        m_playerAttack = m_player.m_PlayerAttack;
        m_movement = m_player.m_Movement;
        m_behavior = m_player.m_BehaviorControl;
        Scrollrect = m_ScrollCircle.GetComponent<RectTransform>();
        // The joystick's resting position, restored whenever the stick is released.
        startpos = Scrollrect.position;
    }

    // Update is called once per frame
    void Update()
    {
        if (!m_player.canControl()) return;

        m_CanJumpTimeCount += Time.deltaTime;

        // Swaps the attack button icon to match the current fight mode. Any mode other than NONE
        // or GUN shows the sword icon.
        if (m_player.m_BehaviorControl.mfight == Fight.NONE)
        {
            m_attackbtn.mimage.sprite = m_EMPTYSpr;
        }
        else if (m_player.m_BehaviorControl.mfight == Fight.GUN)
        {
            m_attackbtn.mimage.sprite = m_GUNSpr;
        }
        else
        {
            m_attackbtn.mimage.sprite = m_SWORDSpr;
        }

        // Idle is set first every frame, so if no handler picks another state, the player falls
        // back to idle.
        m_player.m_PlayerStateMgr.ChangeState(e_play_State_type.e_AiType_Idle);
        TouchHandle();
        Mobile_Move();
        Mobile_Attack();
        Mobile_Jump();
        Mobile_Reloading();
        Fly();
    }

    public void TouchHandle()
    {
        bool isInput = false;
        if (Input.touchCount != 0)
        {
            int iTouchCount = Input.touchCount;
            for (int i = 0; i < iTouchCount; i++)
            {
                Touch t0 = Input.touches[i];
                // Release of the tracked finger resets the stick even if that finger is on the
                // right half of the screen.
                if (t0.fingerId == m_StickFingerId && (t0.phase == TouchPhase.Ended || t0.phase == TouchPhase.Canceled))
                {
                    m_StickFingerId = -1;
                    Scrollrect.position = startpos;
                    m_ScrollCircle.content.localPosition = Vector2.zero;
                    m_ScrollCircle.m_curVec = Vector2.zero;
                }
                // Only touches on the left half drive the joystick. Any such touch moves the knob,
                // not just the tracked finger.
                if (Input.touches[i].position.x < Screen.width / 2)
                {
                    isInput = true;
                    Touch t = Input.touches[i];
                    if (t.phase == TouchPhase.Began)
                    {
                        m_StickFingerId = t.fingerId;
                        // The joystick base jumps to a new touch only when the touch is not over
                        // another UI element. Otherwise the knob moves from the current base.
                        if (!Singleton<ClickIsOverUI>.getMe().IsPointerOverUIObject(t.fingerId))
                        {
                            Scrollrect.position = t.position;
                        }
                    }
                    //如果是第一次touch 开始拖动  
                    if (t.phase == TouchPhase.Stationary || t.phase == TouchPhase.Moved)
                    {
                        m_ScrollCircle.content.position = t.position;
                        Vector2 pos = m_ScrollCircle.content.anchoredPosition;
                        //当长度大于等于最大半径时改变方向
                        if (pos.magnitude > m_ScrollCircle.mRadius)
                        {
                            // The knob is clamped to the stick radius. Example: with a radius of
                            // 100 and a drag of (120, 160), the length is 200, so the knob is set
                            // to (60, 80).
                            pos = pos.normalized * m_ScrollCircle.mRadius;
                            m_ScrollCircle.MSetContentAnchoredPosition(pos);
                        }
                        m_ScrollCircle.m_curVec = pos;
                    }
                    if (t.phase == TouchPhase.Ended || t.phase == TouchPhase.Canceled)
                    {
                        Scrollrect.position = startpos;
                        m_ScrollCircle.content.localPosition = Vector2.zero;
                        m_ScrollCircle.m_curVec = Vector2.zero;
                    }
                }
            }
            // When there are touches but none are on the left half, the joystick is recentred and
            // its vector is cleared.
            if (!isInput)
            {
                Scrollrect.position = startpos;
                m_ScrollCircle.content.localPosition = Vector2.zero;
                m_ScrollCircle.m_curVec = Vector2.zero;
            }
        }
    }

    /// <summary>
    /// Mobile 移动操作区域
    /// </summary>
    public void Mobile_Move()
    {
        if (!m_player.canControl()) return;

        // curVec is stored before the dead-zone check, so Mobile_Jump sees even small pushes.
        curVec = m_ScrollCircle.m_curVec;
        Vector2 vector = Vector2.right;
        float angle = VectorAngle(vector, curVec);
        if (curVec.magnitude < m_MoveDir)
            return;

        /*武器瞄准*/
          m_behavior.SetAimBaseRotation_mobile(curVec);
        /*武器瞄准*/

        //向左行走
        if (angle > m_LeftWalkAngle_min && angle < m_LeftWalkAngle_max && curVec.magnitude <= m_RunDir)
        {
            m_player.m_PlayerStateMgr.ChangeState(e_play_State_type.e_AiType_walk_left);
            return;
        }
        //向右行走
        if (angle > m_RightWalkAngledown_min || angle < m_RightWalkAngletop_max)
        {
            if (curVec.magnitude <= m_RunDir)
            {
                m_player.m_PlayerStateMgr.ChangeState(e_play_State_type.e_AiType_walk_right);
                return;
            }
        }

        //向左奔跑
        if (angle > m_LeftWalkAngle_min && angle < m_LeftWalkAngle_max && curVec.magnitude > m_RunDir)
        {
            m_player.m_PlayerStateMgr.ChangeState(e_play_State_type.e_AiType_run_left);
            return;
        }
        //向右奔跑
        if (angle > m_RightWalkAngledown_min || angle < m_RightWalkAngletop_max)
        {
            if (curVec.magnitude > m_RunDir)
            {
                m_player.m_PlayerStateMgr.ChangeState(e_play_State_type.e_AiType_run_right);
                return;
            }
        }

        //向下蹲
        if (angle > m_SquatAngle_min && angle < m_SquatAngle_max && curVec.magnitude > m_RunDir)
        {
            m_player.m_PlayerStateMgr.ChangeState(e_play_State_type.e_AiType_xiadun);
            return;
        }

        //向左蹲
        if (angle >= m_leftSquatAngle_min && angle <= m_leftSquatAngle_max && curVec.magnitude > m_RunDir)
        {
            m_player.m_PlayerStateMgr.ChangeState(e_play_State_type.e_AiType_xiadun_left);
            return;
        }

        //向右蹲
        if (angle >= m_rightSquatAngle_min && angle <= m_rightSquatAngle_max && curVec.magnitude > m_RunDir)
        {
            m_player.m_PlayerStateMgr.ChangeState(e_play_State_type.e_AiType_xiadun_right);
            return;
        }
    }

    /// <summary>
    /// Mobile 攻击操作区域
    /// </summary>
    public void Mobile_Attack()
    {
        if (!m_attackbtn.isKeyDown) return;

        Vector3 vec;
        // Falls back to aiming right when the aim base has no direction or points straight along
        // negative z.
        if (m_behavior.mAimBase.forward == Vector3.zero || m_behavior.mAimBase.forward == -Vector3.forward)
        {
            vec = new Vector3(1f, 0, 0);
        }
        else
            vec = m_behavior.mAimBase.forward;
        Attack(vec);       
    }

    /// <summary>
    /// Mobile 跳跃操作区域
    /// </summary>
    public void Mobile_Jump()
    {
        if (!m_jumpbtn.isKeyDown) return;

        //规范跳跃状态 0.1秒跳跃一下
        if (m_CanJumpTimeCount < 0.1f) return;

        if (curVec == Vector2.zero)
        {
            m_CanJumpTimeCount = 0;
            m_player.m_PlayerStateMgr.ChangeState(e_play_State_type.e_AiType_jump);
            return;
        }
        Vector2 vector = Vector2.right;
        float angle=VectorAngle(vector,curVec);
        // Jumps to the right cover below 75 or above 285, and jumps to the left cover 105 to 255.
        // Other angles, such as straight up, fall through to a plain jump.
        if (angle < m_RightWalkAngletop_max || angle > m_rightSquatAngle_min)
        {//向后跳
            m_CanJumpTimeCount = 0;
            m_player.m_PlayerStateMgr.ChangeState(e_play_State_type.e_AiType_jump_right);
            return;
        }
        if (angle > m_LeftWalkAngle_min && angle < m_SquatAngle_min)
        {//向前跳
            m_CanJumpTimeCount = 0;
            m_player.m_PlayerStateMgr.ChangeState(e_play_State_type.e_AiType_jump_left);
            return;
        }
        m_CanJumpTimeCount = 0;
        m_player.m_PlayerStateMgr.ChangeState(e_play_State_type.e_AiType_jump);
    }

    public void Mobile_Reloading()
    {
        if (!m_Reloadingbtn.isKeyDown) return;

        m_player.m_BehaviorControl.ReloadingWeaponAmmo();
    }

    /// <summary>
    /// 是否喷射
    /// </summary>
    private void Fly()
    {
        // The flag is cleared every frame and set only while the stick points into the upper arc
        // between 30 and 150 degrees. A centred stick yields 360 and so never sets it.
        m_fly = false;
        Vector2 curVec = m_ScrollCircle.m_curVec;       
        Vector2 vector = Vector2.right;

        float iD_Angle = VectorAngle(vector, curVec);
        if (iD_Angle > 30f && iD_Angle < 150f) m_fly = true;              
    }

    /// <summary>
    /// Applies only in 4v4 mode while holding a gun. It picks the room player whose hip lies at the
    /// smallest angle from the aim, within 60 degrees, measured from the weapon's position in 2D.
    /// Under 3 degrees, the aim snaps to that target. Otherwise it turns 3 degrees toward it,
    /// around the cross-product axis. Example: aim (1, 0) with a target at 20 degrees turns the aim
    /// to 3 degrees.
    /// </summary>
    public Vector2 AimAssist(Vector2 vector)
    {
        if (Singleton<xj_GameManager>.getMe().GetMode() != GameMode.M4v4)
            return vector;
        if (!m_behavior)
            return vector;
        if (m_behavior.mfight != Fight.GUN)
            return vector;
        if (!m_behavior.GetCurWeapon())
            return vector;
        
        Vector2 Newvector = vector;
        float minAngle = 180;
        for (int i = 0; i < p4v4ClientRoomMgr.getMe().m_roomplayerMap.Count; ++i)
        {
            Player_4v4 p = p4v4ClientRoomMgr.getMe().m_roomplayerMap.getDataByIndex(i);
            Vector2 v = (p.getHipPosition() - m_behavior.GetCurWeapon().transform.position);
            float a_ = Vector3.Angle(vector, v);
            if (a_ > m_AimAssistAngle) continue;
            // Later players win ties, because only strictly larger angles are skipped.
            if (a_ > minAngle) continue;
            minAngle = a_;
            Newvector = v;
        }
        if (Newvector == vector)
            return Newvector;
        if (minAngle < m_AinAssistAdjustAngle)
            return Newvector;
        Vector3 xuanzhuan = Vector3.Cross(vector, Newvector);
        Newvector = Quaternion.AngleAxis(m_AinAssistAdjustAngle, xuanzhuan) * vector;
        return Newvector;
    }

    void Attack(Vector3 vec)
    {
        // Attacks are blocked while one is pending or when PlayerAttack refuses. Any reload in
        // progress is stopped before the shot.
        if (isattack) return;
        if (!m_player.m_PlayerAttack.CanAttack()) return;
        m_player.m_BehaviorControl.StopReloadingWeaponAmmo();
        isattack = true;
        // The direction is converted to Vector2, which drops z, so the attack is always sent in
        // the screen plane.
        Vector2 v = AimAssist(vec);        
        m_behavior.SetAimBaseRotation_mobile(v);        
        StartCoroutine(AttackIE(v));
    }
    IEnumerator AttackIE(Vector3 vec)
    {
        // Waits one frame so that the aim rotation set in Attack is in place before the network
        // attack is sent.
        yield return null;
        isattack = false;        
        m_playerAttack.NetAttack(vec);
    }

    /// <summary>
    /// For 2D vectors, only the cross product's z is nonzero. With from = right, it equals to.y.
    /// Positive values keep Vector2.Angle, and other values give 360 minus it. Example: (0, -1)
    /// gives 360 - 90 = 270, and straight right gives 360, not 0.
    /// </summary>
    private float VectorAngle(Vector2 from, Vector2 to)
    {
        float angle;
        Vector3 cross = Vector3.Cross(from, to);
        angle = Vector2.Angle(from, to);
        return cross.z > 0 ? angle : 360 - angle;
    }
}
