/*
 * While a player's collider stays in this trigger, sets the player's gravity factor to zero and
 * marks its movement and drag handler as in water. Leaving clears the two water flags; the gravity
 * factor is not touched on exit.
 */
using UnityEngine;

public class Buoyancy : MonoBehaviour
{
    void OnTriggerStay(Collider other)
    {
        player pl = null;
        if (pl == null)
        {
            // The player and C_Movement are read from the collider's root, while DragHandler is
            // read from the collider itself.
            pl = other.transform.root.GetComponent<player>();
        }
        if (pl == null)
        {
            return;
        }

        if (pl.m_StayStanding != null)
        {
            pl.m_StayStanding.m_gravityFactor = 0;
        }

        C_Movement _C_Movement1 = (other.transform.root.GetComponent<C_Movement>());
        DragHandler _DragHandler1 = other.GetComponent<DragHandler>();

        if (_C_Movement1 != null)
        {
            _C_Movement1.m_IsInWater = true;
        }
        if (_DragHandler1 != null)
        {
            _DragHandler1.m_IsFallInWater = true;
        }
    }

    /// <summary>
    /// Exit has no player check, so any object with these components gets its flags cleared.
    /// </summary>
    void OnTriggerExit(Collider other)
    {
        C_Movement _C_Movement = (other.transform.root.GetComponent<C_Movement>());
        DragHandler _DragHandler = other.GetComponent<DragHandler>();
        if (_C_Movement != null)
        {
            _C_Movement.m_IsInWater = false;
        }
        if (_DragHandler != null)
        {
            _DragHandler.m_IsFallInWater = false;
        }
    }
}
