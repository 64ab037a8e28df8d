// Stand-in for Unity's UnityEngine.Input (engine not available here): no device; tests and the host set keys and touches.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Input
    {
        struct Key { public bool held; public int downFrame, upFrame; }
        static readonly Dictionary<int, Key> s_keys = new Dictionary<int, Key>();
        static Touch[] s_touches = new Touch[0];
        // fingers the host holds down: where, and the frames they came down, last moved and were lifted (0: still down)
        struct Finger { public Vector2 pos; public int began, moved, ended; }
        static readonly SortedDictionary<int, Finger> s_fingers = new SortedDictionary<int, Finger>();

        public static Vector3 mousePosition { get; set; }
        public static Touch[] touches => s_touches.Concat(Fingers()).ToArray();
        public static int touchCount => touches.Length;

        public static bool GetKey(KeyCode key) => Held((int)key);
        public static bool GetKeyDown(KeyCode key) => s_keys.TryGetValue((int)key, out var k) && k.held && k.downFrame == Time.frameCount;
        public static bool GetKeyUp(KeyCode key) => s_keys.TryGetValue((int)key, out var k) && !k.held && k.upFrame == Time.frameCount;
        public static bool GetMouseButton(int button) => GetKey(KeyCode.Mouse0 + button);
        public static bool GetMouseButtonDown(int button) => GetKeyDown(KeyCode.Mouse0 + button);
        public static bool GetMouseButtonUp(int button) => GetKeyUp(KeyCode.Mouse0 + button);
        public static float GetAxis(string axisName) => 0f; // no stick or axis device: axes rest
        public static float GetAxisRaw(string axisName) => GetAxis(axisName);
        static bool Held(int k) => s_keys.TryGetValue(k, out var v) && v.held;

        // Not Unity API: the host and tests set the input here. A press set between frames counts as "down" in the next frame.
        public static void SetKey(KeyCode key, bool pressed)
        {
            s_keys.TryGetValue((int)key, out var k);
            if (k.held == pressed) return;
            int frame = EngineLoop.InTick ? Time.frameCount : Time.frameCount + 1;
            k.held = pressed;
            if (pressed) k.downFrame = frame; else k.upFrame = frame;
            s_keys[(int)key] = k;
        }
        public static void SetTouches(Touch[] touches) => s_touches = touches == null ? new Touch[0] : (Touch[])touches.Clone();

        // Not Unity API: the host puts finger id down at a screen point or moves it there (position), or lifts it (null).
        // Its phase follows the frames: Began in its first frame, Moved in a frame it moved, else Stationary; Ended in the
        // frame after the lift, then it is gone.
        public static void SetFinger(int id, Vector2? position)
        {
            int frame = EngineLoop.InTick ? Time.frameCount : Time.frameCount + 1;
            bool down = s_fingers.TryGetValue(id, out var f) && f.ended == 0;
            if (position == null) { if (down) { f.ended = System.Math.Max(frame, f.began + 1); s_fingers[id] = f; } return; }
            if (!down) f = new Finger { began = frame };
            else if (f.pos != position.Value) f.moved = frame;
            f.pos = position.Value;
            s_fingers[id] = f;
        }

        static IEnumerable<Touch> Fingers()
        {
            int now = Time.frameCount;
            foreach (int id in s_fingers.Where(p => p.Value.ended != 0 && p.Value.ended < now).Select(p => p.Key).ToList()) s_fingers.Remove(id);
            foreach (var p in s_fingers)
            {
                Finger f = p.Value;
                if (f.began > now) continue;   // down from the next frame
                var phase = f.ended == now ? TouchPhase.Ended : f.began == now ? TouchPhase.Began : f.moved == now ? TouchPhase.Moved : TouchPhase.Stationary;
                yield return new Touch { fingerId = p.Key, position = f.pos, phase = phase };
            }
        }

        internal static void ResetState()
        {
            s_keys.Clear(); s_touches = new Touch[0]; s_fingers.Clear(); mousePosition = Vector3.zero;
        }
    }
}
