/*
 * Opens the reloading room UI once a collider named Hip has stayed inside this trigger for
 * _OpenTime seconds. Time builds up only while _CanOpen is true and resets when Hip leaves. After
 * opening, _CanOpen stays false until ReloadingRoomUI is destroyed.
 */
using UnityEngine;

public class ReloadingTrigger : MonoBehaviour 
{
    public float _Time = 0;
    public float _OpenTime = 2;
    public bool _CanOpen = true;

	// Use this for initialization
	void Start ()
    {

	}

	// Update is called once per frame
	void Update ()
    {
    }

    void OnTriggerStay(Collider other)
    {
        if (other.gameObject.name == "Hip")
        {
            CanOpenUI();

            if (_Time >= _OpenTime)
            {
                OpenReloadingRoomUI();
                _Time = 0;
                _CanOpen = false;
            }
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (other.gameObject.name == "Hip")
        {
            _Time = 0;
        }
    }

    public void OpenReloadingRoomUI()
    {
        UIManager.Instance.showUI(ReloadingRoomUI._ReloadingRoomUIContext);
    }

    public void CanOpenUI()
    {
        if (_CanOpen)
        {
            // deltaTime is added once per OnTriggerStay call; with the default of 2, the UI opens
            // after about 2 s of continuous stay.
            _Time += Time.deltaTime;
        }
    }
}
