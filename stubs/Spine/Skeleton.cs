// Stand-in for Spine.Skeleton (Spine runtime plug-in): a plain holder of the skin name and tint; there is no skeleton data, so a slot is made for any name asked for.
using System.Collections.Generic;
using UnityEngine;

namespace Spine
{
    public class Skeleton
    {
        readonly Dictionary<string, Slot> m_slots = new Dictionary<string, Slot>();
        string m_skin;
        Color m_color = Color.white;

        public Slot FindSlot(string slotName)
        {
            Slot slot;
            if (!m_slots.TryGetValue(slotName, out slot)) m_slots[slotName] = slot = new Slot(slotName);
            return slot;
        }

        public void SetSkin(string skinName) { m_skin = skinName; }

        public void SetColor(Color color) { m_color = color; }

        public void SetToSetupPose() { }
    }
}
