// Stand-in for UnityEngine.EventSystems.EventSystem (Unity UI package): there is no pointer device; a pointer
// (a touch set through Input, or the mouse for id -1) is over the UI when an active raycast-target Graphic's
// screen rectangle (a screen-space canvas: world position is pixels) holds its position.
using System.Collections.Generic;
using UnityEngine.UI;

namespace UnityEngine.EventSystems
{
    public class EventSystem : UIBehaviour
    {
        // As in Unity: the last enabled EventSystem, null when there is none.
        public static EventSystem current { get; set; }

        protected void OnEnable() { current = this; }

        protected void OnDisable() { if (current == this) current = null; }

        public bool IsPointerOverGameObject() { return IsPointerOverGameObject(-1); }

        public bool IsPointerOverGameObject(int pointerId)
        {
            Vector2? pos = null;
            if (pointerId < 0) pos = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
            else foreach (Touch t in Input.touches) if (t.fingerId == pointerId) pos = t.position;
            if (pos == null) return false;
            var results = new List<RaycastResult>();
            RaycastAll(new PointerEventData(this) { position = pos.Value }, results);
            return results.Count > 0;
        }

        public void RaycastAll(PointerEventData eventDataCurrentPosition, List<RaycastResult> raycastResults)
        {
            raycastResults.Clear();
            Vector2 p = eventDataCurrentPosition.position;
            foreach (Graphic g in Object.FindObjectsOfType<Graphic>())
            {
                if (!g.raycastTarget || !g.enabled || !g.gameObject.activeInHierarchy || g.rectTransform == null) continue;
                RectTransform rt = g.rectTransform;
                Rect r = rt.rect;
                Vector3 s = rt.lossyScale, w = rt.position;
                float x0 = w.x + r.x * s.x, y0 = w.y + r.y * s.y;
                if (p.x >= x0 && p.x <= x0 + r.width * s.x && p.y >= y0 && p.y <= y0 + r.height * s.y)
                    raycastResults.Add(new RaycastResult());
            }
        }
    }
}
