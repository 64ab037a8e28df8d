/*
 * Chat log in a ScrollRect. Each AddChatPrefab call spawns a text row under parent and resizes the
 * content to fit one spare row. Once there are more than 20 rows, it tweens the content up by one
 * row height. currentContentLocalPos tracks the target rather than the animated position, so each
 * back-to-back call adds one more row to the target.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

using DG.Tweening;

public class PipeiChatScroll : MonoBehaviour
{
    ScrollRect scrollRect;
    RectTransform contentTrans;
    public GameObject unitchatPrefabs;
    public Transform parent;
    Vector3 currentContentLocalPos;

    float moveOneItemLength;

    public int CellLength;
    public int Spacing;

    int ChatCount
    {
        get
        {
            return parent.childCount;
        }
    }

    void Start()
    {
        scrollRect = GetComponent<ScrollRect>();
        contentTrans = scrollRect.content;
        moveOneItemLength = (CellLength + Spacing);
        currentContentLocalPos = this.contentTrans.localPosition;
    }

    private void SetContentLength()
    {
        // Height is (CellLength + Spacing) × (rows + 1), e.g. 30 + 5 with 4 rows gives 175.
        scrollRect.content.sizeDelta = new Vector2(scrollRect.content.sizeDelta.x, (CellLength + Spacing) * (ChatCount+1));
    }

    public void AddChatPrefab(string name, string content)
    {
        GameObject obj = GameObject.Instantiate(unitchatPrefabs, parent);

        obj.GetComponent<Text>().text = name + ":" + content;

        SetContentLength();

        if (ChatCount > 20)
        {
            Move();
        }
    }

    /// <summary>
    /// content 移动的函数
    /// </summary>
    public void Move()
    {
        float moveLength = 0;
  
            moveLength = moveOneItemLength;

        DOTween.To(() => contentTrans.localPosition, lerpValue => contentTrans.localPosition = lerpValue, currentContentLocalPos + new Vector3(0, moveLength, 0), 0.5f);
        currentContentLocalPos += new Vector3(0, moveLength, 0);
    }
}
