/*
 * Drives a skin-skill button. Clicking releases the player's skill when its cooldown allows, and
 * each frame the mask and timer text show the remaining cooldown. Init runs 0.05 s after Start, so
 * the player's skin type is already assigned; it then loads the skill icon and hides the count
 * text for every skin except 创世使者.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

/// <summary>
/// 皮肤按钮
/// 放在按钮上
/// </summary>
public class SkillBtn_4v4 : MonoBehaviour
{
    public Text m_TimeText;     //显示皮肤剩余时间
    public Image m_Mask;        //技能遮罩图片
    public Text m_Skillnumtext;   //创世技能数量显示显示

    [HideInInspector]
	public Player_4v4 m_player; //玩家自己
    Button m_Skillbtn;
    EPiFuType ePiFuType;        //当前角色的皮肤类别

    void Start ()
    {
        m_Skillbtn = GetComponent<Button>();
        m_Skillbtn.onClick.AddListener(Skillbtn_Onclick);

        Invoke("Init", 0.05f);  //等待皮肤赋值
    }

    //初始化设置
    void Init()
    {
        ePiFuType = m_player.m_PlayerSkill.m_piFuType;
        string path = CommonFunc.GetSkillIconPath(ePiFuType);
        Sprite sp1 = Resources.Load<Sprite>(path);
        m_Skillbtn.image.sprite = sp1;

        if (ePiFuType != EPiFuType.创世使者)
        {
            m_Skillnumtext.gameObject.SetActive(false);
        }
    }
	
	void Update ()
    {
        SkillCoolingtime();
    }

    //按钮事件
    void Skillbtn_Onclick()
    {
        if (!m_player.m_PlayerSkill.m_canEnterActiveSkills)   //技能还在cd中
        {
            return;
        }
        m_player.m_PlayerSkill.ReleaseSkill();
    }

    //计算技能cd
    void SkillCoolingtime()
    {
        if (ePiFuType == EPiFuType.创世使者)
        {
            // Only the 创世使者 skin shows this count, which is read by casting the skill to
            // AngelCreationPifuSkill_4v4.
            m_Skillnumtext.text = ((AngelCreationPifuSkill_4v4)m_player.m_PlayerSkill).m_CanDropallSparkNum.ToString();
        }


        if (!m_player.m_PlayerSkill.m_canEnterActiveSkills)
        {
            m_Mask.enabled = true;
            m_TimeText.enabled = true;
            // Fill is the cooldown count over the full cooling time; e.g. 3 of 10 gives 0.3 and
            // the text 3.0.
            m_Mask.fillAmount = m_player.m_PlayerSkill.m_SkillCoolingtimecount / m_player.m_PlayerSkill.Coolingtime;
            m_TimeText.text = m_player.m_PlayerSkill.m_SkillCoolingtimecount.ToString("F1");
        }
        else
        {
            m_Mask.enabled = false;
            m_TimeText.enabled = false;
        }
    }
}
