/*
 * Keeps a floating name plate with an HP animation above a player's head, on clients only, since
 * every per-frame path returns at once when CommonConstants.isServer is set. Start finds the head
 * and loads the plate prefab. Update creates the plate on the first frame it is missing, and
 * LateUpdate then places it and refreshes the name and HP every frame. OnDestroy removes the plate
 * along with the player.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class CharactorNameShow_4v4 : MonoBehaviour
{
	[HideInInspector]
	public Player_4v4 m_player;
	[HideInInspector]
	public PlayerName m_CharactorNameText;	//角色名称ui
	PlayerName m_nameprefab;
	Transform m_CharactorTrans;
	float m_offset = 0.7f;
	SpriteRenderer evenKillImg;
	bool m_isShow;
	// Use this for initialization
	void Start () {
		m_player = GetComponent<Player_4v4> ();
		m_CharactorTrans = m_player.m_JointAnimationMgr.m_head.transform;
		m_nameprefab = Resources.Load<PlayerName> ("Prefabs/ui/PlayerName_4v4");
	}
	
	// Update is called once per frame
	void Update () {
		if (CommonConstants.isServer) {
			return;
		}
		if (m_CharactorNameText == null) {
			CreateNameText ();
			return;
		}
	}

	void  LateUpdate(){
		if (CommonConstants.isServer) {
			return;
		}

		Show ();
		ShowPlayerHp ();
	}

	//创建名字板
	public void CreateNameText(){
		if (m_CharactorNameText != null) {
			return;
		}
		m_CharactorNameText = GameObject.Instantiate (m_nameprefab);
		m_CharactorNameText.m_nametext.text = m_player.m_name;
		evenKillImg = m_CharactorNameText.m_Huangguan;
	}

	//显示名字板
	private void Show(){
		if (CommonConstants.isServer) {
			return;
		}
		if (m_CharactorNameText != null) {
			// The plate sits 0.7 units (m_offset) above the head. Its name text is cleared for any
			// player whose team differs from the local manager's team, so only teammates show a
			// name.
			m_CharactorNameText.transform.position = m_CharactorTrans.position + new Vector3 (0, m_offset, 0);
			if (m_player.m_team != SingletonCurScene<M4v4Mgr>.getMe ().GetTeam ()) {
				m_CharactorNameText.m_nametext.text = String.Empty;
			} else {
				m_CharactorNameText.m_nametext.text = m_player.m_name;
			}
		}
	}

	//显示角色血量
	private void ShowPlayerHp(){
		if (CommonConstants.isServer) {
			return;
		}
		if (m_CharactorNameText == null) {
			return;
		}
		// The HP animation shows only while canControl is true for this player, and is hidden
		// otherwise or once the player is gone.
		if (m_player) {
			if(m_player.canControl()){ 
				m_CharactorNameText.skeletonAnimation.gameObject.SetActive (true);
				m_CharactorNameText.SetHpAnimation (m_player.getHP (),m_player.m_Max_Health);
			}else{ 
				m_CharactorNameText.skeletonAnimation.gameObject.SetActive (false);
			}
		} else {
				m_CharactorNameText.skeletonAnimation.gameObject.SetActive (false);
		}
	}


	/// <summary>
	/// A single kill shows nothing. For two or more, the sprite suffix is one less than the count,
	/// so 3 kills loads shuansha_2.
	/// </summary>
	public void showEvenSkill(int killNum){
		if (killNum <= 1) {
			return;
		}
		setEvenSkillImg (killNum);
	}

	/// <summary>
	/// evenKillImg is the plate's m_Huangguan renderer, which is assigned only in CreateNameText.
	/// </summary>
	void setEvenSkillImg(int num){
		evenKillImg.gameObject.SetActive (true);
		evenKillImg.sprite = Resources.Load<Sprite> ("ui_new/ui_new/4v4/shuansha_" + (num - 1));
	}
		
	//显示玩家二连杀
	private void ShowPlayerEvenKill(){
		if (CommonConstants.isServer) {
			return;
		}
	}

	//游戏结束时删除名称版
	void OnDestroy(){
		if (m_CharactorNameText != null) {
			GameObject.Destroy (m_CharactorNameText.gameObject);
		}
	}
}
