/*
 * Runs frame-based callbacks stored as Timer entries. Each Update adds deltaTime and fires a timer
 * at most once per frame once the total reaches the delay, keeping any overshoot. For example,
 * delay 1 with a 1.3 s frame fires and carries 0.3 s forward. A counted timer is removed before
 * its last call. A handler's exception is logged, so the remaining timers still run.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 定时器：CreateTimer(回调, 间隔秒, 次数) 在间隔秒后调用回调，之后每隔间隔秒再调，共 count 次；
/// count 小于等于 0 时一直调用。随场景销毁，场景里的定时器不会带到下一个场景。
/// </summary>
public class TimerMgr : Singleton<TimerMgr>
{
    class Timer
    {
        public TimerHandler m_handler;
        public float m_delay;
        public float m_time;
        public int m_count;
    }

    List<Timer> m_timers = new List<Timer>();

    public void CreateTimer(TimerHandler handler, float delay, int count = 1)
    {
        if (handler == null) return;
        Timer t = new Timer();
        t.m_handler = handler;
        t.m_delay = delay;
        t.m_time = 0;
        t.m_count = count;
        m_timers.Add(t);
    }

    void Update()
    {
        // 回调里新建的定时器从下一帧开始计时
        Timer[] timers = m_timers.ToArray();
        for (int i = 0; i < timers.Length; i++)
        {
            Timer t = timers[i];
            t.m_time += Time.deltaTime;
            if (t.m_time < t.m_delay) continue;
            t.m_time -= t.m_delay;
            // Count 3 fires three times and is removed on the third. A count of 0 or below never
            // reaches 0 here, so the timer repeats.
            if (t.m_count > 0 && --t.m_count == 0)
            {
                m_timers.Remove(t);
            }
            try
            {
                t.m_handler();
            }
            catch (Exception e)
            {
                Debug.LogError(e.ToString());
            }
        }
    }
}
