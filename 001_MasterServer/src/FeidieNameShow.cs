/*
 * Client-side name tag for a ridden Feidie. On the first LateUpdate with a rider it instantiates
 * the PlayerName prefab once. After that, every LateUpdate keeps the tag m_offset above this
 * object and writes the rider's m_name into it. The tag is destroyed together with this object.
 */
using UnityEngine;

/// <summary>
/// 飞碟头顶名字：骑乘玩家的名字标签（Prefabs/ui/PlayerName）跟在飞碟上方 m_offset 处；服务器上不显示
/// </summary>
public class FeidieNameShow : MonoBehaviour
{
    public float m_offset = 1.5f;
    private Feidie m_feidie;
    private PlayerName m_nameText;

    void Start()
    {
        m_feidie = GetComponent<Feidie>();
    }

    void LateUpdate()
    {
        if (CommonConstants.isServer || m_feidie == null || m_feidie.GetPlayer() == null)
            return;
        if (m_nameText == null)
        {
            PlayerName prefab = Resources.Load<PlayerName>("Prefabs/ui/PlayerName");
            if (prefab == null)
                return;
            m_nameText = Instantiate(prefab);
        }
        m_nameText.transform.position = transform.position + new Vector3(0, m_offset, 0);
        if (m_nameText.m_nametext != null)
            m_nameText.m_nametext.text = m_feidie.GetPlayer().m_name;
    }

    void OnDestroy()
    {
        if (m_nameText != null)
            Destroy(m_nameText.gameObject);
    }
}
