/*
 * A spring pad. Update keeps m_Tanhuang level with this object's y, and positions and stretches
 * m_Point between the pad's bottom and m_fixpoint to show compression. While a player's
 * "Rigidbodys"-tagged collider touches the pad, it pushes all of that player's rigidbodies away
 * from m_fixpoint once every m_triggerTime seconds of contact. The push happens only if every body
 * part is above the pad.
 */
using UnityEngine;

public class Sprint : MonoBehaviour
{
    public GameObject m_fixpoint;

    public GameObject m_Tanhuang;
    public GameObject m_Point;

    public float m_SpriteForce;


    private float m_timer;

    private float m_triggerTime = 0.2f;

    private bool m_CanTrigger;

    private float m_MaxDistance;
    private float m_Curdistance;

    private Vector3 mid;
    // Use this for initialization
    void Start()
    {
        // The rest length: the distance to the fix point minus half the box collider's scaled
        // height, measured once at Start.
        m_MaxDistance = Vector3.Distance(m_fixpoint.transform.position, transform.position) - GetComponent<BoxCollider>().size.y / 2 * transform.localScale.y;
    }

    // Update is called once per frame
    void Update()
    {
        m_Tanhuang.transform.position = new Vector3(m_Tanhuang.transform.position.x, transform.position.y, m_Tanhuang.transform.position.z);

        mid = (new Vector3(transform.position.x, transform.position.y - GetComponent<BoxCollider>().size.y / 2 * transform.localScale.y, transform.position.z) + m_fixpoint.transform.position) / 2;

        m_Point.transform.position = new Vector3(m_Point.transform.position.x, mid.y, m_Point.transform.position.z);

        m_Curdistance = Vector3.Distance(m_fixpoint.transform.position, transform.position) - GetComponent<BoxCollider>().size.y / 2 * transform.localScale.y;
        // The height scale is current length over rest length, halved. It is 0.5 at rest and 0.25
        // when compressed to half length.
        m_Point.transform.localScale = new Vector3(m_Point.transform.localScale.x, m_Curdistance/m_MaxDistance/2f, m_Point.transform.localScale.z);
       
    }
    void OnCollisionStay(Collision collision)
    {
        Vector3 vector = (transform.position - m_fixpoint.transform.position).normalized;

        

        if (collision.collider.tag != "Rigidbodys")//玩家脚下的collider
        {
            return;

        }

       
        // Adds one fixed step per contact callback and resets only after a push, so several tagged
        // colliders touching at once make it advance faster.
        m_timer += Time.fixedDeltaTime;

        Rigidbody[] m_hipRig = collision.collider.transform.root.GetComponentsInChildren<Rigidbody>();

         if (m_timer >= m_triggerTime&& CanJump(m_hipRig))
        {
            foreach (var item in m_hipRig)
            {
                // The force is divided by the current distance to m_fixpoint, so a more compressed
                // spring pushes harder. For example, a force of 1000 with a 0.02 s step at
                // distance 2 gives an acceleration of 10.
                item.AddForce((vector) * m_SpriteForce * Time.fixedDeltaTime / Vector3.Distance(m_fixpoint.transform.position, transform.position), ForceMode.Acceleration);
            }


            m_timer = 0;
        }
        else
        {
            return;
        }


    }

    private bool CanJump(Rigidbody[] rigs)
    {
        foreach (var body in rigs)
        {
            // Any part at or below the pad's centre blocks the push.
            if (body.transform.position.y <= this.transform.position.y)
            {
                return false;
            }
        }
        return true;
    }
}
