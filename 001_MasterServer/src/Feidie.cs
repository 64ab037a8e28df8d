/*
 * Drives a vehicle that a player rides. Start caches the sibling components and hooks the health
 * events. SetPlayer binds the rider, loads a skin sprite, schedules collision ignoring and builds
 * touch UI for a controllable rider. Each frame, input from the touch controller is turned into
 * fly directions and weapon calls on FeidieMove and FeidieAttack; keyboard input is also read when
 * no finger is on screen. The rider is then placed at m_playerpos. Damage and death come back
 * through health callbacks, which show smoke or either explode locally or send a network message.
 */
using UnityEngine;

public class Feidie : MonoBehaviour{

	public FeidieMobileController m_mobileControllerPrefab;

	public Transform m_playerpos;
	public GameObject m_BoomEffect;

	public GameObject m_yanxiao;
	public GameObject m_yanda;
	public SpriteRenderer m_spriteRenderer;
	public FeidieRoteHadnd m_LeftRote ;
	public FeidieRoteHadnd m_RightRote ;
	[HideInInspector]
	public FeidieSync m_feidieSync;
	[HideInInspector]
	public FeidieMove m_feidieMove;
	[HideInInspector]
	public FeidieAttack m_feidieAttack;
	[HideInInspector]
	public ObjectHealth m_Health;
	[HideInInspector]
	public FeidieNameShow m_feidiename;
	[HideInInspector]
	public FeidieMobileController m_mobileController;
	[HideInInspector]
	public player m_player;
	public void Start () {

		m_feidieMove = GetComponent<FeidieMove>();
		m_feidieAttack = GetComponent<FeidieAttack>();
		m_feidieSync = GetComponent<FeidieSync>();
		m_Health = GetComponent<ObjectHealth>();
		m_feidiename = GetComponent <FeidieNameShow>();

		// SendDead and ReduceHp run when ObjectHealth fires its death and damage events; they are
		// registered once, here in Start.
		m_Health.AddDeadEvent(new CustomEvent(SendDead));
		m_Health.AddReduceHpEvent (new CustomEvent (ReduceHp));

	}
	
	// Update is called once per frame
	void Update () {
		Update_key();
		SetPlayerpos();
	}


	//参数来自角色同步信息
	public void SetPlayer (player player)
	{
		m_player = player;
		//贴图设置
		string path = PlayerPrefabMgr.getMe ().GetZaijuImagePath (m_player.m_playPifu);
		Sprite m_Spr = Resources.Load<Sprite> (path);
		if (m_Spr != null) {
			m_spriteRenderer.sprite = m_Spr;
		}

		//忽视玩家底层碰撞
		Invoke ("IgnoreCollision", 0.1f);
		//挂在ui
		CreateMobileControllerUI ();
	}

	public player GetPlayer ()
	{
		return m_player;
	}

	public bool CanController(){

		// With no rider bound nothing is controllable; otherwise the rider decides.
		if (m_player == null) {
			
			return false;
		}

		return m_player.canControl();
	}

	//设置UI
	public void CreateMobileControllerUI(){
		if(!CanController()){
			
			return ;
		}

		// Only a controllable rider gets the UI, so m_mobileController stays null for others,
		// which turns off Update_Mobile and the cooldown display in FeidieAttack. It is parented
		// to the UIManager canvas and moved last so it draws above its siblings.
		m_mobileController = Instantiate(m_mobileControllerPrefab, Singleton<UIManager>.getMe().Canvas) as FeidieMobileController;
		m_mobileController.transform.SetAsLastSibling();
	}


	public void Dead(){

		Instantiate(m_BoomEffect,transform.position,Quaternion.identity);
		//飞机上天玩家碰撞消失
		m_player.m_PlayerMounts.NoRideFeidie ();
	}

	void Update_key(){

		if(!CanController()){

			return ;
		}

		// Mobile input runs first and sets directions; when touchCount is 0 the keyboard pass
		// clears and rewrites them, so keys win only while no finger is down.
		Update_Mobile();
		if (Input.touchCount == 0) {
			Update_key_pc();	//电脑按键：屏幕上没有手指时
		}
	}

	void Update_key_pc ()
	{
		// Directions are cleared every frame so releasing a key stops movement; W beats S and A
		// beats D because of the else-if chains.
		m_feidieMove.SetHorFlyDir(0);
		m_feidieMove.SetVerFlyDir(0); 
		if (Input.GetKey (KeyCode.W)) {
			m_feidieMove.SetVerFlyDir(1);
			ResetStandbytime();
		} else if (Input.GetKey (KeyCode.S)) {
			m_feidieMove.SetVerFlyDir(-1);
			ResetStandbytime();
		}
		
		if (Input.GetKey (KeyCode.A)) {
			
			
			m_feidieMove.SetHorFlyDir(-1);
			ResetStandbytime();
			
		} else if (Input.GetKey (KeyCode.D)) {
			
			
			m_feidieMove.SetHorFlyDir(1);
			ResetStandbytime();
			
		}

		// GetKeyDown fires once per press, unlike the GetKey checks used for movement.
		if (Input.GetKeyDown (KeyCode.Keypad1)) {
			
			
			m_feidieAttack.FuWeaponAttack();
			ResetStandbytime();
			
			
		}
		if (Input.GetKeyDown (KeyCode.Keypad2)) {
			
			
			m_feidieAttack.MainWeaponAttack();
			ResetStandbytime();
			
			
		}
	}

	void Update_Mobile()
	{

		if(m_mobileController == null){
			
			return ;
		}

		m_feidieMove.SetHorFlyDir(0);
		m_feidieMove.SetVerFlyDir(0);

		Vector2 leftVec = m_mobileController.GetleftVec ();
		Vector2 rightVec = m_mobileController.GetrightVec ();

		// 5 is a dead zone on the stick vector: leftVec (8, -3) gives horizontal 1 and vertical 0.
		if (leftVec.x > 5f) {
			
			
			m_feidieMove.SetHorFlyDir(1);
			ResetStandbytime();
			
		}
		if (leftVec.x < -5f) {
			
			
			m_feidieMove.SetHorFlyDir(-1);
			ResetStandbytime();
			
		}
		if (leftVec.y > 5f) {
			
			
			m_feidieMove.SetVerFlyDir(1);
			ResetStandbytime();
			
		}
		if (leftVec.y < -5f) {
			
			
			m_feidieMove.SetVerFlyDir(-1);
			ResetStandbytime();
			
		}

		// A right stick past the dead zone requests the secondary weapon every frame, and
		// FeidieAttack's cooldowns decide whether it fires. Both rotating parts turn toward the
		// stick direction.
		if (rightVec.magnitude > 5f) {
						 
						
						m_feidieAttack.FuWeaponAttack ();

			m_LeftRote.SetRoteDir(rightVec);
			m_RightRote.SetRoteDir(rightVec);

						ResetStandbytime ();
				

		}

		if(m_mobileController.GetZhuPaoButtonDown()){

			m_feidieAttack.MainWeaponAttack();
			ResetStandbytime();
			
			
		}

	}

	void SendDead ()
	{
		// Only the controlling client reports the death, so other copies of the vehicle do nothing
		// here.
		if(!CanController()){
			
			
			return ;
		}

		if(!clientMsgLogin.getMe().m_islogin_pclient){
			//单机
			Dead ();
		}
		else{
			pClientMsgFlyMechaDead.getMe ().Send ();
		}
	}

	void ReduceHp ()
	{
		// pct is a fraction of full health: at 0.25 both smoke objects are shown, at 0.5 only
		// m_yanxiao. Nothing here hides them again.
		float pct = m_Health.GetHpPCT ();

		if(pct < 0.7){

			m_yanxiao.SetActive(true);
		}

		if(pct < 0.3){
			
			m_yanda.SetActive(true);
		}

	}

	private void IgnoreCollision () {

		PlayerRigidBodyMgr rigBodyMgr = m_player.m_PlayerRigidBodyMgr;


		for(int i = 0; i < rigBodyMgr.m_AllRigidBodies.Length; i += 1)
		{
			// Each of the rider's rigidbody colliders is told to ignore this vehicle's collider.
			Collider otherPlayer = rigBodyMgr.m_AllRigidBodies[i].GetComponent <Collider>();

			Collider col = GetComponent <Collider>();
			Physics.IgnoreCollision (col, otherPlayer, true);
		}

	}

	//设置玩家的位置
	void SetPlayerpos(){
		if(m_player == null){
			
			return ;
		}
		
		// Called every frame from Update so the rider follows the seat transform.
		m_player.m_PlayerSetPositon.SetPositon(m_playerpos.position);
	}

	void ResetStandbytime(){
		
		// Offline play sends no standby reset.
		if(!clientMsgLogin.getMe().m_islogin_pclient){
			return ;
		}	
		pClientMsgResetStandbytime.getMe().SendResetStandbytime();
	}

}
