/*
 * Creates and switches between the two touch control UIs for one player: SlidingSceenController
 * and KeyController, both loaded as prefabs in the constructor. Init applies the saved mode from
 * DataMgr, and Update polls that setting, rebuilding the UI whenever it differs from the current
 * mode. Each init method destroys the other controller's object before instantiating its own under
 * the UI canvas. The OnEnable, OnDisable and OnDestroy methods take Unity lifecycle names but run
 * only when the owner calls them, since this class is not a MonoBehaviour.
 */
using UnityEngine;

public class MobileController
{
    // 操作模式
    public EControllerMode m_eControllerMode;

  
   

    public SlidingSceenController mslidingSceenController;
    public KeyController mkeyController;

    player m_player;

    SlidingSceenController mSlidingSceenControllerPrefab;
    KeyController mKeyControllerPrefab;

    /// <summary>
    /// Gates only Update's polling of the mode setting.
    /// </summary>
    public bool enabled = true;
    public MobileController(player player)
    {
        m_player = player;
    

        mslidingSceenController = null;
        mkeyController = null;


        mSlidingSceenControllerPrefab = Resources.Load<SlidingSceenController>("Prefabs/ui/SlidingSceenControllerUI");
        mKeyControllerPrefab = Resources.Load<KeyController>("Prefabs/ui/KeyControllerUI");
    }

    public void Init()
    {
        EControllerMode eControllerMode = DataMgr.getMe().m_Data.m_ControllerMode;
        ChangeControllerMode(eControllerMode);
    }
 
    public void Update()
    {
        if (!enabled)
        {
            return;
        }
        if (DataMgr.getMe().m_Data.m_ControllerMode != m_eControllerMode)
        {
            ChangeControllerMode(DataMgr.getMe().m_Data.m_ControllerMode);
        }

    }




    public void OnEnable()
    {
        if (mslidingSceenController)
        {
            mslidingSceenController.gameObject.SetActive(true);
        }
        if (mkeyController)
        {
            mkeyController.gameObject.SetActive(true);
        }
    }
    public void OnDisable()
    {
        if (mslidingSceenController)
        {
            mslidingSceenController.gameObject.SetActive(false);
        }
        if (mkeyController)
        {
            mkeyController.gameObject.SetActive(false);
        }
    }


    public void OnDestroy()
    {
        if (mslidingSceenController)
        {
            mslidingSceenController.Destroyjoystick();
            GameObject.Destroy(mslidingSceenController.gameObject);
        }

        if (mkeyController)
        {
            GameObject.Destroy(mkeyController.gameObject);
        }


    }
    /// <summary>
    /// 禁止安卓玩家移动功能
    /// </summary>
    public void CancelPlayerMoveAbility()
    {
        // Turning off the components stops their Update, so touch input no longer drives the
        // player.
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
    /// 恢复安卓玩家移动功能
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

    void ChangeControllerMode(EControllerMode eControllerMode)
    {
        // Returns without recording the mode. Update then still sees a mismatch and retries every
        // frame until control is possible.
        if (!m_player.canControl()||CommonConstants.isServer)
        {
            return;
        }
        m_eControllerMode = eControllerMode;
        if (m_eControllerMode == EControllerMode.e_slidingSceenController)
        {
            SlidingSceenControllerInit();
            return;
        }

        // A mode other than these two is recorded but creates no UI.
        if (m_eControllerMode == EControllerMode.e_KeyController)
        {
            KeyControllerInit();
            return;
        }

    }

    void SlidingSceenControllerInit()
    {
        if (mkeyController)
        {
            GameObject.Destroy(mkeyController.gameObject);
        }
        mslidingSceenController = GameObject.Instantiate(mSlidingSceenControllerPrefab, Singleton<UIManager>.getMe().Canvas);
        // As the first sibling under the canvas, it draws behind the other UI.
        mslidingSceenController.transform.SetAsFirstSibling();

        // Must be set before the instance's Start runs, which Unity calls after Instantiate
        // returns.
        mslidingSceenController.m_player = m_player;
    }


    void KeyControllerInit()
    {
        if (mslidingSceenController)
        {
            mslidingSceenController.Destroyjoystick();
            GameObject.Destroy(mslidingSceenController.gameObject);
        }
        mkeyController = GameObject.Instantiate(mKeyControllerPrefab, Singleton<UIManager>.getMe().Canvas);
        mkeyController.transform.SetAsFirstSibling();

        mkeyController.m_player = m_player;
    }
}
