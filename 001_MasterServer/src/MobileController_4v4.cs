/*
 * Creates and swaps the on-screen control UI for the local player. Start loads the swipe-style and
 * key-style prefabs from Resources and builds the one matching the saved controller mode. Update
 * compares the saved mode with the active one each frame and rebuilds the UI on a change,
 * destroying the other style's instance. The instances are parented to the shared UI canvas, not
 * to the player, so OnDestroy removes them explicitly. Two further methods disable and re-enable
 * their input handling.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class MobileController_4v4 : MonoBehaviour
{
    [HideInInspector]
    public EControllerMode m_eControllerMode;//默认虚拟摇杆
    private Player_4v4 m_player;

    private SlidingSceenController_4v4 mSlidingSceenControllerPrefab;
    private KeyController_4v4 mKeyControllerPrefab;

    [HideInInspector]
    public SlidingSceenController_4v4 mslidingSceenController;
    [HideInInspector]
    public KeyController_4v4 mkeyController;

    private void Awake()
    {       
        mslidingSceenController = null;
        mkeyController = null;
    }

    void Start()
    {
        m_player = GetComponent<Player_4v4>();
        mSlidingSceenControllerPrefab = Resources.Load<SlidingSceenController_4v4>(
        "Prefabs/ui/SlidingSceenControllerUI_4v4");
        mKeyControllerPrefab = Resources.Load<KeyController_4v4>(
        "Prefabs/ui/KeyControllerUI_4v4");
        EControllerMode tt = DataMgr.getMe().m_Data.m_ControllerMode;
        ChangeControllerMode(tt);
    }

    void Update()
    {
        if (DataMgr.getMe().m_Data.m_ControllerMode != m_eControllerMode)
        {
            ChangeControllerMode(DataMgr.getMe().m_Data.m_ControllerMode);
        }
    }

    private void ChangeControllerMode(EControllerMode eControllerMode)
    {
        // For a non-controllable player, the mode is not recorded. If the saved mode differs from
        // the current value, Update calls this again every frame, and the UI is built once control
        // is granted.
        if (!m_player.canControl()) return;
        m_eControllerMode = eControllerMode;
        if (m_eControllerMode == EControllerMode.e_PhoneController)
        {
            SlidingSceenControllerInit();
        }
        else if (m_eControllerMode == EControllerMode.e_KeyController)
        {
            KeyControllerInit();
        }
    }

    private void SlidingSceenControllerInit()
    {
        if (mkeyController)
        {           
            Destroy(mkeyController.gameObject);
        }
        // The new UI goes first among the canvas children, so other UI elements draw over it.
        mslidingSceenController = Instantiate(mSlidingSceenControllerPrefab, Singleton<UIManager>.getMe().Canvas);
        mslidingSceenController.transform.SetAsFirstSibling();
        mslidingSceenController.m_player = m_player;
    }

    private void KeyControllerInit()
    {
        if (mslidingSceenController)
        {
            // The sliding controller's joystick is destroyed before its object is removed.
            mslidingSceenController.Destroyjoystick();
            Destroy(mslidingSceenController.gameObject);
        }
        mkeyController = Instantiate(mKeyControllerPrefab, Singleton<UIManager>.getMe().Canvas);
        mkeyController.transform.SetAsFirstSibling();
        mkeyController.m_player = m_player;
    }

    /// <summary>
    /// Disabling the components stops their Update, so input no longer reaches the player. The
    /// sliding controller's joystick is also destroyed.
    /// </summary>
    public void CancelPlayerMoveAbility()
    {
        if (mslidingSceenController)
        {
            mslidingSceenController.Destroyjoystick();            
            mslidingSceenController.enabled = false;
        }
        if (mkeyController)
        {
            mkeyController.enabled = false;
        }
    }

    /// <summary>
    /// Only sets enabled back to true on whichever controllers still exist.
    /// </summary>
    public void SetPlayerMoveAbility()
    {
        if (mslidingSceenController)
        {           
            mslidingSceenController.enabled = true;
        }
        if (mkeyController)
        {
            mkeyController.enabled = true;
        }
    }

    /// <summary>
    /// The instances live under the canvas and are not children of this object, so they would
    /// outlive the player without this cleanup.
    /// </summary>
    private void OnDestroy()
    {
        if (mslidingSceenController)
        {
            mslidingSceenController.Destroyjoystick();
            Destroy(mslidingSceenController.gameObject);
        }
        if (mkeyController)
        {
            Destroy(mkeyController.gameObject);
        }
    }
}
