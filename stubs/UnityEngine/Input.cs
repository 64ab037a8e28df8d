// Stand-in for Unity's UnityEngine.Input (engine not available here): no device; tests and the host set keys, tests set touches.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Input
    {
        struct Key { public bool held; public int downFrame, upFrame; }
        static readonly Dictionary<int, Key> s_keys = new Dictionary<int, Key>();
        static Touch[] s_touches = new Touch[0];

        public static Vector3 mousePosition { get; set; }
        public static Touch[] touches => (Touch[])s_touches.Clone();
        public static int touchCount => s_touches.Length;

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

        internal static void ResetState()
        {
            s_keys.Clear(); s_touches = new Touch[0]; mousePosition = Vector3.zero;
        }
    }
}
