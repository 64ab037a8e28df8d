// The engine's part for the three programs: sets the first scene active and fills each loaded scene from SceneTable,
// makes the one start call the code lacks, advances the frame loop, and gives the player's hands and screen as commands.
using System;
using System.Collections.Generic;
using Stopwatch = System.Diagnostics.Stopwatch;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.EventSystems;

namespace Host
{
    public static class Host
    {
        /// <summary>One frame, as the engine's fixed step: one FixedUpdate a frame.</summary>
        public const float Step = 0.02f;

        /// <summary>True: frames keep pace with the clock (the program). False: they run as fast as they can, a short
        /// sleep apart so the network threads get their turn (the tests).</summary>
        public static bool RealTime = true;

        /// <summary>
        /// Kept for OnSceneLoaded, which passes it with each scene name to SceneTable.Populate.
        /// </summary>
        static string s_program;
        /// <summary>
        /// Wall time; Frame compares it with s_gameSeconds to sleep off any lead.
        /// </summary>
        static readonly Stopwatch s_clock = new Stopwatch();
        static double s_gameSeconds;
        /// <summary>
        /// Pairs raised with hold. Frame sends them Stay every frame until Release removes a pair
        /// or one of its objects is destroyed.
        /// </summary>
        static readonly List<Touching> s_touching = new List<Touching>();

        /// <summary>
        /// One held pair: a and b in the order given, and whether trigger or collision callbacks
        /// are sent.
        /// </summary>
        sealed class Touching { public GameObject a, b; public bool trigger; }

        /// <summary>Starts a program: "client", "server" or "4v4server".</summary>
        public static void Start(string program)
        {
            string first = SceneTable.FirstScene(program);
            s_program = program;
            // Held pairs and game time from an earlier run are dropped, so a restart begins clean.
            s_touching.Clear();
            s_gameSeconds = 0;
            s_clock.Restart();
            // the scene's objects are there before anything else hears of the load, as in the engine
            SceneManager.sceneLoaded += OnSceneLoaded;
            SceneManager.LoadScene(first);
            // the one call nothing in the code makes: the client's login chain (server list, then ui_ChooseServer)
            if (program == "client") netloopDontdestroy.getMe().Init();
        }

        static void OnSceneLoaded(Scene scene, LoadSceneMode mode)
        {
            Debug.Log("[host] scene " + scene.name);
            SceneTable.Populate(s_program, scene.name);
        }

        /// <summary>Advances one frame; objects held touching get their Stay callbacks first.</summary>
        public static void Frame()
        {
            // ToArray copies the list so entries can be removed during the loop. A destroyed
            // object compares equal to null under Unity's operator, so its pair is dropped with no
            // Exit sent.
            foreach (var t in s_touching.ToArray())
            {
                if (t.a == null || t.b == null) { s_touching.Remove(t); continue; }
                Touch(t.a, t.b, t.trigger, "Stay");
            }
            // Stay callbacks come before the tick, so scripts see held contacts at the start of
            // the frame.
            EngineLoop.Tick(Step);
            s_gameSeconds += Step;
            if (RealTime)
            {
                // Game time's lead over wall time, in ms. Example: after 50 frames game time is
                // 1000 ms; if 940 ms have passed, this frame sleeps 60. When behind, frames run
                // back to back until they catch up.
                int ahead = (int)(s_gameSeconds * 1000 - s_clock.Elapsed.TotalMilliseconds);
                if (ahead > 0) Thread.Sleep(ahead);
            }
            else Thread.Sleep(1);
        }

        /// <summary>Runs frames for the given game seconds, or until the program quits.</summary>
        public static void Run(float seconds)
        {
            // Partial steps round up. Example: wait 0.05 runs frames at t = 0, 0.02 and 0.04,
            // three frames or 0.06 s.
            for (float t = 0; t < seconds && !EngineLoop.Quit; t += Step) Frame();
        }

        /// <summary>Carries out one typed command and gives its answer.</summary>
        public static string Execute(string line)
        {
            var a = Split(line);
            // Empty or blank lines get an empty answer, not an error.
            if (a.Count == 0) return "";
            // Only HostError and FormatException become answers; any other exception reaches the
            // caller.
            try
            {
                switch (a[0])
                {
                    case "list": return List();
                    case "click": Need(a, 2); return Click(a[1]);
                    case "type": Need(a, 2); return Type(a[1], a.Count > 2 ? a[2] : "");
                    case "pick": Need(a, 3); return Pick(a[1], a[2]);
                    // Held returns false for any KeyCode name, so a key name always wins over an
                    // object with the same name.
                    case "press": Need(a, 2); if (!Held(a[1], true)) Input.SetKey(Key(a[1]), true); return "pressed " + a[1];
                    case "find": Need(a, 2); return Find(a[1]);
                    // Num throws FormatException on a non-number, which the catch turns into an
                    // error answer.
                    case "touch": Need(a, 4); Input.SetFinger(Finger(a[1]), new Vector2(Num(a[2]), Num(a[3]))); return "finger " + a[1] + " at (" + a[2] + ", " + a[3] + ")";
                    case "untouch": Need(a, 2); Input.SetFinger(Finger(a[1]), null); return "finger " + a[1] + " lifted";
                    case "point": Need(a, 3); Input.mousePosition = new Vector3(Num(a[1]), Num(a[2]), 0); return "pointer at " + Input.mousePosition;
                    case "release":
                        // One argument means a key or a held control; two arguments mean a
                        // touching pair.
                        if (a.Count == 2) { if (!Held(a[1], false)) Input.SetKey(Key(a[1]), false); return "released " + a[1]; }
                        Need(a, 3); return Release(a[1], a[2]);
                    case "trigger":
                    // Both words share Raise: the word picks trigger or collision callbacks, and a
                    // fourth word 'hold' keeps the pair touching.
                    case "collide": Need(a, 3); return Raise(a[0] == "trigger", a[1], a[2], a.Count > 3 && a[3] == "hold");
                    case "pause": Need(a, 2); return Pause(a[1]);
                    // The frames run inside this call, so with RealTime on it blocks for about the
                    // waited time.
                    case "wait": Need(a, 2); Run(float.Parse(a[1], CultureInfo.InvariantCulture)); return "waited " + a[1] + " s";
                    case "quit": Application.Quit(); return "quit";
                    case "help": return Help;
                    default: return "unknown command '" + a[0] + "' (help lists them)";
                }
            }
            catch (HostError e) { return "error: " + e.Message; }
            catch (FormatException e) { return "error: " + e.Message; }
        }

        const string Help =
            "list                      shown screens with their buttons, texts, input fields, dropdowns (path = value)\n" +
            "click PATH                clicks a button\n" +
            "type PATH TEXT            types TEXT (\"quoted\" if it has spaces) into an input field\n" +
            "pick PATH INDEX|TEXT      picks a dropdown entry\n" +
            "find PATH                 the active objects at PATH (a name or its end), each as PATH#N with its position (and its scale, a body its velocity, when not plain)\n" +
            "point X Y                 moves the mouse pointer to screen pixel X Y (from the bottom left)\n" +
            "touch ID X Y              finger ID (0, 1, ...) down at screen pixel X Y, or moved there if down: Began in its first\n" +
            "                          frame, Moved in a frame it moved, else Stationary\n" +
            "untouch ID                lifts finger ID: Ended for one frame, then gone\n" +
            "press KEY / release KEY   presses or releases a key (KeyCode name, e.g. Escape, Mouse0) or holds a shown on-screen button (PATH)\n" +
            "trigger A B [hold]        A and B touch as triggers: Enter, and with hold Stay each frame until release A B\n" +
            "                          (A, B: a path, or PATH#N for the Nth of same-named ones, counted in the order made)\n" +
            "collide A B [hold]        the same with OnCollision callbacks\n" +
            "release A B               A and B part: Exit\n" +
            "pause on|off              the app goes to the background (on) or comes back (off): OnApplicationPause\n" +
            "wait SECONDS              runs the frames of that time\n" +
            "quit                      Application.Quit";

        /// <summary>
        /// Marks a mistake in the typed command; Execute turns it into an 'error:' answer instead
        /// of letting it escape.
        /// </summary>
        sealed class HostError : Exception { public HostError(string m) : base(m) { } }

        static float Num(string s) => float.Parse(s, CultureInfo.InvariantCulture);

        /// <summary>
        /// A negative or non-numeric id throws HostError, e.g. 'touch -1 5 5'.
        /// </summary>
        static int Finger(string s) => int.TryParse(s, out int id) && id >= 0 ? id : throw new HostError("a finger is a number from 0");

        static void Need(List<string> a, int n)
        {
            // n counts the command word too: Need(a, 3) asks for two arguments, which is why the
            // message shows n - 1.
            if (a.Count < n) throw new HostError("'" + a[0] + "' needs " + (n - 1) + " argument(s) (help lists them)");
        }

        // words, with "double quotes" around one that holds spaces
        static List<string> Split(string line)
        {
            var r = new List<string>();
            var sb = new StringBuilder();
            bool quoted = false, any = false;
            foreach (char c in line ?? "")
            {
                // Quotes only toggle the mode and are dropped, so a"b c"d gives one word, 'ab cd'.
                // Setting any lets "" give an empty word, and an unclosed quote runs to the end of
                // the line.
                if (c == '"') { quoted = !quoted; any = true; continue; }
                if (char.IsWhiteSpace(c) && !quoted)
                {
                    if (any) r.Add(sb.ToString());
                    sb.Clear(); any = false;
                    continue;
                }
                sb.Append(c); any = true;
            }
            if (any) r.Add(sb.ToString());
            return r;
        }

        // ---- the screen ----

        // The shown screens: each active child of a root object named Canvas, and each other active root object holding a control.
        static string List()
        {
            var sb = new StringBuilder();
            foreach (var root in Roots())
            {
                // Only active children of a Canvas count. Other roots are listed when anything
                // under them holds a control or a text.
                if (root.name == "Canvas")
                {
                    for (int i = 0; i < root.transform.childCount; i++)
                    {
                        var screen = root.transform.GetChild(i).gameObject;
                        if (screen.activeSelf) Screen(sb, screen);
                    }
                }
                else if (root.GetComponentsInChildren<Selectable>().Length > 0 || root.GetComponentsInChildren<Text>().Length > 0)
                    Screen(sb, root);
            }
            // TrimEnd drops the newline that ends the last line.
            return sb.Length == 0 ? "no screen shown" : sb.ToString().TrimEnd('\n');
        }

        static List<GameObject> Roots()
        {
            var r = new List<GameObject>();
            // Roots are found by scanning the active Transforms for those with no parent.
            foreach (var t in UnityEngine.Object.FindObjectsOfType<Transform>())
                if (t.parent == null) r.Add(t.gameObject);
            return r;
        }

        static void Screen(StringBuilder sb, GameObject screen)
        {
            sb.Append("screen ").Append(PathOf(screen)).Append('\n');
            Controls(sb, screen.transform);
        }

        static void Controls(StringBuilder sb, Transform t)
        {
            // An inactive object hides its whole subtree, because the recursion stops here.
            if (!t.gameObject.activeSelf) return;
            string p = PathOf(t.gameObject);
            foreach (var c in t.GetComponents<Component>())
            {
                // An object with several control components gets one line for each one it holds.
                switch (c)
                {
                    case Button b: sb.Append("  button   ").Append(p).Append(b.interactable ? "" : " (not interactable)").Append('\n'); break;
                    case InputField f: sb.Append("  input    ").Append(p).Append(" = \"").Append(f.text).Append("\"\n"); break;
                    case Dropdown d:
                        sb.Append("  dropdown ").Append(p).Append(" = ").Append(d.value);
                        // Example: options A and B with value 1 print ' = 1 [0: A | 1: B]'.
                        for (int i = 0; i < d.options.Count; i++) sb.Append(i == 0 ? " [" : " | ").Append(i).Append(": ").Append(d.options[i].text);
                        sb.Append(d.options.Count > 0 ? "]\n" : " (no options)\n");
                        break;
                    case Slider s: sb.Append("  slider   ").Append(p).Append(" = ").Append(s.value.ToString(CultureInfo.InvariantCulture)).Append('\n'); break;
                    case Text x: sb.Append("  text     ").Append(p).Append(" = \"").Append(x.text).Append("\"\n"); break;
                }
            }
            for (int i = 0; i < t.childCount; i++) Controls(sb, t.GetChild(i));
        }

        static string PathOf(GameObject go)
        {
            string p = go.name;
            // Builds 'Root/Child/Name', the same slash form the commands take back as PATH.
            for (var t = go.transform.parent; t != null; t = t.parent) p = t.name + "/" + p;
            return p;
        }

        static T Control<T>(string path) where T : Component
        {
            var go = GameObject.Find(path);
            // A path that is missing, hidden or lacks T throws HostError, which Execute turns into
            // an answer.
            if (go == null || !go.activeInHierarchy) throw new HostError("nothing shown at " + path);
            var c = go.GetComponent<T>();
            if (c == null) throw new HostError(path + " is no " + typeof(T).Name);
            return c;
        }

        static string Click(string path)
        {
            var b = Control<Button>(path);
            // A disabled or non-interactable button answers with an error string, and its
            // listeners do not run.
            if (!b.interactable || !b.enabled) return "error: " + path + " is not interactable";
            Handle(b.onClick.Invoke);
            return "clicked " + path;
        }

        static string Type(string path, string text)
        {
            var f = Control<InputField>(path);
            if (!f.interactable) return "error: " + path + " is not interactable";
            f.text = text;
            // onEndEdit is raised by hand with the new text, as if the user had left the field.
            Handle(() => f.onEndEdit.Invoke(f.text));
            return path + " = \"" + f.text + "\"";
        }

        static string Pick(string path, string entry)
        {
            var d = Control<Dropdown>(path);
            if (!d.interactable) return "error: " + path + " is not interactable";
            // Exact option text is tried before a number. Example: with options '1' and '2', 'pick
            // P 1' selects the entry whose text is '1', which is at index 0.
            int index = d.options.FindIndex(o => o.text == entry);
            if (index < 0 && !int.TryParse(entry, out index)) throw new HostError(path + " has no entry '" + entry + "'");
            // A number outside 0..Count-1 is rejected here before value is touched.
            if (index < 0 || index >= d.options.Count) throw new HostError(path + " has no entry " + index);
            // Assigning value lets the Dropdown run its listeners, and Handle wraps them.
            Handle(() => d.value = index);
            return path + " = " + d.value + ": " + d.options[d.value].text;
        }

        // a control's listeners run as under the engine's event system: an exception is logged and the program goes on
        static void Handle(Action listeners)
        {
            // With ThrowOnException set, the exception goes on to the caller. A
            // TargetInvocationException from a reflected call is unwrapped so the log shows the
            // listener's own error.
            try { listeners(); }
            catch (Exception e) when (!EngineLoop.ThrowOnException) { Debug.LogException(e.InnerException != null && e is TargetInvocationException ? e.InnerException : e); }
        }

        // ---- the hands ----

        // the engine's calls when the app goes to the background or comes back: OnApplicationPause(bool) on every active script
        static string Pause(string onOff)
        {
            if (onOff != "on" && onOff != "off") throw new HostError("pause on|off");
            foreach (var mb in UnityEngine.Object.FindObjectsOfType<MonoBehaviour>())
            {
                var m = FindCallback(mb.GetType(), "OnApplicationPause", typeof(bool));
                // A parameterless OnApplicationPause gets no argument; one taking bool gets true
                // for 'on' and false for 'off'.
                if (m != null) Handle(() => m.Invoke(mb, m.GetParameters().Length == 0 ? null : new object[] { onOff == "on" }));
            }
            return "paused " + onOff;
        }

        // an on-screen control held by a finger (the event system's pointer down / up), where no key has the name
        static bool Held(string path, bool down)
        {
            // Returns false in three cases: the word parses as a KeyCode, names no object, or
            // names a hidden object. The caller then treats the word as a key.
            if (Enum.TryParse(path, true, out KeyCode _) || GameObject.Find(path) is not GameObject go || !go.activeInHierarchy) return false;
            foreach (var h in go.GetComponents<IEventSystemHandler>())
                Handle(() => { if (down && h is IPointerDownHandler d) d.OnPointerDown(null); if (!down && h is IPointerUpHandler u) u.OnPointerUp(null); });
            return true;
        }

        static KeyCode Key(string name)
        {
            // Case is ignored, so 'escape' and 'Escape' both parse.
            if (!Enum.TryParse(name, true, out KeyCode k)) throw new HostError("no key named " + name);
            return k;
        }

        // ---- touching objects: the physics engine's callbacks, raised on request ----

        // PATH, or PATH#N: the Nth (from 1) active object at PATH, in the order they were made
        static GameObject Named(string name)
        {
            int h = name.LastIndexOf('#'), n;
            // h > 0 requires a name before '#', and a suffix that is not a number falls back to a
            // plain Find of the whole string. Example: 'Coin#2' takes the second match from At. An
            // N that is 0 or too large gives null and the error below.
            var go = h > 0 && int.TryParse(name.Substring(h + 1), out n) ? At(name.Substring(0, h)).ElementAtOrDefault(n - 1) : GameObject.Find(name);
            if (go == null) throw new HostError("no active object named " + name);
            return go;
        }

        static List<GameObject> At(string path) =>
            UnityEngine.Object.FindObjectsOfType<Transform>().Select(t => t.gameObject)
                .Where(g => g.activeInHierarchy && ("/" + PathOf(g)).EndsWith("/" + path.TrimStart('/'))).ToList();

        static string Find(string path)
        {
            var all = At(path);
            // Numbers start at 1 and follow the order At returns, so each PATH#N shown can be
            // given back to trigger, collide or release.
            return all.Count == 0 ? "no active object named " + path : string.Join("\n", all.Select((g, i) => PathOf(g) + "#" + (i + 1) + " at " + g.transform.position
                + (g.transform.localScale != Vector3.one ? " scale " + g.transform.localScale : "") // a potion's size; a body's push (no physics moves it)
                + (g.GetComponent<Rigidbody>() is Rigidbody r && r.velocity != Vector3.zero ? " moving " + r.velocity : "")));
        }

        static string Raise(bool trigger, string an, string bn, bool hold)
        {
            GameObject a = Named(an), b = Named(bn);
            // Only the named objects themselves are checked; a collider on a child does not count.
            if (a.GetComponent<Collider>() == null || b.GetComponent<Collider>() == null)
                throw new HostError("both need a collider");
            Touch(a, b, trigger, "Enter");
            // The same ordered pair and kind is held only once; swapping a and b makes a separate
            // entry.
            if (hold && s_touching.Find(t => t.a == a && t.b == b && t.trigger == trigger) == null)
                s_touching.Add(new Touching { a = a, b = b, trigger = trigger });
            return (trigger ? "trigger " : "collision ") + an + " / " + bn + (hold ? " held until release" : "");
        }

        static string Release(string an, string bn)
        {
            GameObject a = Named(an), b = Named(bn);
            // Matching uses the a, b order only, and the Exit kind comes from the held entry.
            var t = s_touching.Find(x => x.a == a && x.b == b);
            if (t == null) return "error: " + an + " and " + bn + " are not held touching";
            s_touching.Remove(t);
            Touch(a, b, t.trigger, "Exit");
            return "released " + an + " / " + bn;
        }

        // Each side's scripts hear of the other's collider (the rigidbody's object too, as in the engine).
        static void Touch(GameObject a, GameObject b, bool trigger, string phase)
        {
            // a is told first, then b, and each side gets the other's collider.
            Tell(a, b, trigger, phase);
            Tell(b, a, trigger, phase);
        }

        static void Tell(GameObject self, GameObject other, bool trigger, string phase)
        {
            var otherCol = other.GetComponent<Collider>();
            var selfCol = self.GetComponent<Collider>();
            if (otherCol == null || selfCol == null) return;
            // A trigger passes the other Collider. A collision passes a new Collision with only
            // collider and rigidbody set, so its other fields keep their defaults.
            object arg = trigger ? otherCol : new Collision { collider = otherCol, rigidbody = otherCol.attachedRigidbody };
            string method = (trigger ? "OnTrigger" : "OnCollision") + phase;
            var targets = new List<GameObject> { self };
            var rb = selfCol.attachedRigidbody;
            if (rb != null && rb.gameObject != self) targets.Add(rb.gameObject);
            foreach (var go in targets)
                foreach (var mb in go.GetComponents<MonoBehaviour>())
                {
                    // Disabled scripts are skipped, and so is a destroyed one, which compares
                    // equal to null.
                    if (mb == null || !mb.enabled) continue;
                    var m = FindCallback(mb.GetType(), method, arg.GetType());
                    if (m == null) continue;
                    // Unlike Handle, this always logs and never rethrows, whatever
                    // ThrowOnException says.
                    try { m.Invoke(mb, m.GetParameters().Length == 0 ? null : new[] { arg }); }
                    catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e); }
                }
        }

        static MethodInfo FindCallback(System.Type t, string name, System.Type arg)
        {
            // The search walks from the concrete type up to MonoBehaviour, stopping before it. The
            // most derived declaration wins, and private methods count too.
            for (var x = t; x != null && x != typeof(MonoBehaviour); x = x.BaseType)
                foreach (var m in x.GetMethods(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                {
                    if (m.Name != name) continue;
                    var p = m.GetParameters();
                    // A parameterless method matches any argument, and a parameter of a base type
                    // matches through IsAssignableFrom. Example: OnTriggerEnter(Collider) accepts
                    // a BoxCollider argument. Other overloads with the same name are skipped.
                    if (p.Length == 0 || (p.Length == 1 && p[0].ParameterType.IsAssignableFrom(arg))) return m;
                }
            return null;
        }
    }
}
