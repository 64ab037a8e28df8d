/*
 * Wires three child buttons named "Button", "Button1" and "Button2" to the MapEditor. Each click
 * installs a callback that sets the sprite resource path the editor loads.
 */
using UnityEngine;
using UnityEngine.UI;



public delegate void ClickUIBtn_callBack();
class MapUI : MonoBehaviour
{
    Button m_button1;
    Button m_button2;
    Button m_button3;

    public MapEditor m_mapEditor; //编辑器

    void Start()
    {
        m_button1 = transform.Find("Button").GetComponent<Button>();
        m_button2 = transform.Find("Button1").GetComponent<Button>();
        m_button3 = transform.Find("Button2").GetComponent<Button>();
        m_button1.onClick.AddListener(onBtn1Click);
        m_button2.onClick.AddListener(onBtn2Click);
        m_button3.onClick.AddListener(onBtn3Click);
    }

    /// <summary>
    /// A click only selects the tool. The path itself changes when MapEditor invokes m_BtnCallBack
    /// at the next press in the scene.
    /// </summary>
    void onBtn1Click()
    {
        m_mapEditor.m_BtnCallBack = onBtn1Click_callback;
    }
    void onBtn2Click()
    {
        m_mapEditor.m_BtnCallBack = onBtn2Click_callback;
    }
    void onBtn3Click()
    {
        m_mapEditor.m_BtnCallBack = onBtn3Click_callback;
    }

    void onBtn1Click_callback()
    {
        m_mapEditor.m_loadimagePath = "Textures/scene/shamo/rock_5";
    }

    void onBtn2Click_callback()
    {
        m_mapEditor.m_loadimagePath = "Textures/scene/丛林/congling/mutiao04";
    }
    void onBtn3Click_callback()
    {
        m_mapEditor.m_loadimagePath = "Textures/scene/火山/方块02";
    }
}
