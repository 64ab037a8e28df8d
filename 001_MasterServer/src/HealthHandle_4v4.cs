/*
 * Handles a player's health on both client and server. PlayerSendTakeDamage scales a hit's damage
 * and puts the player into a hit state with it. On the server, PlayerReceiveTakeDamage_andSend
 * computes the new HP, holds it at 1 under delayed death, and sends it out. setHp applies a
 * received HP locally and, on the server, sends the death message at zero, while ChangeDeath
 * switches into the dead state. Skin settings and invincibility change incoming damage along the
 * way.
 */
using System;
using UnityEngine;
using DG.Tweening;

/// <summary>
/// 角色健康状态
/// </summary>
public class HealthHandle_4v4 : MonoBehaviour
{
	public Player_4v4 m_player;

	#region private

	GameObject m_takeDamagebyplayerEffect;	//玩家被玩家打击碰到时的特效
	GameObject m_takeDamageEffect;	//玩家被其他物品碰撞时的特效
	GameObject m_ScreenDamageEffect;	//受伤时屏幕的震动特效
	bool m_isDelayDeath;	//是否延迟死亡
	float m_DelayDeathtime = 5f;	//延迟死亡时间
	bool m_openDelayDeath;	//是否已开启延迟死亡
	bool m_isInvincible;	//是否无敌
	bool m_islufei;	//是路飞皮肤，路飞皮肤部分免疫伤害
	int m_lufeiPifuDamageImmunology = 1;	//路飞免疫百分比
	bool m_isMonkeyPifu;	//是猴王皮肤，右手和腿有几率无伤害
	float m_MonkeyPifuDamageProbability;	//无伤害的概率

	#endregion

	[HideInInspector]
	public float m_attmultiple = 1f;	//无敌中的攻击倍数奖励

	void Start ()
	{
		m_player = GetComponent<Player_4v4> ();
		m_takeDamagebyplayerEffect = Resources.Load<GameObject> ("Prefabs/texiao/New/Effect/Prefabs/effect_009");
		m_takeDamageEffect = Resources.Load<GameObject> ("Prefabs/texiao/New/Effect/Prefabs/sj");
		m_ScreenDamageEffect = Resources.Load<GameObject> ("Prefabs/ui/ui_shoushang");
	}

	//把碰撞到的伤害信息发送到服务器
	public void PlayerSendTakeDamage(DamageForce_4v4 damageForce, bool IsHardStraight = true)
	{
		if (m_player == null) {
			return;
		}
		if (m_player.isDead ()) {
			return;
		}
		
		// The multiplier is applied first, then the skin reduction, which is keyed on the name of
		// the rigidbody at the hit index. With IsHardStraight false, the light-hit state's enter
		// is called directly instead of switching state.
		damageForce.damage = (int)(damageForce.damage * m_attmultiple);
		damageForce.damage = PifuDamage(m_player.m_PlayerRigidBodyMgr.getRigidbody(damageForce.index).gameObject,damageForce.damage);
		if (IsHardStraight) {
			m_player.m_PlayerStateMgr.ChangeState (e_play_State_type.e_AiType_beiji, damageForce);
		} else {
			m_player.m_PlayerStateMgr.m_playerAi_xiaobeiji.enter (damageForce);
		}
	}

	//服务器被撞击，通知客户端播放动画，
	public void PlayerTakeDamageState()
	{
	}

	//服务器收到客户端通知的被攻击后通知客户端停止控制后发送给客户端
	public void PlayerReceiveTakeDamage_andSend(DamageForce_4v4 damageForce)
	{
		if (!CommonConstants.isServer) {
			return;
		}
		if (m_isInvincible) {
			return;
		}
		// Example: 10 HP hit for 15 gives -5. With delayed death on, HP is held at 1 and a death
		// message is scheduled; otherwise 0 is sent. While invincible, nothing is sent at all.
		int hp = m_player.getHP () - damageForce.damage;
		if (hp <= 0 && m_isDelayDeath) {
			hp = 1;
			DelayDeath (damageForce.AttackObjType, damageForce.playerid, damageForce.weaponType);
		} else if (hp <= 0 && !m_isDelayDeath) {
			hp = 0;
		}
		Mode4v4.M4v4ServerMsgPlayerHp.getMe().SendHp(hp, m_player.m_playid, damageForce.AttackObjType, damageForce.playerid, damageForce.weaponType);
	}

	//收集加成：增加零食值
	public void AddHp(int addHp){
		if (m_player == null) {
			return;
		}
		if (m_player.isDead ()) {
			return;
		}
		if (!CommonConstants.isServer) {
			return;
		}
		// Runs on the server only and is capped at the maximum, so 90 plus 20 with a maximum of
		// 100 sends 100.
		int hp = m_player.getHP () + addHp;
		if (hp >= m_player.m_Max_Health) {
			hp = m_player.m_Max_Health;
		}
		Mode4v4.M4v4ServerMsgPlayerHp.getMe().SendHp(hp, m_player.m_playid, E_AttackObjType.None, 0, E_WeaponType.None);
	}
		
	//本地修改玩家血量显示(4v4)
	public void setHp(int hp, E_AttackObjType e_AttackObjType, int AttackPlayerid, E_WeaponType e_WeaponType)
	{
		if (m_player == null) {
			return;
		}
		if (m_player.isDead ()) {
			return;
		}
		// The comparison runs before setHp so it still reads the old HP, and the screen effect
		// plays only for the controlled player when HP drops.
		if (hp < m_player.getHP() && m_player.canControl () && m_ScreenDamageEffect) {
			GameObject _prefab = GameObject.Instantiate (m_ScreenDamageEffect, Singleton<UIManager>.getMe ().Canvas, false);
		}
		m_player.setHp (hp);
		if (m_player.getHP() > 0) {
			return;
		}
		if (m_player.m_PlayerStateMgr.getCurStateType () == e_play_State_type.e_AiType_dead) {
			return;
		}
		// Only the server sends the death message, and it is not sent again once the player is
		// already in the dead state.
		if (!CommonConstants.isServer) {
			return;
		}
		Mode4v4.M4v4ServerMsgPlayerDeath.getMe().SendDeath(m_player.m_playid, e_AttackObjType, AttackPlayerid, e_WeaponType);
	}
						
	//改变死亡状态
	public void ChangeDeath()
	{
		if (m_player == null) {
			m_player = GetComponent<Player_4v4> ();
		}
		if (m_player.m_PlayerStateMgr == null) {
			// The state manager is created here if none exists, so the dead state can still be
			// entered.
			m_player.m_PlayerStateMgr = new PlayerStateMgr_4v4 (m_player);
		}
		if (m_player.canControl()) { 
		Singleton<UIManager>.getMe().GetPlayerDeathMask();
		}
		m_player.m_PlayerStateMgr.ChangeStateEx(e_play_State_type.e_AiType_dead,null);
	}




	//玩家被攻击或者其他特效，暂时放这里
	public void PlayerEffect(Rigidbody _Rigidbody,bool isplayer,Vector3 ForceDir)
	{
		// A player hit spawns an effect at the struck rigidbody facing ForceDir, tinted from the
		// victim's first Renderers child line colour and removed after 5 seconds. Any other hit
		// spawns one at this player's hip in this player's own colour, removed after 2 seconds.
		if (_Rigidbody != null && isplayer)
		{
			if (m_takeDamagebyplayerEffect != null)
			{
				GameObject effectobj = GameObject.Instantiate(m_takeDamagebyplayerEffect, _Rigidbody.position, Quaternion.LookRotation(ForceDir));
				SetTakeDamageColor(effectobj, _Rigidbody);
				GameObject.Destroy(effectobj, 5f); 
			}

		}
		else
		{

			if (m_takeDamageEffect)
			{
				GameObject effectobj = GameObject.Instantiate(m_takeDamageEffect, m_player.m_PlayerRigidBodyMgr.m_HipRigidBody.transform.position, Quaternion.identity);
				ParticleSystem particleSystem = effectobj.GetComponentInChildren<ParticleSystem>();
				particleSystem.startColor = m_player.transform.Find("Renderers").GetChild(0).GetComponent<LineRenderer>().material.color;
				GameObject.Destroy(effectobj, 2f);
			}

		}
	}

	void SetTakeDamageColor(GameObject effectObj, Rigidbody rig)
	{
		LineRenderer lineRenderer = rig.transform.root.Find("Renderers").GetChild(0).GetComponent<LineRenderer>();
		ParticleSystem particleSystem = effectObj.GetComponentInChildren<ParticleSystem>();
		var colorOverLifetime = particleSystem.colorOverLifetime;
		colorOverLifetime.color = new ParticleSystem.MinMaxGradient(lineRenderer.material.color);

	}
	/*******时间相关*******/
	//开启延迟死亡状态数
	public void StartDelayDeath(float time)
	{
		m_isDelayDeath = true;
		m_DelayDeathtime = time;
	}

	//延迟死亡
	void DelayDeath(E_AttackObjType e_AttackObjType, int AttackPlayerid, E_WeaponType e_WeaponType)
	{
		// m_openDelayDeath is set only here and never cleared, so at most one death timer is
		// started per component, and it fires once after m_DelayDeathtime seconds.
		if (m_openDelayDeath) {
			return;
		}
		m_openDelayDeath = true;
		Singleton<TimerMgr>.getMe ().CreateTimer (new TimerHandler (() => {
			Mode4v4.M4v4ServerMsgPlayerDeath.getMe().SendDeath(m_player.m_playid, e_AttackObjType, AttackPlayerid, e_WeaponType);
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
	//皮肤伤害免疫
	public int PifuDamage(GameObject gameObject,int damage){
		// The Luffy skin takes precedence when both skins are set.
		if (m_islufei) {
			return LufeiPifuDamage(gameObject,damage);
		}
		else if (m_isMonkeyPifu) {
			return MonkeyPifuDamage(damage);
		}
		return damage; 
	}

	/// <summary>
	/// 设置免疫效果
	/// </summary>
	/// <param name="percentage">百分比 Percentage.</param>
	public void SetLuffyPifu(int percentage)
	{
		m_islufei = true;
		m_lufeiPifuDamageImmunology = percentage;
	}
	//路飞皮肤伤害减免
	public int LufeiPifuDamage(GameObject gameObject,int damage){
		if (gameObject.name == "Elbow_Left" || gameObject.name == "Elbow_Right" || gameObject.name == "Hand_Left" ||  gameObject.name == "Hand_Right") {
			// Uses integer maths and applies to arm parts only, so 45 damage with 40 percent gives
			// 45*60/100 = 27.
			return damage * (100 - m_lufeiPifuDamageImmunology) / 100;
		}
		return damage;
	}

	/// <summary>
	/// sets the monkey pifu.是猴王，右手和脚有几率免疫
	/// </summary>
	/// <param name="probability">Percentage.</param>
	public void SetMonkeyPifu(float probability)
	{
		m_isMonkeyPifu = true;
		m_MonkeyPifuDamageProbability = probability;
	} 

	public int MonkeyPifuDamage(int damage){
		// Random.Range with ints returns 0 to 99, so a probability of 25 zeroes the damage for 25
		// of the 100 values, whichever part was hit.
		int index = UnityEngine.Random.Range (0,100);
		if (index < m_MonkeyPifuDamageProbability) {
			return 0;
		}
		return damage;
	}
	#endregion

}
