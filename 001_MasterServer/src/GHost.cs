/*
 * Spawns a fading afterimage of a player on clients. DoBlik clones the player, RemoveComponent
 * strips the clone down to its renderers so it stays still, cannot collide and runs no scripts,
 * and the GhostChange coroutine fades the clone's material alpha from 1 to 0 over m_lifeTime
 * seconds before destroying it. Server builds skip the effect entirely.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GHost : MonoBehaviour
{
    /// <summary>
    /// Holds the latest material copy made in DoBlik; a renderer gets a fresh copy whenever its
    /// current material is not this one.
    /// </summary>
    Material m_ghostMaterial;
    /// <summary>
    /// Seconds the afterimage takes to fade from full to zero alpha before it is destroyed.
    /// </summary>
    public float m_lifeTime = 0.5f;

    /// <summary>
    /// Behaviours are destroyed and colliders only disabled. Joints and ConstantForce components,
    /// which require a Rigidbody, are queued for destruction before the rigidbodies themselves.
    /// </summary>
    public void RemoveComponent(player player)
    {
        Behaviour[] behaviours = player.GetComponentsInChildren<Behaviour>();

        Collider[] colliders = player.GetComponentsInChildren<Collider>();
        Rigidbody[] rigidbodys = player.GetComponentsInChildren<Rigidbody>();
        Joint[] joints = player.GetComponentsInChildren<Joint>();
        ConstantForce[] constantForces = player.GetComponentsInChildren<ConstantForce>();


        for (int i = 0; i < behaviours.Length; i++)
        {
            GameObject.Destroy(behaviours[i]);
        }

        for (int i = 0; i < colliders.Length; i++)
        {
            colliders[i].enabled = false;
        }

        for (int i = 0; i < joints.Length; i++)
        {
            GameObject.Destroy(joints[i]);
        }

        for (int i = 0; i < constantForces.Length; i++)
        {
            GameObject.Destroy(constantForces[i]);
        }

        for (int i = 0; i < rigidbodys.Length; i++)
        {
            GameObject.Destroy(rigidbodys[i]);
        }

        // Removes any GHost in the clone's hierarchy by destroying its whole child object, so the
        // afterimage carries no copy of this spawner.
        GHost gHost = player.GetComponentInChildren<GHost>();

        if (gHost)
        {
            GameObject.Destroy(gHost.gameObject);
        }

    }

    public void DoBlik(player player)
    {
        if (CommonConstants.isServer) return;

        // Clones the whole player hierarchy in its current pose to serve as the afterimage.
        player m_player = Instantiate(player);

        RemoveComponent(m_player);

        Renderer[] renderers = m_player.GetComponentsInChildren<Renderer>();
        List<Renderer> lRenderers = new List<Renderer>(renderers);
        lRenderers.ForEach(delegate (Renderer renderer)
        {
            if (m_ghostMaterial != renderer.sharedMaterial)
            {
                m_ghostMaterial = new Material(renderer.sharedMaterial);
            }
            renderer.material = m_ghostMaterial;
        }

        );
        StartCoroutine(GhostChange(m_lifeTime, lRenderers, m_player.gameObject));
    }


    /// <summary>
    /// Example: with t = 0.5, after 0.25 s the alpha is Lerp(1, 0, 0.5) = 0.5. On the last frame
    /// time/t can pass 1, and Lerp clamps that to 0. Renderers destroyed meanwhile are skipped by
    /// the null checks, and _TintColor wins over _Color when a material has both.
    /// </summary>
    IEnumerator GhostChange(float t, List<Renderer> lRenderers, GameObject obj)
    {
        float time = 0.0f;

        while (time < t)
        {
            time += Time.deltaTime;

            float v = Mathf.Lerp(1f, 0f, time / t);

            lRenderers.ForEach(delegate (Renderer renderer)
            {
                if (renderer && renderer.sharedMaterial.HasProperty("_TintColor"))
                {
                    Color color = renderer.sharedMaterial.GetColor("_TintColor");
                    renderer.sharedMaterial.SetColor("_TintColor", new Color(color.r, color.g, color.b, v));
                }
                else if (renderer && renderer.sharedMaterial.HasProperty("_Color"))
                {
                    Color color = renderer.sharedMaterial.GetColor("_Color");
                    renderer.sharedMaterial.SetColor("_Color", new Color(color.r, color.g, color.b, v));
                }
            }
            );

            yield return new WaitForEndOfFrame();
        }

        // Runs only after the loop ends, so the clone is removed once its alpha has reached 0.
        lRenderers.ForEach(delegate (Renderer renderer)
        {
            if (renderer)
            {
                GameObject.Destroy(renderer.sharedMaterial);
            }
        }
        );
        GameObject.Destroy(obj);

    }

}
