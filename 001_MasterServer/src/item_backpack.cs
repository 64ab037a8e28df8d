/*
 * Fills one backpack cell: it shows the count and loads the sprite from Resources at _imgpath, and
 * _name is not displayed.
 */
using UnityEngine;
using UnityEngine.UI;
public class item_backpack : MonoBehaviour
{
    public Text num;

    public Image img;

    public void SetUI(string _name, string _imgpath, int _num)
    {
        num.text = _num.ToString();
        img.sprite = Resources.Load<Sprite>(_imgpath);
    }
}
