/*
 * Keeps a floating tag above a character. Every frame the Spine arrow child is put back at its
 * starting offset from this object and clamped inside the main camera's view. SetHpAnimation picks
 * one of three looping arrow animations by health fraction. Start caches the animation state that
 * SetHpAnimation uses.
 */
using UnityEngine;
using Spine.Unity;
using Spine;

public class PlayerName : MonoBehaviour
{
    public TextMesh m_nametext;
    public SpriteRenderer m_Huangguan;
    public SkeletonAnimation skeletonAnimation;
    private AnimationState spineAnimationState;
    private Transform child;
    private Vector3 left_up;
    private Vector3 right_down;
    private Vector3 offest;
    string m_HighHpEvent = "jiantou_1";
    string m_MidHpEvent = "jiantou_2";
    string m_LowHpEvent = "jiantou_3";

    void Awake()
    {
        child = transform.Find("Spine GameObject (jiantou)");
        // The offset is measured only here, so the child must exist at Awake.
        offest = child.position - transform.position;
    }
    void Start()
    {
        this.spineAnimationState = this.skeletonAnimation.state;
    }

    void Update()
    {
        if (child == null)
        {
            child = transform.Find("Spine GameObject (jiantou)");
            // Clamping starts on the next frame after the child is found.
            return;
        }
        ClampPos();
    }

    public void SetHpAnimation(int curHp, int maxHp)
    {
        // With maxHp 100, curHp from 70 up plays the high animation, 30 to 69 the mid one, and
        // below 30 the low one. The name check keeps a playing loop from restarting.
        if (curHp >= 0.7 * maxHp && this.skeletonAnimation.AnimationName != m_HighHpEvent)
        {
            this.spineAnimationState.SetAnimation(0, m_HighHpEvent, true);
        }
        else if (curHp < 0.7 * maxHp && curHp >= 0.3 * maxHp && this.skeletonAnimation.AnimationName != m_MidHpEvent)
        {
            this.spineAnimationState.SetAnimation(0, m_MidHpEvent, true);
        }
        else if (curHp < 0.3 * maxHp && this.skeletonAnimation.AnimationName != m_LowHpEvent)
        {
            this.spineAnimationState.SetAnimation(0, m_LowHpEvent, true);
        }
    }

    void ClampPos()
    {
        //这是将玩家名字的位置定到人物的上方,碰到左右边界时限制其在边界内
        if (child != null)
        {
            // Recomputed every frame so the bounds follow the camera. Viewport (0,1) is the
            // top-left corner and (1,0) the bottom-right.
            left_up = Camera.main.ViewportToWorldPoint(new Vector3(0, 1, 0));
            right_down = Camera.main.ViewportToWorldPoint(new Vector3(1, 0, 0));
            // The child is reset to its unclamped spot first so clamping never accumulates.
            child.position = transform.position + offest;
            float x = Mathf.Clamp(child.position.x, left_up.x, right_down.x);
            // The upper bound sits 0.5 units below the top edge.
            float y = Mathf.Clamp(child.position.y, right_down.y, left_up.y - 0.5f);
            child.position = new Vector3(x, y, child.position.z);
        }
    }
}
