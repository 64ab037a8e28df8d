/*
 * Tells whether a touch or a screen point lies over UI, using the current EventSystem; both
 * overloads return false when there is none. The finger form asks the EventSystem's own pointer
 * state, while the position form raycasts all raycasters at that point.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// 触摸是否点在 UI 上（点在 UI 上时不走攻击、瞄准）
/// </summary>
public class ClickIsOverUI : Singleton<ClickIsOverUI>
{
    // 这根手指是否按在 UI 上；没有 EventSystem 时不在
    public bool IsPointerOverUIObject(int fingerId)
    {
        EventSystem es = EventSystem.current;
        return es != null && es.IsPointerOverGameObject(fingerId);
    }

    // 屏幕上这一点下面有没有 UI
    public bool IsPointerOverUIObject(Vector2 screenPosition)
    {
        EventSystem es = EventSystem.current;
        if (es == null)
        {
            return false;
        }
        PointerEventData eventData = new PointerEventData(es);
        eventData.position = screenPosition;
        List<RaycastResult> results = new List<RaycastResult>();
        es.RaycastAll(eventData, results);
        // Any hit counts, including graphics that are only raycast targets.
        return results.Count > 0;
    }
}
