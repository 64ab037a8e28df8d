/*
 * Plays free-for-all fights on one engine through the game's own components. MatchTest saves the
 * client's statics in its fields, sets up an offline client with play id Me, a camera, an event
 * system and an inactive xj_GameManager in fight mode, and Dispose gives every saved value back.
 * Its helpers spawn fighters through the create-player path, build guns and bodies as prefabs hold
 * them, raise contact callbacks by reflection and read the room messages the client queued.
 * FighterTests presses keys, touches and host commands, and feeds queued messages back through
 * their handlers as the room's echo.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Lidgren.Network;
using MSCommon;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

// A free-for-all match on one engine: the fighters spawned from their skin prefabs, the keys and touches the host presses.
public abstract class MatchTest : EngineTest
{
    /// <summary>
    /// The two play ids: the account is set to Me, so Spawn(Me) is the local fighter the keys and
    /// touches move, and Other is the one it fights.
    /// </summary>
    protected const int Me = 3, Other = 4;
    /// <summary>
    /// Field initializers run before the constructor, so these keep the values from before the
    /// test, which the constructor or the tests change, and Dispose puts each back.
    /// </summary>
    readonly bool m_wasServer = CommonConstants.isServer;
    readonly int m_oldPlayId = Account.getMe().getPlayId();
    readonly bool m_oldLogin = clientMsgLogin.getMe().m_islogin_pclient;
    readonly NetClient m_oldClient = pClientMgr.getMe().m_p2pNetClient;
    readonly NetServer m_oldServer = masterServer_P2PMgr.getMe().m_p2pNet;
    readonly EControllerMode m_oldMode = DataMgr.getMe().m_Data.m_ControllerMode;
    /// <summary>
    /// The generic singleton's backing field, written by reflection so the manager can be swapped
    /// in and out.
    /// </summary>
    static readonly FieldInfo s_gm = typeof(Singleton<xj_GameManager>).GetField("m_instance", BindingFlags.NonPublic | BindingFlags.Static);
    readonly object m_oldGm = s_gm.GetValue(null);
    // a room login another test left pending must not time out while these run offline
    static readonly FieldInfo s_startlogin = typeof(clientMsgLogin).GetField("startlogin", BindingFlags.NonPublic | BindingFlags.Instance);
    readonly object m_oldStartLogin = s_startlogin.GetValue(clientMsgLogin.getMe());

    protected MatchTest()
    {
        // Emptied before anything is queued, so Sent reads only what this test makes.
        Queue().Clear();
        s_startlogin.SetValue(clientMsgLogin.getMe(), false);
        CommonConstants.isServer = false;
        clientMsgLogin.getMe().m_islogin_pclient = false;
        Account.getMe().setPlayId(Me);
        // Fighters of an earlier test are dropped, so getPlayer finds only those spawned here.
        Singleton<pClientRoomMgr>.getMe().m_roomplayerMap.Clear();
        var cam = new GameObject("Main Camera");
        cam.AddComponent<Camera>().orthographic = true; // as the fight map's camera is set
        cam.AddComponent<CameraAI>();
        new GameObject("EventSystem").AddComponent<EventSystem>();
        // the first scene's game manager, in a match; its data loaders run once a process, so it does not wake here
        var gm = new GameObject("xj_GameManager");
        gm.SetActive(false);
        // The inactive component goes into the singleton's field by hand, so getMe hands out this
        // one.
        s_gm.SetValue(null, gm.AddComponent<xj_GameManager>());
        // Set to the free-for-all mode these fights play in.
        xj_GameManager.getMe().ChangeMode(GameMode.DaLuanDou);
    }

    public override void Dispose()
    {
        CommonConstants.isServer = m_wasServer;
        clientMsgLogin.getMe().m_islogin_pclient = m_oldLogin;
        Account.getMe().setPlayId(m_oldPlayId);
        pClientMgr.getMe().m_p2pNetClient = m_oldClient;
        masterServer_P2PMgr.getMe().m_p2pNet = m_oldServer;
        DataMgr.getMe().m_Data.m_ControllerMode = m_oldMode;
        s_gm.SetValue(null, m_oldGm);
        s_startlogin.SetValue(clientMsgLogin.getMe(), m_oldStartLogin);
        // The room map and the queue are cleared again, so nothing of this test's reaches the
        // next.
        Singleton<pClientRoomMgr>.getMe().m_roomplayerMap.Clear();
        Queue().Clear();
        base.Dispose();
    }

    protected static Queue<NetOutgoingMessage> Queue()
    {
        // The client's outgoing queue is private: read by reflection for Sent and for the tests
        // that clear it.
        FieldInfo f = typeof(clientMsgMgr).GetField("m_NetOutgoingMessageQueue", BindingFlags.NonPublic | BindingFlags.Instance);
        return (Queue<NetOutgoingMessage>)f.GetValue(clientMsgMgr.getMe());
    }

    // Queued room messages of one type, as raw bytes after the short type.
    protected static List<byte[]> Sent(DaluandouServerMessageType type)
    {
        // Each message's bytes begin with the type as a short; the rest is returned, so for a
        // thrown weapon the first four bytes are the thrower's id, read back with
        // BitConverter.ToInt32.
        return Queue().Select(m => m.Data).Where(d => BitConverter.ToInt16(d, 0) == (short)type).Select(d => d.Skip(2).ToArray()).ToList();
    }

    protected static void Online()
    {
        // Logged in and holding a client: with both, the fighter's actions are queued for the room
        // and wait for its echo, as the skill and throw tests show. The client is never started;
        // it only has to be there.
        clientMsgLogin.getMe().m_islogin_pclient = true;
        pClientMgr.getMe().m_p2pNetClient = new NetClient(new NetPeerConfiguration("test"));
    }

    protected static void ServerMode()
    {
        // The engine plays the room server too, as the spark test needs to count hits.
        CommonConstants.isServer = true;
        masterServer_P2PMgr.getMe().m_p2pNet = new NetServer(new NetPeerConfiguration("test"));
    }

    // As the room's create-player message does: the skin prefab at the birth position.
    protected static player Spawn(int id, string skin = "0_1", Vector3 pos = default(Vector3))
    {
        // Birth position, id, 1, skin, name and prop as the message carries them; the name is p
        // and the id, so Me is p3 and Other p4, which the name tag and prop tip checks read.
        pClientMsgCreatePlayer.getMe().CreatePlayer(pos, id, 1, skin, "p" + id, "", false, PropType.None);
        // Null if the room manager did not record the fighter.
        return Singleton<pClientRoomMgr>.getMe().getPlayer(id);
    }

    /// <summary>
    /// Held down until set false again: a press of one frame needs both calls around a Frames.
    /// </summary>
    protected static void Key(KeyCode k, bool down) { Input.SetKey(k, down); }

    // As the engine does on a contact: the callback on every behaviour of the object.
    protected static void Raise(GameObject go, string callback, object arg)
    {
        foreach (MonoBehaviour mb in go.GetComponents<MonoBehaviour>())
        {
            // Found by name whether public or not; the argument is passed only when the method
            // takes one, so a trigger callback gets its Collider and a parameterless callback
            // none. Behaviours without the method are passed over.
            MethodInfo m = mb.GetType().GetMethod(callback, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (m != null) m.Invoke(mb, m.GetParameters().Length == 0 ? null : new[] { arg });
        }
    }

    // A collision of go with other, touching at point with the given normal.
    protected static void Collide(GameObject go, GameObject other, Vector3 normal, Vector3 point = default(Vector3), string callback = "OnCollisionEnter")
    {
        // One contact whose other collider is the one touched; the collision's collider and
        // rigidbody are that object's too.
        var c = new Collision
        {
            collider = other.GetComponent<Collider>(),
            rigidbody = other.GetComponent<Rigidbody>(),
            contacts = new[] { new ContactPoint { normal = normal, point = point, otherCollider = other.GetComponent<Collider>() } },
        };
        Raise(go, callback, c);
    }

    protected static GameObject Ground()
    {
        var g = new GameObject("Ground");
        // A box collider only: a knee touching it with an up normal is what the jump tests set up
        // before W.
        g.AddComponent<BoxCollider>();
        return g;
    }

    // A weapon's body as its prefab holds it, inactive at pos until its weapon component is added.
    protected static GameObject WeaponBody(string name, Vector3 pos)
    {
        var go = new GameObject(name);
        go.SetActive(false);
        go.transform.position = pos;
        // The parts the weapon component reads off its object: a rigidbody, two colliders (the
        // tests check their trigger state in the hand and on the ground) and the sync component.
        go.AddComponent<Rigidbody>();
        go.AddComponent<CapsuleCollider>();
        go.AddComponent<SphereCollider>();
        go.AddComponent<NetworkSyncObject>();
        return go;
    }

    // A prefab a component refers to (a bullet, an effect): kept under an inactive holder, so only its clones run.
    protected static GameObject PrefabBody(string name)
    {
        var prefabs = new GameObject("prefabs");
        prefabs.SetActive(false);
        var go = new GameObject(name);
        // A child of an inactive object stays inactive in the hierarchy, so its components never
        // wake; a clone made without a parent is a root and does.
        go.transform.SetParent(prefabs.transform);
        go.AddComponent<Rigidbody>();
        go.AddComponent<SphereCollider>();
        go.AddComponent<NetworkSyncObject>();
        return go;
    }

    // A gun lying in the arena, as its prefab is made: body, colliders, sync, one muzzle outer and a bullet prefab of the given kind.
    protected static DirectGun Gun(Vector3 pos, Type bulletType = null)
    {
        var bullet = PrefabBody("bullet");
        var b = (BulletBase)bullet.AddComponent(bulletType ?? typeof(Bullet));
        // No tags ignored, and the shot does not hurt its own shooter.
        b.m_IgnoreTag = new string[0];
        b.m_IsDamageSelfPlayer = false;

        var go = WeaponBody("gun", pos);
        var outer = new GameObject("outer");
        outer.transform.SetParent(go.transform);
        DirectGun gun = go.AddComponent<DirectGun>();
        // The bullet prefab it clones, its force and one muzzle are set while the body is
        // inactive, so they are in place when the gun wakes at activation.
        gun.m_Missile = bullet;
        gun.m_WeaponAtkForce = 25;
        gun.m_MissileOuter = new[] { outer.AddComponent<ShootAngle>() };
        go.SetActive(true);
        return gun;
    }

    // Takes the weapon in the right hand, aims the mouse at a point and clicks once.
    protected static void TakeAndFire(player me, WeaponBase w, Vector3 at)
    {
        // A collision whose collider is the right hand's, as the engine gives a weapon touched by
        // it: this is the pick-up.
        Raise(w.gameObject, "OnCollisionEnter", new Collision { collider = me.m_JointAnimationMgr.m_righthand.GetComponent<Collider>() });
        Fire(at);
    }

    // The pointer on a world point for a second, then one click of the attack key.
    protected static void Fire(Vector3 at)
    {
        // Sixty frames of 0.02 s are 1.2 s for the aim to turn to the point and the attack to be
        // ready; then Mouse0 is held for one frame and let go.
        Input.mousePosition = Camera.main.WorldToScreenPoint(at);
        Frames(60);
        Input.SetKey(KeyCode.Mouse0, true);
        Frames(1);
        Input.SetKey(KeyCode.Mouse0, false);
    }

    // An incoming room message, written by w and read from the start.
    protected static NetIncomingMessage In(Action<NetBuffer> w)
    {
        // A throwaway peer only makes the message, with 64 bytes to start; w writes it and the
        // position goes back to 0 so the handler reads from the start.
        NetIncomingMessage m = new NetPeer(new NetPeerConfiguration("test")).CreateIncomingMessage(NetIncomingMessageType.Data, 64);
        w(m);
        m.Position = 0;
        return m;
    }
}

// The free-for-all fighter in a match.
public class FighterTests : MatchTest
{
    [Fact]
    public void CreatePlayerMessage_SpawnsTheSkinAtItsBirthPosition_IdleAndControllable()
    {
        // The create-player message as the room sends it: a count of one, then Me, 2, the name, an
        // empty string, skin 7_1, a flag, the birth position 5, 1, 0 and the prop.
        pClientMsgCreatePlayer.getMe().handle(In(m =>
        {
            m.Write(1);
            m.Write(Me); m.Write(2); m.Write("me"); m.Write(""); m.Write("7_1"); m.Write(false);
            m.Write(5f); m.Write(1f); m.Write(0f); m.Write((int)PropType.None);
        }));
        Frames(2);

        player p = Singleton<pClientRoomMgr>.getMe().getPlayer(Me);
        Assert.NotNull(p);
        // Skin 7_1 carries the sword skill.
        Assert.IsType<SwordPlayPifuSkill>(p.m_PlayerSkill);
        Assert.Equal("me", p.m_name);
        // The hip is at the birth x of 5.
        Assert.Equal(5f, p.getHipPosition().x, 3);
        Assert.Equal(e_play_State_type.e_AiType_Idle, p.GetCurrentState());
        Assert.Equal(100, p.getHP());
        // One of the two controllers is made, whichever the profile's mode asks for.
        Assert.NotNull(p.m_mobileControl.mkeyController ?? (object)p.m_mobileControl.mslidingSceenController);
    }

    [Fact]
    public void PcKeys_RunJumpCrouch_PushTheRagdoll()
    {
        player p = Spawn(Me);
        Frames(2);
        // The hip's rigidbody is what the run and jump push; its velocity is read before and after
        // each key.
        Rigidbody hip = p.m_JointAnimationMgr.m_hip;

        Key(KeyCode.D, true);
        Frames(3);
        Assert.Equal(e_play_State_type.e_AiType_run_right, p.GetCurrentState());
        Assert.Equal(Face.right, p.m_Movement.m_face);
        Assert.True(hip.velocity.x > 0);

        Key(KeyCode.D, false);
        Key(KeyCode.A, true);
        // Read after running right, so the left key has to bring it down from there.
        float vx = hip.velocity.x;
        Frames(3);
        Assert.Equal(Face.left, p.m_Movement.m_face);
        Assert.True(hip.velocity.x < vx);

        Key(KeyCode.A, false);
        float vy = hip.velocity.y;
        // The knee's contact with the ground, up normal, comes before W; the jump is measured
        // against the y velocity read before it.
        Collide(p.m_JointAnimationMgr.m_leftknee.gameObject, Ground(), Vector3.up);
        Key(KeyCode.W, true);
        Frames(1);
        Assert.True(hip.velocity.y > vy);

        Key(KeyCode.W, false);
        Key(KeyCode.S, true);
        // S held two frames crouches.
        Frames(2);
        Assert.Equal(e_play_State_type.e_AiType_xiadun, p.GetCurrentState());
    }

    static Touch Finger(TouchPhase phase, float x, float y, int id = 0)
    {
        // A touch made by hand: finger id, phase and screen position, which Input.SetTouches hands
        // the engine for the next frames.
        return new Touch { fingerId = id, phase = phase, position = new Vector2(x, y) };
    }

    [Fact]
    public void KeyLayout_JoystickRuns_JumpButtonJumps_TouchOnTheUiDoesNotMoveTheStick()
    {
        // The layout is chosen in the profile before the spawn, which makes the key controller and
        // no sliding one.
        DataMgr.getMe().m_Data.m_ControllerMode = EControllerMode.e_KeyController;
        player p = Spawn(Me);
        Frames(2);
        KeyController kc = p.m_mobileControl.mkeyController;
        Assert.NotNull(kc);
        Assert.Null(p.m_mobileControl.mslidingSceenController);
        Rigidbody hip = p.m_JointAnimationMgr.m_hip;
        var stick = (RectTransform)kc.m_ScrollCircle.transform;
        // The stick is placed at 150, 150 before any touch, so a move of it shows.
        stick.position = new Vector3(150, 150, 0);
        Frames(1);

        // a touch on the jump button's image leaves the stick where it is
        kc.m_jumpbtn.mimage.rectTransform.position = new Vector3(400, 100, 0);
        // Same point as the button's image, so the controller sees the finger on the UI.
        Input.SetTouches(new[] { Finger(TouchPhase.Began, 400, 100) });
        Frames(1);
        Assert.Equal(150f, stick.position.x);

        // A touch elsewhere moves the stick under the finger: its x goes from 150 to 300.
        Input.SetTouches(new[] { Finger(TouchPhase.Began, 300, 300) });
        Frames(1);
        Assert.Equal(300f, stick.position.x);
        float vx = hip.velocity.x;
        // The finger moves 60 to the right of where it began, which runs the fighter right.
        Input.SetTouches(new[] { Finger(TouchPhase.Moved, 360, 300) });
        Frames(3);
        Assert.Equal(e_play_State_type.e_AiType_run_right, p.GetCurrentState());
        Assert.True(hip.velocity.x > vx);

        // Ended, then no touches at all: the stick lets go and the fighter idles.
        Input.SetTouches(new[] { Finger(TouchPhase.Ended, 360, 300) });
        Frames(1);
        Input.SetTouches(null);
        Frames(1);
        Assert.Equal(e_play_State_type.e_AiType_Idle, p.GetCurrentState());

        Collide(p.m_JointAnimationMgr.m_rightknee.gameObject, Ground(), Vector3.up);
        float vy = hip.velocity.y;
        // The jump button pressed directly, with no event data.
        kc.m_jumpbtn.OnPointerDown(null);
        Frames(1);
        Assert.True(hip.velocity.y > vy);
    }

    [Fact]
    public void KeyLayout_ACancelledTouchLetsGoOfTheStick()
    {
        DataMgr.getMe().m_Data.m_ControllerMode = EControllerMode.e_KeyController;
        player p = Spawn(Me);
        Frames(2);
        // Touch down and drag right, as in the joystick test, so the fighter runs before the
        // cancel.
        Input.SetTouches(new[] { Finger(TouchPhase.Began, 300, 300) });
        Frames(1);
        Input.SetTouches(new[] { Finger(TouchPhase.Moved, 360, 300) });
        Frames(3);
        Assert.Equal(e_play_State_type.e_AiType_run_right, p.GetCurrentState());

        // the system takes the finger away (a call comes in): the fighter stops as when it lifts
        Input.SetTouches(new[] { Finger(TouchPhase.Canceled, 360, 300) });
        Frames(1);
        Input.SetTouches(null);
        Frames(1);
        Assert.Equal(e_play_State_type.e_AiType_Idle, p.GetCurrentState());
        // The stick's vector is back at zero, not left at the last drag.
        Assert.Equal(Vector2.zero, p.m_mobileControl.mkeyController.m_ScrollCircle.m_curVec);
    }

    [Fact]
    public void SlidingLayout_LeftHalfSlideRunsLeft_RightHalfTapPunches()
    {
        // The sliding layout, chosen before the spawn.
        DataMgr.getMe().m_Data.m_ControllerMode = EControllerMode.e_slidingSceenController;
        player p = Spawn(Me);
        Frames(2);
        SlidingSceenController sc = p.m_mobileControl.mslidingSceenController;
        Assert.NotNull(sc);
        Rigidbody hip = p.m_JointAnimationMgr.m_hip;

        // the player's fingers as typed on the host
        Host.Host.Execute("touch 0 300 300");
        Frames(1);
        // The first finger on the left draws a Leftjoystick under the controller.
        Assert.NotNull(sc.GetComponentInChildren<Leftjoystick>());
        float vx = hip.velocity.x;
        // The same finger moved from 300 to 100 drags left.
        Host.Host.Execute("touch 0 100 300");
        Frames(3);
        Assert.Equal(e_play_State_type.e_AiType_run_left, p.GetCurrentState());
        Assert.Equal(Face.left, p.m_Movement.m_face);
        Assert.True(hip.velocity.x < vx);

        // right half: a tap punches once the fist is ready (the finger lifts over the stick drawn under it)
        Host.Host.Execute("untouch 0");
        // Waits frame by frame, 2 s at most, until the fist is ready, so the tap is not lost to a
        // cooldown.
        for (int i = 0; i < 100 && !p.m_PlayerAttack.CanAttack(); i++) Frames(1);
        // Finger 1 at x 1000 touches and lifts, a tap.
        Host.Host.Execute("touch 1 1000 300");
        Frames(1);
        Host.Host.Execute("untouch 1");
        Frames(3);
        // The stick went with the first finger's lift; the punch flag shows the tap struck.
        Assert.Null(sc.GetComponentInChildren<Leftjoystick>());
        Assert.True(p.m_PlayerAttack.m_CanMakeDamageNoWeapon);
    }

    [Fact]
    public void ClickPunches_TheFistThatLandsTakesHp_UntilDeath()
    {
        player me = Spawn(Me);
        player other = Spawn(Other, "0_2", new Vector3(1.5f, 0, 0));
        Frames(2);
        // The pointer one unit right of my hip, toward the other at x 1.5, aims the punches there.
        Input.mousePosition = Camera.main.WorldToScreenPoint(me.getHipPosition() + Vector3.right);
        GameObject fist = me.m_JointAnimationMgr.m_righthand.gameObject;
        GameObject torso = other.m_JointAnimationMgr.m_torso.gameObject;

        // a fist that touches without a punch does nothing
        Collide(fist, torso, Vector3.left);
        Assert.Equal(100, other.getHP());

        int hits = 0;
        // At most 50, so the loop ends even if the HP never reaches 0.
        while (!other.isDead() && hits < 50)
        {
            // 0.8 s between punches for the fist to be ready again, then one click.
            Frames(40);
            Input.SetKey(KeyCode.Mouse0, true);
            Frames(1);
            Input.SetKey(KeyCode.Mouse0, false);
            // The click arms the fist; the next contact with the torso takes HP.
            Assert.True(me.m_PlayerAttack.m_CanMakeDamageNoWeapon);
            int hp = other.getHP();
            Collide(fist, torso, Vector3.left);
            hits++;
            Assert.True(other.getHP() < hp);
            // A hit that does not kill puts the other in the hit state.
            if (!other.isDead()) Assert.Equal(e_play_State_type.e_AiType_beiji, other.GetCurrentState());
            // the same punch lands once
            hp = other.getHP();
            Collide(fist, torso, Vector3.left);
            Assert.Equal(hp, other.getHP());
        }
        // More than one punch was needed from 100 HP, the dead end at exactly 0, and my own HP
        // untouched.
        Assert.True(hits > 1);
        Assert.Equal(0, other.getHP());
        Assert.Equal(e_play_State_type.e_AiType_dead, other.GetCurrentState());
        Assert.Equal(100, me.getHP());
    }

    [Fact]
    public void ALandedPunchKnocksTheOtherBack_AndTheRoomsKnockbackMessagePushesItsCopy()
    {
        player me = Spawn(Me);
        player other = Spawn(Other, "0_2", new Vector3(1.5f, 0, 0));
        Frames(2);
        // One punch, as in the test above: aim, 0.8 s, a click.
        Input.mousePosition = Camera.main.WorldToScreenPoint(me.getHipPosition() + Vector3.right);
        Frames(40);
        Input.SetKey(KeyCode.Mouse0, true);
        Frames(1);
        Input.SetKey(KeyCode.Mouse0, false);
        Rigidbody torso = other.m_JointAnimationMgr.m_torso;
        // The torso starts at rest, so what is measured is the hit's push alone.
        torso.velocity = Vector3.zero;
        Collide(me.m_JointAnimationMgr.m_righthand.gameObject, torso.gameObject, Vector3.left);
        Frames(3);
        // The fist comes from the left (normal left), and the torso moves off to the right.
        Assert.True(torso.velocity.x > 0.1f);

        // online, the victim's copy on another screen is pushed by the room's message
        Frames(20);
        Online();
        torso.velocity = Vector3.zero;
        // The room's push message: attacker, victim, the body's index as its RigidBodyIndexHolder
        // gives it, the force and a mode.
        pclientMsgPlayerAddForce.getMe().handle(In(m =>
        {
            m.Write(Me); m.Write(Other); m.Write((int)torso.GetComponent<RigidBodyIndexHolder>().Index);
            m.Write(-10f); m.Write(0f); m.Write(0f); m.Write((int)BeijiMode.e_2);
        }));
        Frames(3);
        // The message's force of -10 on x sends the torso left.
        Assert.True(torso.velocity.x < -0.1f);
    }

    [Fact]
    public void TouchPicksUpTheGun_ClickFires_TheBulletTakesTheOthersHp()
    {
        player me = Spawn(Me);
        player other = Spawn(Other, "0_2", new Vector3(5, 0, 0));
        Host.SceneTable.Weapons(); // the arena's gun, as its prefab is shipped
        // Made by the weapon manager from the shipped table, id 1, half a unit right of me.
        var gun = (DirectGun)WeaponMgr.getMe().createWeapon(1, E_WeaponType.gun_fanbao, new Vector3(0.5f, 0, 0), Quaternion.identity);
        Frames(2);

        // another's hand does not pick up for me; my hand does
        Raise(gun.gameObject, "OnCollisionEnter", new Collision { collider = other.m_JointAnimationMgr.m_righthand.GetComponent<Collider>() });
        // The other's hand leaves the gun free; mine takes it, and the fighter's fight mode turns
        // to gun.
        Assert.False(gun.m_IsPlayerHand);
        Raise(gun.gameObject, "OnCollisionEnter", new Collision { collider = me.m_JointAnimationMgr.m_righthand.GetComponent<Collider>() });
        Assert.True(gun.m_IsPlayerHand);
        Assert.Same(gun, me.m_BehaviorControl.m_weapon);
        Assert.Equal(Fight.GUN, me.m_BehaviorControl.mfight);

        // One click spends one bullet and makes exactly one bullet object, carrying my id.
        int ammo = gun.m_Ammo;
        Fire(me.getHipPosition() + Vector3.right * 3);
        Frames(1);
        Assert.Equal(ammo - 1, gun.m_Ammo);
        Bullet shot = UnityEngine.Object.FindObjectsOfType<Bullet>().Single();
        Assert.Equal(Me, shot.m_Playerid);

        // the shooter's own body is not hit; the other's is
        Collide(shot.gameObject, me.m_JointAnimationMgr.m_torso.gameObject, Vector3.left);
        Assert.Equal(100, me.getHP());
        Collide(shot.gameObject, other.m_JointAnimationMgr.m_torso.gameObject, Vector3.left);
        Assert.True(other.getHP() < 100);
        // Either hit or, if that shot killed, dead.
        Assert.Contains(other.GetCurrentState(), new[] { e_play_State_type.e_AiType_beiji, e_play_State_type.e_AiType_dead });
    }

    // The fighter catches a gun in its right hand; B sends the throw, and the room's echo throws it along the aim.
    static DirectGun CaughtThenThrownByKeyB(player me)
    {
        // A gun built as the prefab holds it, half a unit right; two frames let it wake before the
        // hand's touch.
        DirectGun gun = Gun(new Vector3(0.5f, 0, 0));
        Frames(2);
        Raise(gun.gameObject, "OnCollisionEnter", new Collision { collider = me.m_JointAnimationMgr.m_righthand.GetComponent<Collider>() });
        Assert.Same(gun, me.m_BehaviorControl.m_weapon);
        // Online before B, so the throw is only asked of the room and the client queues it.
        Online();
        Key(KeyCode.B, true);
        Frames(1);
        Key(KeyCode.B, false);
        // Exactly one throw message, starting with my id; its bytes are fed back to the throw
        // handler as the room's echo.
        byte[] thrown = Sent(MSCommon.DaluandouServerMessageType.client_logic_WeaponThrown).Single();
        Assert.Equal(Me, BitConverter.ToInt32(thrown, 0));
        pClientMsgThrowWeapon.getMe().handle(In(m => m.Write(thrown)));
        return gun;
    }

    [Fact]
    public void KeyBThrowsTheGunThroughTheRoom_AnEmptyGunDropsASecondLater()
    {
        player me = Spawn(Me);
        DirectGun gun = CaughtThenThrownByKeyB(me);
        // it can't be caught again at once
        Assert.Null(me.m_BehaviorControl.m_weapon);
        Assert.Equal(Fight.EMPTY, me.m_BehaviorControl.mfight);
        Assert.Null(gun.transform.parent);
        Assert.False(gun.m_IsPlayerHand);
        Assert.True(gun.m_thisWeaponRigidbody.isKinematic); // its flight comes from the room server's sync
        // Login flag cleared for the catch below; at once after the throw the hand still does not
        // take the gun.
        clientMsgLogin.getMe().m_islogin_pclient = false;
        Raise(gun.gameObject, "OnCollisionEnter", new Collision { collider = me.m_JointAnimationMgr.m_righthand.GetComponent<Collider>() });
        Assert.Null(me.m_BehaviorControl.m_weapon);

        // the last bullet fired, the hand lets go of the gun a second later
        Frames(30);
        // 30 frames, 0.6 s, later the same touch takes it again.
        Raise(gun.gameObject, "OnCollisionEnter", new Collision { collider = me.m_JointAnimationMgr.m_righthand.GetComponent<Collider>() });
        Assert.Same(gun, me.m_BehaviorControl.m_weapon);
        // Emptied, the queue cleared and the client logged in again, so the drop can be counted
        // from this frame.
        gun.m_Ammo = 0;
        Queue().Clear();
        clientMsgLogin.getMe().m_islogin_pclient = true;
        int f = 0;
        // Counts frames, up to 80 (1.6 s), until the drop message is queued.
        for (; f < 80 && Sent(MSCommon.DaluandouServerMessageType.client_logic_WeaponDropFromPlayerHand).Count == 0; f++) Frames(1);
        // The drop must come 0.95 to 1.1 s after the gun ran empty: 48 to 55 frames, as 50 frames
        // give 1.0 s.
        Assert.InRange(f * 0.02f, 0.95f, 1.1f);
        byte[] drop = Sent(MSCommon.DaluandouServerMessageType.client_logic_WeaponDropFromPlayerHand).Single();
        // The echo lets go of the gun: the hand is empty and the gun a trigger again.
        pClientMsgWeaponDropFromPlayerHand.getMe().handle(In(m => m.Write(drop)));
        Assert.Null(me.m_BehaviorControl.m_weapon);
        Assert.False(gun.m_IsPlayerHand);
        Assert.True(gun.m_collider.isTrigger);
    }

    // A gun thrown and caught again within the second stays in the hand as it was: its ground collider is
    // still a trigger when the second has passed.
    [Fact]
    public void AGunCaughtAgainWithinTheSecondOfItsThrowStaysATriggerInTheHand()
    {
        player me = Spawn(Me);
        DirectGun gun = CaughtThenThrownByKeyB(me);
        // Offline, 0.6 s after the throw, caught again; another 0.6 s takes it past the second
        // that started at the throw.
        clientMsgLogin.getMe().m_islogin_pclient = false;
        Frames(30);
        Raise(gun.gameObject, "OnCollisionEnter", new Collision { collider = me.m_JointAnimationMgr.m_righthand.GetComponent<Collider>() });
        Assert.Same(gun, me.m_BehaviorControl.m_weapon);
        Frames(30);
        Assert.True(gun.m_IsPlayerHand);
        Assert.True(gun.m_colliderInGrond.isTrigger);
    }

    [Fact]
    public void KeyLayoutFiresAlongTheStick_AimAssistTurnsTheShotTowardANearbyFoe()
    {
        DataMgr.getMe().m_Data.m_ControllerMode = EControllerMode.e_KeyController;
        player me = Spawn(Me);
        // The foe up and to the right, near enough for the aim assist.
        Spawn(Other, "0_2", new Vector3(5.5f, 2, 0));
        DirectGun gun = Gun(new Vector3(0.5f, 0, 0));
        Frames(2);
        KeyController kc = me.m_mobileControl.mkeyController;
        me.m_JointAnimationMgr.m_righthand.transform.position = new Vector3(0.6f, 0.2f, 0); // the arm held out
        Raise(gun.gameObject, "OnCollisionEnter", new Collision { collider = me.m_JointAnimationMgr.m_righthand.GetComponent<Collider>() });
        var stick = (RectTransform)kc.m_ScrollCircle.transform;
        stick.position = new Vector3(150, 150, 0);
        // 1.2 s for the gun to settle in the hand and be ready.
        Frames(60);

        // the stick pushed right aims right; the attack button fires 3 degrees toward the foe 24 degrees above
        Input.SetTouches(new[] { Finger(TouchPhase.Began, 200, 150) });
        // Touch at 200, 150 and drag 60 right: the aim points right within a degree.
        Frames(1);
        Input.SetTouches(new[] { Finger(TouchPhase.Moved, 260, 150) });
        Frames(1);
        Assert.Equal(0f, Vector3.Angle(Vector3.right, me.m_BehaviorControl.mAimBase.forward), 1);
        Input.SetTouches(new[] { Finger(TouchPhase.Ended, 260, 150) });
        Frames(1);
        Input.SetTouches(null);
        // The attack button pressed and released, one frame each, with no event data.
        kc.m_attackbtn.OnPointerDown(null);
        Frames(1);
        kc.m_attackbtn.OnPointerUp(null);
        Frames(1);
        Vector3 aim = me.m_BehaviorControl.mAimBase.forward;
        // The aim is turned 3 degrees (within 1) and upward, toward the foe, and one bullet is
        // out.
        Assert.Equal(3f, Vector3.Angle(Vector3.right, aim), 1);
        Assert.True(aim.y > 0);
        Assert.Single(UnityEngine.Object.FindObjectsOfType<Bullet>());
    }

    // Punches other once, as the mouse and a landed fist do; returns the HP it took.
    static int PunchOnce(player me, player other)
    {
        // The same aim, wait and click as the punch tests.
        Input.mousePosition = Camera.main.WorldToScreenPoint(me.getHipPosition() + Vector3.right);
        Frames(40);
        Input.SetKey(KeyCode.Mouse0, true);
        Frames(1);
        Input.SetKey(KeyCode.Mouse0, false);
        int hp = other.getHP();
        Collide(me.m_JointAnimationMgr.m_righthand.gameObject, other.m_JointAnimationMgr.m_torso.gameObject, Vector3.left);
        // The HP one landed fist took, 0 if it did not land.
        return hp - other.getHP();
    }

    [Fact]
    public void KeyFReleasesTheBoxersSkill_HeavierFistsForItsTime_AndTheRoomsEchoGivesItToTheCopy()
    {
        player me = Spawn(Me, "2_1");
        player other = Spawn(Other, "0_2", new Vector3(1.5f, 0, 0));
        Frames(2);
        // The boxer skin 2_1 takes 12 a punch with its skill idle.
        Assert.Equal(12, PunchOnce(me, other));

        Key(KeyCode.F, true);
        Frames(1);
        Key(KeyCode.F, false);
        // The skill is in use and cannot start again; its punches take 30.
        Assert.False(me.m_PlayerSkill.m_canEnterActiveSkills);
        Assert.Equal(30, PunchOnce(me, other));
        // 250 frames, 5 s, later its time is over and punches take 12 again.
        Frames(250);
        Assert.Equal(12, PunchOnce(me, other));

        // online the key only asks the room; its echo starts the skill on every screen's copy
        Frames(1000);
        Assert.True(me.m_PlayerSkill.m_canEnterActiveSkills);
        Online();
        Key(KeyCode.F, true);
        Frames(1);
        Key(KeyCode.F, false);
        // Online the key changes nothing on its own: the force stays 12 until the echo of the
        // single queued release message.
        Assert.Equal(12, me.m_PlayerAttack.m_HandattackForce);
        byte[] release = Sent(MSCommon.DaluandouServerMessageType.client_logic_ReleaseSkill).Single();
        pClientMsgReleaseSkill.getMe().handle(In(m => m.Write(release)));
        // The echo starts the skill here too: 30 again.
        Assert.Equal(30, me.m_PlayerAttack.m_HandattackForce);
    }

    [Fact]
    public void AGiantPotionIsToldToAllScreens_AndTheNextRoundSpawnsThatFighterGiant_ASmallOneSmall_ItsHeadStillTurning()
    {
        player other = Spawn(Other, "0_2");
        Frames(2);
        // The use-item message: the user's id and the prop; the tip names p4, Other's name.
        pClientMsgPlayerUseItem.getMe().handle(In(m => { m.Write(Other); m.Write((int)PropType.Big); }));
        Assert.Contains("p4", UnityEngine.Object.FindObjectOfType<ui_proptip>()._text.text);
        // The scale is not changed in this round.
        Assert.Equal(1f, other.transform.localScale.x);

        // the next round: the room creates it with the prop
        Singleton<pClientRoomMgr>.getMe().m_roomplayerMap.Clear();
        UnityEngine.Object.Destroy(other.gameObject);
        Frames(1);
        pClientMsgCreatePlayer.getMe().CreatePlayer(Vector3.zero, Other, 1, "0_2", "p4", "", false, PropType.Big);
        player giant = Singleton<pClientRoomMgr>.getMe().getPlayer(Other);
        // The giant prop doubles the scale and the maximum health, 100 to 200.
        Assert.Equal(2f, giant.transform.localScale.x);
        Assert.Equal(200, giant.m_Max_Health);

        pClientMsgCreatePlayer.getMe().CreatePlayer(Vector3.zero, Me, 1, "0_1", "p3", "", false, PropType.Small);
        player small = Singleton<pClientRoomMgr>.getMe().getPlayer(Me);
        // The small prop halves the scale, and the head joint still has a twist limit above zero.
        Assert.Equal(0.5f, small.transform.localScale.x);
        Assert.True(small.GetComponentInChildren<Head>().GetComponent<CharacterJoint>().highTwistLimit.limit > 0);
    }

    // A round ends while the fighter's giant potion is in use and the fight HUD's prop panel is closed: its round counts down.
    [Fact]
    public void TheRoundsEndCountsDownThePotionInUse_WithThePropPanelClosed()
    {
        PropsManager props = PropsManager.getMe();
        // Prop 0 in use, no count left, one round to go.
        props.Init();
        props.AddItem("0", new PropUseData { count = 0, round = 1 });
        props.SetCurProp(PropType.Big);
        try
        {
            // The game-over message, written with Other's id, ends the round.
            pClientMsgGameOver.getMe().handle(In(m => m.Write(Other)));
            // Its rounds go from 1 to 0.
            Assert.Equal(0, props.GetItemUseData("0").round);
        }
        finally
        {
            // Taken out again, as PropsManager keeps it for the next test.
            props.RemoveItem("0");
            props.SetCurProp(PropType.None);
        }
    }

    [Fact]
    public void TheSwordSwingsOnAClick_ItsBladeTakesItsForceInHp_OnceASwing()
    {
        player me = Spawn(Me);
        player other = Spawn(Other, "0_2", new Vector3(1.5f, 0, 0));
        var go = WeaponBody("sword", new Vector3(0.5f, 0, 0));
        Sword sword = go.AddComponent<Sword>();
        sword.m_WeaponType = E_WeaponType.GoldHoop; // a melee type (200 on)
        // A hit of this blade takes 20 HP, its attack force.
        sword.m_WeaponAtkForce = 20;
        sword.m_TakedamageForceSize = 10;
        // Activated after its values are set, then picked up by my right hand.
        go.SetActive(true);
        Frames(2);
        Raise(go, "OnCollisionEnter", new Collision { collider = me.m_JointAnimationMgr.m_righthand.GetComponent<Collider>() });
        Assert.Equal(Fight.SWORD, me.m_BehaviorControl.mfight);
        GameObject torso = other.m_JointAnimationMgr.m_torso.gameObject;

        // a blade that touches without a swing does nothing
        Collide(go, torso, Vector3.left);
        Assert.Equal(100, other.getHP());

        // A click swings: one use spent, and 30 frames let the swing run.
        int ammo = sword.m_Ammo;
        Fire(me.getHipPosition() + Vector3.right);
        Frames(30);
        Assert.Equal(ammo - 1, sword.m_Ammo);
        Collide(go, torso, Vector3.left);
        // 100 less its force of 20; a second contact in the same swing takes nothing.
        Assert.Equal(80, other.getHP());
        Collide(go, torso, Vector3.left);
        Assert.Equal(80, other.getHP());
    }

    [Fact]
    public void ExplosionEmptiesTiles_AndTheMapDropsTheirColliders()
    {
        // The map builds its tiles at once, each a child named tile_x_y.
        MapGenerator map = new GameObject("map").AddComponent<MapGenerator>();
        mapGezi wall = map.getmapGezi(0, 0);
        Assert.NotNull(map.transform.Find("tile_0_0"));

        // An explosion of radius 0.5 at tile 0,0 empties it at once; tile 5,0 is out of its reach.
        DynMeshCollider.OnCollisionEnter_Explosive(wall.position, 0.5f);
        Assert.Equal(TileType.Empty, wall.type);
        Frames(1);
        // On the next frame the map has dealt with the change: its flag is back to false and the
        // emptied tile's object is gone.
        Assert.False(map.m_changeMap);
        Assert.Null(map.transform.Find("tile_0_0"));
        Assert.NotNull(map.transform.Find("tile_5_0"));
    }

    [Fact]
    public void NameTagRidesAboveTheHead_HpArrowFollowsHp_TheRoomsCrownOnItsHolderOnly()
    {
        player me = Spawn(Me);
        player other = Spawn(Other, "0_2", new Vector3(3, 0, 0));
        Frames(2);
        PlayerName tag = me.m_CharactorNameShow.m_CharactorNameText;
        Assert.Equal("p3", tag.m_nametext.text);
        // The tag sits 0.7 above the head, to three places.
        Assert.Equal(me.m_JointAnimationMgr.m_head.transform.position.y + 0.7f, tag.transform.position.y, 3);
        // Full HP shows the first arrow; 50 the second, 20 the third.
        Assert.Equal("jiantou_1", tag.skeletonAnimation.AnimationName);

        me.m_healthHandle.setHp(50);
        Frames(1);
        Assert.Equal("jiantou_2", tag.skeletonAnimation.AnimationName);
        me.m_healthHandle.setHp(20);
        Frames(1);
        Assert.Equal("jiantou_3", tag.skeletonAnimation.AnimationName);

        // The crown message names its holder; only that fighter's tag shows the crown.
        pClientMsgHuangguan.getMe().handle(In(m => m.Write(Other)));
        Assert.True(other.m_CharactorNameShow.m_CharactorNameText.m_Huangguan.gameObject.activeSelf);
        Assert.False(tag.m_Huangguan.gameObject.activeSelf);
    }

    [Fact]
    public void TheSwordImmortalsSkillSendsItsSwordsAtTheOther_TheirTouchHurtsOnceASecond_ThenHuntNoMore()
    {
        player me = Spawn(Me, "7_1");
        player other = Spawn(Other, "0_2", new Vector3(4, 0, 0));
        Frames(2);
        SwordAI[] swords = me.GetComponentInChildren<SwordMgr>().swords;
        // The sword skin carries three swords.
        Assert.Equal(3, swords.Length);
        Vector3 hip = other.m_JointAnimationMgr.m_hip.position;
        // Their distance to the other's hip before the skill.
        float far = Vector3.Distance(swords[0].transform.position, hip);

        Key(KeyCode.F, true);
        Frames(1);
        Key(KeyCode.F, false);
        Frames(10);
        Assert.All(swords, s => Assert.Same(other, s.attackTarget));
        // After F and 10 frames all three target the other and the first has come more than a unit
        // closer.
        Assert.True(Vector3.Distance(swords[0].transform.position, hip) < far - 1);

        GameObject blade = swords[0].gameObject;
        // A blade touching its own owner does nothing.
        Raise(blade, "OnTriggerEnter", me.m_JointAnimationMgr.m_torso.GetComponent<Collider>());
        Assert.Equal(100, me.getHP());
        Raise(blade, "OnTriggerEnter", other.m_JointAnimationMgr.m_torso.GetComponent<Collider>());
        Frames(1);
        Raise(blade, "OnTriggerStay", other.m_JointAnimationMgr.m_torso.GetComponent<Collider>());
        // Enter then stay takes 1 HP; another stay 1.1 s later takes one more.
        Assert.Equal(99, other.getHP());
        Frames(55);
        Raise(blade, "OnTriggerStay", other.m_JointAnimationMgr.m_torso.GetComponent<Collider>());
        Assert.Equal(98, other.getHP());

        // the skill's time over, they hunt no more
        Frames(250);
        // The other taken 20 units away; in 10 frames the first sword's x stays within about a
        // twentieth.
        other.m_JointAnimationMgr.m_hip.transform.position = new Vector3(-20, 0, 0);
        Vector3 at = swords[0].transform.position;
        Frames(10);
        Assert.Equal(at.x, swords[0].transform.position.x, 1);
    }

    [Fact]
    public void TheCreationAngelPlacesASparkShieldWhereTheFingerLifts_ABulletsThirdHitBreaksIt()
    {
        // Skin 9_1 carries the angel's creation skill.
        player me = Spawn(Me, "9_1");
        Frames(2);
        var skill = (AngelCreationPifuSkill)me.m_PlayerSkill;
        Key(KeyCode.F, true);
        Frames(1);
        Key(KeyCode.F, false);
        Frames(10);
        // The skill opens the spark screen.
        Assert.NotNull(ui_spark.getMe());

        // The world point 2, 3 in screen coordinates, where the finger goes down.
        Vector3 at = Camera.main.WorldToScreenPoint(new Vector3(2, 3, 0));
        Input.SetTouches(new[] { Finger(TouchPhase.Began, at.x, at.y) });
        Frames(1);
        Input.SetTouches(new[] { Finger(TouchPhase.Stationary, at.x, at.y) });
        Frames(1);
        // While the finger holds still a single ghost shows where the shield would go.
        Assert.Single(UnityEngine.Object.FindObjectsOfType<AllSparkGhost>());
        Input.SetTouches(new[] { Finger(TouchPhase.Ended, at.x, at.y) });
        Frames(1);
        Input.SetTouches(null);
        AllSpark spark = skill.m_allSparks.Single();
        Assert.Equal(2f, spark.transform.position.x, 2);
        Assert.Equal(3f, spark.transform.position.y, 2);
        // Lifted there, the shield is at 2, 3 and two more can be placed.
        Assert.Equal(2, skill.m_CanDropallSparkNum);

        // the room server counts the bullets that hit it; the third breaks it on every screen
        Online();
        // Server mode on top of online, so the engine counts the hits as the room server.
        ServerMode();
        var bullet = new GameObject("bullet");
        bullet.AddComponent<Rigidbody>();
        bullet.AddComponent<Bullet>();
        // Three bullet contacts; only then is one destroy message queued.
        for (int i = 0; i < 3; i++) Collide(spark.gameObject, bullet, Vector3.left);
        byte[] broken = Sent(DaluandouServerMessageType.client_logic_DestroyAllSpark).Single();
        // Its echo takes the shield off the skill's list and destroys it.
        pClientMsgDestroyAllSpark.getMe().handle(In(m => m.Write(broken)));
        Frames(1);
        Assert.Empty(skill.m_allSparks);
        // Unity's == on a destroyed object is true, so this shows the shield is gone.
        Assert.True(spark == null);
    }

    [Fact]
    public void TheCameraEasesAfterMyHip_AShotShakesIt_ItFollowsAgainWhenTheShakeIsOver()
    {
        // the fight map's camera as the scene holds it: follow on, both axes, the map's corners
        GameObject cam = Camera.main.gameObject;
        cam.AddComponent<ScreenShake>();
        CameraFollow follow = cam.AddComponent<CameraFollow>();
        follow.NeedXFollow = follow.NeedYFollow = true;
        follow.m_leftUpPoint = new GameObject("leftUp").transform;
        follow.m_leftUpPoint.position = new Vector3(-50, 50, 0);
        follow.m_rightDownPoint = new GameObject("rightDown").transform;
        follow.m_rightDownPoint.position = new Vector3(50, -50, 0);
        // The camera's own follow switch, on as in the fight map.
        cam.GetComponent<CameraAI>().m_IsCameraNeedFollow = true;
        player me = Spawn(Me, "0_1", new Vector3(6, 0, 0));
        DirectGun gun = Gun(new Vector3(6.5f, 0, 0));
        // 1.2 s of easing brings the camera's x from 0 to between 3 and 7, around the hip at 6.
        Frames(60);
        Assert.InRange(cam.transform.position.x, 3, 7);

        TakeAndFire(me, gun, me.getHipPosition() + Vector3.right * 3);
        CameraStateMgr states = CameraAI.getMe().m_CameraStateMgr;
        // The shot puts the camera into its shake state.
        Assert.Equal(CameraShakeState.e_Shake, states.getCurStateType());

        // while it shakes it does not follow; after the weapon's shake time it does again
        me.m_JointAnimationMgr.m_hip.transform.position += Vector3.up * 10;
        float y = cam.transform.position.y;
        Frames(5);
        // Five frames on, the camera's y has not moved toward the raised hip.
        Assert.Equal(y, cam.transform.position.y);
        // The shake time in frames, cut down to whole ones: 0.5 s gives 25.
        Frames((int)(gun.m_SharkTime / 0.02f));
        Assert.Equal(CameraShakeState.e_Follow, states.getCurStateType());
        Frames(30);
        // Back in follow, 30 frames take it more than 3 up toward the hip.
        Assert.True(cam.transform.position.y > y + 3);
    }

    [Fact]
    public void AMechaTicketSeatsTheFighterInTheMecha_TheLeftStickFliesIt_TheRightFiresShotsThatHurt_ItsEndGivesTheFighterBack()
    {
        // The mecha ticket at creation: the fighter comes in seated.
        pClientMsgCreatePlayer.getMe().CreatePlayer(Vector3.zero, Me, 1, "0_1", "p3", "", false, PropType.FlyMecha);
        player me = Singleton<pClientRoomMgr>.getMe().getPlayer(Me);
        player other = Spawn(Other, "0_2", new Vector3(6, 0, 0));
        Frames(2);
        Feidie mecha = me.m_PlayerMounts.m_feidie;
        Assert.NotNull(mecha);
        // The fighter's object is hidden while it rides, and the mecha has its own controller.
        Assert.False(me.gameObject.activeSelf);
        Assert.NotNull(mecha.m_mobileController);

        // A finger on the left, dragged 80 right, pushes the mecha right faster than 1 a second.
        Input.SetTouches(new[] { Finger(TouchPhase.Began, 100, 300) });
        Frames(1);
        Input.SetTouches(new[] { Finger(TouchPhase.Moved, 180, 300) });
        Frames(10);
        Assert.True(mecha.GetComponent<Rigidbody>().velocity.x > 1);
        mecha.transform.position += Vector3.right * 2;
        Frames(1);
        // The mecha moved 2 right; one frame later the fighter's hip is within a tenth of the
        // seat's x.
        Assert.Equal(mecha.m_playerpos.position.x, me.getHipPosition().x, 1); // the hidden fighter keeps its seat
        Input.SetTouches(null);
        Frames(1);

        // A second finger on the right side, dragged 100 right for 15 frames, fires.
        Input.SetTouches(new[] { Finger(TouchPhase.Began, Screen.width - 200, 300, 1) });
        Frames(1);
        Input.SetTouches(new[] { Finger(TouchPhase.Moved, Screen.width - 100, 300, 1) });
        Frames(15);
        Input.SetTouches(null);
        FeidieBullet[] shots = UnityEngine.Object.FindObjectsOfType<FeidieBullet>();
        // Six shots in that time; one hitting the other takes 5 HP.
        Assert.Equal(6, shots.Length);
        Collide(shots[0].gameObject, other.m_JointAnimationMgr.m_torso.gameObject, Vector3.left);
        Assert.Equal(95, other.getHP());

        // hurt it shows smoke; broken, it blows up and the fighter is back
        mecha.m_yanxiao.SetActive(false); // as the prefab keeps its smoke
        // 40 damage shows the smoke; 60 more takes it to 0, so it is destroyed and the fighter
        // shows again.
        mecha.m_Health.ReduceHp(40);
        Assert.True(mecha.m_yanxiao.activeSelf);
        mecha.m_Health.ReduceHp(60); // to exactly 0
        Frames(1);
        // Destroyed: Unity's == makes the dead mecha equal null.
        Assert.True(mecha == null);
        Assert.True(me.gameObject.activeSelf);
    }

    [Fact]
    public void InTheMechaThePcKeysFlyIt_Keypad2ChargesAndFiresItsMainLaser()
    {
        pClientMsgCreatePlayer.getMe().CreatePlayer(Vector3.zero, Me, 1, "0_1", "p3", "", false, PropType.FlyMecha);
        Frames(2);
        Feidie mecha = Singleton<pClientRoomMgr>.getMe().getPlayer(Me).m_PlayerMounts.m_feidie;
        Key(KeyCode.D, true);
        Key(KeyCode.W, true);
        // D and W together for 10 frames fly it right and up.
        Frames(10);
        Vector3 v = mecha.GetComponent<Rigidbody>().velocity;
        Assert.True(v.x > 1 && v.y > 1);
        Key(KeyCode.D, false);
        Key(KeyCode.W, false);

        Key(KeyCode.Keypad2, true);
        Frames(1);
        Key(KeyCode.Keypad2, false);
        // No laser on the press itself; it is out after 55 frames, 1.1 s.
        Assert.Null(UnityEngine.Object.FindObjectOfType<FeidieMainLaser>());
        Frames(55); // it charges for a second
        Assert.NotNull(UnityEngine.Object.FindObjectOfType<FeidieMainLaser>());
    }

    [Fact]
    public void InHomeTheAvatarIsMadeAtItsPoint_WalksWithTheKeys_StandingInTheRoomListZoneOpensTheRoomList()
    {
        // The account's skin and m_tili are set for this test and given back in finally.
        string skin = Account.getMe().m_pifudata;
        int tili = Account.getMe().m_tili;
        try
        {
            Account.getMe().m_pifudata = "0_1";
            Account.getMe().m_tili = 5;
            // Home mode: the avatar is made where a PlayerCreateInHome point is added.
            xj_GameManager.getMe().ChangeMode(GameMode.Home);
            var zone = new GameObject("creatroomlist");
            zone.AddComponent<BoxCollider>().isTrigger = true;
            zone.AddComponent<creatroomlist>();
            var point = new GameObject("PlayerCreateInHome");
            point.transform.position = new Vector3(2, 0, 0);
            point.AddComponent<PlayerCreateInHome>();
            // The avatar is already there, at the point's x of 2, before any frame.
            player me = PlayerMgr.getMe().getMyselfPlayer();
            Assert.NotNull(me);
            Assert.Equal(2f, me.getHipPosition().x, 2);
            Frames(2);

            Rigidbody hip = me.m_JointAnimationMgr.m_hip;
            Key(KeyCode.D, true);
            Frames(3);
            Key(KeyCode.D, false);
            Assert.True(hip.velocity.x > 0);

            Host.Host.RealTime = false;
            // The host holds the hip in the room-list zone and answers with what it did.
            Assert.Equal("trigger creatroomlist / Hip held until release", Host.Host.Execute("trigger creatroomlist Hip hold"));
            Host.Host.Execute("wait 0.2");
            // Not after 0.2 s; by 0.6 s the room list is open.
            Assert.Null(ui_roomlist.getMe());
            Host.Host.Execute("wait 0.4");
            Assert.NotNull(ui_roomlist.getMe());
            // The hip lets go of the zone.
            Host.Host.Execute("release creatroomlist Hip");
        }
        finally
        {
            Account.getMe().m_pifudata = skin;
            Account.getMe().m_tili = tili;
        }
    }

    [Fact]
    public void TheSkatersScarfSwaysTowardItsFacing_MoreWhileRunningThatWay()
    {
        player me = Spawn(Me, "1_1");
        Frames(2);
        SpringBone[] bones = me.GetComponentInChildren<SpringManager>().springBones;
        // The skater skin has two scarf bones; standing facing right, the first leans only a
        // little right.
        Assert.Equal(2, bones.Length);
        Assert.InRange(bones[0].springForce.x, 0.001f, 0.1f);

        Key(KeyCode.D, true);
        Frames(3);
        Assert.Equal(e_play_State_type.e_AiType_run_right, me.GetCurrentState());
        // Running right leans the second more; running left turns the first to the left.
        Assert.InRange(bones[1].springForce.x, 0.1f, 0.3f);
        Key(KeyCode.D, false);
        Key(KeyCode.A, true);
        Frames(3);
        Key(KeyCode.A, false);
        Assert.True(bones[0].springForce.x < -0.1f);
    }

    [Fact]
    public void RunningSwingsTheLegsOppositeWays_AHeadSunkOnTheHipIsSprungUp()
    {
        player me = Spawn(Me);
        Frames(2);
        Rigidbody left = me.m_JointAnimationMgr.m_leftLeg, right = me.m_JointAnimationMgr.m_rightLeg;
        Key(KeyCode.D, true);
        Frames(3);
        Vector3 l = left.angularVelocity, r = right.angularVelocity;
        // Running, the legs spin faster than 1 and the opposite way to each other.
        Assert.True(l.magnitude > 1 && Vector3.Dot(l, r) < 0);

        // the head sunk onto the hip springs up off it
        Key(KeyCode.D, false);
        Rigidbody head = me.m_JointAnimationMgr.m_head, hip = me.m_JointAnimationMgr.m_hip;
        // The head set 0.3 above the hip; in two frames its upward speed grows by more than 1.
        head.transform.position = hip.position + Vector3.up * 0.3f;
        float vy = head.velocity.y;
        Frames(2);
        Assert.True(head.velocity.y > vy + 1);
    }
}
