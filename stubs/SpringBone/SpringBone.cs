// Stand-in for SpringBone (the spring bone asset): a plain holder of the external force; there is no animation, so UpdateSpring moves nothing.
using UnityEngine;

public class SpringBone : MonoBehaviour
{
    public Vector3 springForce;

    public void UpdateSpring() { }
}
