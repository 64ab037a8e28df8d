/*
 * Wires the lobby screen's create and join buttons, found by scene path in Start, to handlers.
 * Both handlers call LoginServerMgr.pipei and differ only in the text they log.
 */
using UnityEngine;

public class ui_loginlobby : MonoBehaviour
{
    void Awake()
    {

    }

    // Use this for initialization
    void Start()
    {
        // GameObject.Find skips inactive objects, so both buttons must be active and at these
        // exact paths when Start runs.
        GameObject btnjointlobbyobj = GameObject.Find("Canvas/ui_loginlobby/createlobby");
        UnityEngine.UI.Button btn = btnjointlobbyobj.GetComponent<UnityEngine.UI.Button>();
        btn.onClick.AddListener(oncreatelobby);

        GameObject btnjointlobbyobj1 = GameObject.Find("Canvas/ui_loginlobby/jointlobby");
        UnityEngine.UI.Button btn1 = btnjointlobbyobj1.GetComponent<UnityEngine.UI.Button>();
        btn1.onClick.AddListener(onjointlobby);
    }
    public void oncreatelobby()
    {

        LoginServerMgr.getMe().pipei();
        logMgr.log("oncreatelobby");
    }
    
    public void onjointlobby()
    {
        LoginServerMgr.getMe().pipei();
        logMgr.log("onjointlobby");
    }
    // Update is called once per frame
    void Update()
    {
        
       
    }
}
