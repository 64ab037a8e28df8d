/*
 * 大乱斗角色的健康状态。各处伤害来源调用 PlayerSendTakeDamage：算上倍数和皮肤免伤后进入被击状态
 * （或小被击）。被击时播特效、击退；血量由服务器算：服务器用 pClientMsgPlayerSendMyHp 发出新血量
 * （房间服务器转给所有客户端，各端 setHp），血量到 0 时服务器发 pClientMsgPlayerDeath，各端 ChangeDeath。
 * 单机（未连房间服务器）时直接在本地扣血、死亡。
 */
using UnityEngine;

public class HealthHandle : MonoBehaviour
{
    /// <summary>
    /// 一次受击，作为被击状态的参数
    /// </summary>
    public class DamageInfo
    {
        /// <summary>
        /// Already scaled by m_attmultiple and reduced by any skin when PlayerSendTakeDamage fills
        /// it.
        /// </summary>
        public int damage;
        public GameObject attackObj;    // 造成伤害的物体（肢体、武器、子弹…）
        public Vector3 ForceDir;
        /// <summary>
        /// Knockback strength; 0 means TakeHit plays the effect and applies damage with no push.
        /// </summary>
        public float ForceSize;
        public int index;               // 受击刚体的序号
    }

    [System.NonSerialized]
    public player m_player;

    [HideInInspector]
    public float m_attmultiple = 1f;    // 受到伤害的倍数

    GameObject m_takeDamagebyplayerEffect;  // 被玩家打中的特效
    GameObject m_takeDamageEffect;          // 被其他东西打中的特效
    GameObject m_ScreenDamageEffect;        // 自己受伤时的屏幕特效
    bool m_isDelayDeath;                    // 延迟死亡（少先队皮肤）
    /// <summary>
    /// Seconds between hp being held at 1 and the forced death; 5 unless StartDelayDeath passes
    /// another value.
    /// </summary>
    float m_DelayDeathtime = 5f;
    /// <summary>
    /// Set on the first lethal hit under delay death, so only one death timer gets scheduled.
    /// </summary>
    bool m_openDelayDeath;
    /// <summary>
    /// While set, PlayerReceiveTakeDamage_andSend ignores damage, but TakeHit has already played
    /// the hit effect and knockback by then.
    /// </summary>
    bool m_isInvincible;                    // 无敌
    bool m_islufei;                         // 路飞皮肤：手臂部分免伤
    /// <summary>
    /// Percent of damage removed on elbow and hand hits; for example, 40 turns 45 into 27 (45 × 60
    /// / 100, integer division).
    /// </summary>
    int m_lufeiPifuDamageImmunology = 1;
    bool m_isMonkeyPifu;                    // 猴王皮肤：有几率免伤
    float m_MonkeyPifuDamageProbability;

    void Awake()
    {
        m_player = GetComponent<player>();
    }

    void Start()
    {
        m_player = GetComponent<player>();
        // Resources.Load gives null for a missing path; PlayerEffect and setHp then skip that
        // effect.
        m_takeDamagebyplayerEffect = Resources.Load<GameObject>("Prefabs/texiao/New/Effect/Prefabs/effect_009");
        m_takeDamageEffect = Resources.Load<GameObject>("Prefabs/texiao/New/Effect/Prefabs/sj");
        m_ScreenDamageEffect = Resources.Load<GameObject>("Prefabs/ui/ui_shoushang");
    }

    // 单机：没连房间服务器，也不是服务器
    static bool IsOffline()
    {
        // True only on a client not logged into the room server; such a client both computes and
        // applies hp itself.
        return !CommonConstants.isServer && !clientMsgLogin.getMe().m_islogin_pclient;
    }

    //受到伤害：进入被击（硬直）或小被击状态
    public void PlayerSendTakeDamage(int damage, GameObject attackObj, Vector3 forceDir, int index, float forceSize = 0, bool IsHardStraight = true)
    {
        // Hits on a missing or dead player are dropped before any state change.
        if (m_player == null || m_player.isDead())
        {
            return;
        }
        DamageInfo info = new DamageInfo();
        // The multiplier is applied first and truncated, then skins: 30 damage at m_attmultiple
        // 1.5 becomes 45 before PifuDamage.
        info.damage = PifuDamage(index, (int)(damage * m_attmultiple));
        info.attackObj = attackObj;
        info.ForceDir = forceDir;
        info.ForceSize = forceSize;
        info.index = index;
        if (IsHardStraight)
        {
            // A hard hit switches state through the state manager; a soft hit calls the small-hit
            // state's enter directly, with the same info.
            m_player.m_PlayerStateMgr.ChangeState(e_play_State_type.e_AiType_beiji, info);
        }
        else
        {
            m_player.m_PlayerStateMgr.m_playerAi_xiaobeiji.enter(info);
        }
    }

    // 被击状态进入时调用：特效、击退、扣血
    public void TakeHit(DamageInfo info)
    {
        Rigidbody body = m_player.m_PlayerRigidBodyMgr.getRigidbody(info.index);
        // Counts as a player hit when the attacker's root object has a player component; this
        // picks the effect prefab and its lifetime.
        bool byPlayer = info.attackObj != null && info.attackObj.transform.root.GetComponent<player>() != null;
        PlayerEffect(body, byPlayer, info.ForceDir);
        // No knockback without an attacker or a positive ForceSize. Connected clients use
        // m_playerBeiji, while offline play falls back to m_BeijiForce on the mid body.
        if (info.attackObj != null && info.ForceSize > 0)
        {
            if (clientMsgLogin.getMe().m_islogin_pclient)
            {
                m_player.m_playerBeiji.Beiji(BeijiMode.e_1, info.attackObj, info.ForceDir, info.ForceSize, info.index);
            }
            else if (IsOffline() && m_player.m_BeijiForce != null)
            {
                m_player.m_BeijiForce.BeijiMidBody(BeijiMode.e_1, info.ForceDir.normalized * info.ForceSize);
            }
        }
        PlayerReceiveTakeDamage_andSend(info);
    }

    //服务器（或单机）扣血，把新血量发给所有客户端
    public void PlayerReceiveTakeDamage_andSend(DamageInfo info)
    {
        if (!CommonConstants.isServer && !IsOffline())
        {
            return;
        }
        if (m_isInvincible)
        {
            return;
        }
        // With delay death, a lethal hit pins hp at 1 and starts the timer: 20 hp taking 25 stays
        // at 1 instead of 0.
        int hp = m_player.getHP() - info.damage;
        if (hp <= 0 && m_isDelayDeath)
        {
            hp = 1;
            DelayDeath();
        }
        else if (hp <= 0)
        {
            hp = 0;
        }
        SendHp(hp);
    }

    // 服务器发出血量并在本地设置（房间服务器不会把消息发回给服务器自己）；单机只在本地设置
    void SendHp(int hp)
    {
        if (CommonConstants.isServer)
        {
            pClientMsgPlayerSendMyHp.getMe().SendMsgToPServer(hp, m_player.m_playid);
        }
        setHp(hp);
    }

    //加血（天使皮肤）
    public void AddHp(int addHp)
    {
        if (m_player == null || m_player.isDead())
        {
            return;
        }
        if (!CommonConstants.isServer && !IsOffline())
        {
            return;
        }
        int hp = m_player.getHP() + addHp;
        // Capped at m_Max_Health: 80 hp plus 30 at a maximum of 100 ends at 100.
        if (hp >= m_player.m_Max_Health)
        {
            hp = m_player.m_Max_Health;
        }
        SendHp(hp);
    }

    //设置血量（pClientMsgPlayerSendMyHp 收到时）；血量到 0 时服务器发死亡消息
    public void setHp(int hp)
    {
        if (m_player == null || m_player.isDead())
        {
            return;
        }
        // The screen flash shows only on the client that controls this player, only when hp drops.
        if (hp < m_player.getHP() && m_player.canControl() && m_ScreenDamageEffect != null && !CommonConstants.isServer)
        {
            Instantiate(m_ScreenDamageEffect, Singleton<UIManager>.getMe().Canvas, false);
        }
        m_player.setHp(hp);
        if (hp > 0)
        {
            return;
        }
        // Mirroring clients stop here and wait for the death message rather than deciding death
        // themselves.
        if (!CommonConstants.isServer && !IsOffline())
        {
            return;
        }
        if (CommonConstants.isServer)
        {
            pClientMsgPlayerDeath.getMe().SendDeathMSgToPserver(m_player.m_playid);
        }
        ChangeDeath();
        pClientMsgPlayerDeath.getMe().ComputeVictory();
    }

    //改变死亡状态
    public void ChangeDeath()
    {
        // Fetched again if unset, so a call that arrives before Awake has run still finds the
        // player.
        if (m_player == null)
        {
            m_player = GetComponent<player>();
        }
        if (m_player.canControl() && !CommonConstants.isServer)
        {
            Singleton<UIManager>.getMe().GetPlayerDeathMask();
        }
        m_player.m_PlayerStateMgr.ChangeStateEx(e_play_State_type.e_AiType_dead, null);
    }

    //受击特效
    public void PlayerEffect(Rigidbody _Rigidbody, bool isplayer, Vector3 ForceDir)
    {
        if (CommonConstants.isServer)
        {
            return;
        }
        GameObject prefab = (_Rigidbody != null && isplayer) ? m_takeDamagebyplayerEffect : m_takeDamageEffect;
        if (prefab == null)
        {
            return;
        }
        Vector3 pos = _Rigidbody != null ? _Rigidbody.position : m_player.getHipPosition();
        // A zero ForceDir gives LookRotation no direction, so the effect falls back to the
        // identity rotation.
        Quaternion rot = ForceDir != Vector3.zero ? Quaternion.LookRotation(ForceDir) : Quaternion.identity;
        GameObject effectobj = Instantiate(prefab, pos, rot);
        Destroy(effectobj, isplayer ? 5f : 2f);
    }

    //开启延迟死亡
    public void StartDelayDeath(float time)
    {
        m_isDelayDeath = true;
        m_DelayDeathtime = time;
    }

    void DelayDeath()
    {
        // Repeated lethal hits during the wait do not schedule more timers.
        if (m_openDelayDeath)
        {
            return;
        }
        m_openDelayDeath = true;
        // After m_DelayDeathtime seconds SendHp(0) runs, which goes through setHp and takes the
        // normal death path if the player is not already dead.
        Singleton<TimerMgr>.getMe().CreateTimer(new TimerHandler(() =>
        {
            if (m_player != null)
            {
                SendHp(0);
            }
        }), m_DelayDeathtime, 1);
    }

    //无敌进入
    public void EnterInvincible()
    {
        m_isInvincible = true;
    }

    //无敌退出
    public void ExitInvincible()
    {
        m_isInvincible = false;
    }

    #region 皮肤效果
    int PifuDamage(int index, int damage)
    {
        // Luffy is checked first, so with both skins set the Monkey roll is never made.
        if (m_islufei)
        {
            return LufeiPifuDamage(index, damage);
        }
        if (m_isMonkeyPifu)
        {
            return MonkeyPifuDamage(index, damage);
        }
        return damage;
    }

    // 路飞皮肤：打在手肘、手上的伤害减免 percentage%
    public void SetLuffyPifu(int percentage)
    {
        m_islufei = true;
        m_lufeiPifuDamageImmunology = percentage;
    }

    int LufeiPifuDamage(int index, int damage)
    {
        Rigidbody body = m_player.m_PlayerRigidBodyMgr.getRigidbody(index);
        if (body == null)
        {
            return damage;
        }
        GameObject part = body.gameObject;
        // Only hits on bodies carrying an elbow or hand marker are reduced; other parts, and an
        // index with no rigidbody, take full damage.
        if (part.GetComponent<LeftElbow>() || part.GetComponent<RightElbow>() || part.GetComponent<LeftHand>() || part.GetComponent<RightHand>())
        {
            return damage * (100 - m_lufeiPifuDamageImmunology) / 100;
        }
        return damage;
    }

    // 猴王皮肤：打在右手和腿上的伤害有 probability% 的几率免疫
    public void SetMonkeyPifu(float probability)
    {
        m_isMonkeyPifu = true;
        m_MonkeyPifuDamageProbability = probability;
    }

    int MonkeyPifuDamage(int index, int damage)
    {
        Rigidbody body = m_player.m_PlayerRigidBodyMgr.getRigidbody(index);
        if (body == null)
        {
            return damage;
        }
        GameObject part = body.gameObject;
        // Only right hand, leg and knee markers qualify; other parts take full damage.
        if (!(part.GetComponent<RightHand>() || part.GetComponent<LeftLeg>() || part.GetComponent<RightLeg>() || part.GetComponent<LeftKnee>() || part.GetComponent<RightKnee>()))
        {
            return damage;
        }
        // Random.Range with ints returns 0..99, so probability 30 makes 30 of the 100 rolls
        // immune; 100 or more always blocks, and 0 never does.
        if (Random.Range(0, 100) < m_MonkeyPifuDamageProbability)
        {
            return 0;
        }
        return damage;
    }
    #endregion
}
