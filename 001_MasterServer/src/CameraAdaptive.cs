/*
 * Records the screen's pixel width and height once when the component wakes.
 */
using UnityEngine;

public class CameraAdaptive : MonoBehaviour
{
    private float m_CurCameraWeith;
    private float m_CurCameraHeight;


    private void Awake()
    {

        m_CurCameraWeith = Screen.width;
        m_CurCameraHeight = Screen.height;
    }

}
