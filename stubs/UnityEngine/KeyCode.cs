// Stand-in for Unity's UnityEngine.KeyCode (engine not available here; Unity's values of the keys the code names).
namespace UnityEngine
{
    public enum KeyCode
    {
        Escape = 27,
        A = 97,
        B = 98,
        C = 99,
        D = 100,
        E = 101,
        F = 102,
        K = 107,
        L = 108,
        P = 112,
        Q = 113,
        S = 115,
        T = 116,
        W = 119,
        Keypad1 = 257,
        Keypad2 = 258,
        Mouse0 = 323
    }
}
