/*
 * Adds chat bubbles to a vertical scroll list and tweens the content upward with DOTween as
 * messages pile up. Each row prefab holds player1 for other people and player2 for own messages;
 * one of them is shown at zero alpha and then placed left or right by a coroutine 0.1 s later.
 * After each add the content height is recomputed. A live message, type 0, scrolls by one cell
 * once more than six rows exist. ui_chat replays history with type 1 and then calls MoveMuticle
 * once.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;
using DG.Tweening;

public class ChatScroll : MonoBehaviour {
    private ScrollRect scrollRect;
    private RectTransform contentTrans;

    public GameObject unitchatPrefabs;
    public Transform parent;
    private Vector3 currentContentLocalPos;
    private float moveOneItemLength;   
    public int CellLength;
    public int Spacing;

    public int left = 50;
    public int right = 100;

    private int ChatCount
    {
        get
        {
            return parent.childCount;
        }
    }

	// Use this for initialization
	void Start () {

        scrollRect = GetComponent<ScrollRect>();
        contentTrans = scrollRect.content;
        // One scroll step is CellLength + Spacing; Move relies on this value from Start, while
        // MoveMuticle recomputes it.
        moveOneItemLength = CellLength + Spacing;
        currentContentLocalPos = contentTrans.localPosition;
	}    

    private void SetContentLength()
    {
        // The ScrollRect and content are fetched again here and in the public methods, so these
        // calls do not depend on Start having run first.
        scrollRect = GetComponent<ScrollRect>();
        contentTrans = scrollRect.content;
        // Height reserves one extra cell: with 3 rows and a step of 70, the height is 70 * 4 =
        // 280.
        scrollRect.content.sizeDelta = new Vector2(scrollRect.content.sizeDelta.x, (CellLength + Spacing) * (ChatCount + 1));
    }

    public void AddChatPrefab(string str,bool isself,int type=0)
    {
        scrollRect = GetComponent<ScrollRect>();
        contentTrans = scrollRect.content;
 
        GameObject go = (GameObject)Instantiate(unitchatPrefabs, parent);
        GameObject go1 = go.transform.Find("player1").gameObject;
        GameObject go2 = go.transform.Find("player2").gameObject;

        float txt_length = ((RectTransform)go2.transform).rect.width / 2;

        if (isself)
        {
            go1.SetActive(false);
            go2.SetActive(true);          
            go2.transform.Find("content").GetComponent<Text>().text = str;
            RectTransform rect = (RectTransform)go2.transform;
            // Alpha 0 keeps the bubble invisible until the coroutine has moved it to its final
            // position.
            go2.GetComponent<CanvasGroup>().alpha = 0;
            StartCoroutine(crocectright(rect, go, contentTrans));

        }
        else
        {
            go2.SetActive(false);
            go1.SetActive(true);
           
            go1.transform.Find("content").GetComponent<Text>().text = str;
            RectTransform rect = (RectTransform)go1.transform;
            go1.GetComponent<CanvasGroup>().alpha = 0;         
            StartCoroutine(crocectleft(rect, go));
        }
        SetContentLength();

        // type 0 marks a live message; replayed history passes 1 and skips the per-message scroll.
        if (type == 0 && ChatCount > 6)
        {   
            Move();
        }
    }

    IEnumerator crocectright(RectTransform rect, GameObject go, RectTransform content)
    {
        yield return new WaitForSeconds(0.1f);
        rect.GetComponent<CanvasGroup>().alpha = 1;
        // Right-aligns the bubble. With content and row both 600 wide, a 200-wide bubble and right
        // = 100, x = 600 - 100 - 300 - 100 = 100, so the right edge sits at 200, which is 100
        // inside the row's edge at 300.
        rect.localPosition = new Vector3(content.rect.size.x - rect.rect.width / 2 - ((RectTransform)go.transform).rect.width / 2 - right, 0, 0);
    }
    IEnumerator crocectleft(RectTransform rect, GameObject go)
    {
        yield return new WaitForSeconds(0.1f);       
        rect.GetComponent<CanvasGroup>().alpha = 1;
        // Left-aligns the bubble: its left edge lands at x - width/2 = -rowWidth/2 + left, which
        // is left units from the row's left edge.
        rect.localPosition = new Vector3(-((RectTransform)go.transform).rect.width / 2 + rect.rect.width / 2 + left, 0, 0);
    }

    public void Move()
    {
        scrollRect = GetComponent<ScrollRect>();
        contentTrans = scrollRect.content;

        float distNum = 0;
        // The target is based on the current, possibly mid-tween, position and not on the previous
        // target.
        currentContentLocalPos = contentTrans.localPosition;
        distNum = moveOneItemLength;

        // Tweens the content's localPosition up by one step over 0.5 s.
        DOTween.To(delegate()
        {
            return contentTrans.localPosition;
        },
            delegate(Vector3 lerpValue)
            {
                contentTrans.localPosition = lerpValue;
            }
            , currentContentLocalPos + new Vector3(0, distNum, 0), 0.5f);


        currentContentLocalPos += new Vector3(0, distNum, 0);
    }

    public void MoveMuticle(int count)
    {
        scrollRect = GetComponent<ScrollRect>();
        contentTrans = scrollRect.content;

        float distNum = 0;
        moveOneItemLength = CellLength + Spacing;
        currentContentLocalPos = contentTrans.localPosition;
        // Duration 0 jumps straight to the target; with 10 messages and a step of 70, the content
        // moves up 700 units.
        distNum = count * moveOneItemLength;

        DOTween.To(delegate()
        {
            return contentTrans.localPosition;
        },
            delegate(Vector3 lerpValue)
            {
                contentTrans.localPosition = lerpValue;
            }
            , currentContentLocalPos + new Vector3(0, distNum, 0), 0f);

        currentContentLocalPos += new Vector3(0, distNum, 0);
    }   
}
