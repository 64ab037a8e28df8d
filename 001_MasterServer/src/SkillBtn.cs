/*
 * Fires the player's active skill when clicked and shows its cooldown every frame as a fill mask
 * and a one-decimal countdown. Init runs 0.05 s after Start. It loads the icon for the player's
 * skin type and hides the count text unless the type is 创世使者, which shows a spark count. Init
 * reads m_player, which KeyController.Start assigns.
 */
using UnityEngine;
using UnityEngine.UI;

public class SkillBtn : MonoBehaviour
{
    [HideInInspector]
    public player m_player;
    Button m_Skillbtn;
    EPiFuType ePiFuType;
    public Text m_TimeText;
    public Image m_Mask;
    public Text m_Skillnumtext; 
    // Start is called before the first frame update
    void Start()
    {
        m_Skillbtn = GetComponent<Button>();
        m_Skillbtn.onClick.AddListener(Skillbtn_Onclick);
        Invoke("Init", 0.05f);
    }

    private void Init()
    {
        ePiFuType = m_player.m_PlayerSkill.m_piFuType;
        string path = CommonFunc.GetSkillIconPath(ePiFuType);
        Sprite icon = Resources.Load<Sprite>(path);
        m_Skillbtn.image.sprite = icon;
        if (ePiFuType !=EPiFuType.创世使者)
        {
            m_Skillnumtext.gameObject.SetActive(false);
        }
    }
    void Update()
    {
        SkillCoolingtime();
    }

    void Skillbtn_Onclick()
    {
        // Clicks during cooldown are ignored.
        if (!m_player.m_PlayerSkill.m_canEnterActiveSkills)
        {
            return;
        }
        m_player.m_PlayerSkill.ReleaseSkill();
    }

    // 变身概率的冷却
    void SkillCoolingtime()
    {
        if (ePiFuType == EPiFuType.创世使者)
        {
            // For 创世使者 the skill must be an AngelCreationPifuSkill, or this cast fails.
            m_Skillnumtext.text = ((AngelCreationPifuSkill)m_player.m_PlayerSkill).m_CanDropallSparkNum.ToString();
        }

        if (!m_player.m_PlayerSkill.m_canEnterActiveSkills)
        {
            m_Mask.enabled = true;
            m_TimeText.enabled = true;
            // Fill is the cooling count divided by Coolingtime: a count of 3 with Coolingtime 10
            // gives 0.3.
            m_Mask.fillAmount = m_player.m_PlayerSkill.m_SkillCoolingtimecount / m_player.m_PlayerSkill.Coolingtime;
            m_TimeText.text = (m_player.m_PlayerSkill.m_SkillCoolingtimecount).ToString("F1");

        }
        else
        {
            m_Mask.enabled = false;
            m_TimeText.enabled = false;
        }
    }
}
