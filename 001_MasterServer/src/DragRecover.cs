/*
 * Only stores m_Drag and m_AngleDrag, each defaulting to 1.
 */
using UnityEngine;

public class DragRecover : MonoBehaviour
{
    public float m_Drag = 1;
    public float m_AngleDrag = 1;
}
