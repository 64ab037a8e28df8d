/*
 * Tests for the arena's hazards and bosses. Each test builds the game objects the way a map holds
 * them, advances the game with Frames, and reads the outgoing messages queued so far with Sent.
 * Most tests switch the process into the room server with ServerMode. In those tests Relay plays
 * the room's echo: it takes the last queued message of a type, clears the queue and feeds the
 * message back through the room handler, which lets the test check what every screen does with it.
 * The tests share the NetWorkplayerManager singleton and CommonConstants.isServer. A destroyed
 * component is checked with Unity's overloaded ==, because the C# reference itself never becomes
 * null.
 */
using System;
using System.Linq;
using System.Reflection;
using Lidgren.Network;
using MSCommon;
using Spine.Unity;
using UnityEngine;
using Xunit;

// The arena's objects, as a fight map holds them, with the fighters the host's contacts reach.
public class ArenaTests : MatchTest
{
    // A map's synced object as a scene holds it: named after its scene index, under its stand, asleep until its components are all there.
    static GameObject MapObject(string index)
    {
        // The object is built inactive so that Unity defers Awake and OnEnable on every component
        // added next. A boss's fields are therefore all set before Wake activates it.
        var go = new GameObject(index);
        go.SetActive(false);
        // Each call makes a fresh parent, so two map objects never share a stand.
        go.transform.SetParent(new GameObject("stand").transform);
        go.AddComponent<NetworkSyncObject>();
        return go;
    }

    // The scene wakes the object and the room registers the map's synced objects.
    static void Wake(GameObject go)
    {
        go.SetActive(true);
        // Registration runs only after activation, so the synced object is already awake when the
        // room picks it up.
        NetWorkplayerManager.getMe().ChangeSenceResertObject();
        NetWorkplayerManager.getMe().enabled = false; // its frame would send the queued messages: they are read here
    }

    /// <summary>
    /// Makes a new waypoint named "mark" at (x, y, 0) and returns its transform. Z is always 0, so
    /// every route and target in these tests lies in the 2D plane.
    /// </summary>
    static Transform Mark(float x, float y) => new GameObject("mark") { transform = { position = new Vector3(x, y, 0) } }.transform;

    // The room server's frame hands it the last queued message of a type, which its handler relays: to every screen, and to the server's own where it plays it too.
    static byte[] Relay(DaluandouServerMessageType type, PSERVER.basePServerMsg room)
    {
        // Last() echoes only the newest message, as the room server's frame would. Throws if
        // nothing of that type was queued.
        byte[] last = Sent(type).Last();
        // The queue is cleared before the handler runs. After this, Sent(...).Single() or Last()
        // sees only what the echo and later frames queue.
        Queue().Clear();
        // The incoming message is framed as a short type followed by the original payload bytes.
        NetIncomingMessage m = In(w => { w.Write((short)type); w.Write(last); });
        // The type is read off first so that the handler starts reading at the payload, as it
        // would when called from the room's dispatch.
        m.ReadInt16();
        room.handle(m);
        return last;
    }

    [Fact]
    public void TheRoomServerSwimsTheSharkToItsMark_ItLeapsWithASplashOnTheEcho_APunchThatTakesItsLastHpEndsItAndDropsAWeapon()
    {
        // Server mode is set before the shark wakes, so its own frames decide the moves and queue
        // the BossShark messages.
        ServerMode();
        player me = Spawn(Me, pos: new Vector3(-1.5f, 0, 0));
        // Scene index "11" is the shark's sync identity.
        GameObject go = MapObject("11");
        go.transform.position = new Vector3(1, 0, 0);
        new GameObject("model").AddComponent<SkeletonAnimation>().transform.SetParent(go.transform);
        go.AddComponent<BoxCollider>();
        BossShark shark = go.AddComponent<BossShark>();
        // Max hp 5 is what lets the single punch below take its last hp.
        shark.m_MaxHp = 5;
        shark.m_MoveSpeed = 5;
        shark.m_UpSpeed = 5;
        // The shark starts at x = 1 with m_Left at x = 0, so its first swim leftward crosses that
        // mark. m_EndLeft and the right-side marks lie farther out.
        shark.m_Left = Mark(0, 0); shark.m_EndLeft = Mark(-10, 0); shark.m_Right = Mark(10, 0); shark.m_EndRight = Mark(20, 0);
        // The leap heights are y = 5 on both sides. This is the 4.9 threshold checked after the
        // jump.
        shark.m_LeftUp = Mark(0, 5); shark.m_RightUp = Mark(10, 5);
        shark.m_Fin = new GameObject("fin").transform;
        shark.m_MeshRender = go.AddComponent<MeshRenderer>();
        shark.m_WaterEffectSound = go.AddComponent<SoundEffet>();
        // The only listed weapon type, so the drop below must carry gun_laser.
        shark.m_E_WeaponTypes.Add(E_WeaponType.gun_laser);
        Wake(go);

        Frames(15); // it swims left past its mark: the server calls the leap
        // Still before the echo, the server has moved the shark from x = 1 to below 0.1, past its
        // left mark.
        Assert.True(go.transform.position.x < 0.1f);
        // Byte 9 of a BossShark message holds the shark's state. The last one queued must order
        // the left leap.
        Assert.Equal((byte)E_SharkState.e_LeftUp, Sent(DaluandouServerMessageType.client_logic_server_BossShark).Last()[9]);
        Relay(DaluandouServerMessageType.client_logic_server_BossShark, PSERVER.pServerMsgBossShark.getMe());
        // On the echo the fin hides and the body's mesh shows: the shark has come out of the
        // water.
        Assert.False(shark.m_Fin.gameObject.activeSelf);
        Assert.True(shark.m_MeshRender.enabled);
        Frames(60);
        Assert.NotNull(GameObject.Find("WaterSplash(Clone)"));
        // Above 4.9 means the shark has reached m_LeftUp's height of 5, and the splash effect was
        // spawned on the way.
        Assert.True(go.transform.position.y > 4.9f);
        Assert.Equal((byte)E_SharkState.e_LeftDown, Sent(DaluandouServerMessageType.client_logic_server_BossShark).Last()[9]);

        // a fighter's punch, as its screen sends it, lands on the shark
        pClientMsgPlayerAttack.getMe().handle(In(m => { m.Write(Me); m.Write((int)Fight.EMPTY); m.Write(1f); m.Write(0f); }));
        // The right hand is driven into the shark with a leftward normal, after the attack message
        // has readied the punch for fighter Me.
        Collide(me.m_JointAnimationMgr.m_righthand.gameObject, go, Vector3.left);
        // The echo carries the hit's hp result to this screen's shark.
        Relay(DaluandouServerMessageType.client_logic_server_BossShark, PSERVER.pServerMsgBossShark.getMe());
        Frames(1);
        // Unity's == reports the destroyed component as null.
        Assert.True(shark == null);
        // The weapon type is an int at byte 8. Single() shows that exactly one drop was queued
        // after the relay cleared the queue.
        Assert.Equal((int)E_WeaponType.gun_laser, BitConverter.ToInt32(Sent(DaluandouServerMessageType.client_logic_WeaponDropped).Single(), 8));
    }

    [Fact]
    public void APortalMovesTheFighterToItsOtherEnd_ThenWaitsASecondBeforeTheNext()
    {
        // Without ServerMode the portal works locally on this screen.
        player me = Spawn(Me);
        var portal = new GameObject("Portal");
        portal.AddComponent<BoxCollider>().isTrigger = true;
        Portal p = portal.AddComponent<Portal>();
        // The portal's exit, PortalPos, is at (10, 5, 0).
        p.m_PortalPos = new GameObject("PortalPos").transform;
        p.m_PortalPos.position = new Vector3(10, 5, 0);
        Collider torso = me.m_JointAnimationMgr.m_torso.GetComponent<Collider>();
        // Without this wait, the first touch would fall inside the spawn's own cool-down and would
        // not move the fighter.
        Frames(60); // the spawn's own cool-down (1 s) runs out

        // Raise calls the trigger callback directly with the torso collider, in place of the
        // physics engine.
        Raise(portal, "OnTriggerStay", torso);
        // The fighter's hip lands exactly on the exit point.
        Assert.Equal(new Vector3(10, 5, 0), me.getHipPosition());
        // Moving the exit to x = -10 shows whether the next touch is refused: a refused touch
        // leaves the hip at x = 10.
        p.m_PortalPos.position = new Vector3(-10, 0, 0);
        Raise(portal, "OnTriggerStay", torso);
        // A second touch right after the first is ignored.
        Assert.Equal(10f, me.getHipPosition().x);
        // After the one-second wait the portal works again and sends the fighter to the new exit.
        Frames(60);
        Raise(portal, "OnTriggerStay", torso);
        Assert.Equal(-10f, me.getHipPosition().x);
    }

    [Fact]
    public void ADamageZoneHurtsOnceAnInterval_AKillZoneKills()
    {
        player me = Spawn(Me);
        var spikes = new GameObject("spikes");
        spikes.AddComponent<BoxCollider>().isTrigger = true;
        // Each hit takes 10. The asserts below imply a fighter starts at 100 hp.
        spikes.AddComponent<TouchDamage>().TakeDamageSize = 10;
        Collider torso = me.m_JointAnimationMgr.m_torso.GetComponent<Collider>();
        // One frame passes first, so the zone's first contact can hurt.
        Frames(1);

        Raise(spikes, "OnTriggerStay", torso);
        Frames(1);
        // A second contact one frame later falls inside the interval: hp stays 100 − 10 = 90.
        Raise(spikes, "OnTriggerStay", torso);
        Assert.Equal(90, me.getHP());
        Frames(10);
        // Ten frames on, the interval has passed and the next hit lands: 90 − 10 = 80.
        Raise(spikes, "OnTriggerStay", torso);
        Assert.Equal(80, me.getHP());

        // Past the hit's stun, so the kill zone acts on a fighter that is not stunned.
        Frames(100); // the hit's stun passes
        var lava = new GameObject("lava");
        lava.AddComponent<BoxCollider>();
        lava.AddComponent<TouchDeath>();
        // The kill zone works through a collision, not a trigger. One contact with the torso kills
        // the fighter.
        Collide(lava, me.m_JointAnimationMgr.m_torso.gameObject, Vector3.up);
        Assert.True(me.isDead());
    }

    [Fact]
    public void TheRoomServerTimesTheFan_EveryScreenTurnsItOnAndOff_ItBlowsWhatStandsInIt()
    {
        // a timed fan as a map holds it: its sync object is named after its scene index
        Online();
        ServerMode();
        var stand = new GameObject("fan");
        // It is built active, unlike MapObject. Its fields are set right after AddComponent and
        // before Wake registers it.
        var go = new GameObject("7");
        go.transform.SetParent(stand.transform);
        go.AddComponent<NetworkSyncObject>();
        go.AddComponent<AudioSource>();
        Wind fan = go.AddComponent<Wind>();
        // The timed mode is what makes the server send open and close in turn.
        fan._FanType = E_FanType.eFanType_TimingOpen;
        fan._box = go.AddComponent<BoxCollider>();
        fan._box.isTrigger = true;
        fan.m_particleSystem = go.AddComponent<ParticleSystem>();
        fan.m_Windsoundeffect = go.AddComponent<SoundEffet>();
        Wake(go);
        // Two frames give the server's timer a chance to queue its first state message.
        Frames(2);

        // the server's frame sends "open" at once (the timer starts full), "close" after the close time
        Relay(DaluandouServerMessageType.client_logic_ObjectState, PSERVER.pServerMsgOBjState.getMe());
        // On the echo this screen turns the fan on, which enables its trigger box.
        Assert.True(fan._box.enabled);

        var crate = new GameObject("crate");
        // The crate stands at x = +2 from the fan at the origin. A positive x velocity shows the
        // push.
        crate.transform.position = new Vector3(2, 0, 0);
        Rigidbody body = crate.AddComponent<Rigidbody>();
        // The crate's own collider is the one handed to the fan's trigger.
        Raise(go, "OnTriggerStay", crate.AddComponent<BoxCollider>());
        Frames(1);
        Assert.True(body.velocity.x > 0);

        // After the close time, the next ObjectState message queued is "close".
        Frames(260);
        Relay(DaluandouServerMessageType.client_logic_ObjectState, PSERVER.pServerMsgOBjState.getMe());
        // Relaying it turns the fan off on this screen and disables the box.
        Assert.False(fan._box.enabled);
    }

    [Fact]
    public void TheFlameJetsEyesGlowOnTheServersWord_HalfASecondLaterItsFlameBurns_ThenGoesOut()
    {
        Online();
        ServerMode();
        var go = new GameObject("8");
        go.AddComponent<NetworkSyncObject>();
        go.AddComponent<AudioSource>();
        FlamingGear jet = go.AddComponent<FlamingGear>();
        jet.m_collider = go.AddComponent<BoxCollider>();
        // The flame's collider starts off. It is the hurting part, and its state is what the test
        // watches.
        jet.m_collider.enabled = false;
        jet.m_EyeParticleSystem = new GameObject("eye").AddComponent<ParticleSystem>();
        jet.m_particleSystem = go.AddComponent<ParticleSystem>();
        jet.m_FlamingSoundEffet = go.AddComponent<SoundEffet>();
        Wake(go);
        Frames(2);

        // The first ObjectState echo starts the sequence: the eyes glow first.
        Relay(DaluandouServerMessageType.client_logic_ObjectState, PSERVER.pServerMsgOBjState.getMe());
        Frames(1);
        // One frame after the echo only the eyes are lit. The flame's collider is still off.
        Assert.False(jet.m_collider.enabled);
        Frames(30);
        // Thirty frames on, about half a second later, the flame burns and its collider is live.
        Assert.True(jet.m_collider.enabled);

        // After the burn time the server queues the off state. The relay and the 30 frames that
        // follow leave the collider off again.
        Frames(230);
        Relay(DaluandouServerMessageType.client_logic_ObjectState, PSERVER.pServerMsgOBjState.getMe());
        Frames(30);
        Assert.False(jet.m_collider.enabled);
    }

    [Fact]
    public void ACrateSwellsForItsTime_ThenExplodesOnTheScreenAndIsGone()
    {
        var go = new GameObject("crate");
        go.transform.position = new Vector3(2, 1, 0);
        // Without ServerMode or Wake, the crate runs on its own screen timer. No echo is involved.
        go.AddComponent<Rigidbody>();
        go.AddComponent<BoxCollider>();
        go.AddComponent<NetworkSyncObject>();
        ExplosionCase crate = go.AddComponent<ExplosionCase>();

        Frames(100);
        // At 100 frames it is still swelling: its scale has grown past 1 and no explosion exists
        // yet.
        Assert.True(go.transform.localScale.x > 1);
        Assert.Null(GameObject.Find("baozha_rpg(Clone)"));
        Frames(60);
        // By 160 frames the explosion effect has been spawned exactly at the crate's position (2,
        // 1, 0).
        Assert.Equal(new Vector3(2, 1, 0), GameObject.Find("baozha_rpg(Clone)").transform.position);
        // The crate itself is destroyed along with the explosion.
        Assert.True(crate == null);
    }

    [Fact]
    public void TheRoomServerMovesAPlatformToItsFirstPoint_ThenRoundItsPoints_WaitingAtEach()
    {
        var go = new GameObject("platform");
        LoopMove platform = go.AddComponent<LoopMove>();
        platform.moveSpeed = 5;
        // Two points with a 1 s wait at each: (2, 0, 0), then 4 units up to (2, 4, 0).
        platform.Points = new[] { new PointInfo { vec = new Vector3(2, 0, 0), time = 1 }, new PointInfo { vec = new Vector3(2, 4, 0), time = 1 } };
        Frames(50);
        // Fifty frames in client mode leave the platform at the origin.
        Assert.Equal(Vector3.zero, go.transform.position); // a client's copy follows the server's sync only

        ServerMode();
        // At speed 5 the 2 units to the first point take 0.4 s. Twenty-five frames is enough to
        // arrive exactly.
        Frames(25);
        Assert.Equal(new Vector3(2, 0, 0), go.transform.position);
        Frames(40);
        // Forty frames later it is still waiting there, inside its 1 s stop.
        Assert.Equal(new Vector3(2, 0, 0), go.transform.position);
        Frames(60);
        // After another 60 frames it has covered most of the 4 units up to (2, 4, 0).
        Assert.True(go.transform.position.y > 3.9f);
        Frames(120);
        // After 120 more it has waited at the top and come back down toward the first point, so
        // the route loops.
        Assert.True(go.transform.position.y < 0.1f);
    }

    [Fact]
    public void TheRoomServerReleasesBalloons_EachScreenMakesOneAtItsPointWithTheChosenPicture()
    {
        // the map's balloon kind (SenceObjManager's m_SenceObjKu) and BalloonMgr's points and pictures, as the editor sets them
        var kinds = new GameObject("SenceObjManager");
        // SenceObjManager starts inactive so that m_SenceObjKu is set before its Awake runs.
        kinds.SetActive(false);
        var prefabs = new GameObject("prefabs");
        // The template's parent stays inactive, so the template never counts as a live balloon.
        // Only the instance created on the echo is active in the hierarchy.
        prefabs.SetActive(false);
        var balloon = new GameObject("Balloon");
        balloon.transform.SetParent(prefabs.transform);
        // Matching this type is how the manager's kind list yields the balloon template.
        balloon.AddComponent<SenceObj>().m_SenceObjType = E_SenceObjType.Balloon;
        new GameObject("picture").AddComponent<SpriteRenderer>().transform.SetParent(balloon.transform);
        kinds.AddComponent<SenceObjManager>().m_SenceObjKu = new[] { balloon };
        kinds.SetActive(true);
        Online();
        ServerMode();
        var mgrGo = new GameObject("BalloonMgr");
        // BalloonMgr is likewise woken only after its spawn points and pictures are set.
        mgrGo.SetActive(false);
        BalloonMgr mgr = mgrGo.AddComponent<BalloonMgr>();
        // Nine spawn points at x = 0 to 8, all at y = 8. Whichever point is chosen, the balloon's
        // height must be 8.
        mgr.m_SpawnPos = Enumerable.Range(0, 9).Select(i => new GameObject("p" + i) { transform = { position = new Vector3(i, 8, 0) } }.transform).ToArray();
        mgr.m_BalloonImage = new[] { new Sprite { name = "red" }, new Sprite { name = "blue" } };
        mgrGo.SetActive(true);
        Frames(2);

        // The message bytes that were echoed are kept, so the checks below compare the new balloon
        // against them.
        byte[] made = Relay(DaluandouServerMessageType.client_logic_server_createobj, PSERVER.clientServerMsgCreateOBj.getMe());
        // Single() with activeInHierarchy leaves out the inactive template and proves that one
        // balloon was made.
        SenceObj one = UnityEngine.Object.FindObjectsOfType<SenceObj>().Single(o => o.gameObject.activeInHierarchy);
        // The first 8 bytes carry the uuid that the screen assigns to its balloon.
        Assert.Equal(BitConverter.ToInt64(made, 0), one.m_uuid);
        Assert.Equal(8f, one.transform.position.y);
        // The picture index is read at byte 8 + 7 × 4 + 4 = 40, and the balloon's sprite must be
        // that entry of m_BalloonImage.
        Assert.Equal(mgr.m_BalloonImage[BitConverter.ToInt32(made, 8 + 7 * 4 + 4)], one.GetComponentInChildren<SpriteRenderer>().sprite);
    }

    [Fact]
    public void TheRoomServerHasTheSnowmanThrow_EveryScreenMakesTheBall_ItFliesAndHurtsAFighterItHits()
    {
        ServerMode();
        // The fighter is at x = -4, to the snowman's left, so the ball must fly toward negative x.
        player me = Spawn(Me, pos: new Vector3(-4, 0, 0));
        GameObject go = MapObject("12");
        go.AddComponent<SkeletonAnimation>();
        go.AddComponent<BoxCollider>();
        BossSnowMan snowman = go.AddComponent<BossSnowMan>();
        // m_MoveObj is set to a mark at (5, 0).
        snowman.m_MoveObj = Mark(5, 0);
        Wake(go);

        Frames(52); // a second in, the server calls the throw
        // The echo of the server's throw order plays the throw animation and creates the ball on
        // this screen.
        Relay(DaluandouServerMessageType.client_logic_server_BossSnowMan, PSERVER.pServerMsgBossSnowMan.getMe());
        Assert.Equal("geimeimei", go.GetComponent<SkeletonAnimation>().AnimationName);
        SnowAI ball = UnityEngine.Object.FindObjectOfType<SnowAI>();
        // The ball is registered with the manager under its own m_Index, so later sync and destroy
        // messages can find it.
        Assert.Same(ball.GetComponent<NetworkSyncObject>(), NetWorkplayerManager.getMe().GetNetSyncableObjectByID(ball.GetComponent<NetworkSyncObject>().m_Index));
        Frames(60); // it grows in the hands for a second, then flies
        // After growing for a second the ball has flown left past x = -0.5 and is larger than
        // scale 1.
        Assert.True(ball.transform.position.x < -0.5f);
        Assert.True(ball.transform.localScale.x > 1);

        Collide(ball.gameObject, me.m_JointAnimationMgr.m_torso.gameObject, Vector3.right);
        Frames(1);
        // The ball's hit takes 30: from 100 to 70.
        Assert.Equal(70, me.getHP());
        // The ball is destroyed on the hit and its burst effect is spawned.
        Assert.True(ball == null);
        Assert.NotNull(GameObject.Find("xuebaoza(Clone)"));
        // The queue was last cleared by Relay. Exactly one destroy message means the ball's
        // removal is sent once.
        Assert.Single(Sent(DaluandouServerMessageType.client_logic_ObjDestroy));
    }

    [Fact]
    public void TheRoomServerTimesTheTortoisesFire_OnTheEchoItBreathesFireThenWalksOnTwoSecondsLater()
    {
        ServerMode();
        GameObject go = MapObject("13");
        new GameObject("model").AddComponent<SkeletonAnimation>().transform.SetParent(go.transform);
        BossTortoise tortoise = go.AddComponent<BossTortoise>();
        // It patrols between x = -3 and x = 3 at speed 2. m_AttackRate is set to 0.5.
        tortoise.m_LeftPos = Mark(-3, 0);
        tortoise.m_RightPos = Mark(3, 0);
        tortoise.m_MoveSpeed = 2;
        tortoise.m_AttackRate = 0.5f;
        tortoise.m_MoveSoundEffet = go.AddComponent<SoundEffet>();
        tortoise.m_FlamingSoundEffet = go.AddComponent<SoundEffet>();
        Wake(go);

        Frames(26); // it walks left; half a second in, near the middle, the server calls the attack
        // The state sits at byte 9 of the tortoise's message, as with the shark.
        Assert.Equal((byte)E_TortoiseState.e_Attack, Sent(DaluandouServerMessageType.client_logic_server_BossLavaTortoise).Last()[9]);
        Relay(DaluandouServerMessageType.client_logic_server_BossLavaTortoise, PSERVER.pServerMsgBossLavaTortoise.getMe());
        SkeletonAnimation spine = go.GetComponentInChildren<SkeletonAnimation>();
        // The attack animations' names begin with "paly0".
        Assert.StartsWith("paly0", spine.AnimationName);
        // the attack animation's event, as Spine raises it
        var fire = (Delegate)typeof(Spine.AnimationState).GetField("Event", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(spine.state);
        // Raising the event with the current track-0 entry and an empty Event stands in for the
        // moment the fire frame plays.
        fire.DynamicInvoke(spine.state.GetCurrent(0), new Spine.Event());
        Assert.True(GameObject.Find("Fire(Clone)").transform.eulerAngles.z > 90); // toward its walking side, the left
        // Its position is recorded, so the next asserts can show it stands still while breathing
        // fire.
        float x = go.transform.position.x;

        Frames(101);
        // About two seconds of frames and it has not moved.
        Assert.Equal(x, go.transform.position.x);
        // The server then orders a walk left.
        Assert.Equal((byte)E_TortoiseState.e_MoveLeft, Sent(DaluandouServerMessageType.client_logic_server_BossLavaTortoise).Last()[9]);
        Relay(DaluandouServerMessageType.client_logic_server_BossLavaTortoise, PSERVER.pServerMsgBossLavaTortoise.getMe());
        Frames(5);
        // Five frames after that echo it has moved left of where it stood.
        Assert.True(go.transform.position.x < x);
    }

    [Fact]
    public void TheRoomServerCyclesTheRobot_OnTheEchoesItTurnsItsGear_FiresTwoEyeLasers_ThenAMissileThatFliesAndLands()
    {
        ServerMode();
        GameObject go = MapObject("14");
        var model = new GameObject("Robot");
        model.transform.SetParent(go.transform);
        model.AddComponent<SkeletonAnimation>();
        // A child named "gear" under the model.
        new GameObject("gear").transform.SetParent(model.transform);
        go.AddComponent<BoxCollider>();
        go.AddComponent<Robot>();
        RobotMove walk = go.AddComponent<RobotMove>();
        // One waypoint at (-2, 0, 0) with a time of 30, which keeps it there through the whole
        // test. m_moveSoundEffet is set as well.
        walk.Points = new[] { new PointInfo { vec = new Vector3(-2, 0, 0), time = 30 } };
        walk.moveSpeed = 4;
        walk.m_moveSoundEffet = go.AddComponent<SoundEffet>();
        Wake(go);
        DaluandouServerMessageType robot = DaluandouServerMessageType.client_logic_server_BossRobot;
        SkeletonAnimation spine = model.GetComponent<SkeletonAnimation>();

        // On the first frame the robot's one message holds the sync ids of its lasers and missile.
        // The test keeps the bytes before relaying them.
        Frames(1); // it tells every screen the ids of its lasers and missile
        byte[] ids = Sent(robot).Single();
        Relay(robot, PSERVER.pServerMsgBossRobot.getMe());
        Frames(52);
        // The second echo is the gear turn.
        Relay(robot, PSERVER.pServerMsgBossRobot.getMe());
        Assert.Equal("gear animation", spine.AnimationName);
        // The robot is already standing exactly at its waypoint.
        Assert.Equal(new Vector3(-2, 0, 0), go.transform.position); // the server walks it to its first point
        Frames(200);
        Relay(robot, PSERVER.pServerMsgBossRobot.getMe());
        // The next phase switches the animation to the head, and its echo makes the two eye
        // lasers.
        Assert.Equal("head animation", spine.AnimationName);
        LaserLight[] lasers = UnityEngine.Object.FindObjectsOfType<LaserLight>();
        Assert.Equal(2, lasers.Length);
        // The 8-byte id at offset 9 names a synced object the manager now knows.
        Assert.NotNull(NetWorkplayerManager.getMe().GetNetSyncableObjectByID((int)BitConverter.ToInt64(ids, 9)));
        Frames(250);
        Relay(robot, PSERVER.pServerMsgBossRobot.getMe());
        MissileAI missile = UnityEngine.Object.FindObjectOfType<MissileAI>();
        // The id at offset 25 is the missile's. The missile created on the echo is registered
        // under exactly that id.
        Assert.Same(missile.GetComponent<NetworkSyncObject>(), NetWorkplayerManager.getMe().GetNetSyncableObjectByID((int)BitConverter.ToInt64(ids, 25)));
        float x = missile.transform.position.x;
        Frames(10);
        // Ten frames on, the missile has moved toward negative x.
        Assert.True(missile.transform.position.x < x);
        GameObject ground = Ground();
        // The ground is tagged "Ground". A missile that touches it is destroyed on landing.
        ground.tag = "Ground";
        Collide(missile.gameObject, ground, Vector3.up);
        // The destroy goes through the room too. Only after its echo, and two frames, is the
        // missile gone.
        Relay(DaluandouServerMessageType.client_logic_ObjDestroy, PSERVER.pServerMsgNetObjDestroy.getMe());
        Frames(2);
        Assert.True(missile == null);
    }

    [Fact]
    public void TheRoomServerFliesThePlaneAndCallsItsVolleys_EachScreenFiresTheBullets_OneHurtsTheFighterItHits()
    {
        ServerMode();
        // The fighter stands at x = -6, below and left of the plane's left patrol point.
        player me = Spawn(Me, pos: new Vector3(-6, 0, 0));
        GameObject go = MapObject("15");
        go.transform.position = new Vector3(0, 6, 0);
        new GameObject("model").AddComponent<SkeletonAnimation>().transform.SetParent(go.transform);
        PlaneBoss plane = go.AddComponent<PlaneBoss>();
        plane.m_OneStepbulletCount = 2;
        // One wave of 2 bullets: the volley below must make exactly 2.
        plane.m_OneStepbulletWave = 1;
        plane.m_leftpatrolPos = Mark(-5, 6);
        plane.m_rightpatrolPos = Mark(5, 6);
        // Patrol points at x = ±5 on the plane's own height of y = 6. The fly speed is 3.
        plane.m_FlySpeed = 3;
        Wake(go);
        DaluandouServerMessageType boss = DaluandouServerMessageType.client_logic_server_BossPlane;
        SkeletonAnimation spine = go.GetComponentInChildren<SkeletonAnimation>();

        Frames(52); // a second in: patrol left
        Relay(boss, PSERVER.pServerMsgPlaneBoss.getMe());
        // "feiji1" is the patrol animation.
        Assert.Equal("feiji1", spine.AnimationName);
        Frames(153);
        // From x = 0 at speed 3, the 5 units to the left point are covered in the waiting frames.
        // The plane stops exactly on the point.
        Assert.Equal(new Vector3(-5, 6, 0), go.transform.position);
        Relay(boss, PSERVER.pServerMsgPlaneBoss.getMe()); // the left cannon's volley
        // "feiji2" is the cannon animation.
        Assert.Equal("feiji2", spine.AnimationName);
        Frames(20);
        PlaneBullet[] bullets = UnityEngine.Object.FindObjectsOfType<PlaneBullet>();
        Assert.Equal(2, bullets.Length);
        // Twenty frames after the volley the bullets have left the point they were fired from.
        Assert.NotEqual(new Vector3(-5, 6, 0), bullets[0].transform.position);

        Collide(bullets[0].gameObject, me.m_JointAnimationMgr.m_torso.gameObject, Vector3.right);
        Frames(1);
        // A bullet's hit takes 10: from 100 to 90.
        Assert.Equal(90, me.getHP());
        // The bullet is destroyed and its effect spawned.
        Assert.True(bullets[0] == null);
        Assert.NotNull(GameObject.Find("Plane_Bullet_DestroyEffect(Clone)"));
    }

    // Two hits land on the plane before the room echoes its hp: the second counts from the first's hp. A hit within
    // a fifth of a second of the last takes none, and a screen's own hit none either: the room server counts hp.
    [Fact]
    public void TwoHitsOnThePlaneBeforeTheEcho_BothTakeHp_NotOneWithinAFifthOfASecond_NorAScreensOwn()
    {
        ServerMode();
        GameObject go = MapObject("15");
        new GameObject("model").AddComponent<SkeletonAnimation>().transform.SetParent(go.transform);
        PlaneBoss plane = go.AddComponent<PlaneBoss>();
        Wake(go);
        // One frame lets the plane's first update run before the hits.
        Frames(1);

        plane.ReduceHp(10);
        // This comes in the same instant as the first hit, inside a fifth of a second, so it takes
        // no hp.
        plane.ReduceHp(10);
        Frames(11);
        // This hit, 11 frames later, counts. No echo was relayed in between, so it counts down
        // from the first hit's hp.
        plane.ReduceHp(10);
        // The hp sent at byte 9 as a short: MaxHp − 10 − 10.
        Assert.Equal(plane.m_MaxHp - 20, BitConverter.ToInt16(Sent(DaluandouServerMessageType.client_logic_server_BossPlane).Last(), 9));
        Frames(11);
        int sent = Sent(DaluandouServerMessageType.client_logic_server_BossPlane).Count;
        CommonConstants.isServer = false;
        // Once CommonConstants.isServer is false this screen no longer counts hp, and its hit
        // queues no BossPlane message.
        plane.ReduceHp(10);
        Assert.Equal(sent, Sent(DaluandouServerMessageType.client_logic_server_BossPlane).Count);
    }

    [Fact]
    public void TheRoomServerSetsTheSnakeOnTheNearestFighter_OnTheEchoItChasesDragsAndBites()
    {
        ServerMode();
        // The only fighter is at x = 3, so it is the nearest.
        player me = Spawn(Me, pos: new Vector3(3, 0, 0));
        GameObject go = MapObject("16");
        Rigidbody head = go.AddComponent<Rigidbody>();
        SnakeAI snake = go.AddComponent<SnakeAI>();
        snake.m_mainRig = head;
        snake.m_rigs = new[] { new GameObject("body").AddComponent<Rigidbody>() };
        // A high speed makes the chase visible within the few frames below.
        snake.m_movementSpeed = 100;
        go.AddComponent<SnakeFly>().m_mainRig = head;
        Wake(go);

        Frames(30); // half a second in, the server names its target
        // The target's player id is the int at byte 8 of SetSnakeTarget.
        Assert.Equal(Me, BitConverter.ToInt32(Sent(DaluandouServerMessageType.client_logic_SetSnakeTarget).Last(), 8));
        Relay(DaluandouServerMessageType.client_logic_SetSnakeTarget, PSERVER.pServerMsgSnakeTarget.getMe());
        // On the echo the snake locks onto that fighter's hip rigidbody.
        Assert.Same(me.m_PlayerRigidBodyMgr.m_HipRigidBody, snake.m_target);

        // The head is placed 0.5 to the right of the hip, so the snake counts as having reached
        // the fighter.
        go.transform.position = me.getHipPosition() + new Vector3(0.5f, 0, 0); // it has reached the fighter
        Rigidbody hip = me.m_PlayerRigidBodyMgr.m_HipRigidBody;
        float vy = hip.velocity.y;
        Frames(25);
        // The hip's vertical velocity drops: the snake drags the fighter down.
        Assert.True(hip.velocity.y < vy);
        // The bite takes 1 hp: from 100 to 99.
        Assert.Equal(99, me.getHP());
    }

    [Fact]
    public void EachScreenDropsBallsFromItsPoints_OneFallsAndIsGoneSoonAfterItHits_AFireballRollsDownTheSlope()
    {
        var mgrGo = new GameObject("FallingBallMgr");
        // The manager object starts inactive, so both managers' settings are in place when it
        // wakes.
        mgrGo.SetActive(false);
        FallingBallMgr falling = mgrGo.AddComponent<FallingBallMgr>();
        // Balls fall from one point at (0, 10), 2 in all, one every 3 s, starting after 1.
        falling.m_startSpawnBall = 1;
        falling.m_SpawnCount = 2;
        falling.m_SpawnBallRate = 3;
        falling.m_SpawnPos = new[] { Mark(0, 10) };
        DownhillBallMgr downhill = mgrGo.AddComponent<DownhillBallMgr>();
        // Fireballs roll from (-8, 6), 1 in all.
        downhill.m_SpawnPos = Mark(-8, 6);
        downhill.m_startSpawnBall = 1;
        downhill.m_SpawnCount = 1;
        downhill.m_SpawnBallRate = 4;
        mgrGo.SetActive(true);

        Frames(52);
        FallingBall ball = UnityEngine.Object.FindObjectOfType<FallingBall>();
        FireBall fire = UnityEngine.Object.FindObjectOfType<FireBall>();
        // The fireball appears exactly at its spawn point.
        Assert.Equal(new Vector3(-8, 6, 0), fire.transform.position);
        Frames(10);
        Assert.True(ball.transform.position.y < 10); // it falls along its tilted heading
        // A positive z angular velocity: the fireball rolls.
        Assert.True(fire.GetComponent<Rigidbody>().angularVelocity.z > 0);

        Collide(ball.gameObject, Ground(), Vector3.up);
        // Fifteen frames after touching the ground, the ball is gone.
        Frames(15);
        Assert.True(ball == null);
        Frames(140);
        // Single(): the first ball has been destroyed and the second, three seconds on, has
        // fallen.
        Assert.Single(UnityEngine.Object.FindObjectsOfType<FallingBall>()); // the next, three seconds on
    }

    [Fact]
    public void TheRoomServerRollsOutFireballs_EachScreenMakesOneOfTheMapsKind_AFastBulletShattersIt()
    {
        var kinds = new GameObject("SenceObjManager");
        kinds.SetActive(false);
        var prefabs = new GameObject("prefabs");
        prefabs.SetActive(false);
        var fireball = new GameObject("fireball");
        fireball.transform.SetParent(prefabs.transform);
        // The same kind value is set on the template and on FireBallMgr, so the manager's kind is
        // matched to this template.
        fireball.AddComponent<SenceObj>().m_SenceObjType = (E_SenceObjType)2;
        fireball.AddComponent<Rigidbody>();
        fireball.AddComponent<FireBall>().m_rotateSpeed = 300;
        // A fireball is broken only by a hit with a relative speed above 10.
        fireball.AddComponent<FireBallCanBeBreak>().m_relativeVelocity = 10;
        kinds.AddComponent<SenceObjManager>().m_SenceObjKu = new[] { fireball };
        kinds.SetActive(true);
        ServerMode();
        var mgr = new GameObject("FireBallMgr");
        // New fireballs appear at the manager's own position, (4, 8, 0).
        mgr.transform.position = new Vector3(4, 8, 0);
        mgr.SetActive(false);
        FireBallMgr roll = mgr.AddComponent<FireBallMgr>();
        roll.m_fireBallType = (E_SenceObjType)2;
        // Three fireballs in all, one every 3 s.
        roll.m_SpawnCount = 3;
        roll.m_SpawnBallRate = 3;
        mgr.SetActive(true);
        Frames(2);

        Relay(DaluandouServerMessageType.client_logic_server_createobj, PSERVER.clientServerMsgCreateOBj.getMe());
        // The active one is the instance made on the echo. The template under its inactive parent
        // is left out.
        FireBall one = UnityEngine.Object.FindObjectsOfType<FireBall>().Single(o => o.gameObject.activeInHierarchy);
        Assert.Equal(new Vector3(4, 8, 0), one.transform.position);
        // The rest runs as a client's screen, because that is where the shattering is shown.
        CommonConstants.isServer = false; // a client's screen shows the shattering
        Frames(5);
        Assert.True(one.GetComponent<Rigidbody>().angularVelocity.z > 0);

        var bullet = new GameObject("bullet") { tag = "bullet" };
        bullet.AddComponent<SphereCollider>();
        // A relative velocity of 5 is below m_relativeVelocity 10, so the fireball survives.
        Raise(one.gameObject, "OnCollisionEnter", new Collision { collider = bullet.GetComponent<Collider>(), relativeVelocity = new Vector3(5, 0, 0) });
        Frames(15);
        Assert.False(one == null);
        // A relative velocity of 20 is above 10, so the fireball breaks and its explosion effect
        // is spawned.
        Raise(one.gameObject, "OnCollisionEnter", new Collision { collider = bullet.GetComponent<Collider>(), relativeVelocity = new Vector3(20, 0, 0) });
        Frames(15);
        Assert.True(one == null);
        Assert.NotNull(GameObject.Find("CFXM2_WWExplosion(Clone)"));
    }

    [Fact]
    public void ConveyorsCarryWhatStandsOnThem_TheSpringPadLaunchesAStandingFighter()
    {
        player me = Spawn(Me);
        Frames(2);
        var track = new GameObject("track");
        track.AddComponent<BoxCollider>();
        track.AddComponent<Track>();
        var crate = new GameObject("crate");
        crate.transform.position = new Vector3(0, 1, 0);
        Rigidbody body = crate.AddComponent<Rigidbody>();
        crate.AddComponent<BoxCollider>();
        // The crate is pressed onto the track with a downward normal and a contact point at (0,
        // 0.5, 0), the track's top.
        Collide(track, crate, Vector3.down, new Vector3(0, 0.5f, 0), "OnCollisionStay");
        Assert.True(body.velocity.x < 0); // on top it runs left

        var belt = new GameObject("belt");
        belt.AddComponent<BoxCollider>();
        // m_leftForce is set to 1000.
        belt.AddComponent<Transfer>().m_leftForce = 1000;
        Rigidbody hip = me.m_PlayerRigidBodyMgr.m_HipRigidBody;
        float vx = hip.velocity.x;
        // Only the left knee touches the belt, yet the hip is checked.
        Collide(belt, me.m_JointAnimationMgr.m_leftknee.gameObject, Vector3.down, default, "OnCollisionStay");
        Assert.True(hip.velocity.x > vx); // the whole fighter, not only the foot that touches it

        var pad = new GameObject("pad");
        pad.transform.position = new Vector3(0, -5, 0);
        pad.AddComponent<BoxCollider>();
        Sprint spring = pad.AddComponent<Sprint>();
        // The spring's fixed point is a mark at (0, -6), below the pad at y = -5.
        spring.m_fixpoint = Mark(0, -6).gameObject;
        spring.m_Tanhuang = new GameObject("tanhuang");
        spring.m_Point = new GameObject("point");
        spring.m_SpriteForce = 50000;
        Frames(1);
        // The hip's starting vertical velocity is recorded, so the launch can be measured against
        // it.
        float vy = hip.velocity.y; // a fighter standing on it for over 0.2 s
        // Eleven stay contacts in a row stand for the fighter staying on the pad past the time it
        // must stand before launch.
        for (int i = 0; i < 11; i++)
            Collide(pad, me.m_JointAnimationMgr.m_leftknee.gameObject, Vector3.down, default, "OnCollisionStay");
        // The launch adds more than 10 to the hip's upward velocity.
        Assert.True(hip.velocity.y > vy + 10);
    }

    [Fact]
    public void WaterFloatsTheFighter_MudSlowsItUntilItLeaves_IceRecordsItself()
    {
        player me = Spawn(Me);
        Frames(2);
        // The left knee's collider stands for a foot in the terrain triggers below.
        Collider foot = me.m_JointAnimationMgr.m_leftknee.GetComponent<Collider>();
        var water = new GameObject("water");
        water.AddComponent<BoxCollider>().isTrigger = true;
        water.AddComponent<Buoyancy>();
        Raise(water, "OnTriggerStay", foot);
        Assert.True(me.m_Movement.m_IsInWater);
        // In the water the fighter's gravity factor is 0: it floats.
        Assert.Equal(0, me.m_StayStanding.m_gravityFactor);
        // Leaving the water clears the flag.
        Raise(water, "OnTriggerExit", foot);
        Assert.False(me.m_Movement.m_IsInWater);

        var mud = new GameObject("mud");
        mud.AddComponent<BoxCollider>().isTrigger = true;
        mud.AddComponent<Deceleration>();
        // Run and jump forces are recorded before the mud, so the factors below can be checked.
        float run = me.m_Movement.m_HorizonralexternalForce, jump = me.m_Movement.m_jumpForce;
        Raise(mud, "OnTriggerEnter", foot);
        // A second foot entering does not multiply again. Otherwise the run force would be 0.1 ×
        // 0.1 = 0.01 of its value.
        Raise(mud, "OnTriggerEnter", me.m_JointAnimationMgr.m_rightknee.GetComponent<Collider>()); // once, not for each foot
        // Compared to 3 decimals, because 0.1 and 0.2 are not exact in float.
        Assert.Equal(run * 0.1f, me.m_Movement.m_HorizonralexternalForce, 3);
        Assert.Equal(jump * 0.2f, me.m_Movement.m_jumpForce, 3);
        Raise(mud, "OnTriggerExit", foot);
        // When the foot leaves, the recorded run force is restored exactly.
        Assert.Equal(run, me.m_Movement.m_HorizonralexternalForce);

        var ice = new GameObject("ice");
        ice.AddComponent<BoxCollider>().isTrigger = true;
        Ice slab = ice.AddComponent<Ice>();
        Raise(ice, "OnTriggerStay", foot);
        // On the ice the fighter's out-of-control component keeps a reference to this slab.
        Assert.Same(slab, me.m_Outcontrol.m_ice);
    }

    [Fact]
    public void IceInTheMapShowsItsChunksWithTheirSoundOnAScreen_NotOnTheRoomServer()
    {
        // The ice is built inactive, so FracturedObjectCustom wakes with its two chunks and the
        // "whole" mesh already under it.
        GameObject Ice(string name)
        {
            var go = new GameObject(name);
            go.SetActive(false);
            go.AddComponent<FracturedObject>();
            for (int i = 0; i < 2; i++)
            {
                var chunk = new GameObject("chunk" + i);
                chunk.transform.SetParent(go.transform);
                chunk.AddComponent<FracturedChunk>();
                // The chunks' renderers start hidden. Only the screen-side setup reveals them.
                chunk.AddComponent<MeshRenderer>().enabled = false;
            }
            var whole = new GameObject("whole");
            whole.transform.SetParent(go.transform);
            whole.AddComponent<MeshRenderer>();
            go.AddComponent<FracturedObjectCustom>();
            go.SetActive(true);
            return go;
        }

        GameObject onScreen = Ice("ice");
        Frames(2);
        Assert.False(onScreen.transform.Find("whole").GetComponent<MeshRenderer>().enabled);
        // On a screen the FracturedObject component has been removed.
        Assert.Null(onScreen.GetComponent<FracturedObject>());
        // The first two renderers in hierarchy order are the chunks, ahead of "whole". Each must
        // be shown and have a SoundEffet added.
        Assert.All(onScreen.GetComponentsInChildren<MeshRenderer>().Take(2), r => Assert.True(r.enabled && r.GetComponent<SoundEffet>() != null));

        ServerMode();
        GameObject onServer = Ice("ice");
        Frames(2);
        // On the room server nothing is swapped: the whole mesh stays visible.
        Assert.True(onServer.transform.Find("whole").GetComponent<MeshRenderer>().enabled);
    }

    [Fact]
    public void ABrickTouchedOnTheRoomServerShakes_ThenFalls_AndIsDestroyedOnce()
    {
        ServerMode();
        // Scene index "15" is also used by the plane test. Each test builds its own scene.
        GameObject go = MapObject("15");
        go.AddComponent<BoxCollider>();
        Brick brick = go.AddComponent<Brick>();
        brick.m_MoveSpeed = 5;
        brick.m_StartfallTime = 0.5f;
        // It shakes for 0.5 s and falls for 0.5 s. m_MoveSpeed is set to 5.
        brick.m_fallTime = 0.5f;
        Wake(go);
        var ground = new GameObject("ground") { tag = "Ground" };
        ground.AddComponent<BoxCollider>();
        // Contact with a "Ground"-tagged collider starts the shaking.
        Raise(go, "OnCollisionEnter", new Collision { collider = ground.GetComponent<Collider>() });

        Frames(55); // half a second of shaking, half a second of falling, and its 0.3 s to go
        // By now it has a Rigidbody and exactly one ExitPlayerCollision, so neither was added
        // twice.
        Assert.NotNull(go.GetComponent<Rigidbody>());
        Assert.Single(go.GetComponents<ExitPlayerCollision>());
        // Exactly one destroy message: the brick is destroyed once.
        Assert.Single(Sent(DaluandouServerMessageType.client_logic_ObjDestroy));
        Frames(15);
        // The object is gone a few frames after its destroy was sent.
        Assert.True(go == null);
    }
}
