/*
 * Tracks whether an on-screen button is held: the pointer down and up callbacks set and clear
 * isKeyDown. Disabling also clears it, so a button hidden mid-press does not stay pressed.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// 手机操控按钮：按下到抬起之间 isKeyDown 为 true；mimage 是按钮图片（按手持武器换图）
/// </summary>
public class ButtonDrag : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
    public Image mimage;
    [HideInInspector]
    public bool isKeyDown;

    void Awake()
    {
        // Falls back to the Image on the same object when none is assigned.
        if (mimage == null)
            mimage = GetComponent<Image>();
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        isKeyDown = true;
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        isKeyDown = false;
    }

    void OnDisable()
    {
        isKeyDown = false;
    }
}
