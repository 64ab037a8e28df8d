/// <summary>
/// Base for each shark state: a subclass sets m_type and overrides the enter, exit and loop hooks
/// that the manager calls. By default, exit refuses a change into the state's own type, so
/// ChangeState cannot re-enter the current state.
/// </summary>
public class BaseSharkState
{
    //状态类型
    public E_SharkState m_type;
    //AI状态控制器，辅助操作用
    public SharkStateMgr m_SharkStateMgr;

    public BaseSharkState(SharkStateMgr _SharkStateMgr)
    {
        m_SharkStateMgr = _SharkStateMgr;
    }

    //进入该状态回调
    public virtual bool enter(E_SharkState _type, object data)
    {
        return true;
    }

    //退出该状态回调
    public virtual bool exit(E_SharkState _type, object data)
    {
        //如果要退出的状态就是当前状态，不予许这样做
        if (m_type == _type)
        {
            return false;
        }
        return true;
    }

    public virtual bool loop()
    {
        return true;
    }
}
