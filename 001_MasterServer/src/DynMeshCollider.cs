/*
 * Damages map tiles. The explosion handler takes 10 hp from every tile within twice the blast
 * radius. A non-empty tile that drops to 0 or below becomes Empty, marks the map as changed and,
 * on the server, reports its coordinates and hp. The collision handler runs only on the server and
 * ignores anything without a BulletBase with positive attack, as well as explosive bullets.
 */
using UnityEngine;
using System.Collections.Generic;

public class DynMeshCollider : MonoBehaviour
{
    public static void OnCollisionEnter_Explosive(Vector3 pos, float _ExplosionRadius)
    {
        // Nothing happens while no MapGenerator exists.
        if (null == MapGenerator.getMe())
            return;
        List<mapGezi> temp_mapGezis = MapGenerator.getMe().getmapGezi_r(pos, _ExplosionRadius * 2.0f);

        foreach (mapGezi item in temp_mapGezis)
        {
            mapGezi temp_mapGezi= item;

            // hp keeps falling below zero on later blasts, but a tile already Empty is not
            // converted or reported again.
            temp_mapGezi.hp = temp_mapGezi.hp - 10;
            if (temp_mapGezi.hp <= 0 && temp_mapGezi.type != TileType.Empty)
            {
                temp_mapGezi.type = TileType.Empty;
                MapGenerator.getMe().m_changeMap = true;
                if (CommonConstants.isServer)
                {
                    pClientMsgMapGezi.getMe().SendMapDataToServer((short)temp_mapGezi.x, (short)temp_mapGezi.y, (short)temp_mapGezi.hp);
                }
            }
        }
    }

    void OnCollisionEnter(Collision collision)
    {
        if (!CommonConstants.isServer)
            return;

        BulletBase bulletBase = collision.transform.GetComponent<BulletBase>();

        if (null == bulletBase)
        {
            return;
        }
        if (bulletBase.m_BulletAtk <=0)
        {
            return;
        }
                if (bulletBase.m_Explosive)
        {
            return;
        }
        mapGezi temp_mapGezi = MapGenerator.getMe().getmapGezi_r_zidan(collision.contacts[0].point,2.0f);
    }
}
