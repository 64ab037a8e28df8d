/*
 * The swim state heading left. Enter applies m_StateLeft, shows the fin and hides the skeleton
 * mesh. Loop calls MoveLeft each frame, which requests e_MoveRight at m_EndLeft.
 */
using UnityEngine;

internal class SharkAi_MoveLeft : BaseSharkState
{
    public SharkAi_MoveLeft(SharkStateMgr _SharkStateMgr)
        : base(_SharkStateMgr)
    {
        m_type = E_SharkState.e_MoveLeft;
    }

    public override bool enter(E_SharkState _type, object data)
    {
        m_SharkStateMgr.m_BossShark.transform.rotation = m_SharkStateMgr.m_BossShark.m_StateLeft;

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
        m_SharkStateMgr.m_BossShark.MoveLeft();
        return true;
    }
}
