/*
 * Client-side loop sound: keeps SoundEffet playing while this transform has any children and stops
 * it once none remain. The server does nothing here.
 */
using UnityEngine;

public class FireSound : MonoBehaviour
{
    public SoundEffet m_SoundEffet;
    // Update is called once per frame
    void Update()
    {
        if (CommonConstants.isServer)
        {
            return;
        }

        if (transform.childCount > 0)
        {
            if (m_SoundEffet.m_AudioSource.isPlaying)
            {
                return;
            }

            m_SoundEffet.PlaySound();
        }
        else
        {
            m_SoundEffet.StopSound();
        }
    }

}
