/*
 * Skill that gives its owner a new skin and spawns spark effects. The using client stores its
 * fighter's x scale in the command. When the skill runs, OnUse compares that stored scale with the
 * owner's current scale. On a mismatch, the owner's client sends a CreateAllSpark message while
 * other clients spawn that effect directly, and every client spawns the basic spark.
 */
using UnityEngine;

public class AngelCreationPifuSkill_4v4 : SkillBase_4v4 {

    public override SKILLINFO_CMD getSkillType()
    {
        return SKILLINFO_CMD.eCreationSkin;
    }

    public override bool CanCreationGood()
    {
        if (!getOwener().canPlayAni())
        {
            return false;
        }
        // Usable only when the owner can animate, a seed cooldown exists, and its ShootTime is
        // greater than CDTime.
        if (m_seedCd != null && m_seedCd.ShootTime > m_seedCd.CDTime)
        {
            return true;
        }
        return false;
    }

    public override void Start()
    {
        base.Start();
    }

    public override void Update()
    {
        base.Update();
    }

    public override void ClientUseFirst(SkillCmdInfo cmd, int fireid)
    {
        // Slot 0 carries the local fighter's x scale at use time, for OnUse to compare against;
        // slot 1 is left at 0.
        cmd.skillparam = new float[] { p4v4ClientRoomMgr.getMe().getMySelf().transform.localScale.x, 0 };

        base.ClientUseFirst(cmd, fireid);
    }

    public override bool OnUse(SkillCmdInfo cmd)
    {
        if (Account.getMe().getPlayId() == getOwener().m_PlayId)
        {
            ui_4v4fightRoom.getMe().SetAngelCreationFood();
        }

        getOwener().m_PlayerPifuMgr.CreationPifu(1, -1, -1);

        // The recorded scale travels as the vector's x; for example, -1 becomes (-1, 0, 0) and
        // ends up as m_initPos.
        if (getOwener().transform.localScale.x != cmd.skillparam[0])
        {
            if (Account.getMe().getPlayId() == getOwener().m_PlayId)
            {
                M4V4ClientMsgCreateAllSpark.getMe().Send(getOwener().m_PlayId, new Vector3(cmd.skillparam[0], 0, 0));
            }
            else
            {
                CreateAllSpark(new Vector3(cmd.skillparam[0], 0, 0));
            }
        }

        CreateSpark(cmd);

        return true;
    }

    void CreateSpark(SkillCmdInfo cmd)
    {
        Object res = Resources.Load("Play/Prefabs/Tx_ms");
        GameObject obj = GameObject.Instantiate(res) as GameObject;
        Vector3 sparkPos = getOwener().m_PlayerConstTran.Bip01.position;
        // The effect's z is fixed at -10, whatever the fighter's depth.
        sparkPos.z = -10;
        obj.transform.position = sparkPos;
        obj.transform.localScale = getOwener().transform.localScale;
        AssetBundleMgr.AddComponent(obj, "SparkSkill");

        // Only the z rotation is copied, so the effect tilts with the fighter in the 2D plane.
        Vector3 angel = new Vector3(0, 0, getOwener().transform.rotation.eulerAngles.z);
        obj.transform.eulerAngles = angel;

        ResourceManager.ReleaseAssetBundle(res);
    }

    public void CreateAllSpark(Vector3 initPos)
    {
        Object res = Resources.Load("Play/Prefabs/Tx_ms_2");
        GameObject obj = GameObject.Instantiate(res) as GameObject;
        Vector3 sparkPos = getOwener().m_PlayerConstTran.Bip01.position;
        sparkPos.z = -10;
        obj.transform.position = sparkPos;
        // This variant copies scale but not rotation, and hands initPos to the spawned component.
        obj.transform.localScale = getOwener().transform.localScale;
        AssetBundleMgr.AddComponent(obj, "SparkSkill");
        obj.GetComponent<SparkSkill_4v4>().m_initPos = initPos;
        
        ResourceManager.ReleaseAssetBundle(res);
    }
}
