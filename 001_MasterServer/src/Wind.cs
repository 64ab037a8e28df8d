/*
 * Fan that blows rigidbodies inside a box trigger along its local right axis, with a push that
 * fades with distance. On start it sizes the box. On the server it then subscribes to the scene's
 * state-sync event and, for timed fans, runs a coroutine that toggles between open and closed and
 * broadcasts each change. Open and Close switch the box, sound and particles locally.
 */
using UnityEngine;
using System.Collections;

public class Wind : MonoBehaviour
{
    public E_FanType _FanType;
    private float _Timer;
    public float _Size_x = 10.0f;
    public float _WindSize = 10;

    public float _OpenTime = 5.0f;
    public float _CloseTime = 5.0f;
    public BoxCollider _box = null;
    public ParticleSystem m_particleSystem;

    public SoundEffet m_Windsoundeffect;

    public float m_StartOpenTime;

    private bool _IsOpen;

    NetworkSyncObject m_NetworkSyncObject;

    void Start()
    {
        // Without a sync component, this logs an error and stops, skipping box sizing and all
        // server setup.
        m_NetworkSyncObject = this.GetComponent<NetworkSyncObject>();

        if (m_NetworkSyncObject == null)
        {
            Debug.LogError("该风机没有同步脚本:" + gameObject.transform.parent.name);
            return;
        }

        if (_box != null)
        {
            // Stretches the box from the fan's origin out to _Size_x along local x. For example, a
            // _Size_x of 10 gives center.x 5 and size.x 10.
            _box.center = new Vector3(_Size_x / 2.0f, _box.center.y, _box.center.z);
            _box.size = new Vector3(_Size_x, _box.size.y, _box.size.z);
        }

        // Only the server subscribes to state resync and runs the timer; clients only size the
        // box.
        if (!CommonConstants.isServer)
        {
            return;
        }

        pClientInitScene.getMe().oBJStateSync += StateSync;

        if(_FanType == E_FanType.eFanType_TimingOpen)
        {
            // Starting the timer at _OpenTime makes the first TimingFan call, after the start
            // delay, open the fan at once.
            _Timer = _OpenTime;
            StartCoroutine(TimingOpenOrClose());
        }
    }
    void Update()
    {
        
    }

    IEnumerator TimingOpenOrClose()
    {
        yield return new WaitForSeconds(m_StartOpenTime);
        while (true)
        {
            _Timer += Time.deltaTime;
            TimingFan();
            yield return null;
        }
    }


    void OnTriggerStay(Collider other)
    {
        // Trigger colliders are ignored, so only solid colliders get pushed.
        if (other.isTrigger)
            return;

        // The push falls off linearly with x distance from the parent. With a _Size_x of 10, an
        // object at distance 0 gets the full _WindSize, and one at distance 5 gets half.
        float dx = System.Math.Abs(other.transform.position.x - transform.parent.position.x);
        float _dx = _Size_x - dx;
        Rigidbody rigid = other.gameObject.GetComponent<Rigidbody>();
        if (!rigid)
        {
            return;
        }
        rigid.AddForce(transform.right.normalized * _WindSize * (_dx / _Size_x), ForceMode.Acceleration);
    }

    /// <summary>
    /// Flips _IsOpen and broadcasts the new state each time the open or closed period runs out,
    /// then restarts the timer. It does not call Open or Close itself.
    /// </summary>
    void TimingFan()
    {
        if (!_IsOpen)
        {
            if (_Timer >= _OpenTime)
            {
                pClientMsgOBjState.getMe().SendObjectState(eOBjState.eOBjState_WindOpenOrClose, m_NetworkSyncObject.m_Index, true);

                _Timer = 0;
                
                _IsOpen = true;
            }
        }
        else
        {
            if (_Timer >= _CloseTime)
            {
                pClientMsgOBjState.getMe().SendObjectState(eOBjState.eOBjState_WindOpenOrClose, m_NetworkSyncObject.m_Index, false);

                _Timer = 0;

                _IsOpen = false;
            }
        }
    }

    public void Open()
    {
        _box.enabled = true;
        //风声
        m_Windsoundeffect.PlaySound();
        m_particleSystem.Play();
    }

    public void Close()
    {
        _box.enabled = false;
        m_Windsoundeffect.StopSound();
        m_particleSystem.Stop();
    }

    void OnDestroy()
    {
        if (!CommonConstants.isServer)
        {
            return;
        }

        // Unsubscribes under the same server-only condition used for the subscribe in Start.
        pClientInitScene.getMe().oBJStateSync -= StateSync;
    }

    /// <summary>
    /// Resends the fan's current open or closed state whenever the scene's state-sync event fires.
    /// </summary>
    void StateSync()
    {
        if (_IsOpen)
        {
            pClientMsgOBjState.getMe().SendObjectState(eOBjState.eOBjState_WindOpenOrClose, m_NetworkSyncObject.m_Index, true);
        }
        else
        {
            pClientMsgOBjState.getMe().SendObjectState(eOBjState.eOBjState_WindOpenOrClose, m_NetworkSyncObject.m_Index, false);
        }
    }
}
