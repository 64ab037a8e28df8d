/*
 * A kill notice that rises to 85% of the screen height over two seconds with DOTween and then
 * destroys itself. settip colors the killer and victim names by team.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class tip4v4: MonoBehaviour
{
    //前一个击杀者
    public Text name1;

    //后一个被击杀者
    public Text name2;

    public Image img;

    public GameObject dixing;

    private RectTransform rect;

    private float hight;

    // Use this for initialization
    void Start ()
    {
        rect = transform as RectTransform;
        // For example, a screen 1080 pixels high gives a target y of 918.
        hight = Screen.height*0.85f;

        rect.DOMoveY(hight, 2.0f).OnComplete(destroy);
    }
   
    public void settip(Tipdata data)
    {
        // A killer named 场景元素 means a non-player kill. name1 is blanked, dixing is shown, and only
        // the victim's name is colored.
        if(data.jishazhe == "场景元素")
        {
            name1.text = string.Empty;
            dixing.SetActive(true);
            if(data.beijishateam == ETeam.红队)
            {
                name2.text = "<color=#FD1604FF>"+data.beijisha+"</color>";
            }
            else if(data.beijishateam == ETeam.蓝队)
            {
                name2.text = "<color=#0022FFFF>" + data.beijisha + "</color>";
            }
            return;
        }
        // The four branches cover every red/blue pair. A team outside 红队 and 蓝队 leaves both texts
        // unchanged.
        dixing.SetActive(false);
        if (data.jishateam == ETeam.红队 && data.beijishateam == ETeam.红队)
        {
            name1.text = "<color=#FD1604FF>" + data.jishazhe + "</color>";
            name2.text = "<color=#FD1604FF>" + data.beijisha + "</color>";
        }
        else if (data.jishateam == ETeam.蓝队 && data.beijishateam == ETeam.红队)
        {
            name1.text = "<color=#0022FFFF>" + data.jishazhe + "</color>";
            name2.text = "<color=#FD1604FF>" + data.beijisha + "</color>";
        }
        else if (data.jishateam == ETeam.红队 && data.beijishateam == ETeam.蓝队)
        {
            name1.text = "<color=#FD1604FF>" + data.jishazhe + "</color>";
            name2.text = "<color=#0022FFFF>" + data.beijisha + "</color>";
        }
        else if (data.jishateam == ETeam.蓝队 && data.beijishateam == ETeam.蓝队)
        {
            name1.text = "<color=#0022FFFF>" + data.jishazhe + "</color>";
            name2.text = "<color=#0022FFFF>" + data.beijisha + "</color>";
        }

    }

    /// <summary>
    /// Called by the tween's OnComplete.
    /// </summary>
    private void destroy()
    {
        Destroy(gameObject);
    }

}
