/*
 * A timed flame trap whose schedule runs only on the server. The server coroutine waits
 * m_StartOpenTime, then advances _Timer each frame. TimingFan flips _IsOpen when the timer reaches
 * _OpenTime or _CloseTime and sends the new state with this object's sync index. Open and Close
 * drive what is seen: the eye particles change at once, while the flames, sound and collider
 * follow 0.5 s later. StateSync resends the current state whenever the scene's sync event fires.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FlamingGear : MonoBehaviour
{
    public Collider m_collider;  /// 碰撞
    /// <summary>
    /// 眼睛特效
    /// </summary>
    public ParticleSystem m_EyeParticleSystem;
    /// <summary>
    /// 火喷出的特效
    /// </summary>
    public ParticleSystem m_particleSystem;
    public SoundEffet m_FlamingSoundEffet;
    public float m_StartOpenTime;       /// 喷火时间
    public float _OpenTime = 5;        /// 喷火持续时间
    

    public float _CloseTime = 5;       /// 关闭喷火时间
    
    float _Timer;
    bool _IsOpen;
    private NetworkSyncObject m_NetworkSyncObject;

    void Start()
    {

        m_NetworkSyncObject = GetComponent<NetworkSyncObject>();
        if (m_NetworkSyncObject == null)
        {
            // Without a NetworkSyncObject the timer never starts, since every message needs its
            // m_Index.
            Debug.LogError("该喷火机关没有同步脚本:" + gameObject.name);
            return;
        }

        if (!CommonConstants.isServer)
        {
            return;
        }
        pClientInitScene.getMe().oBJStateSync += StateSync;

        // Starting _Timer at _OpenTime makes the first tick after the delay send "open"
        // immediately.
        _Timer = _OpenTime;
        StartCoroutine(TimingOpenOrClose());
    }

    /// <summary>
    /// 计时喷火或者关闭
    /// </summary>
    /// <returns></returns>
    IEnumerator TimingOpenOrClose()
    {
        yield return new WaitForSeconds(m_StartOpenTime);
        while (true)
        {
            // Counts Time.deltaTime per frame. With both durations at 5, it sends open, then close
            // 5 s later, then open 5 s after that.
            _Timer += Time.deltaTime;
            TimingFan();
            yield return null;
        }
    }

    void TimingFan()
    {
        if (!_IsOpen)
        {
            if (_Timer >= _OpenTime)
            {
                pClientMsgOBjState.getMe().SendObjectState(eOBjState.eOBjState_FlamingGearOpenOrClose, m_NetworkSyncObject.m_Index, true);
                _Timer = 0;
                _IsOpen = true;
            }
        }
        else
        {
            if (_Timer >= _CloseTime)
            {
                pClientMsgOBjState.getMe().SendObjectState(eOBjState.eOBjState_FlamingGearOpenOrClose, m_NetworkSyncObject.m_Index, false);
                _Timer = 0;
                _IsOpen = false;
            }
        }


    }

    /// <summary>
    /// 开启喷火
    /// </summary>
    public void Open()
    {
        m_EyeParticleSystem.Play();
        StartCoroutine(OpenFlaming());
    }
    /// <summary>
    /// 停止喷火
    /// </summary>
    public void Close()
    {
        m_EyeParticleSystem.Stop();
        StartCoroutine(CloseFlaming());
    }
    /// <summary>
    /// 眼睛发光0.5秒后开启喷火
    /// </summary>
    /// <returns></returns>
    IEnumerator OpenFlaming()
    {
        // The realtime wait ignores Time.timeScale.
        yield return new WaitForSecondsRealtime(0.5f);
        m_particleSystem.Play();
        m_FlamingSoundEffet.PlaySound();
        m_collider.enabled = true;
    }
    /// <summary>
    /// 眼睛发光0.5秒后关闭喷火
    /// </summary>
    /// <returns></returns>
    IEnumerator CloseFlaming()
    {
        yield return new WaitForSecondsRealtime(0.5f);
        m_collider.enabled = false;
        m_FlamingSoundEffet.StopSound();
        m_particleSystem.Stop();

    }


    private void OnDestroy()
    {
        if (!CommonConstants.isServer)
        {
            return;
        }
        // Mirrors the server-only subscription in Start, so the event does not keep calling into a
        // destroyed object.
        pClientInitScene.getMe().oBJStateSync -= StateSync;
    }


    /// <summary>
    /// Sends _IsOpen as it stands, without touching the timer.
    /// </summary>
    private void StateSync()
    {
        if (_IsOpen)
        {
            pClientMsgOBjState.getMe().SendObjectState(eOBjState.eOBjState_FlamingGearOpenOrClose, m_NetworkSyncObject.m_Index, true);
        }
        else
        {
            pClientMsgOBjState.getMe().SendObjectState(eOBjState.eOBjState_FlamingGearOpenOrClose, m_NetworkSyncObject.m_Index, false);
        }
    }


}
