/*
 * Fills a scroll list with WeaponGridMall tiles. AddGrid spawns a tile under parent and configures
 * it with the given type in non-isweeks mode. It then grows the content height to (CellLength +
 * Spacing) × (tiles + 1), e.g. 100 + 10 with 3 tiles gives 440.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;


public class Weaponscrolview : MonoBehaviour
{
    public GameObject unitweaponPrefabs;

    public ScrollRect scrollRect;
    public Transform parent;

    public int CellLength;
    public int Spacing;

    public int GridCount
    {
        get
        {
            return parent.childCount;
        }
    }
    private void SetContentLength()
    {
        scrollRect.content.sizeDelta = new Vector2(scrollRect.content.sizeDelta.x, (CellLength + Spacing) * (GridCount + 1));
    }
    public void AddGrid(E_WeaponType type)
    {
        GameObject _gameObject = GameObject.Instantiate(unitweaponPrefabs, parent);
        WeaponGridMall _grid = _gameObject.GetComponent<WeaponGridMall>();
        _grid.SetWeapon(type,false);
        //设置此时的长度
        SetContentLength();

    }
}
