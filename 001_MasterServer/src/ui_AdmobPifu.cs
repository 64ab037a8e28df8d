/*
 * Popup that lets the player watch ads of type E_AdmobType.Pifu, driven by counters read from the
 * scene's AdMobMgr on every frame. Each Update shows the total watch count in a text and a slider,
 * and switches between two preview image and video pairs by count range. It closes the popup once
 * the total reaches 45. It also gates the watch button on a 30-second wait since the stored watch
 * time, with a block once five watches are recorded. The static ShowOrHide and getMe share one
 * context for this prefab through UIManager and ContextManager.
 */
using System.Collections;
using DG.Tweening;
using System;
using UnityEngine;
using UnityEngine.UI;
//使用UGUI一定要加上命名空间;
using UnityEngine.Video;


public class ui_AdmobPifu : BaseUI
{
    public static UIType _ReloadingRoomUIType = new UIType("Prefabs/ui/ui_Admobpifu");
    public static BaseContext _ReloadingRoomUIContext = new BaseContext(_ReloadingRoomUIType);
    [HideInInspector]
    public ReloadingRoomAnimate _ReloadingRoomAnimate = null;

    public Image m_lufeiImg;
    public Image m_sunwukongImg;
    public VideoPlayer m_sunwukongMovie;
    public VideoPlayer m_lufeiMovie;
    public Text m_WitchCountText;

    public Slider m_slider;
    public Button m_MovieBtn;
    public Button m_PlayerAdmobBtn;
    public Button m_closebtn;
    public GameObject m_HidePlayerAdmob;
    public Text m_timetext;
    /// <summary>
    /// Copy of AdMobMgr's total watch count, refreshed every frame.
    /// </summary>
    int WitchCount = 0;
    /// <summary>
    /// True while the first preview pair is shown. It lets Changelufei and Changesunwukong act only
    /// when the shown pair actually changes.
    /// </summary>
    bool m_ischangelufei;
    VideoPlayer m_curVideoPlayer;

    public static void ShowOrHide(bool flag)
    {
        if (flag)
            Singleton<UIManager>.Instance.showUI(_ReloadingRoomUIContext);
        else
            Singleton<UIManager>.Instance.HideUI(_ReloadingRoomUIContext);

    }
    public static ui_AdmobPifu getMe()
    {
        // Returns null when this popup's context is not on the context stack, so callers must
        // check the result.
        if (!Singleton<ContextManager>.Instance._contextStack_Ex.ContainsKey(_ReloadingRoomUIContext))
        {
            return null;
        }
        GameObject obj = Singleton<UIManager>.Instance.GetSingleUI(_ReloadingRoomUIType);
        ui_AdmobPifu _ui_AdmobPifu = obj.GetComponent<ui_AdmobPifu>();
        return _ui_AdmobPifu;
    }

    public override void OnEnter(BaseContext context)
    {
        base.OnEnter(context);
    }

    public override void OnExit(BaseContext context)
    {
        base.OnExit(context);
    }

    public override void OnPause(BaseContext context)
    {
        base.OnPause(context);
    }

    public override void OnResume(BaseContext context)
    {
        base.OnResume(context);
    }

    void Start()
    {
        // Runs first so that m_curVideoPlayer is set before the movie button can be clicked.
        Changelufei();
        WitchCount = SingletonCurScene<AdMobMgr>.getMe().m_AdmobCountpifu.ALLWitchNum;
        m_MovieBtn.onClick.AddListener(PlayerMovie);
        m_PlayerAdmobBtn.onClick.AddListener(Show);
        m_closebtn.onClick.AddListener(Close);
    }

    private void Update()
    {
        DetectionWatchCount();
        DetectionTime();
    }

    void DetectionTime()
    {
        // Zero watches skips the wait entirely. Five or more keeps the button blocked whatever the
        // time.
        if (SingletonCurScene<AdMobMgr>.getMe().m_AdmobCountpifu.WitchNum == 0)
        {
            SetCanWitch();
            return;
        }
        if (SingletonCurScene<AdMobMgr>.getMe().m_AdmobCountpifu.WitchNum >= 5)
        {
            SetNotCanWitch();
            return;
        }
        // Both times are seconds since midnight. If now is earlier than the stored time, the day
        // has wrapped and 24 hours are added. Example: stored 23:59:50 gives 86390 and now
        // 00:00:10 gives 10, which becomes 86410, so 20 seconds have passed.
        int starttime = SingletonCurScene<AdMobMgr>.getMe().m_AdmobCountpifu.Hour * 3600 + SingletonCurScene<AdMobMgr>.getMe().m_AdmobCountpifu.Minute * 60 + SingletonCurScene<AdMobMgr>.getMe().m_AdmobCountpifu.Second;
        int endtime = System.DateTime.Now.Hour * 3600 + System.DateTime.Now.Minute * 60 + System.DateTime.Now.Second;
        if (endtime < starttime) endtime += 24 * 3600;

        if ((endtime - starttime) >= 30)
        {
            SetCanWitch();
        }
        else
        {
            SetNotCanWitch();
            // Seconds left of the 30-second wait. Example: 20 seconds elapsed shows 00:10.
            int time = starttime + 30 - endtime;
            m_timetext.text = "00:" + time.ToString("00");
        }
    }

    /// <summary>
    /// Holds the button's current state so that SetCanWitch and SetNotCanWitch touch the UI only on
    /// a change. It starts true, so a first SetCanWitch call does nothing.
    /// </summary>
    bool isactive = true;
    void SetCanWitch()
    {
        if (isactive) return;
        m_HidePlayerAdmob.SetActive(false);
        m_PlayerAdmobBtn.interactable = true;
        m_timetext.gameObject.SetActive(false);
        isactive = true;
    }

    void SetNotCanWitch()
    {
        if (!isactive) return;
        m_HidePlayerAdmob.SetActive(true);
        m_PlayerAdmobBtn.interactable = false;
        m_timetext.gameObject.SetActive(true);
        // Cleared on blocking. DetectionTime then writes the countdown while the wait is running;
        // after five watches the text stays empty.
        m_timetext.text = string.Empty;
        isactive = false;
    }

    void DetectionWatchCount()
    {
        WitchCount = SingletonCurScene<AdMobMgr>.getMe().m_AdmobCountpifu.ALLWitchNum;
        m_WitchCountText.text = WitchCount.ToString();
        m_slider.value = WitchCount;
        // Totals below 15 show the first pair, 15 to 44 show the second, and 45 or more hide the
        // popup.
        if (WitchCount < 15)
        {
            Changelufei();
        }
        else if (WitchCount >= 15 && WitchCount < 45)
        {
            Changesunwukong();
        }
        else
        {
            ShowOrHide(false);
        }
    }

    void Changelufei()
    {
        if (m_ischangelufei) return;
        m_lufeiMovie.gameObject.SetActive(true);
        m_lufeiImg.gameObject.SetActive(true);
        m_sunwukongMovie.gameObject.SetActive(false);
        m_sunwukongImg.gameObject.SetActive(false);
        m_ischangelufei = true;
        m_curVideoPlayer = m_lufeiMovie;
        // Halts any preview that is playing, so switching does not leave the hidden video running.
        Stop();
    }

    void Changesunwukong()
    {
        if (!m_ischangelufei) return;
        m_lufeiMovie.gameObject.SetActive(false);
        m_lufeiImg.gameObject.SetActive(false);
        m_sunwukongMovie.gameObject.SetActive(true);
        m_sunwukongImg.gameObject.SetActive(true);
        m_ischangelufei = false;
        m_curVideoPlayer = m_sunwukongMovie;
        Stop();
    }

    void PlayerMovie()
    {
        m_curVideoPlayer.Play();
        m_MovieBtn.gameObject.SetActive(false);
        // StopPlayer waits until playback ends, then resets the video and shows the movie button
        // again.
        StartCoroutine(StopPlayer());
    }

    void Show()
    {
        SingletonCurScene<AdMobMgr>.getMe().Show(E_AdmobType.Pifu);
    }

    void Close()
    {
        ShowOrHide(false);
    }

    /// <summary>
    /// Only a playing video is reset. It is stopped, prepared again and moved to frame 1.
    /// </summary>
    void Stop()
    {
        if (m_sunwukongMovie.isPlaying)
        {
            m_sunwukongMovie.Stop();
            m_sunwukongMovie.Prepare();
            m_sunwukongMovie.frame = 1;
        }
        if (m_lufeiMovie.isPlaying)
        {
            m_lufeiMovie.Stop();
            m_lufeiMovie.Prepare();
            m_lufeiMovie.frame = 1;
        }
    }

    IEnumerator StopPlayer()
    {
        while(m_curVideoPlayer.isPlaying)
        {
            yield return null;
        }
        Stop();
        m_MovieBtn.gameObject.SetActive(true);
    }

    private void OnDestroy()
    {
        // Halts any preview still playing when the popup is destroyed.
        Stop();
    }
}
