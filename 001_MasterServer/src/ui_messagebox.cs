/*
 * A two-button message box. Start binds the ok and cansel buttons found by scene path. setCallbck
 * stores one delegate for each button, and setString writes two texts into the str and str1
 * labels. A click calls the matching delegate with an empty string, or does nothing if no delegate
 * is set. The handlers read the fields at click time, so callbacks may be set before or after
 * Start.
 */
using UnityEngine;

public class ui_messagebox : MonoBehaviour
{

    /// <summary>
    /// Shared by both buttons; the handlers here always pass string.Empty.
    /// </summary>
    public delegate void ProcessDelegate_messagebox(string log);

    ProcessDelegate_messagebox m_process_ok;
    ProcessDelegate_messagebox m_process_cansel;

    void Awake()
    {
        
    }

    public void PlayBoxAnimation()
    {
    }
    // Use this for initialization
    void Start()
    {
        GameObject okobj = GameObject.Find("Canvas/ui_messagebox/ok");
        UnityEngine.UI.Button btnok = okobj.GetComponent<UnityEngine.UI.Button>();
        btnok.onClick.AddListener(onok);

        GameObject canselobj = GameObject.Find("Canvas/ui_messagebox/cansel");
        UnityEngine.UI.Button btncansel = canselobj.GetComponent<UnityEngine.UI.Button>();
        btncansel.onClick.AddListener(oncansel);
    }

    /// <summary>
    /// Calling again replaces both delegates; passing null makes that button do nothing.
    /// </summary>
    public void setCallbck(ProcessDelegate_messagebox process_ok, ProcessDelegate_messagebox process_cansel)
    {
        m_process_ok = process_ok;
        m_process_cansel = process_cansel;
    }

    public void setString(string str , string str1)
    {
        // These are the two text labels, not the buttons; str goes to the str label and str1 to
        // the str1 label.
        GameObject okobj1 = GameObject.Find("Canvas/ui_messagebox/str");
        GameObject canselobj1 = GameObject.Find("Canvas/ui_messagebox/str1");

        UnityEngine.UI.Text text = okobj1.GetComponent<UnityEngine.UI.Text>();

        text.text = str;

        UnityEngine.UI.Text text1 = canselobj1.GetComponent<UnityEngine.UI.Text>();

        text1.text = str1;
    }

    public void oncansel()
    {
        if (m_process_cansel != null)
        {
            m_process_cansel(string.Empty);
        }
    }

    public void onok()
    {
        if (m_process_ok != null)
        {
			
            m_process_ok(string.Empty);
        }
    }

    // Update is called once per frame
    void Update()
    {
    }
}
