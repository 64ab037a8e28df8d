/*
 * The state entered when a dive lands. It re-arms the splash, picks left or right through a random
 * index into m_Random, and at once requests that swim state. Its loop does nothing.
 */
using UnityEngine;

internal class SharkAi_EndDown : BaseSharkState
{
    private int m_Random;
    public SharkAi_EndDown(SharkStateMgr _SharkStateMgr)
        : base(_SharkStateMgr)
    {
        m_type = E_SharkState.e_EndDown;
    }

    public override bool enter(E_SharkState _type, object data)
    {
        m_SharkStateMgr.m_BossShark.m_PlayWaterEffect = true;
        m_Random = m_SharkStateMgr.m_BossShark.m_Random[UnityEngine.Random.Range(0, 2)];

        if (m_Random == 0){
            m_SharkStateMgr.m_BossShark.EndDown_ToLeft();
        }
        else if(m_Random == 1){
            m_SharkStateMgr.m_BossShark.EndDown_ToRight();
        }

        return true;
    }

    public override bool exit(E_SharkState _type, object data)
    {
        return base.exit(_type, data);
    }

    public override bool loop()
    {
        return true;
    }
}
