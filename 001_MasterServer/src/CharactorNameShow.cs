using System;
using UnityEngine;
using UnityEngine.UI;


/// <summary>
/// A plain class, not a component, so its owning player must forward Update, LateUpdate and
/// OnDestroy to it; on the server it does nothing. Update lazily creates the name label from a
/// Resources prefab. LateUpdate places it 0.7 above the head joint and shows the HP bar only for a
/// player who can be controlled and is in a DaLuanDou room. Init must run before the first
/// LateUpdate, because Show reads the head transform it sets. m_isShow keeps a Huangguan request
/// made before the label exists and applies it when the label is created.
/// </summary>
public class CharactorNameShow
{
    private player m_player;
    private PlayerName m_nameprefab;
    public PlayerName m_CharactorNameText;
    private Transform m_CharactorTrans;
    private float m_offset = 0.7f;
    private bool m_isShow;
    public CharactorNameShow(player player)
    {
        m_player = player;
        m_nameprefab = Resources.Load<PlayerName>("Prefabs/ui/PlayerName");
    }

    public void Init()
    {
        m_CharactorTrans = m_player.m_JointAnimationMgr.m_head.transform;
    }

    public void Update()
    {
        if (CommonConstants.isServer)
        { return; }
        if (m_CharactorNameText == null)
        {
            CreateNameText();
        }
    }


    public void LateUpdate()
    {
        if (CommonConstants.isServer)
        { return; }

        Show();
        ShowPlayerHp();
    }

    public void OnDestroy()
    {
        if (m_CharactorNameText != null)
        {
            // The label was instantiated on its own and not as a child, so it has to be destroyed
            // here.
            UnityEngine.Object.Destroy(m_CharactorNameText.gameObject);
        }
    }
    public void ShowHideHuangguang(bool flag)
    {
        if (m_CharactorNameText)
        {
            SpriteRenderer _huangguan = m_CharactorNameText.m_Huangguan;
            if (_huangguan)
                _huangguan.gameObject.SetActive(flag);
        }
        m_isShow = flag;
    }


    void CreateNameText()
    {
        if (m_CharactorNameText != null)
            return;
        m_CharactorNameText = UnityEngine.Object.Instantiate(m_nameprefab);
        // Applies any Huangguan visibility requested before the label existed.
        ShowHideHuangguang(m_isShow);
        m_CharactorNameText.m_nametext.text = m_player.m_name;
    }

    void Show()
    {
        if (CommonConstants.isServer)
        { return; }

        if (m_CharactorNameText != null)
        {
            //标题
            m_CharactorNameText.transform.position = m_CharactorTrans.position + new Vector3(0,m_offset,0);
            m_CharactorNameText.m_nametext.text = m_player.m_name;
        }
    }

    void ShowPlayerHp()
    {
        if (CommonConstants.isServer)
        { return; }
        if (m_CharactorNameText == null)
            return;
        // The HP bar is hidden when the player is gone, cannot be controlled, or is not in a
        // DaLuanDou room.
        if (!m_player || !m_player.canControl()|| m_player.m_IsDaLuanDouRoom == false)
        {
            m_CharactorNameText.skeletonAnimation.gameObject.SetActive(false);
        }
        else
        {
            m_CharactorNameText.skeletonAnimation.gameObject.SetActive(true);
            //更改ui上的hp指标
            m_CharactorNameText.SetHpAnimation(m_player.getHP(), m_player.m_Max_Health);
        }

    }
}
