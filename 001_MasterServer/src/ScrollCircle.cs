/*
 * Uses a ScrollRect as a virtual stick. Start turns off inertia and bounds and sets mRadius to
 * half the width, while m_curVec holds the clamped offset that KeyController writes and reads.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class ScrollCircle : ScrollRect
{
    public float mRadius;
    protected bool isOnEndDrag = false;

    public Vector2 m_curVec = Vector2.zero;

    // Start is called before the first frame update
    void Start()
    {
        base.inertia = false;
        base.movementType = MovementType.Unrestricted;

        mRadius = (transform as RectTransform).sizeDelta.x * 0.5f;
    }





    public void MSetContentAnchoredPosition(Vector2 position)
    {
        base.SetContentAnchoredPosition(position);
    }
}
