/*
 * Swaps this object's material to a highlight when SetRay is called, and Update restores the
 * normal material once the timer clears the flag.
 */
using UnityEngine;

public class RayTest : MonoBehaviour {
    public Material m_normalMaterial;
    public Material m_RayMaterial;
    MeshRenderer meshRenderer;

    bool setray;
	// Use this for initialization
	void Start () {
        meshRenderer = GetComponent<MeshRenderer>();
	}
	
	// Update is called once per frame
	void Update () {
        // While the flag is set, the highlight stays. On the first frame after the timer clears
        // it, the normal material is reassigned.
        if (setray) 
            return;
        meshRenderer.material = m_normalMaterial;
    }

    public void SetRay() {
        meshRenderer.material = m_RayMaterial;
        setray = true;
        Singleton<TimerMgr>.getMe().CreateTimer(new TimerHandler(() => {
            setray = false;
        }), 1, 1);
    }
}
