/*
 * Calls ResetPosition once when the component wakes, and ResetPosition is public so it can also be
 * called later.
 */
using UnityEngine;

public class ResetPlayerPosition : MonoBehaviour
{

    void Awake()
    {
        ResetPosition();
    }

    public void ResetPosition()
    {
    }
}
