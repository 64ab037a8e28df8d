/*
 * Lists invited players as rows in a scrolling grid. AddGrid creates one Inventplayer row under
 * Content and fills it in. The scroll content height is recomputed from the row count after each
 * add and again every frame. The close button hides the whole invite-prize window.
 */
using UnityEngine;
using UnityEngine.UI;

using Newtonsoft.Json;

public class HasInviterUI : MonoBehaviour
{
    public Transform Content;
    public Inventplayer unitinventPlayerPrefabs;
    public Button m_CloseBtn;
    public ScrollRect scrollRect;
    public Transform contecnt;
    public GridLayoutGroup gridLayoutGroup;
    void Start()
    {
        m_CloseBtn.onClick.AddListener(CloseBtn_OnClick);
    }

    public void AddGrid(string id, string level, bool isOnline)
    {
        Inventplayer _Inventplayer = Instantiate(unitinventPlayerPrefabs, Content);
        _Inventplayer.SetInfo(id, level, isOnline);
        SetContentLength();
    }
    void CloseBtn_OnClick()
    {
        ui_InvitePrize.ShowOrHide(false);
    }
    void Update()
    {
        SetContentLength();
    }
    void SetContentLength()
    {
        // Height is one cell plus spacing per child of contecnt, plus one spare row; e.g. cell
        // 100, spacing 10 and 3 children give 110 * 4 = 440.
        scrollRect.content.sizeDelta = new Vector2(scrollRect.content.sizeDelta.x, (gridLayoutGroup.cellSize.y + gridLayoutGroup.spacing.y) * (GetCount() + 1));
    }
   
    private int GetCount()
    {
       return contecnt.childCount;
    }
}
