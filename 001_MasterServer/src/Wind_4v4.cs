/*
 * Fan without a timer or network sync: it opens on start, sizes its box trigger, and pushes
 * rigidbodies inside along its local right axis.
 */
using UnityEngine;

public class Wind_4v4 : MonoBehaviour
{
    public float _Size_x = 10;
    public float _WindSize = 10;
    public BoxCollider _box = null;
    public ParticleSystem m_particleSystem;
    public SoundEffet m_Windsoundeffect;
    void Start()
    {
        // Open runs before the box null check, so sound and particles start even when no box is
        // assigned.
        Open();
        if (_box == null)
        {
            return;
        }
        // Box spans 0 to _Size_x on local x, the same as in Wind.
        _box.center = new Vector3(_Size_x / 2, _box.center.y, _box.center.z);
        _box.size = new Vector3(_Size_x, _box.size.y, _box.size.z);
    }

    void OnTriggerStay(Collider other)
    {
        // Unlike Wind, trigger colliders are not filtered out here. The push scales linearly from
        // full strength at the parent's x position down toward zero at _Size_x.
        float dx = System.Math.Abs(other.transform.position.x - transform.parent.position.x);
        float _dx = _Size_x - dx;
        Rigidbody rigid = other.gameObject.GetComponent<Rigidbody>();
        if (!rigid)
        {
            return;
        }
        rigid.AddForce(transform.right.normalized * _WindSize * (_dx / _Size_x), ForceMode.Acceleration);
    }

    public void Open()
    {
        if (_box != null)
        {
            _box.enabled = true;
        }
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
}
