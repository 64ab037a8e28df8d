/*
 * Grows and shrinks the staff and its parent's capsule collider. While IsBo is true, each Update
 * lengthens the local Y scale and moves the staff forward along local Z by steps read from
 * ElongationCurve, and grows the capsule to match. Once the scale passes GoldHoopLength the flag
 * clears itself. With the flag off, the staff shrinks along ShortenCurve until it is within 0.1 of
 * its starting scale, and then Retract restores every value cached in Start.
 */
using UnityEngine;

public class GoldHoopAttack : MonoBehaviour
{
    /// <summary>
    /// Local Y scale beyond which extension stops on its own.
    /// </summary>
    public float GoldHoopLength = 4f;
    CapsuleCollider parentColl;
    Vector3 GoldHoop_CC_center;
    float GoldHoop_CC_Height;
    Vector3 localPos;
    Vector3 localScal;
    public AnimationCurve ElongationCurve;//伸长曲线  
    public AnimationCurve ShortenCurve;//收缩曲线  
    /// <summary>
    /// Curve positions advance by 0.1 per Update, not per second, and Elongation clamps them to 1,
    /// so a full curve sweep takes 10 frames.
    /// </summary>
    float ElongationFrequency;//伸长 频率  
    float ShortenFrequency;//收缩频率  
    float speed = 0.4f;
    bool isBo;//标记当前是否是伸长 
    public bool IsBo { get { return isBo; } set { isBo = value; } }

    void Start()
    {
        parentColl = transform.parent.GetComponent<CapsuleCollider>();
        GoldHoop_CC_center = parentColl.center;
        GoldHoop_CC_Height = parentColl.height;
        localPos = transform.localPosition;
        localScal = transform.localScale;
    }

    void Update()
    {
        // The cap is checked before the extension step, so the scale can overshoot GoldHoopLength
        // by at most one step.
        if (transform.localScale.y > GoldHoopLength)
        {
            isBo = false;
        }

        if (isBo == true)
        {
            ElongationFrequency += 0.1f;
            Elongation(ElongationFrequency, ElongationCurve, true);
        }
        else if (isBo == false)
        {
            if (transform.localScale.y > localScal.y)
            {
                ShortenFrequency += 0.1f;
                Elongation(ShortenFrequency, ShortenCurve, false);
                // Steps rarely land exactly on the start scale, so the staff snaps back once it is
                // within 0.1 of it.
                if (transform.localScale.y < localScal.y + 0.1f)
                {
                    Retract();
                }
            }
        }

    }



    /// <summary>
    /// Step = ±speed × curve(dds) × 2; a curve value of 0.5 gives 0.4 × 0.5 × 2 = 0.4. The Y scale
    /// and local Z move by the step, and the capsule height grows by twice the step while its
    /// centre Z moves by the step. The centre's X and Y are set to 0.
    /// </summary>
    void Elongation(float dds, AnimationCurve curve, bool bo)//伸长  dds:频率    curve收缩曲线或者伸长曲线                                                    
    {
        if (dds > 1) dds = 1;
        float Lengtn;
        if (bo == true)
        {
            Lengtn = speed * curve.Evaluate(dds) * 2f;
        }
        else
        {
            Lengtn = -speed * curve.Evaluate(dds) * 2f;
        }

        transform.localScale = (new Vector3(transform.localScale.x, transform.localScale.y + Lengtn, transform.localScale.z));
        transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y, transform.localPosition.z + Lengtn);

        parentColl.height = parentColl.height + Lengtn * 2;
        parentColl.center = new Vector3(0, 0, parentColl.center.z + Lengtn);

    }



    /// <summary>
    /// Restores the collider and transform values cached in Start and resets both curve positions,
    /// so the next thrust starts from the beginning of its curve.
    /// </summary>
    public void Retract()//自动回旋  
    {
        parentColl.center = GoldHoop_CC_center;
        parentColl.height = GoldHoop_CC_Height;
        transform.localPosition = localPos;
        transform.localScale = localScal;
        ShortenFrequency = 0f;
        ElongationFrequency = 0f;
    }


}
