/*
 * Weapon tests built on the match helpers. Most build a weapon body and any prefab objects it
 * spawns, have a spawned player pick it up by raising OnCollisionEnter with that player's
 * right-hand collider, and fire it by Fire, TakeAndFire or the key controller's attack button.
 * Hits are made by raising collision or trigger callbacks directly. Offline checks look at HP,
 * states and spawned objects; online ones read the queued room messages and hand their bytes back
 * to the matching handler, as the room's echo would.
 */
using System.Linq;
using Lidgren.Network;
using MSCommon;
using UnityEngine;
using Xunit;

// Weapons in a free-for-all match: those the arena drops, and each kind's own way of hitting.
public class WeaponTests : MatchTest
{
    [Fact]
    public void TheMapsDropPointsDropWeapons_OnTheRoomServer_EachArrivesOnceAsItsPrefab()
    {
        // the room server's weapon store (first scene) and the fight map as the host loads them
        Online();
        ServerMode();
        Host.SceneTable.Weapons();
        Host.SceneTable.Populate("server", Host.SceneTable.FightMap);
        Frames(4, 1f);
        // Checked in two steps, so the test shows that no drop is queued before the first is due
        // and that one is queued soon after.
        Assert.Empty(Sent(DaluandouServerMessageType.client_logic_WeaponDropped)); // the first after 5 s
        Frames(2, 1f);
        // The drop message's payload starts with the weapon's 64-bit uuid, which is read back
        // below.
        byte[] drop = Sent(DaluandouServerMessageType.client_logic_WeaponDropped).First();

        // every screen makes it from the prefab of its type, at the drop point; a repeat of the message makes none
        NetIncomingMessage In1() => In(m => m.Write(drop));
        pClientMsgDropWeapon.getMe().handle(In1());
        // The same bytes are handled twice; Single then fails if the repeat made a second weapon.
        pClientMsgDropWeapon.getMe().handle(In1());
        WeaponBase w = Object.FindObjectsOfType<WeaponBase>().Single();
        Assert.Equal(System.BitConverter.ToInt64(drop, 0), w.m_uuid);
        // The weapon made is registered with WeaponMgr under the uuid from the message, and its
        // component class follows its type: GoldHoop only for the GoldHoop type.
        Assert.Same(w, WeaponMgr.getMe().FindWeaponById(w.m_uuid));
        Assert.Contains(w.m_WeaponType, new[] { E_WeaponType.gun_fanbao, E_WeaponType.GoldHoop });
        Assert.Equal(w.m_WeaponType == E_WeaponType.GoldHoop, w is GoldHoop);
    }

    [Fact]
    public void TheGoldenStaffThrustsOnAClick_GrowsPushesWhatIsAheadOnce_AndShrinksBack()
    {
        player me = Spawn(Me);
        player other = Spawn(Other, "0_2", new Vector3(3f, 0, 0));
        Host.SceneTable.Weapons();
        // Euler(0, 90, 0) turns the staff's forward from +z to +x, toward the other player 3 units
        // along x.
        GoldHoop staff = (GoldHoop)WeaponMgr.getMe().createWeapon(1, E_WeaponType.GoldHoop, new Vector3(0.5f, 0, 0), Quaternion.Euler(0, 90, 0));
        Frames(2);
        // Raising OnCollisionEnter with the right hand's collider is the pickup; afterwards the
        // fight mode is SWORD.
        Raise(staff.gameObject, "OnCollisionEnter", new Collision { collider = me.m_JointAnimationMgr.m_righthand.GetComponent<Collider>() });
        Assert.Equal(Fight.SWORD, me.m_BehaviorControl.mfight);
        Transform rod = staff.transform.GetChild(0);
        // The rod is the staff's first child. Its y scale and the collider height are kept to show
        // that the thrust grows both and later restores them.
        float length = rod.localScale.y, height = staff.GetComponent<CapsuleCollider>().height;

        Fire(me.getHipPosition() + Vector3.right * 3);
        Frames(3);
        Assert.True(rod.localScale.y > length && staff.GetComponent<CapsuleCollider>().height > height);

        // the body straight ahead of the staff is pushed along it; the thrust then ends
        Rigidbody torso = other.m_JointAnimationMgr.m_torso;
        // The torso is put 2 units ahead along the staff's forward and hit with a normal pointing
        // back at the staff. It must gain over 10 units of speed along forward.
        torso.transform.position = staff.transform.position + staff.transform.forward * 2;
        Collide(staff.gameObject, torso.gameObject, -staff.transform.forward);
        Assert.True(Vector3.Dot(torso.velocity, staff.transform.forward) > 10);
        Frames(30);
        // Thirty frames later both values equal the recorded ones exactly, not just approximately.
        Assert.Equal(length, rod.localScale.y);
        Assert.Equal(height, staff.GetComponent<CapsuleCollider>().height);
    }

    [Fact]
    public void TheBlinkDaggerLeavesAStillAfterimageOfItsHolder_ThatFadesAway()
    {
        player me = Spawn(Me);
        var go = WeaponBody("dagger", new Vector3(0.5f, 0, 0));
        go.AddComponent<GHost>();
        go.AddComponent<BlinkDagger>().m_WeaponType = E_WeaponType.GoldHoop; // a melee type (200 on)
        go.SetActive(true);
        Frames(2);
        Raise(go, "OnCollisionEnter", new Collision { collider = me.m_JointAnimationMgr.m_righthand.GetComponent<Collider>() });
        Fire(me.getHipPosition() + Vector3.right * 3);
        Frames(1);

        // The afterimage is found by the name Unity gives an Instantiate copy, the holder's name
        // plus (Clone). It must hold no Rigidbody, no script and no enabled collider, and the room
        // map must still give the original player, not the copy.
        GameObject ghost = GameObject.Find(me.name + "(Clone)");
        Assert.NotNull(ghost);
        Assert.Empty(ghost.GetComponentsInChildren<Rigidbody>());
        Assert.Empty(ghost.GetComponentsInChildren<MonoBehaviour>());
        Assert.DoesNotContain(ghost.GetComponentsInChildren<Collider>(), c => c.enabled);
        Assert.Same(me, Singleton<pClientRoomMgr>.getMe().getPlayer(Me));
        Frames(30);
        Assert.Null(GameObject.Find(me.name + "(Clone)"));
    }

    [Fact]
    public void TheFlyingSwordCirclesTheHolder_FliesAheadWhileAttackIsHeld_HitsTheOther_NotMe_ComesBack()
    {
        // Key controller mode is set before the players are spawned; the test later presses that
        // controller's attack button.
        DataMgr.getMe().m_Data.m_ControllerMode = EControllerMode.e_KeyController;
        player me = Spawn(Me);
        player other = Spawn(Other, "0_2", new Vector3(3f, 0, 0));
        var prefabs = new GameObject("prefabs");
        // The prefab root is inactive, so the orbit and its blade, with the trigger capsule, the
        // ghost and the sync component, do not start up as templates.
        prefabs.SetActive(false);
        var orbit = new GameObject("SwordpointRote");
        orbit.transform.SetParent(prefabs.transform);
        var blade = new GameObject("blade");
        blade.transform.SetParent(orbit.transform);
        blade.AddComponent<CapsuleCollider>().isTrigger = true;
        blade.AddComponent<FlySwordGhost>();
        blade.AddComponent<FlySwordSync>();

        var go = WeaponBody("flysword", new Vector3(0.5f, 0, 0));
        FlySword sword = go.AddComponent<FlySword>();
        sword.m_WeaponType = E_WeaponType.GoldHoop; // a melee type (200 on)
        sword.m_swordpointRoteprefab = orbit.AddComponent<SwordpointRote>();
        sword.m_SwordObj = new GameObject("SwordObj");
        sword.m_SwordObj.transform.SetParent(go.transform);
        sword.m_HandEffect = new GameObject("HandEffect");
        sword.m_HandEffect.transform.SetParent(go.transform);
        go.SetActive(true);
        Frames(2);
        Raise(go, "OnCollisionEnter", new Collision { collider = me.m_JointAnimationMgr.m_righthand.GetComponent<Collider>() });
        Online(); // the blade's flight goes to the room
        Frames(2);
        // After the pickup and going online, two frames later the sword's own model is hidden, the
        // hand effect is shown and a flying blade exists.
        Assert.False(sword.m_SwordObj.activeSelf);
        Assert.True(sword.m_HandEffect.activeSelf);
        FlySwordGhost flying = sword.m_FlySwordGhost;
        Assert.NotNull(flying);
        Frames(10);
        Assert.NotNull(flying.transform.parent); // it circles the hip until the attack button is held

        KeyController kc = me.m_mobileControl.mkeyController;
        // Pressing attack detaches the blade, which moves more than half a unit in ten frames and
        // queues sync messages.
        kc.m_attackbtn.OnPointerDown(null);
        Vector3 from = flying.transform.position;
        Frames(10);
        Assert.Null(flying.transform.parent);
        Assert.True(Vector3.Distance(from, flying.transform.position) > 0.5f);
        Assert.NotEmpty(Sent(DaluandouServerMessageType.client_logic_FlySwordSync)); // the others' screens follow it

        // a hit (HP are the room server's): the other reels, I do not
        Raise(flying.gameObject, "OnTriggerStay", me.m_JointAnimationMgr.m_torso.GetComponent<Collider>());
        Assert.NotEqual(e_play_State_type.e_AiType_beiji, me.GetCurrentState());
        Raise(flying.gameObject, "OnTriggerStay", other.m_JointAnimationMgr.m_torso.GetComponent<Collider>());
        Assert.Equal(e_play_State_type.e_AiType_beiji, other.GetCurrentState());

        kc.m_attackbtn.OnPointerUp(null); // called back
        Frames(60);
        Assert.NotNull(flying.transform.parent);
    }

    [Fact]
    public void ABurstShotSplitsInThreeWhereItStrikes_EachPieceHurtsTheOther_NotMe()
    {
        player me = Spawn(Me);
        player other = Spawn(Other, "0_2", new Vector3(5, 0, 0));
        DirectGun gun = Gun(new Vector3(0.5f, 0, 0), typeof(BurstBullet));
        SpringBullet piece = PrefabBody("piece").AddComponent<SpringBullet>();
        piece.m_IsDamageSelfPlayer = false;
        gun.m_Missile.GetComponent<BurstBullet>().m_SpringBullet = piece;
        Frames(2);
        TakeAndFire(me, gun, me.getHipPosition() + Vector3.right * 3);
        Frames(1);
        BurstBullet shot = Object.FindObjectsOfType<BurstBullet>().Single();
        Assert.True(shot.GetComponent<Rigidbody>().velocity.x > 0);

        // Striking the ground destroys the shot (Unity's == null holds for destroyed objects) and
        // leaves three pieces, exactly two of them more than 25 degrees off +x.
        Collide(shot.gameObject, Ground(), Vector3.left);
        Frames(10);
        Assert.True(shot == null);
        SpringBullet[] pieces = Object.FindObjectsOfType<SpringBullet>();
        Assert.Equal(3, pieces.Length);
        Assert.Equal(2, pieces.Count(p => Vector3.Angle(p.m_direction, Vector3.right) > 25));

        // One piece into my own torso leaves me at 100, since pieces are set not to hurt their
        // shooter. Then every piece hits the other, whose HP must fall and who must reel.
        Collide(pieces[0].gameObject, me.m_JointAnimationMgr.m_torso.gameObject, Vector3.left);
        Assert.Equal(100, me.getHP());
        foreach (SpringBullet p in pieces) Collide(p.gameObject, other.m_JointAnimationMgr.m_torso.gameObject, Vector3.left);
        Assert.True(other.getHP() < 100);
        Assert.Equal(e_play_State_type.e_AiType_beiji, other.GetCurrentState());
    }

    [Fact]
    public void AnIceShotHurtsAndFreezes_HeavyDragOnTheHitBodyLessOnTheRest_ItsIceLumpRidesTheBodyAndMelts()
    {
        player me = Spawn(Me);
        player other = Spawn(Other, "0_2", new Vector3(5, 0, 0));
        DirectGun gun = Gun(new Vector3(0.5f, 0, 0), typeof(IceBullet));
        GameObject lump = PrefabBody("ice");
        lump.AddComponent<IceEffect>();
        gun.m_Missile.GetComponent<IceBullet>().m_Effect = lump;
        Frames(2);
        TakeAndFire(me, gun, me.getHipPosition() + Vector3.right * 3);
        Frames(1);
        IceBullet shot = Object.FindObjectsOfType<IceBullet>().Single();
        Rigidbody torso = other.m_JointAnimationMgr.m_torso, head = other.m_JointAnimationMgr.m_head;
        // Drags are recorded before the hit so the test can check exact increases: +5 on the
        // struck torso and +2 on the head.
        float drag = torso.drag, headDrag = head.drag;

        Collide(shot.gameObject, torso.gameObject, Vector3.left);
        Frames(1);
        Assert.True(shot == null);
        Assert.True(other.getHP() < 100);
        Assert.Equal(drag + 5, torso.drag);
        Assert.Equal(headDrag + 2, head.drag);
        IceEffect ice = Object.FindObjectsOfType<IceEffect>().Single();
        // The lump's height is noted and the torso is raised 2. A frame later the lump must be 2
        // higher to two decimals, riding the body, while its x scale is below 1; 150 frames on it
        // is gone.
        float y = ice.transform.position.y;
        torso.transform.position += Vector3.up * 2;
        Frames(1);
        Assert.Equal(y + 2, ice.transform.position.y, 2);
        Assert.True(ice.transform.localScale.x < 1);
        Frames(150);
        Assert.True(ice == null);
    }

    [Fact]
    public void HoldingAttackAimsTheOrbitalGun_HeldSteadyItCallsTheSkyBeam_WhichHurtsTheOther_OnlineByTheRoomsEchoes()
    {
        DataMgr.getMe().m_Data.m_ControllerMode = EControllerMode.e_KeyController;
        player me = Spawn(Me);
        player other = Spawn(Other, "0_2", new Vector3(5, 0, 0));
        GameObject aim = PrefabBody("aim");
        aim.AddComponent<LineRenderer>();
        Space_baseAim aimPart = aim.AddComponent<Space_baseAim>();
        aimPart.m_SpineAnimation = aim.AddComponent<Spine.Unity.SkeletonAnimation>();
        var spark = new GameObject("spark");
        spark.transform.SetParent(aim.transform);
        aimPart.m_particleSystem = spark.AddComponent<ParticleSystem>();
        GameObject beam = PrefabBody("beam");
        beam.AddComponent<BoxCollider>();
        beam.AddComponent<SoundEffet>();
        beam.AddComponent<space_basedLaser>().m_particleSystem = beam.AddComponent<ParticleSystem>();

        var go = WeaponBody("orbital", new Vector3(0.5f, 0, 0));
        var outer = new GameObject("outer");
        outer.transform.SetParent(go.transform);
        Space_based gun = go.AddComponent<Space_based>();
        gun.m_AimEffectPref = aimPart;
        gun.m_Missile = beam;
        // An attack force of 30 is what the other's fall from 100 to 70 below expects.
        gun.m_WeaponAtkForce = 30;
        gun.m_MissileOuter = new[] { outer.AddComponent<ShootAngle>() };
        go.SetActive(true);
        Frames(2);
        Raise(go, "OnCollisionEnter", new Collision { collider = me.m_JointAnimationMgr.m_righthand.GetComponent<Collider>() });
        Frames(2);
        Assert.Empty(Object.FindObjectsOfType<Space_baseAim>());

        KeyController kc = me.m_mobileControl.mkeyController;
        kc.m_attackbtn.OnPointerDown(null);
        Frames(5);
        // Held for five frames: one aim, parented to outer, where the gun's only ShootAngle sits,
        // and no beam yet.
        Space_baseAim shown = Object.FindObjectsOfType<Space_baseAim>().Single();
        Assert.Same(outer.transform, shown.transform.parent);
        Assert.Empty(Object.FindObjectsOfType<space_basedLaser>());
        int ammo = gun.m_Ammo;
        // Waits the attack rate turned into frames of 0.02 s each, plus five; with a rate of 1
        // that is 55 frames. The beam then appears, one ammo is spent and the aim is hidden.
        Frames((int)(gun.m_AttackRate / 0.02f) + 5);
        space_basedLaser strike = Object.FindObjectsOfType<space_basedLaser>().Single();
        Assert.Equal(ammo - 1, gun.m_Ammo);
        Assert.False(shown.gameObject.activeSelf);

        Frames(10);
        // Offline, the beam's trigger on the other's torso takes 30 HP at once, from 100 to 70;
        // releasing the button then destroys the aim.
        Raise(strike.gameObject, "OnTriggerEnter", other.m_JointAnimationMgr.m_torso.GetComponent<Collider>());
        Assert.Equal(70, other.getHP());

        kc.m_attackbtn.OnPointerUp(null);
        Frames(2);
        Assert.True(shown == null);

        // online the aim and the strike go by the room, whose echoes make them on every screen
        Frames(100);
        Online();
        kc.m_attackbtn.OnPointerDown(null);
        Frames(1);
        // Online, pressing attack makes no aim locally. It only queues the aim message, and
        // handling those bytes as the echo makes the one aim.
        Assert.Empty(Object.FindObjectsOfType<Space_baseAim>());
        byte[] open = Sent(DaluandouServerMessageType.client_logic_spacebaseAim).First();
        pClientMsgSpace_baseAim.getMe().handle(In(m => m.Write(open)));
        Assert.Single(Object.FindObjectsOfType<Space_baseAim>());
        byte[] strikeAt = null; // the room link takes the queue each frame
        // Polls up to 150 frames; SingleOrDefault also fails the test if two attack messages are
        // queued in one frame.
        for (int f = 0; f < 150 && strikeAt == null; f++)
        {
            Frames(1);
            strikeAt = Sent(DaluandouServerMessageType.client_logic_PlayerAttack).SingleOrDefault();
        }
        Assert.Empty(Object.FindObjectsOfType<space_basedLaser>());
        pClientMsgPlayerAttack.getMe().handle(In(m => m.Write(strikeAt)));
        // In the same way, the beam appears only once the attack message comes back through its
        // handler.
        Assert.Single(Object.FindObjectsOfType<space_basedLaser>());
    }
}
