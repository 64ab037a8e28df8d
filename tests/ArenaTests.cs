using UnityEngine;
using Xunit;

// The arena's objects, as a fight map holds them, with the fighters the host's contacts reach.
public class ArenaTests : MatchTest
{
    [Fact]
    public void J38_APortalMovesTheFighterToItsOtherEnd_ThenWaitsASecondBeforeTheNext()
    {
        player me = Spawn(Me);
        var portal = new GameObject("Portal");
        portal.AddComponent<BoxCollider>().isTrigger = true;
        Portal p = portal.AddComponent<Portal>();
        p.m_PortalPos = new GameObject("PortalPos").transform;
        p.m_PortalPos.position = new Vector3(10, 5, 0);
        Collider torso = me.m_JointAnimationMgr.m_torso.GetComponent<Collider>();
        Frames(60); // the spawn's own cool-down (1 s) runs out

        Raise(portal, "OnTriggerStay", torso);
        Assert.Equal(new Vector3(10, 5, 0), me.getHipPosition());
        p.m_PortalPos.position = new Vector3(-10, 0, 0);
        Raise(portal, "OnTriggerStay", torso);
        Assert.Equal(10f, me.getHipPosition().x);
        Frames(60);
        Raise(portal, "OnTriggerStay", torso);
        Assert.Equal(-10f, me.getHipPosition().x);
    }

    [Fact]
    public void J37_ADamageZoneHurtsOnceAnInterval_AKillZoneKills()
    {
        player me = Spawn(Me);
        var spikes = new GameObject("spikes");
        spikes.AddComponent<BoxCollider>().isTrigger = true;
        spikes.AddComponent<TouchDamage>().TakeDamageSize = 10;
        Collider torso = me.m_JointAnimationMgr.m_torso.GetComponent<Collider>();
        Frames(1);

        Raise(spikes, "OnTriggerStay", torso);
        Frames(1);
        Raise(spikes, "OnTriggerStay", torso);
        Assert.Equal(90, me.getHP());
        Frames(10);
        Raise(spikes, "OnTriggerStay", torso);
        Assert.Equal(80, me.getHP());

        Frames(100); // the hit's stun passes
        var lava = new GameObject("lava");
        lava.AddComponent<BoxCollider>();
        lava.AddComponent<TouchDeath>();
        Collide(lava, me.m_JointAnimationMgr.m_torso.gameObject, Vector3.up);
        Assert.True(me.isDead());
    }
}
