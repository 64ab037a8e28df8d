/*
 * Refreshes its item slots from the prop list each time the panel is enabled. Slot i is filled
 * from prop i, so items needs at least as many entries as PropsManager.props.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PropPanel : MonoBehaviour
{

    public Item[] items;

    void OnEnable()
    {
        UpdateItem();
    }

    public void UpdateItem()
    {
        List<PropsData> props = PropsManager.getMe().props;
        for (int i = 0; i < props.Count; i++)
        {
            items[i].SetItem(props[i]);
        }
    }

}
