using UnityEngine;

/// <summary>
/// 管理器单例基类：getMe()/Instance 取唯一的 T；没有时在场景里找，找不到就新建一个挂着 T 的物体。
/// 实例随场景销毁（除非子类调用 DontDestroyOnLoad），销毁后再取会新建一个。
/// </summary>
public class Singleton<T> : MonoBehaviour where T : MonoBehaviour
{
    static T m_instance;

    public static T Instance
    {
        get { return getMe(); }
    }

    public static T getMe()
    {
        // Unity 的 == ：已销毁的实例等于 null
        if (m_instance == null)
        {
            // 场景里已有的（含 Awake 被子类隐藏而没有登记的）
            m_instance = FindObjectOfType<T>();
            if (m_instance == null)
            {
                GameObject go = new GameObject(typeof(T).Name);
                T t = go.AddComponent<T>();
                // AddComponent 已执行 Awake；Awake 里若又调 getMe 已登记则以登记的为准
                if (m_instance == null)
                {
                    m_instance = t;
                }
            }
        }
        return m_instance;
    }

    // 登记实例：后醒来的为准（场景或测试里放的实例优先于自动创建的）
    protected virtual void Awake()
    {
        m_instance = this as T;
    }
}
