/*
 * Fills a backpack grid with one cell per item and keeps the scroll content tall enough for all
 * rows. UpdateGridUI first clears the old cells and then picks entries for the requested page.
 * Page 1 takes items whose id starts with "weapon" before the '_', and page 2 takes those starting
 * with "gift", each looked up through ItemResDataMgr. Page 3 lists prop counts from DataMgr
 * through PropsManager instead. Each AddGrid spawns one prefab under parent and resizes the
 * content.
 */
using UnityEngine;
using UnityEngine.UI;
using MasterServer;
using System.Collections.Generic;

public class BasebackpackScrolView : MonoBehaviour 
{
    public GameObject unitbackpackPrefabs;
    public ScrollRect scrollRect;
    public Transform parent;

    public int CellLength;
    public int Spacing;

    private int perrow = 6;

    private void SetContentLength()
    {
        // Row count is the ceiling of GridCount / perrow. With 7 cells and 6 per row, (7 + 5) / 6
        // = 2 rows, so the height becomes 2 * (CellLength + Spacing); the width is kept.
        scrollRect.content.sizeDelta = new Vector2(scrollRect.content.sizeDelta.x, (CellLength + Spacing) * ((GridCount + perrow - 1) / perrow));
    }

    public int GridCount
    {
        get
        {
            return parent.childCount;
        }
    }

    public void UpdateGridUI(Items[] items,int page=1)
    {
        ClearGrid();
        for(int i=0;i<items.Length;i++)
        {
            // The part before the first '_' is the type and the second part is the id passed to
            // the lookups, so any matching id needs at least one '_'.
            string[] name = items[i].id.Split(new char[] { '_' });
            if (page == 1 && name[0] == "weapon")
            {
                string type = name[0];
                string id = name[1];

                string path = ItemResDataMgr.getMe().GetitemimgPath(type, id);
                string itemname = ItemResDataMgr.getMe().GetitemName(type, id);

                AddGrid(itemname, path, items[i].num);
            }
            if (page == 2 && name[0] == "gift")
            {
                string type = name[0];
                string id = name[1];

                string path = ItemResDataMgr.getMe().GetitemimgPath(type, id);
                string itemname = ItemResDataMgr.getMe().GetitemName(type, id);

                AddGrid(itemname, path, items[i].num);
            }        
        }
        // Page 3 does not read the items array; it adds one cell for every entry in the prop count
        // map.
        if (page == 3)
        {
            foreach (KeyValuePair<string, PropUseData> pair in DataMgr.getMe().m_Data.m_Prop_CountMap)
            {
                string id = pair.Key;
                PropsData propsData = PropsManager.getMe().GetPropDataByid(id);
                string path = propsData.imgpath;
                string itemname = propsData.name;
                int count = pair.Value.count;
                AddGrid(itemname, path, count);
            }
        }
    }

    public void AddGrid(string _name, string _imgpath, int _num)
    {
        GameObject grid = (GameObject)Instantiate(unitbackpackPrefabs, parent);
        item_backpack backpackItem = grid.GetComponent<item_backpack>();
        backpackItem.SetUI(_name, _imgpath, _num);
        SetContentLength();
    }

    public void ClearGrid()
    {
        item_backpack[] grids = parent.GetComponentsInChildren<item_backpack>();
        for (int i = 0; i < grids.Length; i++)
        {
            // Detaching first removes the cell from parent at once, so childCount, and with it
            // GridCount, counts only new cells while Destroy waits for the end of the frame.
            grids[i].transform.SetParent(null);
            Destroy(grids[i].gameObject);
        }
    }
}
