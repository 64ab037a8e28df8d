/*
 * Makes fading after-images of a game object. Play starts a loop that clones the object every
 * interval seconds, strips the clone down to its renderers and gives them their own material
 * copies. Each clone runs its own fade coroutine that lowers the alpha of _TintColor or _Color
 * from 1 to 0 over the fadeout time, then destroys those materials and the clone. Stop ends only
 * the spawning loop held in m_coroutine; clones already made keep fading and remove themselves.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AfterImageComponent : MonoBehaviour
{
    private Material m_ghostMaterial;
    /// <summary>
    /// Handle of the spawning loop from the latest Play, which Stop ends.
    /// </summary>
    private Coroutine m_coroutine;

    public void Play(GameObject player,float interval,float fadeout){
        m_coroutine = StartCoroutine(DoAddImage(player, interval, fadeout));
    }
    public void Stop(){
        StopCoroutine(m_coroutine);
    }
    /// <summary>
    /// Loops until stopped; WaitForSeconds follows scaled game time, so the spawn rate changes with
    /// Time.timeScale.
    /// </summary>
    private IEnumerator DoAddImage(GameObject player, float interval , float fadeout){
        float startTime = Time.realtimeSinceStartup;
        while(true){
            DoBlik(player, fadeout);
            yield return new WaitForSeconds(interval);
        }
    }
    /// <summary>
    /// 清除无用组件
    /// </summary>
    /// <param name="player"></param>
    public void RemoveComponent(GameObject player)
    {
        #region 原生方法
        // Renderer is not a Behaviour, so the clone stays visible; Animator is one, so it is
        // removed and the clone keeps the pose it was copied in.
        Behaviour[] allBehaviour = player.GetComponentsInChildren<Behaviour>();
        Collider[] allCollider = player.GetComponentsInChildren<Collider>();
        Rigidbody[] allRigidbody = player.GetComponentsInChildren<Rigidbody>();
        Joint[] allJoint = player.GetComponentsInChildren<Joint>();
        ConstantForce[] allConstantforce = player.GetComponentsInChildren<ConstantForce>();

        for (int i = 0; i < allBehaviour.Length; i++)
        {
            Destroy(allBehaviour[i]);
        }
        // Colliders are disabled rather than destroyed, so the clone takes no part in collisions.
        for (int i = 0; i < allCollider.Length; i++)
        {
            allCollider[i].enabled = false;
        }
        // Joints and ConstantForce require a Rigidbody, so they are queued for destruction ahead
        // of the Rigidbodies.
        for (int i = 0; i < allJoint.Length; i++)
        {
            Destroy(allJoint[i]);
        }
        for (int i = 0; i < allConstantforce.Length; i++)
        {
            Destroy(allConstantforce[i]);
        }
        for (int i = 0; i < allRigidbody.Length; i++)
        {
            Destroy(allRigidbody[i]);
        }
        #endregion
    }
    /// <summary>
    /// m_lifeTime is the fade duration in seconds, handed on to GhostChange.
    /// </summary>
    public void DoBlik(GameObject player, float m_lifeTime)
    {
        //obj上添加的Image
        GameObject copy = Instantiate(player);
        RemoveComponent(copy);
        Renderer[] allRenderers = copy.GetComponentsInChildren<Renderer>();
        //将renderer转换成链表格式
        List<Renderer> lRenderers = new List<Renderer>(allRenderers);
        lRenderers.ForEach(renderer =>
        {
            // The clone's renderers start on the source object's materials; a renderer whose
            // material differs from the last copy gets a fresh copy, so the fade changes the copy
            // and not the source object's material.
            if (m_ghostMaterial != renderer.sharedMaterial)
            {
                m_ghostMaterial = new Material(renderer.sharedMaterial);
            }
            renderer.material = m_ghostMaterial;
        });
        StartCoroutine(GhostChange(m_lifeTime, lRenderers, copy));
    }

    IEnumerator GhostChange(float t, List<Renderer> lRenderers, GameObject obj)
    {
        // Example: with t = 0.5 and time at 0.25, fade = Lerp(1, 0, 0.5) = 0.5; once time reaches
        // t, fade is 0 and the loop ends.
        float time = 0;
        while (time < t)
        {
            time += Time.deltaTime;
            float fade = Mathf.Lerp(1, 0, time / t);
            lRenderers.ForEach(renderer =>
            {          
                // The renderer check skips renderers already destroyed; _TintColor wins over
                // _Color, and a material with neither keeps its alpha.
                if (renderer && renderer.sharedMaterial.HasProperty("_TintColor"))
                {
                    Color c = renderer.sharedMaterial.GetColor("_TintColor");
                    renderer.sharedMaterial.SetColor("_TintColor", new Color(c.r, c.g, c.b, fade));
                }
                else if (renderer && renderer.sharedMaterial.HasProperty("_Color"))
                {
                    Color c = renderer.sharedMaterial.GetColor("_Color");
                    renderer.sharedMaterial.SetColor("_Color", new Color(c.r, c.g, c.b, fade));
                }
            });
            // One fade step per rendered frame, advanced by Time.deltaTime.
            yield return new WaitForEndOfFrame();
        }
        //将创建的Image进行销毁
        lRenderers.ForEach(renderer =>
        {
            if (renderer)
            {
                Destroy(renderer.sharedMaterial);
            }
        });
        Destroy(obj);
    }
}
