using UnityEngine;

public class Snow : MonoBehaviour
{
    private GameObject SnowDestroyEffect;
    // Use this for initialization
    void Start()
    {
        SnowDestroyEffect = Resources.Load<GameObject>("Prefabs/texiao/New/Effect/Prefabs/xuebaoza");
    }

    // Update is called once per frame
    void Update()
    {

    }
    void OnDestroy()
    {
        Instantiate(SnowDestroyEffect, transform.position, Quaternion.identity);
    }

}
