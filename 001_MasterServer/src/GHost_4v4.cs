/*
 * Makes a fading copy of a player. DoBlik clones the player and RemoveComponent strips the clone
 * of behaviours and physics. Each renderer gets a copied material, and GhostChange fades that
 * material's alpha from 1 to 0 over m_lifeTime, then destroys the materials and the clone.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;


public class GHost_4v4 : MonoBehaviour
{

    /// <summary>
    /// Last material copy made. A renderer whose shared material already is this copy keeps it
    /// instead of getting another.
    /// </summary>
    Material m_ghostMaterial;
    public float m_lifeTime = 0.5f;

    /// <summary>
    /// Strips the clone so it neither runs scripts nor moves. Behaviours, joints, constant forces
    /// and rigidbodies are destroyed, while colliders are only disabled.
    /// </summary>
    public void RemoveComponent(Player_4v4 player)
    {
        Behaviour[] components = player.GetComponentsInChildren<Behaviour>();
        Collider[] cols = player.GetComponentsInChildren<Collider>();
        Rigidbody[] rigids = player.GetComponentsInChildren<Rigidbody>();
        Joint[] joints = player.GetComponentsInChildren<Joint>();
        ConstantForce[] constFor = player.GetComponentsInChildren<ConstantForce>();

        for (int i = 0; i < components.Length; i++)
        {
            Destroy(components[i]);
        }
        for (int i = 0; i < cols.Length; i++)
        {
            cols[i].enabled = false;
        }
        // Joints and ConstantForce require a Rigidbody, so they are removed before the
        // rigidbodies.
        for (int i = 0; i < joints.Length; i++)
        {
            Destroy(joints[i]);
        }
        for (int i = 0; i < constFor.Length; i++)
        {
            Destroy(constFor[i]);
        }
        for (int i = 0; i < rigids.Length; i++)
        {
            Destroy(rigids[i]);
        }

        // Destroy is deferred to the end of the frame, so this lookup can still find the GHost_4v4
        // queued above and remove its whole GameObject.
        GHost_4v4 checkGhost = player.GetComponentInChildren<GHost_4v4>();
        if (checkGhost)
        {
            Destroy(checkGhost.gameObject);
        }
    }
    public void DoBlik(Player_4v4 player)
    {
        // Instantiate without a position keeps the source's pose, so the copy appears exactly
        // where the player is.
        Player_4v4 temp = (Player_4v4)Instantiate(player);

        RemoveComponent(temp);
        Renderer[] rendererArray = temp.GetComponentsInChildren<Renderer>();
        List<Renderer> Renderers = new List<Renderer>(rendererArray);

        Renderers.ForEach(renderer => {
            if (m_ghostMaterial != renderer.sharedMaterial)
            {
                m_ghostMaterial = new Material(renderer.sharedMaterial);
            }
            renderer.material = m_ghostMaterial;
        });
        StartCoroutine(GhostChange(m_lifeTime, Renderers, temp.gameObject));
    }



    IEnumerator GhostChange(float t, List<Renderer> lRenderers, GameObject obj)
    {
        float time = 0f;
        while (time < t)
        {
            time += Time.deltaTime;
            // With t = 0.5, alpha is about 0.5 once 0.25 of elapsed frame time has built up, and 0
            // on the frame where time reaches t.
            float lerp = Mathf.Lerp(1, 0, time / t);
            lRenderers.ForEach(renderer =>
            {
                // _TintColor is preferred over _Color, and a material with neither is left opaque.
                if (renderer && renderer.sharedMaterial.HasProperty("_TintColor"))
                {
                    Color color = renderer.sharedMaterial.GetColor("_TintColor");
                    renderer.sharedMaterial.SetColor("_TintColor", new Color(color.r, color.g, color.b, lerp));
                }
                else if (renderer && renderer.sharedMaterial.HasProperty("_Color"))
                {
                    Color color = renderer.sharedMaterial.GetColor("_Color");
                    renderer.sharedMaterial.SetColor("_Color", new Color(color.r, color.g, color.b, lerp));
                }
            });
            yield return new WaitForEndOfFrame();

        }
        // These materials were created with new Material, so they are destroyed along with the
        // clone.
        lRenderers.ForEach(renderer => { if (renderer) Destroy(renderer.sharedMaterial); });
        Destroy(obj);
    }
}
