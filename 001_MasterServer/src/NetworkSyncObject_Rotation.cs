/*
 * Builds its own snapshot type, holding x and y as a 2D position plus the rotation, separate from
 * the base class package and builder.
 */
using UnityEngine;

public class NetworkSyncObject_Rotation : NetworkSyncObject
{
    public struct NetworkPositionPackage
    {
        public Vector2 Position;
        public Quaternion rot;
    }

    NetworkPositionPackage m_NetworkPositionPackage;
    NetworkPositionPackage CreateNetworkPositionPackage()
    {
        m_NetworkPositionPackage.Position = new Vector2(this.transform.position.x, this.transform.position.y);
        m_NetworkPositionPackage.rot = this.transform.rotation;
        return m_NetworkPositionPackage;
    }


}
