/*
 * Blinks _Fightingimg. Update adds each frame's delta to _time, and once it reaches _FlickerTime
 * (0.7 seconds by default) it resets _time and toggles the image between fully transparent and
 * opaque white.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

//闪动
public class Flicker : MonoBehaviour {


    public Image _Fightingimg;
    public float _time;
    private bool _isShow = true;
    public float _FlickerTime = 0.7f;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
        _time += Time.deltaTime;
        if (_isShow && _time >= _FlickerTime)
        {
            _time = 0;
            _isShow = false;
            _Fightingimg.color = new Color(_Fightingimg.color.r, _Fightingimg.color.g, _Fightingimg.color.b, 0);
        }
        else if (_isShow == false && _time >= _FlickerTime)
        {
            _time = 0;
            _isShow = true;
            // The visible phase sets pure white, not the earlier colour, so any tint is replaced
            // after the first blink.
            _Fightingimg.color = new Color(1, 1, 1, 1);
        }
	}
}
