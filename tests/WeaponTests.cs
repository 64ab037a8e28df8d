using System.Linq;
using Lidgren.Network;
using MSCommon;
using UnityEngine;
using Xunit;

// Weapons in a free-for-all match: those the arena drops, and each kind's own way of hitting.
public class WeaponTests : MatchTest
{
    [Fact]
    public void J09_TheMapsDropPointsDropWeapons_OnTheRoomServer_EachArrivesOnceAsItsPrefab()
    {
        // the room server's weapon store (first scene) and the fight map as the host loads them
        Online();
        ServerMode();
        Host.SceneTable.Weapons();
        Host.SceneTable.Populate("server", Host.SceneTable.FightMap);
        Frames(4, 1f);
        Assert.Empty(Sent(DaluandouServerMessageType.client_logic_WeaponDropped)); // the first after 5 s
        Frames(2, 1f);
        byte[] drop = Sent(DaluandouServerMessageType.client_logic_WeaponDropped).First();

        // every screen makes it from the prefab of its type, at the drop point; a repeat of the message makes none
        NetIncomingMessage In1() => In(m => m.Write(drop));
        pClientMsgDropWeapon.getMe().handle(In1());
        pClientMsgDropWeapon.getMe().handle(In1());
        WeaponBase w = Object.FindObjectsOfType<WeaponBase>().Single();
        Assert.Equal(System.BitConverter.ToInt64(drop, 0), w.m_uuid);
        Assert.Same(w, WeaponMgr.getMe().FindWeaponById(w.m_uuid));
        Assert.Contains(w.m_WeaponType, new[] { E_WeaponType.gun_fanbao, E_WeaponType.GoldHoop });
        Assert.Equal(w.m_WeaponType == E_WeaponType.GoldHoop, w is GoldHoop);
    }
}
