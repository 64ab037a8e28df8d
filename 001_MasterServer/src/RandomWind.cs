/*
 * Each frame, pushes a sideways force driven by Perlin noise into every spring bone on the sibling
 * SpringManager, so hair or cloth drifts toward the side the character faces. The root's movement
 * and player components are looked up lazily, which covers both the normal and the 4v4 character
 * types. Running or jumping toward the facing side uses bigfactor; any other state uses
 * smallfactor. SpringManager then calls UpdateSpring in LateUpdate, after this Update, so the
 * bones use the force written here in the same frame.
 */
using UnityEngine;

/// <summary>
/// run左右时
/// </summary>

public class RandomWind : MonoBehaviour
{
    /// <summary>
    /// Same array object that SpringManager holds, so writing springForce here changes the bones
    /// that SpringManager updates.
    /// </summary>
    SpringBone[] springBones;
    C_Movement movement;
    C_Movement_4v4 movement4v4;
    public player player;
    public Player_4v4 player4v4;
    /// <summary>
    /// Nothing shown changes this; if it were false, force would stay zero and every bone would get
    /// zero force.
    /// </summary>
    bool isChecked = true;
    public float smallfactor = 0.10f;
    public float bigfactor = 0.3f;
    float factor;
    void Start()
    {
        springBones = GetComponent<SpringManager>().springBones;
        factor = smallfactor;
    }
    void Update()
    {
        // Each lookup is retried every frame while it is null, so a component added to the root
        // after Start is still picked up.
        if (movement == null)
        {
            movement = transform.root.GetComponent<C_Movement>();
        }
        if (movement4v4 == null)
        {
            movement4v4 = transform.root.GetComponent<C_Movement_4v4>();
        }
        if (player == null)
        {
            player = transform.root.GetComponent<player>();
        }
        if (player4v4 == null)
        {
            player4v4 = transform.root.GetComponent<Player_4v4>();
        }
        // Stays zero when no movement component is found, or when the character faces neither left
        // nor right.
        Vector3 force = Vector3.zero;
        if (isChecked)
        {
            if (movement != null)
            {
                if (movement.m_face == Face.left)
                {
                    // Facing and moving the same way uses the larger sway. For example, with noise
                    // 0.6 and bigfactor 0.3, x becomes -0.18, and with smallfactor 0.1 it becomes
                    // -0.06.
                    if (player.GetCurrentState() == e_play_State_type.e_AiType_run_left || player.GetCurrentState() == e_play_State_type.e_AiType_jump_left)
                    {
                        factor = bigfactor;
                    }
                    else
                    {
                        factor = smallfactor;
                    }
                    // The noise is sampled along time with y fixed at 0. It returns roughly 0 to
                    // 1, so the sign comes only from the facing direction.
                    force = new Vector3(-Mathf.PerlinNoise(Time.time, 0) * factor, 0, 0);
                }
                else if (movement.m_face == Face.right)
                {
                    if (player.GetCurrentState() == e_play_State_type.e_AiType_run_right || player.GetCurrentState() == e_play_State_type.e_AiType_jump_right)
                    {
                        factor = bigfactor;
                    }
                    else
                    {
                        factor = smallfactor;
                    }
                    force = new Vector3(Mathf.PerlinNoise(Time.time, 0) * factor, 0, 0);
                }
            }
            // If the root has both movement types, this branch runs second and its force replaces
            // the one set above.
            if (movement4v4 != null)
            {
                if (movement4v4.m_face == Face.left)
                {
                    if (player4v4.GetCurrentState() == e_play_State_type.e_AiType_run_left || player4v4.GetCurrentState() == e_play_State_type.e_AiType_jump_left)
                    {
                        factor = bigfactor;
                    }
                    else
                    {
                        factor = smallfactor;
                    }
                    force = new Vector3(-Mathf.PerlinNoise(Time.time, 0) * factor, 0, 0);
                }
                else if (movement4v4.m_face == Face.right)
                {
                    if (player4v4.GetCurrentState() == e_play_State_type.e_AiType_run_right || player4v4.GetCurrentState() == e_play_State_type.e_AiType_jump_right)
                    {
                        factor = bigfactor;
                    }
                    else
                    {
                        factor = smallfactor;
                    }
                    force = new Vector3(Mathf.PerlinNoise(Time.time, 0) * factor, 0, 0);
                }
            }
        }
        // Every bone gets the same force vector.
        for (int i = 0; i < springBones.Length; i++)
        {
            springBones[i].springForce = force;
        }
    }
}
