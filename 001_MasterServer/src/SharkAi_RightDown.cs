/*
 * The dive state after a right leap. Enter re-arms the splash and snaps the shark to m_RightUp, so
 * the dive starts from the leap's top. Loop runs RightDown each frame.
 */
using UnityEngine;

internal class SharkAi_RightDown : BaseSharkState
{
    public SharkAi_RightDown(SharkStateMgr _SharkStateMgr)
        : base(_SharkStateMgr)
    {
        m_type = E_SharkState.e_RightDown;
    }

    public override bool enter(E_SharkState _type, object data)
    {
        m_SharkStateMgr.m_BossShark.m_PlayWaterEffect = true;
        m_SharkStateMgr.m_BossShark.transform.position = m_SharkStateMgr.m_BossShark.m_RightUp.position;

        return true;
    }

    public override bool exit(E_SharkState _type, object data)
    {
        return base.exit(_type, data);
    }

    public override bool loop()
    {
        m_SharkStateMgr.m_BossShark.RightDown();
        return true;
    }
}
