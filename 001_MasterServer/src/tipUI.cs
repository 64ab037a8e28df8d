/*
 * Animates one floating tip. It starts at screen centre and rises by moveSpeed each frame for
 * movetime seconds while its CanvasGroup alpha eases toward 1. It then waits, fades out and
 * destroys itself. InitContent breaks the text into lines of limitcount characters before display.
 * Each time ShowTimer passes ShowTimeRate, Update sets ui_fightRoom.IstipOver. SetType and Awake
 * pick the starting alpha from the TipType.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using DG.Tweening;

internal class tipUI : MonoBehaviour 
{

    public RectTransform rectTrans;
    private float screenHeight;
    private float screenWidth;
    public float showSpeed;
    public float hideSpeed;
    public float ShowTimeRate; 
    private float ShowTimer;
    public float movetimer;
    public float moveSpeed;
    public int limitcount;
    /// <summary>
    /// This is the alpha the fade-in Lerp approaches while flag is true.
    /// </summary>
    float targetalpha=1;

    private CanvasGroup _canvasGroup;
    private Text tipText;
    private Image tipimage;

    public float movetime = 3;
    /// <summary>
    /// True during the fade-in phase. Update clears it once movetimer reaches movetime, and nothing
    /// here sets it back.
    /// </summary>
    bool flag = true;
    [SerializeField] private TipType type;
    public void SetType(TipType _type)
    {
        type = _type;
        // Message tips start fully visible and ExpGold tips start invisible; any other type leaves
        // alpha as it is.
        if (type == TipType.Message)
        {
            GetComponent<CanvasGroup>().alpha = 1;
        }
        else if (type == TipType.ExpGold)
        {
            GetComponent<CanvasGroup>().alpha = 0;
        }
    }
    void Awake()
    {
        tipimage = GetComponent<Image>();
        tipText = GetComponentInChildren<Text>();
        _canvasGroup = GetComponent<CanvasGroup>();
        // Screen.height / 2 is integer division before the float store, so a height of 1081 gives
        // 540.
        screenHeight = Screen.height / 2;
        screenWidth = Screen.width / 2;

        rectTrans = transform as RectTransform;
        rectTrans.position = new Vector2(screenWidth,screenHeight);

        if (type == TipType.Message)
        {
           
            _canvasGroup.alpha = 1;
        }
        else if(type== TipType.ExpGold)
        {
            _canvasGroup.alpha = 0;
        }
    }
    

    void Update()
    {

        movetimer += Time.deltaTime;
        ShowTimer += Time.deltaTime;
        if (flag)
        {
            // Lerp with t = showSpeed * deltaTime closes a fixed share of the remaining gap each
            // frame. With showSpeed 5 at 60 fps, about 8% closes per frame, and the 0.01 snap
            // below ends the approach.
            _canvasGroup.alpha = Mathf.Lerp(_canvasGroup.alpha, targetalpha, showSpeed * Time.deltaTime);
            if (Mathf.Abs(_canvasGroup.alpha - targetalpha) < 0.01f)
            {
                _canvasGroup.alpha = targetalpha;
            }
        }

        if (ShowTimer >= ShowTimeRate)
        {
            // Set each time ShowTimer reaches ShowTimeRate; the timer then restarts from 0.
            ui_fightRoom.IstipOver = true;
            ShowTimer = 0;
        }
        if (movetimer < movetime)
        {
            // moveSpeed is applied per frame without deltaTime, so the rise over movetime seconds
            // grows with the number of frames.
            transform.Translate(Vector3.up * moveSpeed);
        }

        if (movetimer >= movetime)
        {
            flag = false;
          
            // This branch runs on every frame once movetimer reaches movetime, so a new FadeUI
            // coroutine is started each frame until the object is destroyed.
            StartCoroutine("FadeUI");
        }
    }


    public void ShowExp_Gold(string _playerid, int _gold, int _exp)
    {
    }
    public void InitContent(string content)
    {
        // With 25 characters and limitcount 10, row is 2 and remain is 5: two full lines and a
        // 5-character last line. A limitcount of 0 throws DivideByZeroException.
        int row = content.Length / limitcount;
        int remain = content.Length % limitcount;
        tipText.text = HandleString(content, row, remain);
    }

    public void InitExp_Gold(string content)
    {
        tipText.text = content;
    }

   IEnumerator FadeUI()
    {
        // Waits 2 seconds, then eases alpha toward 0 for up to 3 seconds of accumulated frame
        // time.
        yield return new WaitForSeconds(2f);
        float t = 0f;
        while (t < 3f)
        {

            _canvasGroup.alpha = Mathf.Lerp(_canvasGroup.alpha, 0, hideSpeed * Time.deltaTime);
            yield return null;
            if (Mathf.Abs(_canvasGroup.alpha) < 0.01f)
            {
                _canvasGroup.alpha = 0;
                // Once alpha drops below 0.01, it snaps to 0 and the tip's GameObject is
                // destroyed.
                Destroy(this.gameObject);
                
            }
            t += Time.deltaTime;
        }
    }

    string HandleString(string str, int _row, int _remain)
    {
        string str2 = string.Empty;
        // Copies each full row of limitcount characters followed by a newline, then the leftover
        // characters. With limitcount 2, "abcde" becomes "ab\ncd\ne", and "abcd" ends with a
        // newline.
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
            str2 += str[(_row* limitcount)+m];
            
        }
        return str2;
    }
}
