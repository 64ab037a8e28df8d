/*
 * The swim state heading right. Enter applies m_StateRight, shows the fin and hides the skeleton
 * mesh. Loop calls MoveRight each frame, which requests e_MoveLeft at m_EndRight.
 */
using UnityEngine;

internal class SharkAi_MoveRight : BaseSharkState
{
    public SharkAi_MoveRight(SharkStateMgr _SharkStateMgr)
        : base(_SharkStateMgr)
    {
        m_type = E_SharkState.e_MoveRight;
    }

    public override bool enter(E_SharkState _type, object data)
    {
        m_SharkStateMgr.m_BossShark.transform.rotation = m_SharkStateMgr.m_BossShark.m_StateRight;

        m_SharkStateMgr.m_BossShark.m_Fin.gameObject.SetActive(true);
        m_SharkStateMgr.m_BossShark.m_MeshRender.enabled = false;

        return true;
    }

    public override bool exit(E_SharkState _type, object data)
    {
        return base.exit(_type, data);
    }

    public override bool loop()
    {
        m_SharkStateMgr.m_BossShark.MoveRight();
        return true;
    }
}
