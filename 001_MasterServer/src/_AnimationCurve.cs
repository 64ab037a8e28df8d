/*
 * Start builds a fresh A, plus a B and a C that each make their own A, changes only b.a, and logs
 * a.flag, which stays false.
 */
using UnityEngine;

public class _AnimationCurve : MonoBehaviour
{
    public AnimationCurve standCurve;//站立的曲线
    private B b;
    private C c;
    // Use this for initialization
    void Start()
    {
        A a = new A();
        b = new B();
        c = new C();
        b.a.dir = 2;
        b.a.flag = true;
        Debug.Log("flag :" + a.flag);
    }

    // Update is called once per frame
    void Update()
    {

    }
}
public class A{
    public int dir = 1;
    public bool flag;
}
public class B{
    public A a;
    public B(){
        a = new A();
    }
}
public class C{
    public A _a;
    public C(){
        _a = new A();
    }
}
