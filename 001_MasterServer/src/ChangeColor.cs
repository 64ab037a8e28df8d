/*
 * Blinks the mesh's material between red and white, switching target every LightTime seconds. Each
 * frame lerps from the current colour by a growing fraction, reaching the target once Timecount
 * hits LightTime.
 */
using UnityEngine;

public class ChangeColor : MonoBehaviour
{
    [HideInInspector]
    public Material material;
    public float LightTime = 1;
    float Timecount;
    bool isLight;

    void Start()
    {
        material = GetComponent<MeshRenderer>().material;
    }

    void Update()
    {

        Timecount = Timecount + Time.deltaTime;
        if (isLight)
        {
            material.color = Color.Lerp(material.color, Color.white, Timecount / LightTime);
        }
        else
        {
            material.color = Color.Lerp(material.color, Color.red, Timecount / LightTime);
        }

        if (Timecount >= LightTime)
        {
            Timecount = 0;
            isLight = !isLight;
        }

    }
}
