/*
 * Plays one clip through an AudioSource on this object, and Awake finds or adds that source. Awake
 * also hands the source to AudioMgr.GetSoundeffectSize. Later volume changes arrive through
 * m_SoundeffectDel, and OnDestroy unsubscribes so AudioMgr keeps no delegate to a destroyed
 * component.
 */
using UnityEngine;

/// <summary>
/// 音效：用本物体的 AudioSource 播放 m_audioClip，音量跟随 AudioMgr 的音效音量
/// </summary>
public class SoundEffet : MonoBehaviour
{
    public AudioClip m_audioClip;
    [HideInInspector]
    public AudioSource m_AudioSource;

    void Awake()
    {
        if (m_AudioSource == null)
            m_AudioSource = GetComponent<AudioSource>();
        if (m_AudioSource == null)
            m_AudioSource = gameObject.AddComponent<AudioSource>();
        AudioMgr.getMe().GetSoundeffectSize(m_AudioSource);
        AudioMgr.getMe().m_SoundeffectDel += SetVolume;
    }

    void OnDestroy()
    {
        AudioMgr.getMe().m_SoundeffectDel -= SetVolume;
    }

    void SetVolume(float size)
    {
        if (m_AudioSource != null)
            m_AudioSource.volume = size;
    }

    public void PlaySound()
    {
        if (m_AudioSource == null)
            return;
        // With no clip assigned, Play uses whatever clip the AudioSource already holds.
        if (m_audioClip != null)
            m_AudioSource.clip = m_audioClip;
        m_AudioSource.Play();
    }

    public void StopSound()
    {
        if (m_AudioSource == null)
            return;
        m_AudioSource.Stop();
    }
}
