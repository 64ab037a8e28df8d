using UnityEngine;

public class CollisionText : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnCollisionEnter(Collision collision)
    {
        ContactPoint[] points = collision.contacts;
        foreach (ContactPoint p in points)
        {
            Debug.Log(transform.name + ":" + p.otherCollider.name);
        }
    }


}
