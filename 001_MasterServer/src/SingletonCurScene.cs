/*
 * Like Singleton, but it never creates an object. getMe searches the scene when the cached
 * instance is null or destroyed, and it can return null.
 */
using UnityEngine;

/// <summary>
/// 只属于当前场景的单例：getMe() 取当前场景里的 T，场景里没有时为 null，不会新建。
/// </summary>
public class SingletonCurScene<T> : MonoBehaviour where T : MonoBehaviour
{
    static T m_instance;

    public static T getMe()
    {
        if (m_instance == null)
        {
            m_instance = FindObjectOfType<T>();
        }
        return m_instance;
    }

    protected virtual void Awake()
    {
        m_instance = this as T;
    }
}
