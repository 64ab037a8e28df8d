/*
 * On clients at play time, swaps an intact object for its prefractured chunks. Awake caches the
 * chunks, the FracturedObject and the renderer on the last child, and loads a sound clip. Start
 * then hides that renderer and removes FracturedObject. It also shows each chunk's renderer, gives
 * each chunk a SoundEffet with the clip, and removes its FracturedChunk component.
 */
using UnityEngine;
//碎碎片都放到那个坐标下 在编辑模式下  所以客户端运行只有碎片直接消除场景里的

public class FracturedObjectCustom : MonoBehaviour
{
    private FracturedObject m_fracturedObject;
    private FracturedChunk[] m_FracturedChunkObj;
    private MeshRenderer m_meshRenderer;
    private AudioClip IceSoundaudioClip;//音效
    private void Awake()
    {
        m_FracturedChunkObj = GetComponentsInChildren<FracturedChunk>();
        m_fracturedObject = GetComponent<FracturedObject>();
        // Assumes the intact mesh is on the last child.
        m_meshRenderer = transform.GetChild(transform.childCount - 1).GetComponent<MeshRenderer>();
        IceSoundaudioClip = Resources.Load<AudioClip>("Music/Scenes/冰破碎");
    }
	private void Start()
	{
        //场景中的
        if (!Application.isPlaying)
        {
            return;
        }
        if (CommonConstants.isServer)
        {
            return;
        }
        m_meshRenderer.enabled = false;
        //停止集中效果
        Destroy(m_fracturedObject);
        for (int i = 0; i < m_FracturedChunkObj.Length; i++)
        {
            MeshRenderer fracturedChunkMeshRederer = m_FracturedChunkObj[i].GetComponent<MeshRenderer>();
            fracturedChunkMeshRederer.enabled = true;
            SoundEffet m_FracturedChunkSoundEffet = m_FracturedChunkObj[i].gameObject.AddComponent<SoundEffet>();
            m_FracturedChunkSoundEffet.m_audioClip = IceSoundaudioClip;

            Destroy(m_FracturedChunkObj[i]);
        }


    }

}
