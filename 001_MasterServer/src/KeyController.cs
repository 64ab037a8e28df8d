/*
 * Reads touch input on mobile and turns it into player states and actions. Each frame it does
 * nothing if running as the server or if the player can't be controlled. Otherwise it sets the
 * attack button's sprite from the fight mode and resets the player to idle. It then reads
 * left-half touches into a virtual stick and maps the stick vector to walk, run, squat, jump or
 * fly. Attack, jump and throw come from the ButtonDrag isKeyDown flags. TouchHandle must run first
 * because Mobile_Move, Mobile_Jump and Fly read the stick vector it writes that frame. Attacks
 * pass through aim assist and fire one frame later from a coroutine.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

// 安卓
public class KeyController : MonoBehaviour
{
    public ScrollCircle m_ScrollCircle;
    public ButtonDrag m_attackbtn;
    public ButtonDrag m_jumpbtn;
    public ButtonDrag m_throwbtn;
    public SkillBtn m_Skillbtn;

    public Sprite m_EMPTYSpr;
    public Sprite m_GUNSpr;
    public Sprite m_SWORDSpr;

    [HideInInspector]
    public player m_player;

    PlayerAttack m_playerAttack;
    C_Movement m_movement;
    BehaviorControl m_behavior;
    PlayerSkill m_PlayerSkill;

    RectTransform Scrollrect;

    bool isattack;
    Vector2 curVec = Vector2.zero;
    Vector2 startpos = Vector2.zero;

    [HideInInspector]
    public bool m_fly = false; // 是否可以飞翔
    /// <summary>
    /// Seconds since the last jump. It starts at 0.5 so the first press already passes the 0.1 s
    /// gap that Mobile_Jump requires.
    /// </summary>
    float m_CanJumpTimeCount = 0.5f;
    #region 角度
    // 角度
    float m_RightWalkAngletop_max = 75; // 右上角任意角度
    /// <summary>
    /// Angle bounds are degrees from VectorAngle, counterclockwise from +X over 0 to 360. Right
    /// walking is the wrap-around band above 330 or below 75. Between 75 and 105, straight up, no
    /// move state is set.
    /// </summary>
    float m_RightWalkAngledown_min = 330; // 右下角任意角度

    float m_LeftWalkAngle_min = 105; // 左边任意半球
    float m_LeftWalkAngle_max = 210; // 左边任意半球

    // 蹲下
    float m_leftSquatAngle_min = 210; // 左边半球蹲下角度
    float m_leftSquatAngle_max = 255; // 左边半球蹲下角度

    float m_SquatAngle_min = 255;  // 中间蹲下角度
    float m_SquatAngle_max = 285; // 中间蹲下角度

    float m_rightSquatAngle_min = 285; // 右边半球蹲下角度
    float m_rightSquatAngle_max = 330; // 右边半球蹲下角度
    #endregion

    /// <summary>
    /// Stick offsets shorter than this are ignored. Up to m_RunDir the player walks; beyond it the
    /// player runs or squats.
    /// </summary>
    float m_MoveDir = 2; // 移动交互的最小拖动

    float m_RunDir = 20; // 走路跑步距离

    /// <summary>
    /// In AimAssist, players whose direction is more than this many degrees from the aim are
    /// skipped.
    /// </summary>
    float m_AimAssistAngle = 60; // 瞄准吸附角度60
    float m_AinAssistAdjustAngle = 3; // 角色射击的方向会往瞄准目标的方向微调3

    // Start is called before the first frame update
    void Start()
    {
        // m_player must already be set when Start runs. MobileController.KeyControllerInit assigns
        // it right after Instantiate, and Unity calls Start later than that.
        m_Skillbtn.m_player = m_player;

        m_playerAttack = m_player.m_PlayerAttack;
        m_movement = m_player.m_Movement;
        m_behavior = m_player.m_BehaviorControl;

        Scrollrect = m_ScrollCircle.GetComponent<RectTransform>();

        // Rest screen position of the stick base, restored whenever the steering touch ends.
        startpos = Scrollrect.position;
    }

    // Update is called once per frame
    void Update()
    {
        if (CommonConstants.isServer)
        {
            return;
        }
        if (!m_player.canControl())
        {
            return;
        }
        m_CanJumpTimeCount += Time.deltaTime;
        if (m_player.m_BehaviorControl.mfight == Fight.EMPTY)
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
        // Idle is set first on every frame, so the player stops unless a later call in this frame
        // picks another state.
        m_player.m_PlayerStateMgr.ChangeState(e_play_State_type.e_AiType_Idle);
        TouchHandle();
        Mobile_Move();
        Mobile_Attack();
        Mobile_Jump();
        ThrowWeapon();
        Fly();
    }

    void TouchHandle()
    {
        bool isDrag = false;
        if (Input.touchCount != 0)
        {
            // Any touch on screen resets standby, even one that doesn't steer.
            ResetStandbytime();
            for (int i = 0, len = Input.touchCount; i < len; i++)
            {
                // Only touches on the left half steer. If several fingers are there, each is
                // handled in turn and the last one wins.
                if (Input.touches[i].position.x < Screen.width / 2)
                {
                    isDrag = true;
                    Touch touch = Input.touches[i];

                    if (touch.phase == TouchPhase.Began)
                    {
                        // The stick base jumps to the finger only when the touch starts outside UI
                        // elements.
                        if (!Singleton<ClickIsOverUI>.getMe().IsPointerOverUIObject(touch.fingerId))
                        {
                            Scrollrect.position = touch.position;
                        }
                    }
                    if (touch.phase == TouchPhase.Moved || touch.phase == TouchPhase.Stationary)
                    {
                        m_ScrollCircle.content.position = touch.position; //支付虚拟杆跟随手指位置
                        Vector2 curPos = m_ScrollCircle.content.anchoredPosition;

                        // Keeps the knob inside the circle. With mRadius 100 and an offset of
                        // (150,0), the knob is set to (100,0) and m_curVec becomes (100,0).
                        if (curPos.magnitude > m_ScrollCircle.mRadius)
                        {
                            curPos = curPos.normalized * m_ScrollCircle.mRadius;
                            {
                                m_ScrollCircle.MSetContentAnchoredPosition(curPos);
                            }
                        }
                        m_ScrollCircle.m_curVec = curPos;
                    }
                    if (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled)
                    {
                        Scrollrect.position = startpos;
                        m_ScrollCircle.content.localPosition = Vector2.zero;
                        m_ScrollCircle.m_curVec = Vector2.zero;
                    }
                }
            }
            // Touches exist but none are on the left half, so the stick is returned to rest.
            if (!isDrag)
            {
                Scrollrect.position = startpos;
                m_ScrollCircle.content.localPosition = Vector2.zero;
                m_ScrollCircle.m_curVec = Vector2.zero;

            }

        }
        else
        {
            // With no touches, the knob is centred and the vector cleared, but the base stays
            // where it was.
            m_ScrollCircle.content.localPosition = Vector2.zero;
            m_ScrollCircle.m_curVec = Vector2.zero;
        }
    }

    void Mobile_Move()
    {
        if (!m_player.canControl())
        {
            return;
        }
        // Stored in the field so Mobile_Jump sees the same vector later this frame.
        curVec = m_ScrollCircle.m_curVec;
        {
            float angle = VectorAngle(Vector2.right, curVec);
            // Small offsets return before the aim is rotated, so the aim direction is kept.
            if (curVec.magnitude < m_MoveDir)
            {
                return;
            }
            m_behavior.SetAimBaseRotation_mobile(curVec);
            // Walk bands are tested before run bands, and both use the same angles. Squats are
            // only reached beyond m_RunDir, so a short downward push sets no state and the player
            // stays idle.
            if (angle > m_LeftWalkAngle_min && angle < m_LeftWalkAngle_max && curVec.magnitude <= m_RunDir)
            {
                m_player.m_PlayerStateMgr.ChangeState(e_play_State_type.e_AiType_walk_left);
                return;
            }
            if ((angle > m_RightWalkAngledown_min || angle < m_RightWalkAngletop_max))
            {
                if (curVec.magnitude <= m_RunDir)
                {
                    m_player.m_PlayerStateMgr.ChangeState(e_play_State_type.e_AiType_walk_right);
                    return;
                }
            }


            if (angle > m_LeftWalkAngle_min && angle < m_LeftWalkAngle_max && curVec.magnitude > m_RunDir)
            {
                m_player.m_PlayerStateMgr.ChangeState(e_play_State_type.e_AiType_run_left);
                return;
            }
            if ((angle > m_RightWalkAngledown_min || angle < m_RightWalkAngletop_max))
            {
                if (curVec.magnitude > m_RunDir)
                {
                    m_player.m_PlayerStateMgr.ChangeState(e_play_State_type.e_AiType_run_right);
                    return;
                }
            }

            // Example: (-20,-20) gives angle 225 and magnitude about 28.3, which is a left squat.
            // (-10,-10) has the same angle but magnitude 14.1, so it changes nothing. Exactly 255
            // falls to the left squat, because this centre band excludes its ends.
            if (angle > m_SquatAngle_min && angle < m_SquatAngle_max && curVec.magnitude > m_RunDir)
            {
                m_player.m_PlayerStateMgr.ChangeState(e_play_State_type.e_AiType_xiadun);
                return;
            }

            if (angle >= m_leftSquatAngle_min && angle <= m_leftSquatAngle_max&& curVec.magnitude > m_RunDir)
            {
                m_player.m_PlayerStateMgr.ChangeState(e_play_State_type.e_AiType_xiadun_left);
                return;
            }

            if (angle >= m_rightSquatAngle_min &&  angle <=m_rightSquatAngle_max&& curVec.magnitude > m_RunDir)
            {
                m_player.m_PlayerStateMgr.ChangeState(e_play_State_type.e_AiType_xiadun_right);
                return;
            }
        }



    }
    void Mobile_Attack()
    {
        if (!m_attackbtn.isKeyDown)
        {
            return;
        }

        Vector3 vec;
        // Falls back to +X when the aim has no forward direction or points exactly along -Z.
        if (m_behavior.mAimBase.forward == Vector3.zero || m_behavior.mAimBase.forward == -Vector3.forward)
        {
            vec = new Vector3(1, 0, 0);
        }
        else
        {
            vec = m_behavior.mAimBase.forward;
        }

        Attack(vec);

    }
    void Mobile_Jump()
    {
        if (!m_jumpbtn.isKeyDown)
        {
            return;
        }
        // Enforces at least 0.1 s between jumps.
        if (m_CanJumpTimeCount < 0.1f)
        {
            return;
        }
        // A centred stick gives a plain jump.
        if (curVec == Vector2.zero)
        {
            m_CanJumpTimeCount = 0.0f;
            m_player.m_PlayerStateMgr.ChangeState(e_play_State_type.e_AiType_jump);

            return;
        }
        else
        {
            float angle = VectorAngle(Vector2.right, curVec);
            // Jump bands are wider than walk bands: right covers up to 285 and left covers 105 to
            // 255. Angles near straight up or straight down fall through to the plain jump at the
            // end.
            if (angle < 75 || angle > 285)
            {
                m_CanJumpTimeCount = 0.0f;
                m_player.m_PlayerStateMgr.ChangeState(e_play_State_type.e_AiType_jump_right);
                return;
            }
            if (angle > 105 && angle < 255)
            {
                m_CanJumpTimeCount = 0.0f;
                m_player.m_PlayerStateMgr.ChangeState(e_play_State_type.e_AiType_jump_left);
                return;
            }
        }



        m_CanJumpTimeCount = 0.0f;
        m_player.m_PlayerStateMgr.ChangeState(e_play_State_type.e_AiType_jump);
    }


    void ThrowWeapon()
    {
        if (!m_throwbtn.isKeyDown)
        {
            return;
        }

        ResetStandbytime();
        // Standby is reset even when there is no weapon to throw.
        if (!m_player.m_BehaviorControl.m_weapon)
        {
            return;
        }
        // 丢武器
        pClientMsgThrowWeapon.getMe().SendThrowWeaponMsgToPsever(m_player.m_playid, m_player.m_AimBase.forward);

    }

    void Fly()
    {
        // Recomputed every frame. It is true only while the stick angle lies strictly between 30
        // and 150, the upper directions.
        m_fly = false;
        Vector2 curVec = m_ScrollCircle.m_curVec;

        float angle = VectorAngle(Vector2.right, curVec);

        if (angle > 30 && angle < 150)
        {
            m_fly = true;
        }
    }




    /// <summary>
    /// 瞄准吸附
    /// </summary>
    /// <param name="vector"></param>
    /// <returns></returns>
    Vector2 AimAssist(Vector2 vector)
    {
        // Aim assist applies only in DaLuanDou mode with a gun and a weapon object; otherwise the
        // aim is returned unchanged.
        if (Singleton<xj_GameManager>.getMe().GetMode() != GameMode.DaLuanDou)
        {
            return vector;
        }
        if (!m_behavior)
        {
            return vector;
        }
        if (m_behavior.mfight != Fight.GUN)
        {
            return vector;
        }
        if (m_behavior.m_weapon == null)
        {
            return vector;
        }
        Vector2 vector2 = vector;
        // Starts at 180, so the first player within m_AimAssistAngle always replaces it; after
        // that only closer angles do.
        float lastangle = 180;
        for (int i = 0; i < Singleton<pClientRoomMgr>.getMe().m_roomplayerMap.Count; i++)
        {
            player p = Singleton<pClientRoomMgr>.getMe().m_roomplayerMap.getDataByIndex(i);
            // Direction from the weapon to the player's hip. Assigning it to a Vector2 drops z.
            Vector2 vec = p.getHipPosition() - m_behavior.m_weapon.transform.position;
            float angle = Vector3.Angle(vector, vec);
            if (angle > m_AimAssistAngle)
            {
                continue;
            }
            if (angle > lastangle)
            {
                continue;
            }
            lastangle = angle;
            vector2 = vec;
        }
        // No player fell within the assist angle, so the aim stays as given.
        if (vector2 == vector)
        {
            return vector2;
        }
        // A target within 3 degrees gets the exact direction to that target.
        if (lastangle < m_AinAssistAdjustAngle)
        {
            return vector2;
        }
        // Otherwise the aim is turned 3 degrees toward the target. For planar inputs the cross
        // product lies along ±Z, and its sign sets the turn direction. Example: aim (1,0) with a
        // target at 20 degrees gives an aim at 3 degrees.
        Vector3 axis = Vector3.Cross(vector, vector2);
        vector2 = Quaternion.AngleAxis(m_AinAssistAdjustAngle, axis) * vector;
        return vector2;
    }
    void Attack(Vector3 vec)
    {
        // Blocks a new attack until the pending coroutine fires, so holding the button queues at
        // most one.
        if (isattack)
        {
            return;
        }
        if (!m_player.m_PlayerAttack.CanAttack())
        {
            return;
        }
        isattack = true;
        // The aim is rotated at once, while the attack itself fires on the next frame.
        Vector2 vector2 = AimAssist(vec);
        m_behavior.SetAimBaseRotation_mobile(vector2);
        StartCoroutine(AttackIE(vector2));
    }
    IEnumerator AttackIE(Vector3 vec)
    {
        yield return null;
        isattack = false;
        m_playerAttack.Attack(vec);
    }

    // 计算两个方向的夹角（有正负之分）
    float VectorAngle(Vector2 from, Vector2 to)
    {
        // Examples from (1,0): to (0,1), cross.z is 1, giving 90; to (0,-1), cross.z is -1, giving
        // 270; to (1,0), cross.z is 0, giving 360 rather than 0.
        float angle;
        Vector3 cross = Vector3.Cross(from, to);
        angle = Vector2.Angle(from, to);
        return cross.z > 0 ? angle : 360 - angle;
    }
    void ResetStandbytime()
    {
        // Sends the standby reset only while the login flag is set.
        if (!clientMsgLogin.getMe().m_islogin_pclient)
        {
            return;
        }
        pClientMsgResetStandbytime.getMe().SendResetStandbytime();
    }

    public bool CanSpecialAttack()
    {
        // Reports whether the attack button is currently held.
        if (!m_attackbtn.isKeyDown)
        {
            return false;
        }
        return true;
    }
}
