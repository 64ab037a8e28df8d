/*
 * Floats a chat bubble above player m_playid's head and keeps it inside the screen's middle 80% of
 * width. It fades in for movetime seconds, then fades out and destroys itself. Each frame Update
 * picks the player source by game mode: pClientRoomMgr for DaLuanDou and p4v4ClientRoomMgr for
 * M4v4. If no player is found, the bubble stays where it was. InitContent wraps the text every
 * limitcount characters.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using DG.Tweening;

public class ui_tipChat : MonoBehaviour
{
    public RectTransform rectTrans;
    CanvasGroup _canvasGroup;

    public float showSpeed;
    public float hideSpeed;
    public float movetimer;
    public float moveSpeed;
    public int limitcount;
    Text tipText;
    float targetalpha = 1;

    public float movetime = 3;
    bool flag = true;

    /// <summary>
    /// Starts at -1; until a player with this id exists, Update does not move the bubble.
    /// </summary>
    public int m_playid = -1;
    // Use this for initialization
    void Awake()
    {
        tipText = GetComponentInChildren<Text>();
        _canvasGroup = GetComponent<CanvasGroup>();
        rectTrans = transform as RectTransform;
        // The bubble starts invisible, and the fade-in phase in Update raises alpha toward 1.
        _canvasGroup.alpha = 0;
    }

    // Update is called once per frame
    void Update()
    {
        if (Singleton<xj_GameManager>.getMe().GetMode() == GameMode.DaLuanDou
            && Singleton<pClientRoomMgr>.getMe().getPlayer(m_playid) != null)
        {
            Head _head = Singleton<pClientRoomMgr>.getMe().getPlayer(m_playid).GetComponentInChildren<Head>();
            // The point 1.5 world units above the Head component is projected to screen pixels.
            Vector2 tmppos = Camera.main.WorldToScreenPoint(_head.transform.position + new Vector3(0, 1.5F, 0));
            rectTrans.position = tmppos;

            // Viewport corners (0.1, 1) and (0.9, 0) set the horizontal limits and the top and
            // bottom edges. On 1920x1080, x is clamped to 192..1728 and y to 0..1080.
            Vector2 minscreenpos = Camera.main.ViewportToScreenPoint(new Vector3(0.1f, 1f, 0));
            Vector2 maxscreenpos = Camera.main.ViewportToScreenPoint(new Vector3(0.9f, 0f, 0));

            float tmppox = Mathf.Clamp(rectTrans.position.x, minscreenpos.x, maxscreenpos.x);
            // y is clamped with maxscreenpos.y as the lower bound because the corners are given
            // top-left then bottom-right.
            float tmppoy = Mathf.Clamp(rectTrans.position.y, maxscreenpos.y, minscreenpos.y);

            rectTrans.position = new Vector2(tmppox, tmppoy);
        }
        else if (Singleton<xj_GameManager>.getMe().GetMode() == GameMode.M4v4
           && p4v4ClientRoomMgr.getMe().getPlayer(m_playid) != null)
        {
            // Same placement as the DaLuanDou branch, with the player looked up through
            // p4v4ClientRoomMgr.
            Head _head = p4v4ClientRoomMgr.getMe().getPlayer(m_playid).GetComponentInChildren<Head>();
            Vector2 tmppos = Camera.main.WorldToScreenPoint(_head.transform.position + new Vector3(0, 1.5F, 0));
            rectTrans.position = tmppos;

            Vector2 minscreenpos = Camera.main.ViewportToScreenPoint(new Vector3(0.1f, 1f, 0));
            Vector2 maxscreenpos = Camera.main.ViewportToScreenPoint(new Vector3(0.9f, 0f, 0));

            float tmppox = Mathf.Clamp(rectTrans.position.x, minscreenpos.x, maxscreenpos.x);
            float tmppoy = Mathf.Clamp(rectTrans.position.y, maxscreenpos.y, minscreenpos.y);

            rectTrans.position = new Vector2(tmppox, tmppoy);
        }

        if (flag)
        {
            // Each frame alpha closes a share of its gap to 1 set by showSpeed * deltaTime, then
            // snaps once within 0.01.
            _canvasGroup.alpha = Mathf.Lerp(_canvasGroup.alpha, targetalpha, showSpeed * Time.deltaTime);
            if (Mathf.Abs(_canvasGroup.alpha - targetalpha) < 0.01f)
            {
                _canvasGroup.alpha = targetalpha;
            }
        }



        movetimer += Time.deltaTime;
        // Once movetimer reaches movetime, fade-in stops and StartCoroutine runs on every later
        // frame, starting another FadeUI each time.
        if (movetimer >= movetime)
        {
            flag = false;
            StartCoroutine("FadeUI");
        }
    }


    IEnumerator FadeUI()
    {
        // Waits 2 seconds, then eases alpha toward 0 for up to 3 seconds and destroys the object
        // once it is below 0.01.
        yield return new WaitForSeconds(2f);
        float t = 0f;
        while (t < 3f)
        {

            _canvasGroup.alpha = Mathf.Lerp(_canvasGroup.alpha, 0, hideSpeed * Time.deltaTime);
            yield return null;
            if (Mathf.Abs(_canvasGroup.alpha) < 0.01f)
            {
                _canvasGroup.alpha = 0;
                Destroy(this.gameObject);

            }
            t += Time.deltaTime;
        }
    }
    public void InitContent(string content)
    {
        // For 7 characters with limitcount 3, row is 2 and remain is 1. A limitcount of 0 throws
        // DivideByZeroException.
        int row = content.Length / limitcount;
        int remain = content.Length % limitcount;
        tipText.text = HandleString(content, row, remain);
    }
    string HandleString(string str, int _row, int _remain)
    {
        string str2 = string.Empty;
        // Emits full rows of limitcount characters, each followed by a newline, then the leftover
        // characters. With limitcount 3, "abcdefg" becomes "abc\ndef\ng".
        for (int i = 0; i < _row; i++)
        {
            for (int j = 0; j < limitcount; j++)
            {
                str2 += str[j + limitcount * i];
            }
            str2 += "\n";
        }
        for (int m = 0; m < _remain; m++)
        {
            str2 += str[(_row * limitcount) + m];

        }
        return str2;
    }
}
