/*
 * Each frame sizes the main orthographic camera so that a world area of 32 by 18 units fits on the
 * screen.
 */
using UnityEngine;

public class CameraAdapter : MonoBehaviour
{
    //屏幕宽
    float m_ScreenWeith = 0;

    //屏幕高
    float m_ScreenHeight = 0;

    ////屏幕宽固定值
    const float m_ScreenFixedWeith = 32f;

    ////屏幕高固定值
    const float m_ScreenFixedHeight = 18f;

    const float m_standard = 1.67f;

    float m_factor = 0;

    Camera m_camera;
    void Start()
    {
        m_camera = Camera.main;
    }

    // Update is called once per frame
    void Update()
    {
        m_ScreenWeith = Screen.width;
        m_ScreenHeight = Screen.height;
        m_factor = m_ScreenWeith / m_ScreenHeight;
        // At an aspect of 1.67 or wider the height of 18 decides, giving size 9. Narrower screens
        // fit the width: at 4:3 (1.333) the size is 32 / 1.333 / 2 = 12.
        if (m_factor >= m_standard)
        {
            m_camera.orthographicSize = m_ScreenFixedHeight / 2;
        }
        else
        {
            m_camera.orthographicSize = ((m_ScreenFixedWeith / m_factor) / 2);
        }
    }


}
