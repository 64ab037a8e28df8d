/*
 * The leap state at the right edge. Enter turns the shark to m_StateUp, zeroes the model child's
 * rotation, stops the cooldown and plays the leap animation. Loop runs RightUp. Exit restarts the
 * cooldown from 0 before the base check.
 */
using UnityEngine;

internal class SharkAi_RightUp : BaseSharkState
{
    public SharkAi_RightUp(SharkStateMgr _SharkStateMgr)
        : base(_SharkStateMgr)
    {
        m_type = E_SharkState.e_RightUp;
    }

    public override bool enter(E_SharkState _type, object data)
    {
        m_SharkStateMgr.m_BossShark.transform.rotation = m_SharkStateMgr.m_BossShark.m_StateUp;

        m_SharkStateMgr.m_BossShark.m_SkeletonAnimationtrans.eulerAngles = new Vector3(0, 0, 0);

        m_SharkStateMgr.m_BossShark.m_ExitUp = false;

        m_SharkStateMgr.m_BossShark.SetAnimation();

        return true;
    }

    public override bool exit(E_SharkState _type, object data)
    {
        m_SharkStateMgr.m_BossShark.m_ExitUp = true;
        m_SharkStateMgr.m_BossShark.m_UpRateTimer = 0;
        return base.exit(_type, data);
    }

    public override bool loop()
    {
        m_SharkStateMgr.m_BossShark.RightUp();
        return true;
    }
}
