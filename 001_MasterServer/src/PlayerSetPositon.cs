/*
 * Moves a player so that its hip lands on a given point on the z = 0 plane. It shifts the whole
 * root by the gap between that point and the hip, then sets the hip's z to 0.
 */
using UnityEngine;

public class PlayerSetPositon
{
    private Component m_player;   // a free-for-all or a 4v4 fighter
    private Transform m_HipTrans;
    public PlayerSetPositon(Component player) {
        m_player = player;
        m_HipTrans = m_player.transform.Find("Rigidbodies/Hip");
    }

    public void Init() {
    }

    public void SetPositon(Vector3 pos) {
        pos.z = 0;
        m_player.transform.position = m_player.transform.position + (pos-m_HipTrans.position);
        m_HipTrans.position=new Vector3(m_HipTrans.position.x, m_HipTrans.position.y, 0);
    }

    public Vector3 getPositon() {
        // Returns the hip's world position, matching the point given to SetPositon.
        var m_HipPosition = m_HipTrans.position;
        return m_HipPosition;
    }
}
