/*
 * Streak banner that destroys itself three seconds after Start. Setstring binds its two texts and
 * sets the name and the streak text.
 */
using UnityEngine;
using UnityEngine.UI;

public class ui_4v4Evenskill : MonoBehaviour
{

    private Text m_info;

    private Text m_name;

    // Use this for initialization
    void Start()
    {
        Destroy(gameObject, 3.0f);
    }

    private void initui()
    {
        if (m_info == null)
        {
            m_info = transform.Find("info").GetComponent<Text>();
        }
        if (m_name == null)
        {
            m_name = transform.Find("name").GetComponent<Text>();
        }
    }

    public void Setstring(int _killnum,string name)
    {
        initui();
        m_name.text = name;

        // Counts 2 to 5 each have their own text. Any other value, including 0, 1 or 6 and above,
        // falls through to the last text.
        if (_killnum == 2)
            m_info.text = "锋芒毕露";
        else if (_killnum == 3)
            m_info.text = "势如破竹";
        else if (_killnum == 4)
            m_info.text = "横扫千军";
        else if (_killnum == 5)
            m_info.text = "所向披靡";
        else
            m_info.text = "举世无双";
    }
    
}
