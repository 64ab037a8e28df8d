/*
 * Tests standalone game classes, one test per job, under the EngineTest harness. Each test builds
 * its own GameObjects, adds the component under test, advances the engine with Frames where the
 * component reacts over time, and then asserts what it shows.
 */
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The files that needed nothing but the engine: one test for each job they do.
public class IslandTests : EngineTest
{
    [Fact]
    public void SerializableDictionaryRestoresWhatItSerialized()
    {
        var d = new SerializableDictionary<int, string> { { 1, "a" }, { 2, "b" } };
        // The snapshot is taken here, so removing 1 and adding 3 afterwards is undone when
        // OnAfterDeserialize rebuilds the keys from it.
        d.OnBeforeSerialize();
        d.Remove(1);
        d[3] = "c";
        d.OnAfterDeserialize();
        Assert.Equal(new[] { 1, 2 }, d.Keys.OrderBy(k => k));
        Assert.Equal("a", d[1]);
    }

    [Fact]
    public void FetchComponentAddsOnceThenReusesTheComponent()
    {
        var go = new GameObject("o");
        var first = go.FetchComponent<Aim_Target>();
        Assert.NotNull(first);
        // The second call must return the first instance rather than add another, which the
        // single-component check confirms.
        Assert.Same(first, go.FetchComponent<Aim_Target>());
        Assert.Single(go.GetComponents<Aim_Target>());
    }

    [Fact]
    public void PortInUseIsSeenFromTheActiveTcpListeners()
    {
        // Port 0 lets the system pick a free port, so the test does not depend on any fixed port
        // being unused.
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        int port = ((IPEndPoint)listener.LocalEndpoint).Port;
        // While the TCP listener holds the port, UdpServer answers true; after Stop it answers
        // false.
        try { Assert.True(testUdpPort.UdpServer(port)); }
        finally { listener.Stop(); }
        Assert.False(testUdpPort.UdpServer(port));
    }

    [Fact]
    public void RunParametersAreReadFromEachFramesBones()
    {
        // A missing file gives null rather than an empty list.
        Assert.Null(new ParseFile().ParseRunParameter(Path.Combine(m_persistent, "none.xml")));
        string file = Path.Combine(m_persistent, "run.xml");
        File.WriteAllText(file, "<root><frames>" +
            "<frame framename=\"1\" time=\"0.5\"><bone name=\"Hip\" addfore_x=\"1\" addfore_y=\"2\" addfore_z=\"3\"/><bone name=\"Head\" addfore_x=\"0\" addfore_y=\"-1\" addfore_z=\"0\"/></frame>" +
            "<frame framename=\"2\" time=\"1.5\"><bone name=\"LeftLeg\" addfore_x=\"4\" addfore_y=\"0\" addfore_z=\"0\"/></frame>" +
            "</frames></root>");
        var list = new ParseFile().ParseRunParameter(file);
        // One entry per bone, not per frame: two bones in frame 1 plus one in frame 2 give three.
        Assert.Equal(3, list.Count);
        // framename maps to Frame, time to Timer, and addfore_x/y/z to Force_x/y/z.
        Assert.Equal((1, 0.5f, "Hip", 1f, 2f, 3f), (list[0].Frame, list[0].Timer, list[0].BoneName, list[0].Force_x, list[0].Force_y, list[0].Force_z));
        Assert.Equal((2, 1.5f, "LeftLeg", 4f), (list[2].Frame, list[2].Timer, list[2].BoneName, list[2].Force_x));
    }

    /// <summary>
    /// Adds a named child with a Text, because the UI components under test have children with
    /// these names.
    /// </summary>
    static Text ChildText(GameObject parent, string name)
    {
        var c = new GameObject(name);
        c.transform.SetParent(parent.transform);
        return c.AddComponent<Text>();
    }

    [Fact]
    public void KillStreakTipNamesTheStreakAndGoesAfterThreeSeconds()
    {
        var go = new GameObject("ui_4v4Evenskill");
        Text info = ChildText(go, "info"), name = ChildText(go, "name");
        // The tip is given no references to its texts, so the children are created before the
        // component is added.
        var tip = go.AddComponent<ui_4v4Evenskill>();
        // Streak counts 2, 5 and 8 each select a different message, and the player's name goes
        // into the name text.
        tip.Setstring(2, "bob");
        Assert.Equal(("锋芒毕露", "bob"), (info.text, name.text));
        tip.Setstring(5, "bob");
        Assert.Equal("所向披靡", info.text);
        tip.Setstring(8, "bob");
        Assert.Equal("举世无双", info.text);
        // 14 steps of 0.2 s give 2.8 s, so the tip is still alive; three more give 3.4 s, past the
        // three seconds, and it is gone.
        Frames(14, 0.2f);
        Assert.True(go != null);
        Frames(3, 0.2f);
        Assert.True(go == null);
    }

    [Fact]
    public void InvitedPlayerShowsOnlineOrOffline()
    {
        var go = new GameObject("Inventplayer");
        var p = go.AddComponent<Inventplayer>();
        p.m_playerName = ChildText(go, "name"); p.m_level = ChildText(go, "level"); p.m_IsOnline = ChildText(go, "online");
        p.SetInfo("bob", "7", true);
        Assert.Equal(("bob", "7", "在线"), (p.m_playerName.text, p.m_level.text, p.m_IsOnline.text));
        // Online is shown in green and offline in red.
        Assert.Equal(Color.green, p.m_IsOnline.color);
        p.SetInfo("bob", "7", false);
        Assert.Equal("离线", p.m_IsOnline.text);
        Assert.Equal(Color.red, p.m_IsOnline.color);
    }

    [Fact]
    public void InputIsCutToItsLimit()
    {
        var go = new GameObject("input");
        var field = go.AddComponent<InputField>();
        go.AddComponent<LimitInput>().Maxcontent = 5;
        // One frame lets LimitInput start before any text is set.
        Frames(1);
        field.text = "abc";
        Assert.Equal("abc", field.text);
        // Eight characters against a limit of 5 keep only the first five, giving "abcde".
        field.text = "abcdefgh";
        Assert.Equal("abcde", field.text);
    }

    [Fact]
    public void CanvasGroupFadesToItsTargetOverTheDuration()
    {
        var go = new GameObject("fade");
        var group = go.AddComponent<CanvasGroup>();
        // Aim_Target only hosts the coroutine here; the fade goes to 0 over 0.1 s.
        go.AddComponent<Aim_Target>().StartCoroutine(MMFade.FadeCanvasGroup(group, 0.1f, 0f));
        Frames(2);
        Assert.InRange(group.alpha, 0.01f, 0.99f);
        Frames(8);
        Assert.Equal(0f, group.alpha);
    }
    [Fact]
    public void GoldHoopStaffExtendsToItsLengthThenRetractsToItsStart()
    {
        var parent = new GameObject("GoldHoop");
        var capsule = parent.AddComponent<CapsuleCollider>();
        var staff = new GameObject("staff");
        staff.transform.SetParent(parent.transform);
        var hoop = staff.AddComponent<GoldHoopAttack>();
        // Both curves are flat at 1, so the extension and retraction proceed at an unvaried rate.
        hoop.ElongationCurve = new AnimationCurve(new Keyframe { time = 0, value = 1 }, new Keyframe { time = 1, value = 1 });
        hoop.ShortenCurve = new AnimationCurve(new Keyframe { time = 0, value = 1 }, new Keyframe { time = 1, value = 1 });
        Frames(1);
        hoop.IsBo = true;
        Frames(4);
        // The expected capsule height is the default 2 plus 2 × (4.2 − 1) = 6.4 for the extended
        // staff.
        Assert.Equal(4.2f, staff.transform.localScale.y, 3);
        Assert.Equal(2f + 6.4f, capsule.height, 3);
        Frames(1);
        // IsBo clears by itself once the staff reaches its length.
        Assert.False(hoop.IsBo);
        Frames(4);
        // After retracting, the scale, position and capsule height are back at their starting
        // values.
        Assert.Equal(1f, staff.transform.localScale.y, 3);
        Assert.Equal(Vector3.zero, staff.transform.localPosition);
        Assert.Equal(2f, capsule.height, 3);
    }
}
