/*
 * Turns up to two touches per frame into movement and firing for m_player, and does nothing on the
 * server. The left half of the screen is a movement joystick and the right half is an aim-and-fire
 * joystick. Update first forces the Idle state, so a movement state lasts only while a touch
 * re-asserts it each frame. Left touches go through Move (drag angle and length choose walk, run,
 * crouch or jump), the joystick visual and the fly flag. Right touches choose sniper or non-sniper
 * firing, and every shot passes through Attack(Vector3), which applies aim assist and fires a
 * frame later.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using DG.Tweening;

public class SlidingSceenController : MonoBehaviour
{
    #region 参数设置
    /// <summary>
    /// Drag lengths are in screen pixels. Below m_MoveDir a left drag is ignored; up to m_RunDir it
    /// walks, and beyond that it runs, crouches or jumps. m_RightMoveDir is the dead zone for
    /// right-side aiming.
    /// </summary>
    private float m_MoveDir = 2;
    private float m_RunDir = 120;
    private float m_RightMoveDir = 2;
    //跳跃状态寄存
    private bool m_CanJump = true;
    //跳跃时间寄存
    private float m_CanJumpTimeCount = 0.5f;
    //计时器开启
    private bool m__CanTimingRight = true;
    /// <summary>
    /// 射击间隔时间
    /// </summary>
    private float m_touchTime = 0.5f;

    //整体移动角度设置
    private float m_RightWalkAngletop_max = 30;
    /// <summary>
    /// Sector angles are counterclockwise from screen right, from 0 to 360, as VectorAngle returns
    /// them. The right-walk sector wraps around 0: above 330 or below 30.
    /// </summary>
    private float m_RightWalkAngledown_min = 330;
    //整体跳跃角度设置
    private float m_RightJumpAngle_min = 30;
    private float m_RightJumpAngle_max = 70;
    private float m_JumpAngle_min = 70;
    private float m_JumpAngle_max = 110;
    private float m_LeftJumpAngle_min = 110;
    private float m_LeftJumpAngle_max = 150;
    //整体左移动角度设置
    private float m_LeftWalkAngle_min = 150;
    private float m_LeftWalkAngle_max = 210;
    //整体下蹲蹲角度设置
    private float m_leftSquatAngle_min = 210;
    private float m_leftSquatAngle_max = 250;

    private float m_SquatAngle_min = 250;
    private float m_SquatAngle_max = 290;

    private float m_rightSquatAngle_min = 290;
    private float m_rightSquatAngle_max = 330;

    /// <summary>
    /// Aim assist considers targets within 60 degrees of the aim and turns the shot at most 3
    /// degrees toward the best one.
    /// </summary>
    private float m_AimAssistAngle=60f;
    private float m_AinAssistAdjustAngle=3f;
    #endregion
    public ButtonDrag m_throwbtn;
    public SkillBtn m_Skillbtn;
    ESnipermode m_Snipermode;
    [HideInInspector]
    public player m_player;
    [HideInInspector]
    public bool m_fly;
    PlayerAttack m_playerAttack;
    C_Movement m_movement;
    BehaviorControl m_behavior;
    GameObject Rightjoystick_obj;
    GameObject Leftjoystick_obj;
    Vector2 m_LeftFristPos;
    Vector2 m_RightFristPos;
    float m_TimerRight;
    private void Start()
    {
        // The skill button gets the player here, so m_player must be assigned before Start runs.
        m_Skillbtn.m_player = m_player;
        m_playerAttack = m_player.m_PlayerAttack;
        m_movement = m_player.m_Movement;
        m_behavior = m_player.m_BehaviorControl;
        Rightjoystick_obj = Resources.Load<GameObject>("Prefabs/ui/Rightjoystick");
        Leftjoystick_obj = Resources.Load<GameObject>("Prefabs/ui/Leftjoystick");
        // Sniper mode is read from saved data here and re-read in Update whenever the stored value
        // differs.
        var temp = DataMgr.getMe().m_Data.m_Sniperstate;
        ChangeSnipermode(temp);
    }
    private void Update()
    {
        if (CommonConstants.isServer)
        {
            return;
        }
        if (!m_player.canControl())
        {
            return;
        }
        // Idle is set on every controllable frame before touches are read. A held left drag
        // overrides it in Move, so releasing the stick leaves the player idle.
        m_player.m_PlayerStateMgr.ChangeState(e_play_State_type.e_AiType_Idle);
        if (!m_CanJump)
        {
            // m_CanJumpTimeCount starts at 0.5, so the first jump is allowed. After a jump clears
            // m_CanJump, this counts up again, and Move's jump branches wait until it reaches 0.1.
            m_CanJumpTimeCount += Time.deltaTime;
        }
        if (m__CanTimingRight)
        {
            // This is the hold timer for NoSniperAttack; both firing modes restart it on Began and
            // stop it on Ended.
            m_TimerRight += Time.deltaTime;
        }
        MobileClient();
        ThrowWeapon();
        if (DataMgr.getMe().m_Data.m_Sniperstate!=m_Snipermode)
        {
            ChangeSnipermode(DataMgr.getMe().m_Data.m_Sniperstate);
        }
    }
    private void ChangeSnipermode(ESnipermode eSnipermode)
    {
        m_Snipermode = eSnipermode;
    }

    bool leftflag;
    bool rightflag;
    /// <summary>
    /// 手机端控制
    /// </summary>
    private void MobileClient()
    {
        leftflag = false;
        rightflag = false;
        if (Input.touchCount != 0)
        {
            ResetStandbytime();
            int temp = Input.touchCount;
            // Only the first two touches are handled, one per thumb.
            if (temp > 2)
            {
                temp = 2;
            }
            for (int i = 0; i < temp; i++)
            {
                // A touch is assigned by its current position, so a finger dragged across the
                // middle switches handlers mid-gesture.
                if (Input.touches[i].position.x < Screen.width / 2)
                {
                    leftflag = true;
                    Move(Input.touches[i]);
                    LeftjoystickHandle(Input.touches[i]);
                    Fly(Input.touches[i]);
                }
                else if (Input.touches[i].position.x >= Screen.width / 2)
                {
                    rightflag = true;
                    Attack(Input.touches[i]);
                    RightjoystickHandle(Input.touches[i]);
                }
            }
        }
        // If no touch was on a side this frame, every joystick of that kind under this object is
        // destroyed. This removes it even when no Ended phase reached its handler, for example
        // after the finger crossed to the other half.
        Leftjoystick[] t = GetComponentsInChildren<Leftjoystick>();
        if (false == leftflag && t.Length > 0)
        {
            for (int i = 0; i < t.Length; i++)
            {
                Destroy(t[i].gameObject);
            }
        }

        Rightjoystick[] f = GetComponentsInChildren<Rightjoystick>();
        if (false == rightflag && f.Length > 0)
        {
            for (int i = 0; i < f.Length; i++)
            {
                Destroy(f[i].gameObject);
            }
        }
    }
    /// <summary>
    /// 删除摇杆
    /// </summary>
    public void Destroyjoystick()
    {
        // Removes both joystick visuals at once, whatever touches are active.
        Leftjoystick[] t = GetComponentsInChildren<Leftjoystick>();
        if (t.Length > 0)
        {
            for (int i = 0; i < t.Length; i++)
            {
                Destroy(t[i].gameObject);
            }
        }
        Rightjoystick[] f = GetComponentsInChildren<Rightjoystick>();
        if (f.Length > 0)
        {
            for (int i = 0; i < f.Length; i++)
            {
                Destroy(f[i].gameObject);
            }
        }
    }

    /// <summary>
    /// 投掷武器
    /// </summary>
    private void ThrowWeapon()
    {
        // Driven by the throw button's isKeyDown flag rather than a touch; standby is reset even
        // when no weapon is held.
        if (!m_throwbtn.isKeyDown)
        {
            return;
        }
        ResetStandbytime();
        if (!m_player.m_BehaviorControl.m_weapon)
        {
            return;
        }
        pClientMsgThrowWeapon.getMe().SendThrowWeaponMsgToPsever(m_player.m_playid, m_player.m_AimBase.forward);
    }
    /// <summary>
    /// 移动
    /// </summary>
    /// <param name="touch"></param>
    private void Move(Touch touch)
    {
        // The anchor is the touch-down point, and later drags are measured from it rather than
        // from the joystick centre.
        if (touch.phase == TouchPhase.Began)
        {
            m_LeftFristPos = touch.position;
        }
        if (touch.phase == TouchPhase.Moved || touch.phase == TouchPhase.Stationary)
        {
            Vector2 point = touch.position - m_LeftFristPos;
            // For example, a drag of (-50,10) has an angle of about 168.7 and a length of about
            // 51, so it walks left. A drag of (0,-150) gives 270 and length 150, so it crouches.
            float Angle = VectorAngle(Vector2.right, point);
            // The branches below are tested in order and each returns. The walk branches need a
            // length up to m_RunDir and cover only the horizontal sectors, so a short drag up or
            // down changes nothing and Update's Idle stands.
            if (point.magnitude < m_MoveDir)
            {
                return;
            }
            //整体左移动
            if (Angle > m_LeftWalkAngle_min && Angle < m_LeftWalkAngle_max && point.magnitude <= m_RunDir)
            {
                m_player.m_PlayerStateMgr.ChangeState(e_play_State_type.e_AiType_walk_left);
                return;
            }
            if ((Angle > m_RightWalkAngledown_min || Angle < m_RightWalkAngletop_max) && point.magnitude <= m_RunDir)
            {
                m_player.m_PlayerStateMgr.ChangeState(e_play_State_type.e_AiType_walk_right);
                return;
            }
            // Every branch from here on needs a length beyond m_RunDir. Crouch covers 250 to 290,
            // with left crouch at 210 to 250 and right crouch at 290 to 330, inclusive on the side
            // sectors.
            if (Angle > m_LeftWalkAngle_min && Angle < m_LeftWalkAngle_max && point.magnitude > m_RunDir)
            {
                m_player.m_PlayerStateMgr.ChangeState(e_play_State_type.e_AiType_run_left);
                return;
            }
            if ((Angle > m_RightWalkAngledown_min || Angle < m_RightWalkAngletop_max) && point.magnitude > m_RunDir)
            {
                m_player.m_PlayerStateMgr.ChangeState(e_play_State_type.e_AiType_run_right);
                return;
            }
            //整体下蹲
            if (Angle > m_SquatAngle_min && Angle < m_SquatAngle_max && point.magnitude > m_RunDir)
            {
                m_player.m_PlayerStateMgr.ChangeState(e_play_State_type.e_AiType_xiadun);
                return;
            }
            //整体左下蹲
            if (Angle >= m_leftSquatAngle_min && Angle <= m_leftSquatAngle_max && point.magnitude > m_RunDir)
            {
                m_player.m_PlayerStateMgr.ChangeState(e_play_State_type.e_AiType_xiadun_left);
                return;
            }
            //整体右下蹲
            if (Angle >= m_rightSquatAngle_min && Angle <= m_rightSquatAngle_max && point.magnitude > m_RunDir)
            {
                m_player.m_PlayerStateMgr.ChangeState(e_play_State_type.e_AiType_xiadun_right);
                return;
            }
            //整体跳跃
            if (Angle > m_JumpAngle_min && Angle < m_JumpAngle_max && m_CanJumpTimeCount >= 0.1f && point.magnitude > m_RunDir)
            {
                // Each jump restarts the counter and clears m_CanJump, so Update counts again. A
                // held upward drag can therefore jump at most once per 0.1 s.
                m_CanJumpTimeCount = 0;
                m_CanJump = false;
                m_player.m_PlayerStateMgr.ChangeState(e_play_State_type.e_AiType_jump);
                return;
            }
            if (Angle >= m_LeftJumpAngle_min && Angle <= m_LeftJumpAngle_max && m_CanJumpTimeCount >= 0.1f && point.magnitude > m_RunDir)
            {
                m_CanJumpTimeCount = 0;
                m_CanJump = false;
                m_player.m_PlayerStateMgr.ChangeState(e_play_State_type.e_AiType_jump_left);
                return;
            }
            if (Angle >= m_RightJumpAngle_min && Angle <= m_RightJumpAngle_max && m_CanJumpTimeCount >= 0.1f && point.magnitude > m_RunDir)
            {
                m_CanJumpTimeCount = 0;
                m_CanJump = false;
                m_player.m_PlayerStateMgr.ChangeState(e_play_State_type.e_AiType_jump_right);
                return;
            }
        }
    }

    Image Leftjoy;
    private Image leftjoy_child;
    private float dis;
    private float dir;
    //摇杆操作
    private void LeftjoystickHandle(Touch touch)
    {
        if (touch.phase == TouchPhase.Began)
        {
            // Joysticks check UI by fingerId, while Attack checks by touch position.
            if (!Singleton<ClickIsOverUI>.getMe().IsPointerOverUIObject(touch.fingerId))
            {
                if (Leftjoy)
                {
                    Destroy(Leftjoy.gameObject);
                }
                // Any earlier left joystick is replaced, so this handler keeps at most one alive.
                Leftjoy = Instantiate(Leftjoystick_obj, transform).GetComponent<Image>();
                Leftjoy.rectTransform.position = touch.position;
                // dis is half the prefab width in local units. Placing the knob dis to the left
                // and measuring it in world space gives dir, the same radius in screen units with
                // canvas scaling included. The knob is then put back at the centre.
                dis = Leftjoy.rectTransform.sizeDelta.x * 0.5f;
                leftjoy_child = Leftjoy.transform.Find("2").GetComponent<Image>();
                leftjoy_child.rectTransform.localPosition = dis * Vector2.left;
                dir = (leftjoy_child.rectTransform.position - Leftjoy.rectTransform.position).magnitude;
                leftjoy_child.rectTransform.localPosition = Vector2.zero;
            }
        }
        if (touch.phase == TouchPhase.Moved || touch.phase == TouchPhase.Stationary)
        {
            if (Leftjoy)
            {
                Vector2 aim = touch.position - (Vector2)Leftjoy.rectTransform.position;
                // Inside the radius the knob follows the finger; outside it, the knob sits on the
                // rim at dis along the drag direction.
                if (aim.magnitude < dir)
                {
                    leftjoy_child.rectTransform.position = touch.position;
                }
                else
                {
                    leftjoy_child.rectTransform.localPosition = dis * aim.normalized;
                }
            }
        }
        if (touch.phase == TouchPhase.Ended)
        {
            if (Leftjoy)
            {
                Destroy(Leftjoy.gameObject);
            }
        }
    }

    private void Fly(Touch touch)
    {
        // Cleared on every call, and set only while a left drag from the joystick centre points
        // between 30 and 150 degrees, that is upward. With two left touches, the later one
        // decides.
        m_fly = false;
        if (touch.phase == TouchPhase.Moved || touch.phase == TouchPhase.Stationary)
        {
            if (Leftjoy)
            {
                Vector2 point = touch.position - (Vector2)Leftjoy.rectTransform.position;
                float Angle = VectorAngle(Vector2.right, point);
                if (Angle > 30 && Angle < 150)
                {
                    m_fly = true;
                }
            }
        }
    }

    bool isattack;
    /// <summary>
    /// 右边攻击
    /// </summary>
    /// <param name="touch"></param>
    private void Attack(Touch touch)
    {
        // A touch whose position lies over UI fires nothing.
        if (Singleton<ClickIsOverUI>.getMe().IsPointerOverUIObject(touch.position))
        {
            return;
        }
        // Unarmed and sword fighting always use non-sniper firing. Otherwise an explicit open or
        // closed sniper mode decides, and any other mode value falls back to whether the weapon
        // can snipe.
        if (m_behavior.mfight == Fight.NO || m_behavior.mfight == Fight.SWORD)
        {
            NoSniperAttack(touch);
            return;
        }
        if (m_Snipermode == ESnipermode.e_SnipermodeOpen)
        {
            SniperAttack(touch);
            return;
        }
        else if (m_Snipermode == ESnipermode.e_SnipermodeClose)
        {
            NoSniperAttack(touch);
            return;
        }
        if (!m_behavior.m_weapon)
        {
            return;
        }
        if (m_behavior.m_weapon.m_CanSniper)
        {
            SniperAttack(touch);
        }
        else
        {
            NoSniperAttack(touch);
        }
    }

    /// <summary>
    /// Dragging only aims, and one shot fires on release. It fires along the weapon's forward
    /// vector, or the facing direction with no weapon, not along the drag.
    /// </summary>
    private void SniperAttack(Touch touch)
    {
        if (touch.phase == TouchPhase.Began)
        {
            m_RightFristPos = touch.position;
            m__CanTimingRight = true;
            m_TimerRight = 0;
        }
        if (touch.phase == TouchPhase.Moved || touch.phase == TouchPhase.Stationary)
        {
            Vector2 point = touch.position - m_RightFristPos;
            if (point.magnitude >= m_RightMoveDir)
            {
                m_behavior.SetAimBaseRotation_mobile(point);
            }
        }
        if (touch.phase == TouchPhase.Ended)
        {
            m__CanTimingRight = false;
            m_TimerRight = 0;
            Vector2 p = Vector2.zero;
            if (m_behavior.m_weapon)
            {
                p = m_behavior.m_weapon.transform.forward;
            }
            else
            {
                if (m_movement.m_face == Face.right)
                    p = new Vector3(1, 0, 0);
                else
                    p = new Vector3(-1, 0, 0);
            }
            Attack(p);
        }
    }

    /// <summary>
    /// A quick tap fires on release. Once a touch is held longer than m_touchTime (0.5 s), a shot
    /// is attempted every frame.
    /// </summary>
    private void NoSniperAttack(Touch touch)
    {
        if (touch.phase == TouchPhase.Began)
        {
            m_RightFristPos = touch.position;
            m__CanTimingRight = true;
            m_TimerRight = 0;
        }
        if (touch.phase == TouchPhase.Moved || touch.phase == TouchPhase.Stationary)
        {
            Vector2 point = touch.position - m_RightFristPos;
            if (point.magnitude >= m_RightMoveDir)
            {
                m_behavior.SetAimBaseRotation_mobile(point);
            }
            // While held, a drag beyond the dead zone fires along the drag; a still finger fires
            // along the weapon's forward vector, or the facing direction with no weapon.
            if (m_TimerRight > m_touchTime && point.magnitude < m_RightMoveDir)
            {
                if (m_behavior.m_weapon)
                {
                    point = m_behavior.m_weapon.transform.forward;
                }
                else
                {
                    if (m_movement.m_face == Face.right)
                        point = new Vector3(1, 0, 0);
                    else if (m_movement.m_face == Face.left)
                        point = new Vector3(-1, 0, 0);
                }
                Attack(point);
            }
            else if (m_TimerRight > m_touchTime && point.magnitude >= m_RightMoveDir)
            {
                Attack(point);
            }
        }
        if (touch.phase == TouchPhase.Ended)
        {
            m__CanTimingRight = false;
            m_TimerRight = 0;
            // On release the drag from the touch-down point decides. Under m_RightMoveDir it fires
            // along the weapon or facing direction; otherwise it fires along the drag.
            Vector2 point = touch.position - m_RightFristPos;
            if (point.magnitude < m_RightMoveDir)
            {
                if (m_behavior.m_weapon)
                {
                    point = m_behavior.m_weapon.transform.forward;
                }
                else
                {
                    if (m_movement.m_face == Face.right)
                        point = new Vector3(1, 0, 0);
                    else if (m_movement.m_face == Face.left)
                        point = new Vector3(-1, 0, 0);
                }
                Attack(point);
            }
            else if (point.magnitude >= m_RightMoveDir)
            {
                Attack(point);
            }
        }
    }

    private void Attack(Vector3 vec)
    {
        // isattack blocks new shots until the coroutine has fired the pending one, so at most one
        // shot is waiting at a time.
        if (isattack)
        {
            return;
        }
        if (!m_player.m_PlayerAttack.CanAttack())
        {
            return;
        }
        isattack = true;
        Vector2 v = AimAssist(vec);
        // The aim base turns to the assisted direction now, and AttackIE issues the attack on the
        // next frame.
        m_behavior.SetAimBaseRotation_mobile(v);
        StartCoroutine(AttackIE(v));
    }

    private IEnumerator AttackIE(Vector3 vec)
    {
        // Resumes on the following frame, then clears isattack and fires.
        yield return null;
        isattack = false;
        m_playerAttack.Attack(vec);
    }

    Image Rightjoy;
    private Image Rightjoy_child;
    private float dis2;
    private float dir2;
    private void RightjoystickHandle(Touch touch)
    {
        if (touch.phase == TouchPhase.Began)
        {
            if (!Singleton<ClickIsOverUI>.getMe().IsPointerOverUIObject(touch.fingerId))
            {
                if (Rightjoy)
                {
                    Destroy(Rightjoy.gameObject);
                }
                Rightjoy = Instantiate(Rightjoystick_obj, transform).GetComponent<Image>();
                Rightjoy.rectTransform.position = touch.position;
                dis2 = Rightjoy.rectTransform.sizeDelta.x * 0.5f;
                Rightjoy_child = Rightjoy.transform.Find("1").GetComponent<Image>();
                Rightjoy_child.rectTransform.localPosition = dis2 * Vector2.left;
                dir2 = (Rightjoy_child.rectTransform.position - Rightjoy.rectTransform.position).magnitude;
                Rightjoy_child.rectTransform.localPosition = Vector2.zero;
            }
        }
        if (touch.phase == TouchPhase.Moved || touch.phase == TouchPhase.Stationary)
        {
            if (Rightjoy)
            {
                Vector2 aim = touch.position - new Vector2(Rightjoy.rectTransform.position.x, Rightjoy.rectTransform.position.y);
                if (aim.magnitude < dir2)
                {
                    Rightjoy_child.rectTransform.position = touch.position;
                }
                else
                {
                    Rightjoy_child.rectTransform.localPosition = dis2 * aim.normalized;
                }
            }
        }
        if (touch.phase == TouchPhase.Ended)
        {
            if (Rightjoy)
            {
                Destroy(Rightjoy.gameObject);
            }
        }
    }

    private Vector2 AimAssist(Vector2 vector)
    {
        // Assist applies only in DaLuanDou mode with a gun equipped.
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
        if (!m_behavior.m_weapon)
        {
            return vector;
        }
        Vector2 v = vector;
        float angle = 180;
        // Picks the room player whose hip, seen from the weapon, makes the smallest angle with the
        // aim, skipping any beyond m_AimAssistAngle. The angle starts at 180, so the first target
        // in range is always taken.
        for (int i = 0; i < Singleton<pClientRoomMgr>.getMe().m_roomplayerMap.Count; i++)
        {
            player p = Singleton<pClientRoomMgr>.getMe().m_roomplayerMap.getDataByIndex(i);
            Vector2 aim = p.getHipPosition() - m_behavior.m_weapon.transform.position;
            float aimangle = Vector3.Angle(vector, aim);
            if (aimangle > m_AimAssistAngle)
            {
                continue;
            }
            if (aimangle > angle)
            {
                continue;
            }
            angle = aimangle;
            v = aim;
        }
        // If no candidate was found, v still equals the input and is returned unchanged.
        if (v == vector)
        {
            return v;
        }
        // A target within 3 degrees gets the aim snapped straight onto it.
        if (angle< m_AinAssistAdjustAngle)
        {
            return v;
        }
        // Otherwise the aim turns exactly 3 degrees toward the target, around the axis
        // perpendicular to both. For example, aim (1,0) with a target 20 degrees above gives an
        // aim 3 degrees above horizontal.
        Vector3 nnn = Vector3.Cross(vector, v);
        v = Quaternion.AngleAxis(m_AinAssistAdjustAngle, nnn) * vector;
        return v;
    }

    /// <summary>
    /// Returns the counterclockwise angle from the first vector to the second, in degrees.
    /// Vector2.Angle is unsigned (0 to 180), and the z of the cross product shows which way the
    /// turn goes. When z is not positive, 360 minus the angle is returned, so a vector straight
    /// along from gives 360 and one straight opposite gives 180.
    /// </summary>
    private float VectorAngle(Vector2 from, Vector2 to)
    {
        float angle;
        Vector3 cross = Vector3.Cross(from, to);
        angle = Vector2.Angle(from, to); //夹角角度
        return cross.z > 0 ? angle : 360 - angle;
    }

    /// <summary>
    /// 重置待机时间
    /// </summary>
    void ResetStandbytime()
    {
        // Nothing is sent until the login flag is set.
        if (!clientMsgLogin.getMe().m_islogin_pclient)
        {
            return;
        }
        pClientMsgResetStandbytime.getMe().SendResetStandbytime();
    }
    public bool CanSpecialAttack()
    {
        // True only when a touch lay on the right half during this frame's MobileClient.
        if (!rightflag)
        {
            return false;
        }
        return true;
    }
}
