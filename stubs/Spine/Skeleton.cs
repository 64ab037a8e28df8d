// Stand-in for Spine.Skeleton (Spine runtime plug-in): nothing is drawn, so skin and tint are not kept; there is no skeleton data, so a slot is made for any name asked for.
using System.Collections.Generic;
using UnityEngine;

namespace Spine
{
    public class Skeleton
    {
        readonly Dictionary<string, Slot> m_slots = new Dictionary<string, Slot>();

        public Slot FindSlot(string slotName)
        {
            Slot slot;
            if (!m_slots.TryGetValue(slotName, out slot)) m_slots[slotName] = slot = new Slot();
            return slot;
        }

        public void SetSkin(string skinName) { }

        public void SetColor(Color color) { }

        public void SetToSetupPose() { }
    }
}
