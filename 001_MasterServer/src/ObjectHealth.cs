/*
 * Tracks integer hit points that start at m_Max_Health, with one damage callback slot and one
 * death callback slot.
 */
using UnityEngine;

public class ObjectHealth : MonoBehaviour {

    int m_Health = 100;
    public int m_Max_Health = 100;

    private CustomEvent m_ReduceHpEvent;
    private CustomEvent m_DeadEvent;

    // Use this for initialization
    void Start () {
        m_Health = m_Max_Health;
    }

    public void ReduceHp(int damage)
    {
        m_Health -= damage;
        if (m_ReduceHpEvent != null)
        {
            m_ReduceHpEvent();
        }
        if (m_Health <= 0)
        {
            m_Health = 0;
            // Health is clamped at 0, and the death callback runs on every hit that leaves health
            // at or below zero, including hits after death.
            m_DeadEvent();
        }
    }
    public bool IsDead()
    {
        return m_Health <= 0;
    }

    public void AddDeadEvent(CustomEvent deadEvent)
    {
        // Replaces any earlier callback instead of adding to it.
        m_DeadEvent = deadEvent;
    }

    public void AddReduceHpEvent(CustomEvent reduceHpEvent)
    {
        m_ReduceHpEvent = reduceHpEvent;
    }

    public void SetHp(int hp)
    {
        m_Health = hp;
    }

    public int GetHp()
    {
        return m_Health;
    }

    public float GetHpPCT()
    {
        // A fraction of the maximum. For example, 25 of 100 gives 0.25.
        return (float)m_Health / m_Max_Health;
    }
}
