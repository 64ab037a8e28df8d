/*
 * Mirrors the object each frame to match the facing reported by the root's C_Movement.
 */
using UnityEngine;

public class HeadFace : MonoBehaviour
{
    private C_Movement moveFace;
    private float ScaleX = 1f;
    
    void Start()
    {
        moveFace = transform.root.GetComponent<C_Movement>();
        ScaleX = transform.localScale.x;
    }

    void Update()
    {
        // Right negates the starting x scale and Left keeps it; any other facing leaves the scale
        // unchanged.
        if(moveFace.m_face == Face.right)
        { 
            ChangeFace(-ScaleX);
        }
        else if(moveFace.m_face == Face.Left)
        {
            ChangeFace(ScaleX);
        }
    }

    void ChangeFace(float face)
    {
        transform.localScale = new Vector3(face, transform.localScale.y, transform.localScale.z);
    }

}
