/*
 * Shows a rising tip. It starts at screen centre, climbs by moveSpeed each frame for movetime
 * seconds at full opacity, then waits two seconds and fades out before destroying itself.
 * InitContent wraps the text every limitcount characters. In debug builds, OnGUI prints the
 * current rect position.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using DG.Tweening;

public class ui_tip_dataosha : MonoBehaviour {

    public RectTransform rectTrans;
    private float screenHeight;
    private float screenWidth;
    public float showSpeed;
    public float hideSpeed;
    public float ShowTimeRate;
    private float ShowTimer;
    /// <summary>
    /// Private and starting at 0, so the rise always begins from the object's first Update.
    /// </summary>
    float movetimer;
    public float movetime;
    public float moveSpeed;
    public int limitcount;
    float targetalpha = 1;
    bool flag = true;

    private CanvasGroup _canvasGroup;
    private Text tipText;
    private Image tipimage;
    // Use this for initialization
    void Awake()
    {
        tipimage = GetComponent<Image>();
        tipText = GetComponentInChildren<Text>();
        _canvasGroup = GetComponent<CanvasGroup>();
        // Integer division happens before the float store, so an odd height such as 1081 gives
        // 540.
        screenHeight = Screen.height / 2;
        screenWidth = Screen.width / 2;

        // Starts fully opaque, and targetalpha is 1, so the fade-in branch snaps straight to 1.
        _canvasGroup.alpha = 1;

    }

    // Use this for initialization
    void Start ()
    {
        // Set in Start after Awake has stored the half-screen values. rectTrans is public and not
        // assigned in this class, so it has to be set on the object.
        rectTrans.position = new Vector2(screenWidth, screenHeight);
    }
	
	// Update is called once per frame
	void Update ()
    {
        movetimer += Time.deltaTime;
        ShowTimer += Time.deltaTime;
        if (flag)
        {
            _canvasGroup.alpha = Mathf.Lerp(_canvasGroup.alpha, targetalpha, showSpeed * Time.deltaTime);
            if (Mathf.Abs(_canvasGroup.alpha - targetalpha) < 0.01f)
            {
                _canvasGroup.alpha = targetalpha;
            }
        }

        if (ShowTimer >= ShowTimeRate)
        {
            // ShowTimer wraps back to 0 every ShowTimeRate seconds.
            ShowTimer = 0;
        }
        if (movetimer < movetime)
        {
            // The move is per frame, not scaled by deltaTime, so the height gained in movetime
            // seconds depends on frame rate.
            transform.Translate(Vector3.up * moveSpeed);
        }

        if (movetimer >= movetime)
        {
            flag = false;

            // This branch runs every frame after movetime, starting another FadeUI each time until
            // the object is destroyed.
            StartCoroutine("FadeUI");
        }
    }
    public void InitContent(string content)
    {
        // For 12 characters with limitcount 5, row is 2 and remain is 2. A limitcount of 0 throws
        // DivideByZeroException.
        int row = content.Length / limitcount;
        int remain = content.Length % limitcount;
        tipText.text = HandleString(content, row, remain);
    }
    IEnumerator FadeUI()
    {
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
    string HandleString(string str, int _row, int _remain)
    {
        string str2 = string.Empty;
        // Full rows get a trailing newline and the leftover does not. With limitcount 5,
        // "abcdefghijkl" becomes "abcde\nfghij\nkl".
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
    public GUIStyle style;
    void OnGUI()
    {
        // Debug.isDebugBuild is true in the editor and in development builds, so release builds
        // draw no label.
        if (Debug.isDebugBuild)
            GUILayout.Label("rectposition: " + rectTrans.position, style);
    }
   
}
