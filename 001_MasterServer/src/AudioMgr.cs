/*
 * Keeps the background and effect volumes and pushes each change to subscribed listeners through
 * two delegates. It also mirrors the values as strings into DataMgr's player data; Init reads them
 * back once that data is loaded.
 */
using UnityEngine;

class AudioMgr
{
    private static AudioMgr g_msglogin;
    public float m_BgSoundSize = 1f;
    public float m_SoundeffectSize = 1f;
    public delegate void Del(float size);
    public Del m_BgSoundDel;
    public Del m_SoundeffectDel;
    public static AudioMgr getMe()
    {
        if (g_msglogin == null)
        {
            g_msglogin = new AudioMgr();
        }
        return g_msglogin;
    }

    public  void Init()
    {
        // Convert.ToSingle turns a null stored string into 0, and both directions use the current
        // culture's number format.
        m_BgSoundSize=System.Convert.ToSingle(DataMgr.getMe().m_Data.m_BgSoundSize);
        m_SoundeffectSize=System.Convert.ToSingle(DataMgr.getMe().m_Data.m_SoundeffectSize);
    }

    public void SetBgSoundSize(float Size)
    {
        m_BgSoundSize = Size;

        if (m_BgSoundDel != null)
        {
            m_BgSoundDel(Size);
        }
        DataMgr.getMe().m_Data.m_BgSoundSize = m_BgSoundSize.ToString();
    }

    public void SetSoundSize(float Size)
    {
        m_SoundeffectSize = Size;
        if (m_SoundeffectDel != null)
        {
            m_SoundeffectDel(Size);
        }

        DataMgr.getMe().m_Data.m_SoundeffectSize = m_SoundeffectSize.ToString();
    }

    /// <summary>
    /// Despite the name, this applies the stored volume to the given source.
    /// </summary>
    public void GetBgSoundSzie(AudioSource audioSource)
    {
        audioSource.volume = m_BgSoundSize;
    }

    public void GetSoundeffectSize(AudioSource audioSource)
    {
        audioSource.volume = m_SoundeffectSize;
    }
}
