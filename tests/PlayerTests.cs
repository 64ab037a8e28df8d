/*
 * Checks what the player puts in the client's outgoing queue when it is hurt, dies, changes state
 * or moves. Each test sets the static server flag and a fresh, unstarted Lidgren peer, builds a
 * ragdoll player registered in the client room map, drives it by direct calls or frames, then
 * reads the private queue of clientMsgMgr. The fields capture the globals the tests overwrite and
 * Dispose puts them back; constructor and Dispose both empty the queue, so each test counts only
 * its own messages.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Lidgren.Network;
using MSCommon;
using UnityEngine;
using Xunit;

// The free-for-all player: damage, death, state changes and position sync go out as room messages.
public class PlayerTests : EngineTest
{
    const int Id = 7;
    /// <summary>
    /// Field initializers run as each test instance is made, before the test body changes these
    /// globals, so Dispose restores the values from before the test.
    /// </summary>
    readonly bool m_wasServer = CommonConstants.isServer;
    readonly int m_oldPlayId = Account.getMe().getPlayId();
    readonly NetServer m_oldServer = masterServer_P2PMgr.getMe().m_p2pNet;
    readonly NetClient m_oldClient = pClientMgr.getMe().m_p2pNetClient;
    readonly bool m_oldLogin = clientMsgLogin.getMe().m_islogin_pclient;

    public PlayerTests()
    {
        Queue().Clear();
    }

    public override void Dispose()
    {
        CommonConstants.isServer = m_wasServer;
        masterServer_P2PMgr.getMe().m_p2pNet = m_oldServer;
        pClientMgr.getMe().m_p2pNetClient = m_oldClient;
        clientMsgLogin.getMe().m_islogin_pclient = m_oldLogin;
        Account.getMe().setPlayId(m_oldPlayId);
        // Empties the room map so the next test's BuildPlayer can register the same ids again.
        Singleton<pClientRoomMgr>.getMe().m_roomplayerMap.Clear();
        Queue().Clear();
        base.Dispose();
    }

    static Queue<NetOutgoingMessage> Queue()
    {
        // The field is private, so it is read by reflection; GetValue returns the queue object
        // itself, so clearing it empties what the game would send.
        FieldInfo f = typeof(clientMsgMgr).GetField("m_NetOutgoingMessageQueue", BindingFlags.NonPublic | BindingFlags.Instance);
        return (Queue<NetOutgoingMessage>)f.GetValue(clientMsgMgr.getMe());
    }

    // Queued messages of one type, each as its ints after the short type.
    static List<int[]> Sent(DaluandouServerMessageType type, int ints)
    {
        var list = new List<int[]>();
        foreach (NetOutgoingMessage m in Queue())
        {
            byte[] d = m.Data;
            if (BitConverter.ToInt16(d, 0) != (short)type) continue;
            // The first 16 bits hold the type; then come ints 32-bit values from offset 2, and
            // messages of other types are skipped. For an HP message for player 7 at 70, bytes 2–5
            // give 7 and bytes 6–9 give 70, so Sent(type, 2) yields {7, 70}.
            list.Add(Enumerable.Range(0, ints).Select(i => BitConverter.ToInt32(d, 2 + 4 * i)).ToArray());
        }
        return list;
    }

    static void ServerMode()
    {
        CommonConstants.isServer = true;
        masterServer_P2PMgr.getMe().m_p2pNet = new NetServer(new NetPeerConfiguration("test"));
    }

    static void ClientMode()
    {
        CommonConstants.isServer = false;
        pClientMgr.getMe().m_p2pNetClient = new NetClient(new NetPeerConfiguration("test"));
    }

    // A ragdoll root with the body parts and the components the player finds, in the room as id.
    static player BuildPlayer(int id)
    {
        var root = new GameObject("player" + id);
        // The root stays inactive while parts and components are added, so their Awake and
        // OnEnable wait for SetActive(true) below, when every sibling they may look for already
        // exists.
        root.SetActive(false);
        Transform bodies = new GameObject("Rigidbodies").transform;
        bodies.SetParent(root.transform);
        // Fourteen parts, each a child of the Rigidbodies object with a Rigidbody, a
        // CapsuleCollider and its own part component.
        Type[] parts = { typeof(Hip), typeof(Torso), typeof(Neck), typeof(Head), typeof(LeftArm), typeof(RightArm), typeof(LeftElbow),
            typeof(RightElbow), typeof(LeftHand), typeof(RightHand), typeof(LeftLeg), typeof(RightLeg), typeof(LeftKnee), typeof(RightKnee) };
        foreach (Type t in parts)
        {
            var go = new GameObject(t.Name);
            go.transform.SetParent(bodies);
            go.AddComponent<Rigidbody>();
            go.AddComponent<CapsuleCollider>();
            go.AddComponent(t);
            if (t == typeof(LeftLeg) || t == typeof(RightLeg)) go.AddComponent<C_JointAnimation>().animatioinInfo = new JointAnimationsInfo();
            if (t == typeof(LeftKnee) || t == typeof(RightKnee)) go.AddComponent<x_PunchForce>();
        }
        var aim = new GameObject("AimBase");
        aim.transform.SetParent(root.transform);
        aim.AddComponent<AimBase>();
        var target = new GameObject("Aim_Target");
        target.transform.SetParent(aim.transform);
        target.AddComponent<Aim_Target>();
        root.AddComponent<PlayerRigidBodyMgr>();
        root.AddComponent<C_Movement>();
        root.AddComponent<BehaviorControl>().m_punchcurve = new AnimationCurve();
        root.AddComponent<StayStanding>();
        root.AddComponent<BalanceRotation>();
        root.AddComponent<BodyDetect>();
        root.AddComponent<NetWorkPlayer>();
        root.AddComponent<HealthHandle>();
        root.AddComponent<BeijiForce>();
        root.AddComponent<SwordPlayPifuSkill>();
        // The player component is added last; its id is set after activation, and the same id keys
        // it in the room map.
        player p = root.AddComponent<player>();
        root.SetActive(true);
        p.m_playid = id;
        Singleton<pClientRoomMgr>.getMe().m_roomplayerMap.Add(id, p);
        return p;
    }

    [Fact]
    public void ServerTakesDamage_SendsNewHpAndKeepsIt()
    {
        ServerMode();
        player p = BuildPlayer(Id);
        Frames(1);

        // In server mode, 30 damage is expected to put the player in the hit state with 70 HP and
        // to queue exactly one HP message, {7, 70}.
        p.m_healthHandle.PlayerSendTakeDamage(30, null, Vector3.right, 0);

        Assert.Equal(e_play_State_type.e_AiType_beiji, p.GetCurrentState());
        Assert.Equal(70, p.getHP());
        int[] hp = Assert.Single(Sent(DaluandouServerMessageType.client_logic_PlayerHP, 2));
        Assert.Equal(new[] { Id, 70 }, hp);
    }

    [Fact]
    public void HpReachingZero_SendsDeath_AndTheDeadTakeNoMoreDamage()
    {
        ServerMode();
        player p = BuildPlayer(Id);
        Frames(1);

        // 150 is more than the player has; the HP sent is 0, not negative, and a separate death
        // message carries just the id.
        p.m_healthHandle.PlayerSendTakeDamage(150, null, Vector3.right, 0);

        Assert.True(p.isDead());
        Assert.Equal(e_play_State_type.e_AiType_dead, p.GetCurrentState());
        Assert.Equal(new[] { Id, 0 }, Assert.Single(Sent(DaluandouServerMessageType.client_logic_PlayerHP, 2)));
        Assert.Equal(Id, Assert.Single(Sent(DaluandouServerMessageType.client_logic_PlayerDeath, 1))[0]);

        // A further hit after death: twenty frames later the state is still dead and there is
        // still one HP message, so nothing more was sent.
        p.m_healthHandle.PlayerSendTakeDamage(10, null, Vector3.right, 0);
        Frames(20);
        Assert.Equal(e_play_State_type.e_AiType_dead, p.GetCurrentState());
        Assert.Single(Sent(DaluandouServerMessageType.client_logic_PlayerHP, 2));
    }

    [Fact]
    public void OwnPlayerStateChange_IsSent_OthersAreNot()
    {
        ClientMode();
        player mine = BuildPlayer(Id);
        player other = BuildPlayer(Id + 1);
        Account.getMe().setPlayId(Id);
        clientMsgLogin.getMe().m_islogin_pclient = true;

        // Both players accept the state locally, but only the one whose id matches the account's
        // play id queues a change message, {7, run_right as an int}.
        Assert.True(mine.m_PlayerStateMgr.ChangeState(e_play_State_type.e_AiType_run_right));
        Assert.True(other.m_PlayerStateMgr.ChangeState(e_play_State_type.e_AiType_run_right));

        int[] s = Assert.Single(Sent(DaluandouServerMessageType.client_logic_ChangeState, 2));
        Assert.Equal(new[] { Id, (int)e_play_State_type.e_AiType_run_right }, s);
        Assert.Equal(e_play_State_type.e_AiType_run_right, other.GetCurrentState());
    }

    [Fact]
    public void OwnPlayer_SendsPositionAndRotation()
    {
        ClientMode();
        Account.getMe().setPlayId(Id);
        clientMsgLogin.getMe().m_islogin_pclient = true;
        new GameObject("Main Camera").AddComponent<Camera>();
        BuildPlayer(Id).transform.position = new Vector3(3f, 2f, 0f);

        Frames(10);

        List<int[]> pos = Sent(DaluandouServerMessageType.client_logic_server_PlayerPosRotition, 1);
        Assert.NotEmpty(pos);
        Assert.All(pos, m => Assert.Equal(Id, m[0]));
        // after the id, the body's place as the room reads it back
        byte[] d = Queue().Last(m => BitConverter.ToInt16(m.Data, 0) == (short)DaluandouServerMessageType.client_logic_server_PlayerPosRotition).Data;
        Assert.InRange(basePClientMsg.Int16ToFloat(BitConverter.ToInt16(d, 6)), 2.5f, 3.5f); // a little ahead by the hip's velocity
        // Bytes 2–5 hold the id, so x is the short at 6 and y the short at 8. Each is turned back
        // into a float and is expected within half a unit of the 3 and 2 set above.
        Assert.InRange(basePClientMsg.Int16ToFloat(BitConverter.ToInt16(d, 8)), 1.5f, 2.5f);
    }
}
