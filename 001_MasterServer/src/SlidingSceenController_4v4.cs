/*
 * Turns up to two screen touches per frame into player actions. Touches on the left half of the
 * screen drive movement states, the left joystick graphic and the m_fly flag. Touches on the right
 * half drive aiming and firing and the right joystick graphic. Update first resets the player to
 * idle, advances the jump and hold timers, then reads the touches, so a half with no touch leaves
 * the character idle and has its joystick destroyed. Shots go through Attack(Vector3): it nudges
 * the aim toward a nearby player, then fires one frame later.
 */
using UnityEngine;
using UnityEngine.UI;

public class SlidingSceenController_4v4 : MonoBehaviour
{
    public ButtonDrag m_Reloadingbtn;
    public SkillBtn_4v4 m_Skillbtn;
    private ESnipermode m_Snipermode;

    //移动方向的调整
    private float m_MoveDir = 2f;
    /// <summary>
    /// Drag length in screen pixels from the touch origin that separates walking (at or below) from
    /// running, squatting and jumping (above).
    /// </summary>
    private float m_RunDir = 120f;
    /// <summary>
    /// Minimum right-side drag length before a drag counts as aiming rather than as a still press.
    /// </summary>
    private float m_RightMoveDir = 2f;

    private bool m_CanJump = true;
    /// <summary>
    /// Seconds since the last jump; a new jump needs at least 0.1. Update advances it only while
    /// m_CanJump is false.
    /// </summary>
    private float m_CanJumpTimeCount = 0.5f;
    /// <summary>
    /// While true, Update advances m_TimerRight, which measures how long the current right-side
    /// press has been held.
    /// </summary>
    private bool m__CanTimingRight = true;

    //控制角色不能立即进入跳跃状态
    private float m_touchTime = 0.7f;
    //角色移动操作相关
    private float m_RightWalkAngletop_max = 30;
    /// <summary>
    /// The angle fields split the drag direction into sectors, counted anticlockwise from screen
    /// right as VectorAngle returns them: 330–30 right, 30–70 right jump, 70–110 jump, 110–150 left
    /// jump, 150–210 left, 210–250 left squat, 250–290 squat, 290–330 right squat.
    /// </summary>
    private float m_RightWalkAngledown_min = 330;
    private float m_RightJumpAngle_min = 30;
    private float m_RightJumpAngle_max = 70;
    private float m_JumpAngle_min = 70;
    private float m_JumpAngle_max = 110;
    private float m_LeftJumpAngle_min = 110;
    private float m_LeftJumpAngle_max = 150;
    private float m_LeftWalkAngle_min = 150;
    private float m_LeftWalkAngle_max = 210;
    private float m_leftSquatAngle_min = 210;
    private float m_leftSquatAngle_max = 250;
    private float m_SquatAngle_min = 250;
    private float m_SquatAngle_max = 290;
    private float m_rightSquatAngle_min = 290;
    private float m_rightSquatAngle_max = 330;


    //自瞄
    private float m_AimAssistAngle = 60;
    /// <summary>
    /// AimAssist only considers players within m_AimAssistAngle degrees of the shot, and turns the
    /// shot by at most this many degrees toward the closest one.
    /// </summary>
    private float m_AinAssistAdjustAngle = 3;
    // joystick
    [HideInInspector]
    public Player_4v4 m_player;
    private PlayerAttack_4v4 m_playerAttack;
    private C_Movement_4v4 m_movement;
    private BehaviorControl_4v4 m_behavior;
    private GameObject Rightjoystick_obj;
    private GameObject Leftjoystick_obj;
    /// <summary>
    /// Screen position where the current left touch began; Move measures every drag from here.
    /// </summary>
    private Vector2 m_LeftFristPos;
    private Vector2 m_RightFristPos;
    private float m_TimerRight;
    private Image Leftjoy;
    private Image leftjoy_child;
    /// <summary>
    /// dis is half the joystick width in local units; dir is that same radius in screen space, used
    /// to clamp the knob.
    /// </summary>
    private float dis;
    private float dir;
    /// <summary>
    /// Set when a shot is queued and cleared by AttackIE one frame later, so at most one shot is
    /// queued per frame.
    /// </summary>
    private bool isattack;

    private Image Rightjoy;
    private Image Rightjoy_child;
    private float dis2;
    private float dir2;
    /// <summary>
    /// True while the left drag, measured from the joystick centre, points upward between 30 and
    /// 150 degrees; Fly recalculates it on each left-half touch.
    /// </summary>
    [HideInInspector]
    public bool m_fly;

    private void Start()
    {
        m_Skillbtn.m_player = m_player;

        m_playerAttack = m_player.m_PlayerAttack;
        m_movement = m_player.m_Movement;
        m_behavior = m_player.m_BehaviorControl;
        // The joystick prefabs are loaded once here; LeftjoystickHandle and RightjoystickHandle
        // instantiate copies of them on every new touch.
        Rightjoystick_obj = Resources.Load<GameObject>("Prefabs/ui/Rightjoystick");
        Leftjoystick_obj = Resources.Load<GameObject>("Prefabs/ui/Leftjoystick");

        // The sniper mode starts from the stored data value, and Update copies any later change of
        // it into m_Snipermode.
        ESnipermode mode = DataMgr.getMe().m_Data.m_Sniperstate;
        ChangeSnipermode(mode);
    }

    private void Update()
    {
        if (!m_player.canControl())
            return;
        // Idle is set every frame before the touches are read, so a movement state lasts only
        // while a drag keeps asking for it.
        m_player.m_PlayerStateMgr.ChangeState(e_play_State_type.e_AiType_Idle);
        if (m_CanJump == false)
            m_CanJumpTimeCount += Time.deltaTime;
        if (m__CanTimingRight)
            m_TimerRight += Time.deltaTime;
        MobileClient();
        Mobile_Reloading();

        if (DataMgr.getMe().m_Data.m_Sniperstate != m_Snipermode)
        {
            ChangeSnipermode(DataMgr.getMe().m_Data.m_Sniperstate);
        }
    }

    private void ChangeSnipermode(ESnipermode eSnipermode)
    {
        m_Snipermode = eSnipermode;
    }

    private void MobileClient()
    {
        bool bl_OptLeft = false;
        bool bl_OptRight = false;
        // Only the first two touches count; a third finger is ignored. Screen.width / 2 is integer
        // division, so on a 1081-pixel screen x = 540 falls on the right half.
        if (Input.touchCount > 0)
        {
            int touchNum = Input.touchCount;
            if (touchNum > 2)
                touchNum = 2;
            for (int i = 0; i < touchNum; i++)
            {
                if (Input.touches[i].position.x < Screen.width / 2)
                {
                    bl_OptLeft = true;
                    Move(Input.touches[i]);
                    LeftjoystickHandle(Input.touches[i]);
                    Fly(Input.touches[i]);
                }

                else if (Input.touches[i].position.x >= Screen.width / 2)
                {
                    bl_OptRight = true;
                    Attack(Input.touches[i]);
                    RightjoystickHandle(Input.touches[i]);
                }
            }
        }

        // A half of the screen with no touch this frame has every joystick of that side removed
        // from the canvas, including any left behind by a touch that ended off-screen.
        Leftjoystick[] Leftjoy = Singleton<UIManager>.getMe().Canvas.GetComponentsInChildren<Leftjoystick>();
        if (!bl_OptLeft && Leftjoy.Length > 0)
        {
            for (int i = 0; i < Leftjoy.Length; i++)
            {
                Destroy(Leftjoy[i].gameObject);
            }
        }

        Rightjoystick[] Rightjoy = Singleton<UIManager>.getMe().Canvas.GetComponentsInChildren<Rightjoystick>();
        if (!bl_OptRight && Rightjoy.Length > 0)
        {
            for (int i = 0; i < Rightjoy.Length; i++)
            {
                Destroy(Rightjoy[i].gameObject);
            }
        }
    }
    /// <summary>
    /// Removes all joystick graphics from both halves, whatever touches are active.
    /// </summary>
    public void Destroyjoystick()
    {
        Leftjoystick[] Leftjoy = Singleton<UIManager>.getMe().Canvas.GetComponentsInChildren<Leftjoystick>();
        if (Leftjoy.Length > 0)
        {
            for (int i = 0; i < Leftjoy.Length; i++)
            {
                Destroy(Leftjoy[i].gameObject);
            }
        }

        Rightjoystick[] Rightjoy = Singleton<UIManager>.getMe().Canvas.GetComponentsInChildren<Rightjoystick>();
        if (Rightjoy.Length > 0)
        {
            for (int i = 0; i < Rightjoy.Length; i++)
            {
                Destroy(Rightjoy[i].gameObject);
            }
        }
    }
    //手机版 Reloading
    public void Mobile_Reloading()
    {
        // Reloads on every frame the reload button reports as held.
        if (!m_Reloadingbtn.isKeyDown)
            return;
        m_player.m_BehaviorControl.ReloadingWeaponAmmo();
    }

    private void Move(Touch touch)
    {
        // The origin is recorded only on Began, so a drag is always measured from where the finger
        // first landed.
        if (touch.phase == TouchPhase.Began)
        {
            m_LeftFristPos = touch.position;
        }
        if (touch.phase == TouchPhase.Stationary || touch.phase == TouchPhase.Moved)
        {


            // Example: a drag of (0, 150) gives angle 90 and length 150 > 120, so the jump rule
            // fires if at least 0.1 s has passed since the last jump; a drag of (-50, 0) gives 180
            // and length 50, so the player walks left.
            Vector2 vector = touch.position - m_LeftFristPos;
            // VectorAngle gives exactly 360 for a drag straight to the right, which the right-walk
            // test accepts through angle > 330.
            float angle = VectorAngle(Vector2.right, vector);
            if (vector.magnitude < m_MoveDir)
                return;
            // The rules are tried in order and the first match returns. A short drag that lands
            // outside the two walk sectors, such as 40 pixels straight up, matches nothing, and
            // the character stays idle.
            if (angle > m_LeftWalkAngle_min && angle < m_LeftWalkAngle_max && vector.magnitude <= m_RunDir)//往左走 
            {
                m_player.m_PlayerStateMgr.ChangeState(e_play_State_type.e_AiType_walk_left);
                return;
            }
            if ((angle > m_RightWalkAngledown_min || angle < m_RightWalkAngletop_max) && vector.magnitude <= m_RunDir)//往右走
            {
                m_player.m_PlayerStateMgr.ChangeState(e_play_State_type.e_AiType_walk_right);
                return;
            }
            if (angle > m_LeftWalkAngle_min && angle < m_LeftWalkAngle_max && vector.magnitude > m_RunDir)
            {
                m_player.m_PlayerStateMgr.ChangeState(e_play_State_type.e_AiType_run_left);
                return;
            }
            if ((angle > m_RightWalkAngledown_min || angle < m_RightWalkAngletop_max) && vector.magnitude > m_RunDir)
            {
                m_player.m_PlayerStateMgr.ChangeState(e_play_State_type.e_AiType_run_right);
                return;
            }
            if (angle > m_SquatAngle_min && angle < m_SquatAngle_max && vector.magnitude > m_RunDir)
            {
                m_player.m_PlayerStateMgr.ChangeState(e_play_State_type.e_AiType_xiadun);
                return;
            }
            if (angle >= m_leftSquatAngle_min && angle <= m_leftSquatAngle_max && vector.magnitude > m_RunDir)
            {
                m_player.m_PlayerStateMgr.ChangeState(e_play_State_type.e_AiType_xiadun_left);
                return;
            }
            if (angle >= m_rightSquatAngle_min && angle <= m_rightSquatAngle_max && vector.magnitude > m_RunDir)
            {
                m_player.m_PlayerStateMgr.ChangeState(e_play_State_type.e_AiType_xiadun_right);
                return;
            }
            // A jump resets the counter and clears m_CanJump, so Update starts counting again and
            // the next jump needs at least 0.1 s more.
            if (m_CanJumpTimeCount >= 0.1f && angle > m_JumpAngle_min && angle < m_JumpAngle_max && vector.magnitude > m_RunDir)
            {
                m_CanJumpTimeCount = 0;
                m_CanJump = false;
                m_player.m_PlayerStateMgr.ChangeState(e_play_State_type.e_AiType_jump);
                return;
            }
            if (m_CanJumpTimeCount >= 0.1f && angle >= m_LeftJumpAngle_min && angle <= m_LeftJumpAngle_max && vector.magnitude > m_RunDir)
            {
                m_CanJumpTimeCount = 0;
                m_CanJump = false;
                m_player.m_PlayerStateMgr.ChangeState(e_play_State_type.e_AiType_jump_left);
                return;
            }
            if (m_CanJumpTimeCount >= 0.1f && angle >= m_RightJumpAngle_min && angle <= m_RightJumpAngle_max && vector.magnitude > m_RunDir)
            {
                m_CanJumpTimeCount = 0;
                m_CanJump = false;
                m_player.m_PlayerStateMgr.ChangeState(e_play_State_type.e_AiType_jump_right);
                return;
            }
        }
    }

    private void LeftjoystickHandle(Touch touch)
    {
        // A touch that begins over a UI element gets no joystick. A joystick already on screen is
        // replaced, so at most one copy tracked by Leftjoy exists.
        if (touch.phase == TouchPhase.Began && !Singleton<ClickIsOverUI>.getMe().IsPointerOverUIObject(touch.fingerId))
        {
            if (Leftjoy)
                Destroy(Leftjoy.gameObject);
            
            Leftjoy = Instantiate(Leftjoystick_obj, transform).GetComponent<Image>();
            Leftjoy.rectTransform.position = touch.position;
            dis = Leftjoy.rectTransform.sizeDelta.x * 0.5f;
            // The knob is moved to the left edge at distance dis in local units, so its world
            // distance from the centre gives the screen-space radius dir; it is then put back at
            // the centre.
            leftjoy_child = Leftjoy.transform.Find("2").GetComponent<Image>();
            leftjoy_child.rectTransform.localPosition = dis * Vector2.left;
            dir = (leftjoy_child.rectTransform.position - Leftjoy.rectTransform.position).magnitude;
            leftjoy_child.rectTransform.localPosition = Vector2.zero;
        }
        if (touch.phase == TouchPhase.Stationary || touch.phase == TouchPhase.Moved)
        {
            if (Leftjoy)
            {
                Vector2 vector = touch.position - (Vector2)Leftjoy.rectTransform.position;
                // Inside the radius the knob follows the finger exactly; outside it the knob is
                // pinned to the rim in the drag's direction.
                if (vector.magnitude < dir)
                {
                    leftjoy_child.rectTransform.position = touch.position;
                }
                else
                {
                    leftjoy_child.rectTransform.localPosition = dis * vector.normalized;
                }
            }
        }
        if (touch.phase == TouchPhase.Ended)
        {
            if (Leftjoy)
                Destroy(Leftjoy.gameObject);
        }
    }
    private void Fly(Touch touch)
    {
        // Cleared first, so m_fly is true only on a frame whose left drag points upward; the drag
        // length does not matter here.
        m_fly = false;
        if (touch.phase == TouchPhase.Stationary || touch.phase == TouchPhase.Moved)
        {
            if (Leftjoy)
            {
                Vector2 vector = touch.position - (Vector2)Leftjoy.rectTransform.position;
                float angle = VectorAngle(Vector2.right, vector);
                if (angle > m_RightJumpAngle_min && angle < m_LeftJumpAngle_max)
                {
                    m_fly = true;
                }
            }
        }
    }

    private void Attack(Touch touch)
    {
        // Touches over UI do not aim or fire.
        if (Singleton<ClickIsOverUI>.getMe().IsPointerOverUIObject(touch.position))//当点击到UI的时候不走攻击与瞄准逻辑
        {
            return;
        }
        // Without a weapon or with a sword, the tap-and-drag firing path is always used, whatever
        // the sniper setting.
        if (m_behavior.mfight.Equals(Fight.NULL) || m_behavior.mfight.Equals(Fight.SWORD))
        {
            NoSniperAttack(touch);
            return;
        }
        if (m_Snipermode.Equals(ESnipermode.e_SnipermodeOpen))
        {
            //开狙
            SniperAttack(touch);
            return;
        }
        if (m_Snipermode.Equals(ESnipermode.e_SnipermodeClose))
        {
            //关狙
            NoSniperAttack(touch);
            return;
        }
        // In the remaining mode the current weapon decides: a weapon that can snipe uses sniper
        // aiming, otherwise the normal path is used.
        if (!m_behavior.GetCurWeapon())
        {
            //GetCurWeapon()为Null时可能是换枪时，客户端已经ClearWeapon,但是代理没有;
            return;
        }
        if (m_behavior.GetCurWeapon().m_CanSniper)
        {
            SniperAttack(touch);
            return;
        }
        NoSniperAttack(touch);
    }

    private void SniperAttack(Touch touch)
    {
        // In sniper mode, dragging only turns the aim; a shot leaves only when the finger lifts,
        // straight along the weapon's forward axis, or along the facing direction when there is no
        // weapon.
        if (touch.phase == TouchPhase.Began)
        {
            m_RightFristPos = touch.position;
            m__CanTimingRight = true;
            m_TimerRight = 0;
        }
        if (touch.phase == TouchPhase.Moved || touch.phase == TouchPhase.Stationary)
        {
            Vector2 vector = touch.position - m_RightFristPos;
            if (vector.magnitude >= m_RightMoveDir)
            {
                m_behavior.SetAimBaseRotation_mobile(vector);
            }
        }
        if (touch.phase == TouchPhase.Ended)
        {
            m__CanTimingRight = false;
            m_TimerRight = 0;
            Vector2 vector = Vector2.zero;
            if (m_behavior.GetCurWeapon())
            {
                vector = m_behavior.GetCurWeapon().transform.forward;
            }
            else
            {
                if (m_movement.m_face.Equals(Face.right))
                    vector = new Vector3(1, 0, 0);
                else
                    vector = new Vector3(-1, 0, 0);
            }
            Attack(vector);
        }
    }

    /// <summary>
    /// A tap held shorter than m_touchTime (0.7 s) fires once, on release. A longer hold fires on
    /// every frame while held. In both cases a drag shorter than m_RightMoveDir fires along the
    /// weapon's forward axis or the facing direction, and a longer drag fires along the drag vector
    /// itself.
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
            Vector2 vector = touch.position - m_RightFristPos;
            if (m_TimerRight > m_touchTime && vector.magnitude < m_RightMoveDir)
            {
                if (m_behavior.GetCurWeapon())
                {
                    vector = m_behavior.GetCurWeapon().transform.forward;
                }
                else
                {
                    if (m_movement.m_face.Equals(Face.right))
                        vector = new Vector3(1, 0, 0);
                    
                    else if (m_movement.m_face.Equals(Face.left))
                        vector = new Vector3(-1, 0, 0);
                }
                Attack(vector);
            }
            else if (m_TimerRight > m_touchTime && vector.magnitude >= m_RightMoveDir)
            {
                Attack(vector);
            }
        }
        if (touch.phase == TouchPhase.Ended)
        {
            m__CanTimingRight = false;
            m_TimerRight = 0;
            Vector2 vector = touch.position - m_RightFristPos;
            if (vector.magnitude < m_RightMoveDir)
            {
                if (m_behavior.GetCurWeapon())
                {
                    vector = m_behavior.GetCurWeapon().transform.forward;
                }
                else
                {
                    if (m_movement.m_face.Equals(Face.right))
                        vector = new Vector3(1, 0, 0);
                    else if (m_movement.m_face.Equals(Face.left))
                        vector = new Vector3(-1, 0, 0);

                }

                Attack(vector);
            }
            else if (vector.magnitude >= m_RightMoveDir)
            {
                Attack(vector);
            }
        }
    }

    /// <summary>
    /// A shot is refused while another shot is still queued or while the player attack cannot
    /// attack. Otherwise any reload stops, the aim is turned to the assisted direction, and the
    /// network attack follows one frame later through AttackIE.
    /// </summary>
    private void Attack(Vector3 vec)
    {
        if (isattack)
            return;
        if (!m_player.m_PlayerAttack.CanAttack())
            return;
        m_player.m_BehaviorControl.StopReloadingWeaponAmmo();
        isattack = true;
        Vector2 _vec = AimAssist(vec);
        m_behavior.SetAimBaseRotation_mobile(_vec);
        StartCoroutine(AttackIE(_vec));
        
    }
    System.Collections.IEnumerator AttackIE(Vector3 vec)
    {
        // Waiting one frame lets the aim rotation set just before take effect before NetAttack
        // sends the shot.
        yield return null;
        isattack = false;
        m_playerAttack.NetAttack(vec);
    }

    private void RightjoystickHandle(Touch touch)
    {
        // Same setup as LeftjoystickHandle, using the knob child named "1".
        if (touch.phase == TouchPhase.Began && !Singleton<ClickIsOverUI>.getMe().IsPointerOverUIObject(touch.fingerId))
        {
            if (Rightjoy)
                Destroy(Rightjoy.gameObject);

            Rightjoy = Instantiate(Rightjoystick_obj, transform).GetComponent<Image>();
            Rightjoy.rectTransform.position = touch.position;
            dis2 = Rightjoy.rectTransform.sizeDelta.x * 0.5f;
            Rightjoy_child = Rightjoy.transform.Find("1").GetComponent<Image>();
            Rightjoy_child.rectTransform.localPosition = dis2 * Vector2.left;
            dir2 = (Rightjoy_child.rectTransform.position - Rightjoy.rectTransform.position).magnitude;
            Rightjoy_child.rectTransform.localPosition = Vector2.zero;
            
        }
        if (touch.phase == TouchPhase.Stationary || touch.phase == TouchPhase.Moved)
        {
            if (Rightjoy)
            {
                Vector2 vector = touch.position - new Vector2(Rightjoy.rectTransform.position.x, Rightjoy.rectTransform.position.y);
                if (vector.magnitude < dir2)
                {
                    Rightjoy_child.rectTransform.position = touch.position;
                }
                else
                {
                    Rightjoy_child.rectTransform.localPosition = dis2 * vector.normalized;
                }
            }
               
        }
        if (touch.phase == TouchPhase.Ended)
        {
            if (Rightjoy)
                Destroy(Rightjoy.gameObject);
        }
    }

    /// <summary>
    /// 自动瞄准
    /// </summary>
    /// <param name="vector"></param>
    /// <returns></returns>
    public Vector2 AimAssist(Vector2 vector)
    {
        
        // Assist applies only in the 4v4 game mode, with a gun equipped and a current weapon; in
        // every other case the direction is returned unchanged.
        if (Singleton<xj_GameManager>.getMe().GetMode() != GameMode.M4v4)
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
        if (!m_behavior.GetCurWeapon())
        {
            return vector;
        }
        Vector2 vec = vector;
        // coor keeps the smallest angle found so far. It starts at 180, so the first player inside
        // m_AimAssistAngle always replaces it.
        float coor = 180;
        for (int i = 0; i < p4v4ClientRoomMgr.getMe().m_roomplayerMap.Count; i++)
        {
            Player_4v4 _player = p4v4ClientRoomMgr.getMe().m_roomplayerMap.getDataByIndex(i);
            // The target direction runs from the weapon to each room player's hip position,
            // dropped to 2D, and only players within 60 degrees of the shot count.
            Vector2 targetVec = _player.getHipPosition() - m_behavior.GetCurWeapon().transform.position;
            float angle = Vector3.Angle(vector, targetVec);
            if (angle > m_AimAssistAngle)
                continue;
            if (angle > coor)
                continue;
            coor = angle;
            vec = targetVec;
        }
        // Unchanged when no player qualified.
        if (vec == vector)
            return vec;
        
        //修正到aimassist的角度
        if(coor < m_AinAssistAdjustAngle)
            return vec;
        Vector3 cross = Vector3.Cross(vector, vec);
        // Rotating about the cross product of the shot and target directions turns the shot toward
        // the target in their common plane.
        vec = Quaternion.AngleAxis(m_AinAssistAdjustAngle, cross) * vector;
        return vec;
    }

    /// <summary>  
    /// 计算观察点与场景物体之间的夹角   
    /// </summary>  
    /// <param name="from"></param>  
    /// <param name="to"></param>  
    /// <returns></returns>  
    private float VectorAngle(Vector2 from, Vector2 to)
    {
        // Turns Unity's unsigned 0–180 angle into 0–360 counted anticlockwise: (0,1) gives 90 and
        // (0,-1) gives 360 − 90 = 270. When cross.z is 0 (same or opposite direction) the result
        // is 360 − angle, so straight right gives 360 and straight left gives 180.
        float angle;
        Vector3 cross = Vector3.Cross(from, to);
        angle = Vector2.Angle(from, to);//计算出了方向夹角
        return cross.z > 0 ? angle : 360 - angle;//利用判断出来的方向来确定实际方向
    }
}
