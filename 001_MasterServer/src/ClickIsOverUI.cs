using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// 触摸是否点在 UI 上（点在 UI 上时不走攻击、瞄准）
/// </summary>
public class ClickIsOverUI : Singleton<ClickIsOverUI>
{
    public bool IsPointerOverUIObject(int fingerId)
    {
        return isOverUI();
    }

    public bool IsPointerOverUIObject(Vector2 screenPosition)
    {
        return isOverUI();
    }

    //当前指针是否在 UI 物体上；没有 EventSystem 时不在
    bool isOverUI()
    {
        EventSystem es = EventSystem.current;
        return es != null && es.IsPointerOverGameObject();
    }
}
