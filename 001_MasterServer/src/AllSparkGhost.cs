/*
 * Preview marker for placing a spark. Each frame it casts rays from the m_rayTrans points: if
 * anything but itself is hit it shows m_NotdropMaterial and clears m_Candrop, otherwise it shows
 * m_CandropMaterial and sets it.
 */
using UnityEngine;

public class AllSparkGhost : MonoBehaviour {
    public Material m_CandropMaterial;
    public Material m_NotdropMaterial;
    public Transform[] m_rayTrans;
    [HideInInspector]
    public bool m_Candrop = false;
    MeshRenderer meshRenderer;
    void Start () {
        meshRenderer = transform.GetComponent<MeshRenderer>();
    }
	
	void Update () {
        DetectionRay();
    }
    void DetectionRay() // 出现碰撞代表不能投放
    {
        for (int i = 0; i < m_rayTrans.Length; i++)
        {
            if (m_rayTrans[i] == null)
            {
                continue;
            }
            Vector3 pos = m_rayTrans[i].position;
            Ray ray = new Ray(pos, Vector3.forward);
            RaycastHit hit;
            // Each ray runs 100 units along world +z against the layer mask 6400; null ray points
            // are skipped, and an empty array leaves placement allowed.
            if (Physics.Raycast(ray, out hit, 100f, 6400))
            {
                if (hit.transform == transform)
                {
                    continue;
                }
                meshRenderer.material = m_NotdropMaterial;
                m_Candrop = false;
                return;
            }
        }
        meshRenderer.material = m_CandropMaterial;
        m_Candrop = true;
    }
}
