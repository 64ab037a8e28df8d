/*
 * Monkey skin: the passive hands passiveSkillProbabiliy to HealthHandle_4v4.SetMonkeyPifu. On
 * entering the active skill, only the locally controlled player sends a request to pick up a
 * GoldHoop weapon with uuid 0.
 */
using UnityEngine;

public class MonkeyPifuSkill_4v4 : PlayerSkill_4v4
{
    public float passiveSkillProbabiliy = 10f;

    WeaponBase weaponBase;

    void Awake()
    {
        m_piFuType = EPiFuType.孙悟空;
    }

    public override void PassiveSkill()
    {
        base.PassiveSkill();
        this.transform.GetComponent<HealthHandle_4v4>().SetMonkeyPifu(passiveSkillProbabiliy);
    }

    public override void EnterActiveSkills()
    {
        base.EnterActiveSkills();
        CreateArms();
    }

    void CreateArms( )
    {
        if (m_player == null)
        {
            return;
        }

        // Other copies of the player skip the request, so it goes out once, from the controlling
        // client.
        if (m_player.canControl() == false)
        {
            return;
        }

        Vector3 position = m_player.getHipPosition();

        M4v4ClientMsgPickUpWeapon.getMe().SendPickUpWeaponToPServer(true, m_player.m_playid, E_WeaponType.GoldHoop, 0);
    }

    public override void ExitActiveSkills()
    {
        base.ExitActiveSkills();
       
    }
}
