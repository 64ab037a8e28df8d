/*
 * Turns a hit on a game object into a knockback force message. Hits are ignored when the owner
 * cannot act, and on objects that have no collider or only a trigger. A player found at the hit
 * object's root gets the force. A NetworkSyncObject that carries both a Rigidbody and a BulletBase
 * also triggers a message. Both paths normalise the direction, scale it by forceSize and drop Z
 * before sending.
 */
using UnityEngine;

public class PlayerBeiji
{
    player m_player;
    public PlayerBeiji(player player)
    {
        m_player = player;
    }

    public void Beiji(BeijiMode atttype, GameObject gameObject, Vector3 forceDir, float forceSize, int index)
    {
        if (!m_player.canControl())
            return;

        Collider col = gameObject.GetComponent<Collider>();

        if (col == null || col.isTrigger)
            return;

        // An object under a player root that also has a NetworkSyncObject passes both checks and
        // sends two messages.
        player beijiplayer = gameObject.transform.root.GetComponent<player>();

        if (beijiplayer)
        {
            Net_beiji_Player(atttype, beijiplayer, forceDir, forceSize, index);
        }

        NetworkSyncObject weapon = gameObject.GetComponent<NetworkSyncObject>();
        if (weapon)
        {
            Net_beiji_Player(atttype, weapon, forceDir, forceSize, index);
        }
    }

    void Net_beiji_Player(BeijiMode atttype, player player, Vector3 forceDir, float forceSize, int index)
    {
        // Example: forceDir (3,4,2) with forceSize 10 normalises to about (0.557,0.743,0.371),
        // scales to (5.57,7.43,3.71) and is sent as (5.57,7.43,0). The sent magnitude is then
        // below forceSize.
        Vector3 dirforce = forceDir.normalized * forceSize;
        dirforce = new Vector3(dirforce.x, dirforce.y, 0);
        pclientMsgPlayerAddForce.getMe().SendAddedForce(atttype, m_player, index, dirforce);
    }

    void Net_beiji_Player(BeijiMode atttype, NetworkSyncObject networkSyncObject, Vector3 forceDir, float forceSize, int index)
    {

        Rigidbody body = networkSyncObject.gameObject.GetComponent<Rigidbody>();
        if (!body)
            return;
        Vector3 dirforce = forceDir.normalized * forceSize;
        dirforce = new Vector3(dirforce.x, dirforce.y, 0);

        // Synced rigidbodies without a BulletBase produce no message.
        BulletBase bullet = networkSyncObject.transform.GetComponent<BulletBase>();
        if (!bullet)
            return;
        pclientMsgPlayerAddForce.getMe().SendAddedForce(atttype, m_player, index, dirforce);
    }
}
