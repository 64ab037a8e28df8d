/*
 * Message popup UI with its animator wrapper. MessagerAnimate fires the OnEnter and OnExit
 * animator triggers. MessagerUI copies Messagerstr into its first child Text every frame, so
 * callers set the string, not the Text. On exit it destroys itself one second later.
 */
using UnityEngine;
using UnityEngine.UI;

public class MessagerAnimate : AnimateUI
{
    public MessagerAnimate()
    {
    }

    private void Start ()
    {
    }

    private void Update ()
    {
    }

    public override void OnEnter(BaseContext context)
    {
        _animator.SetTrigger ("OnEnter");
    }

    public override void OnExit(BaseContext context)
    {
        _animator.SetTrigger ("OnExit");
    }

    public override void OnPause(BaseContext context)
    {
    }
}

public class MessagerUI : BaseUI
{
    /// <summary>
    /// Prefab path the UI manager loads; the static context built from it is used to show this UI.
    /// </summary>
    public static UIType _MessagerUIType = new UIType ("Prefabs/MessagerUI");
    public static BaseContext _MessagerUIContext = new BaseContext (_MessagerUIType);

    public MessagerAnimate _MessagerAnimate;
    public Text MessagerText;
    public string  Messagerstr = string.Empty;
    // Use this for initialization
    void Start () 
    {
        MessagerText = this.gameObject.GetComponentInChildren<UnityEngine.UI.Text>();
    }
	
	// Update is called once per frame
	void Update () 
    {
        MessagerText.text = Messagerstr;
    }

    public override void OnEnter (BaseContext context)
    {
    }


    public override void OnExit(BaseContext context)
    {
        // DestroySelf is invoked by name after one second, so the object stays in the scene for
        // that second.
        Invoke("DestroySelf", 1f);
    }

    public override void OnPause (BaseContext context)
    {
        base.OnPause (context);
    }

    public override void OnResume (BaseContext context)
    {
    }
}
