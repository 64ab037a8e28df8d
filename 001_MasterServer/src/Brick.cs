/*
 * A brick that, once touched on the server by a tagged object, bobs up and down for
 * m_StartfallTime seconds. It then gets a rigidbody, falls, and turns its collider into a trigger.
 * After m_fallTime more seconds it asks the server to destroy its network object and destroys
 * itself. flag, flag2 and m_fallSetupDone carry it through these phases across frames.
 */
using UnityEngine;

public class Brick : MonoBehaviour
{
    public float m_MoveSpeed;

    public float m_StartfallTime;
    private float m_StartfallTimer = 0;
    public float m_fallTime;
    private float m_fallTimer = 0;
    private Vector3 m_upPos, m_downPos, m_offect;
    private Vector3 m_targetPos;
    private bool flag = false;
    private bool flag2 = false;
    private bool m_fallSetupDone = false;
    private bool m_ChangeTarget = false;
    private BoxCollider m_box;

    // Use this for initialization
    void Start()
    {
        m_offect = new Vector3(0, 0.2f, 0);
        m_upPos = transform.position + m_offect;
        m_downPos = transform.position - m_offect;
        m_targetPos = m_downPos;
        m_box = GetComponent<BoxCollider>();
    }

    // Update is called once per frame
    void Update()
    {

        if (flag)
        {
            BrickAIMove();
            m_StartfallTimer += Time.deltaTime;
        }
        // Once reached, this block runs every frame; the null check keeps a second Rigidbody from
        // being added. With m_StartfallTime at 0 it fires on the first frame.
        if (m_StartfallTimer >= m_StartfallTime)
        {
            flag = false;
            Rigidbody rig = gameObject.GetComponent<Rigidbody>();

            if (rig == null)
            {
                gameObject.AddComponent<Rigidbody>();
            }
            Rigidbody curRigidbody = gameObject.GetComponent<Rigidbody>();
            // Rotation about Y and Z is frozen, so the brick can only tip about X as it falls.
            curRigidbody.constraints = RigidbodyConstraints.FreezeRotationY | RigidbodyConstraints.FreezeRotationZ;
            flag2 = true;
        }
        if (flag2)
        {
            m_fallTimer += Time.deltaTime;
            // Runs once: ExitPlayerCollision is added, and 0.1 s later the collider becomes a
            // trigger, so the brick falls through what is below it.
            if (!m_fallSetupDone)
            {
                m_fallSetupDone = true;
                gameObject.AddComponent<ExitPlayerCollision>();
                Invoke("SetTrigger", 0.1f);
            }
        }
        if (m_fallTimer >= m_fallTime)
        {
            NetworkSyncObject net = gameObject.GetComponent<NetworkSyncObject>();
            // A brick without a NetworkSyncObject stops here each frame and stays in the scene.
            if (!net)
            {
                return;
            }
            pClientMsgNetObjDestroy.getMe().SendObjDestroyMsgToPserver(net.m_Index, 0f);
            Destroy(gameObject, 0.3f);
            // Disabling the script stops Update, so the destroy message is sent only once.
            enabled = false;
        }
    }

    void OnCollisionEnter(Collision collision)
    {
        if (!CommonConstants.isServer)
        {
            return;
        }
        // Only the tags "Rigidbodys" and "Ground" start the bobbing.
        if (collision.collider.tag == "Rigidbodys" || collision.collider.tag == "Ground")
        {
            flag = true;
        }
    }

    void SetTrigger()
    {
        m_box.isTrigger = true;
    }

    /// <summary>
    /// Lerp moves a share of m_MoveSpeed × deltaTime of the remaining gap each frame; within 0.05
    /// of the target it switches between 0.2 above and 0.2 below the start.
    /// </summary>
    void BrickAIMove()
    {
        if (m_ChangeTarget)
        {
            m_targetPos = m_downPos;
        }
        else if (!m_ChangeTarget)
        {
            m_targetPos = m_upPos;
        }
        transform.position = Vector3.Lerp(transform.position, m_targetPos, m_MoveSpeed * Time.deltaTime);
        if (Vector3.Distance(transform.position, m_targetPos) <= 0.05f)
        {
            ChangeTarget();
        }
    }
    void ChangeTarget()
    {
        m_ChangeTarget = !m_ChangeTarget;
    }

}
