/*
 * Shows a short-lived text tip. create instantiates the prefab from Resources, parents it under
 * UIManager's Canvas and sets its text, and Update destroys it once more than 0.8 seconds have
 * built up. It is created directly rather than through a context, so no static context field is
 * kept.
 */
using UnityEngine;
using UnityEngine.UI;

internal class ui_tip_daojishi : BaseUI {

    public ReloadingRoomAnimate _ReloadingRoomAnimate;

    public static UIType _ReloadingRoomUIType = new UIType("Prefabs/ui/ui_tip_daojishi");
   
    public Text _tipUIText;

    float m_time_add = 0;
    public static ui_tip_daojishi create(string tipstr)
    {
        // Resources.Load uses the UIType's _Path. SetParent with worldPositionStays false keeps
        // the prefab's local layout under the canvas.
        GameObject go = GameObject.Instantiate(Resources.Load<GameObject>(_ReloadingRoomUIType._Path)) as GameObject;
        go.transform.SetParent(Singleton<UIManager>.getMe().Canvas, false);
        ui_tip_daojishi ui = go.GetComponent<ui_tip_daojishi>();
        // The text is set right after instantiation, before the tip's first Update.
        ui.setString(tipstr);
        return ui;
    }


    public void setString(string str)
    {
        _tipUIText.text = str;
    }

    void Update()
    {
        m_time_add += Time.deltaTime;
        // The tip lasts about 0.8 seconds from its first Update, roughly 49 frames at 60 fps.
        if (m_time_add > 0.8f)
        {
            Destroy(gameObject);
            m_time_add = 0;
        }
    }

    public override void OnEnter(BaseContext context)
    {
        base.OnEnter(context);
    }

    public override void OnExit(BaseContext context)
    {
        base.OnExit(context);
    }

    public override void OnPause(BaseContext context)
    {
        base.OnPause(context);
    }

    public override void OnResume(BaseContext context)
    {
        base.OnResume(context);
    }
    public void OnDestroy()
    {
    }
}
