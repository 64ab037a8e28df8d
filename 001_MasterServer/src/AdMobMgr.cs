/*
 * Wraps the TGSDK rewarded-video SDK for the current scene and keeps per-day watch records for the
 * gold and skin rewards. Start loads the records, sets the ids and initializes the SDK, then
 * registers callbacks and preloads an ad. Show remembers the requested reward type and plays an ad
 * if one is ready; otherwise it preloads and tells the player to wait. When an ad closes with an
 * award, ui_MainScene is told to grant the reward for the stored type. Update reruns InitCount
 * every frame, so the daily counts roll over at midnight, and the Save methods bump and persist
 * the counters through DataMgr.
 */
using UnityEngine;
using Together;
using GoogleMobileAds.Api;
public class AdMobMgr : SingletonCurScene<AdMobMgr>
{

    /// <summary>
    /// applicationIdentifier
    /// </summary>
    string appId = "unexpected_platform";
    /// <summary>
    /// AdUnitId
    /// </summary>
    string adUnitId = "unexpected_platform";

    string youmobappId = "unexpected_platform";
    string youmobadUnitId = "unexpected_platform";

    RewardBasedVideoAd rewardBasedVideo;

    /// <summary>
    /// Reward type of the ad last started by Show, read when the ad closes to decide which reward
    /// to grant.
    /// </summary>
    private E_AdmobType m_admobType;
    /// <summary>
    /// Set by HandleRewardBasedVideoRewarded and consumed by HandleRewardBasedVideoClosed, so a
    /// reward is granted only when the rewarded event comes before the close.
    /// </summary>
    private bool isgetReward = false;

    /// <summary>
    /// 每天领取次数
    /// </summary>
    public AdmobCount m_AdmobCountGold, m_AdmobCountpifu;

    public void Start()
    {
        InitCount();
        Init();
        InitrewardBasedVideo();
    }


    void Update()
    {
        // Re-reads the saved records each frame, so a day change resets the daily counts while the
        // scene stays open.
        InitCount();
    }

    /// <summary>
    /// The SDK is initialized with youmobappId, and youmobadUnitId is the id Show checks and plays.
    /// appId and adUnitId are read from game config.
    /// </summary>
    void Init()
    {
        youmobappId = "YOUR_YOMOB_APP_ID";
        youmobadUnitId = "YOUR_YOMOB_AD_UNIT_ID";
        appId = GameConfigMgr.GetString(GameConfigMgr.getMe().m_gameConfig.m_AndroiddMobAppId);
        adUnitId = GameConfigMgr.GetString(GameConfigMgr.getMe().m_gameConfig.m_AndroidAdMobAdUnitId);
        Together.TGSDK.Initialize(youmobappId);
    }

    void InitrewardBasedVideo()
    {
        // Callbacks are assigned before the first preload, so load and show results reach this
        // object.
        Together.TGSDK.PreloadAdSuccessCallback = OnPreloadAdSuccess;
        Together.TGSDK.PreloadAdFailedCallback = OnPreloadAdFailed;
        Together.TGSDK.AwardVideoLoadedCallback = OnAwardVideoLoadedCallback;
        Together.TGSDK.AdShowSuccessCallback = OnAdShowSuccess;
        Together.TGSDK.AdShowFailedCallback = OnAdShowFailed;
        Together.TGSDK.AdCloseCallback = OnAdClose;
        Together.TGSDK.AdClickCallback = OnAdClick;

       

        LoadrewardBasedVideo();
    }

    void LoadrewardBasedVideo()
    {
        TGSDK.PreloadAd();
    }

    /// <summary>
    /// The reward type is stored only when an ad is actually shown, so a failed attempt leaves the
    /// previous type in place.
    /// </summary>
    public void Show(E_AdmobType e_AdmobType)
    {
       
        if (TGSDK.CouldShowAd(youmobadUnitId))
        {
            m_admobType = e_AdmobType;
            TGSDK.ShowAd(youmobadUnitId);
        }

        else
        {
            // Nothing is ready yet: start another preload and tell the player the video is still
            // loading.
            LoadrewardBasedVideo();
            ui_messageBox2.getMe().setString("视频正在加载,请稍候再试");
        }

    }

    public void HandleRewardBasedVideoLoaded(object sender, System.EventArgs args)
    {
        logMgr.log("HandleRewardBasedVideoLoaded event received");
    }

    public void HandleRewardBasedVideoFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
        logMgr.log(
                  "HandleRewardBasedVideoFailedToLoad event received with message: "
                                   + args.Message);
    }

    public void HandleRewardBasedVideoOpened(object sender, System.EventArgs args)
    {
        logMgr.log("HandleRewardBasedVideoOpened event received");
    }

    public void HandleRewardBasedVideoStarted(object sender, System.EventArgs args)
    {
        logMgr.log("HandleRewardBasedVideoStarted event received");
    }

    /// <summary>
    /// Only records that a reward arrived. The type and amount are logged, not used.
    /// </summary>
    public void HandleRewardBasedVideoRewarded(object sender, Reward args)
    {
        string type = args.Type;
        double amount = args.Amount;
        logMgr.log(
                "HandleRewardBasedVideoRewarded event received for "
                            + amount.ToString() + " " + type);

        isgetReward = true;

    }

    public void HandleRewardBasedVideoClosed(object sender, System.EventArgs args)
    {
        // Preloads the next ad first, so one is being prepared whether or not this one paid out.
        LoadrewardBasedVideo();
        logMgr.log("HandleRewardBasedVideoClosed event received");

        // Without a prior rewarded event nothing is granted. The flag is cleared before granting,
        // so a later close cannot reward twice.
        if(!isgetReward)
        {
            return;
        }
        isgetReward = false;
        ui_MainScene.getMe().GetAdmobReward(m_admobType);

    }

    public void HandleRewardBasedVideoLeftApplication(object sender, System.EventArgs args)
    {
        logMgr.log("HandleRewardBasedVideoLeftApplication event received");
    }

    #region 有米
    public void OnPreloadAdSuccess(string ret)
    {
        logMgr.log("广告配置数据获取成功" + ret);

    }
    public void OnPreloadAdFailed(string error)
    {
        logMgr.log("广告配置数据获取失败" + error);

    }

    public void OnAwardVideoLoadedCallback(string ret)
    {
        logMgr.log("奖励视频广告已经准备好" + ret);

    }

    public void OnAdShowSuccess(string scene, string name)
    {
        logMgr.log("广告成功开始播放回调 " + scene);

    }

    public void OnAdShowFailed(string scene, string name, string error)
    {
        logMgr.log("广告播放失败回调 " + scene + "错误日志：" + error);

    }

    public void OnAdClose(string scene, string name, bool award)
    {
        logMgr.log("广告关闭 ");
        // Starts the next preload at once, so a later Show can find a ready ad.
        LoadrewardBasedVideo();

        // The SDK reports whether the viewer earned the award; only then is the reward granted for
        // the type stored by Show.
        if (!award)
        {
            return;
        }
        ui_MainScene.getMe().GetAdmobReward(m_admobType);

    }
    public void OnAdClick(string scene, string name)
    {
        logMgr.log("广告被用户点击的回调：" + scene);
    }

    #endregion
    #region 广告领取记录

    /// <summary>
    /// Copies both records from DataMgr's data. When a record's year, month or day differs from
    /// today, the record is stamped with the current time and its daily WitchNum is zeroed.
    /// ALLWitchNum is left untouched, so lifetime totals survive the rollover. SaveData is not
    /// called here.
    /// </summary>
    void InitCount()
    {
        m_AdmobCountGold = DataMgr.getMe().m_Data.m_admobgold;
        m_AdmobCountpifu = DataMgr.getMe().m_Data.m_admobpifu;

        if (m_AdmobCountGold.Year != System.DateTime.Now.Year || m_AdmobCountGold.Month != System.DateTime.Now.Month || m_AdmobCountGold.Day != System.DateTime.Now.Day)
        {

            m_AdmobCountGold.Year = System.DateTime.Now.Year;
            m_AdmobCountGold.Month = System.DateTime.Now.Month;
            m_AdmobCountGold.Day = System.DateTime.Now.Day;
            m_AdmobCountGold.Hour = System.DateTime.Now.Hour;
            m_AdmobCountGold.Minute = System.DateTime.Now.Minute;
            m_AdmobCountGold.Second = System.DateTime.Now.Second;
            m_AdmobCountGold.WitchNum = 0;

        }

        if (m_AdmobCountpifu.Year != System.DateTime.Now.Year || m_AdmobCountpifu.Month != System.DateTime.Now.Month || m_AdmobCountpifu.Day != System.DateTime.Now.Day)
        {

            m_AdmobCountpifu.Year = System.DateTime.Now.Year;
            m_AdmobCountpifu.Month = System.DateTime.Now.Month;
            m_AdmobCountpifu.Day = System.DateTime.Now.Day;
            m_AdmobCountpifu.Hour = System.DateTime.Now.Hour;
            m_AdmobCountpifu.Minute = System.DateTime.Now.Minute;
            m_AdmobCountpifu.Second = System.DateTime.Now.Second;
            m_AdmobCountpifu.WitchNum = 0;

        }




    }

    /// <summary>
    /// 保存金币领取记录
    /// </summary>
    public void SaveGoldWitch()
    {

        // Stamps the record with the current time, which AdMobGoldBtn uses as the start of its
        // 30-second lock. It then increments the daily and lifetime counts and writes the record
        // back before saving.
        m_AdmobCountGold.Year = System.DateTime.Now.Year;
        m_AdmobCountGold.Month = System.DateTime.Now.Month;
        m_AdmobCountGold.Day = System.DateTime.Now.Day;
        m_AdmobCountGold.Hour = System.DateTime.Now.Hour;
        m_AdmobCountGold.Minute = System.DateTime.Now.Minute;
        m_AdmobCountGold.Second = System.DateTime.Now.Second;
        m_AdmobCountGold.WitchNum += 1;
        m_AdmobCountGold.ALLWitchNum += 1;
        DataMgr.getMe().m_Data.m_admobgold = m_AdmobCountGold;
        DataMgr.getMe().SaveData();


    }
    /// <summary>
    /// 保存皮肤领取记录
    /// </summary>
    public void SavepifuWitch()
    {

        // Same stamping and counting as the gold record; the lifetime count then decides skin
        // unlocks.
        m_AdmobCountpifu.Year = System.DateTime.Now.Year;
        m_AdmobCountpifu.Month = System.DateTime.Now.Month;
        m_AdmobCountpifu.Day = System.DateTime.Now.Day;
        m_AdmobCountpifu.Hour = System.DateTime.Now.Hour;
        m_AdmobCountpifu.Minute = System.DateTime.Now.Minute;
        m_AdmobCountpifu.Second = System.DateTime.Now.Second;
        m_AdmobCountpifu.WitchNum += 1;
        m_AdmobCountpifu.ALLWitchNum += 1;
        DataMgr.getMe().m_Data.m_admobpifu = m_AdmobCountpifu;
        DataMgr.getMe().SaveData();

        // When the lifetime count is exactly 15, a TimerMgr timer shows the exchange popup with
        // icon 13 and unlocks skin 10. It also refreshes the skin panel if that panel is open.
        if (m_AdmobCountpifu.ALLWitchNum == 15)
        {
            Singleton<TimerMgr>.getMe().CreateTimer(new TimerHandler(() =>
            {

                UI_ExchangeSuccess.ShowOrHide(true);
                string icon = "ui_new/ui_new/icon/iocn_13";
                string desc = "+1";
                UI_ExchangeSuccess.getMe().UpdateUI(icon, desc);
                skinMgr.getMe().UnLockSkin(10);

                //刷新皮肤界面
                if (ui_Skin.getMe() != null)
                {
                    ui_Skin.getMe().UpdateUI();
                }


            }), 0.2f, 1);
        }

        // This check uses >= rather than ==, so every skin ad from the 45th onward queues the skin
        // 11 unlock and popup again.
        if (m_AdmobCountpifu.ALLWitchNum >= 45)
        {

            Singleton<TimerMgr>.getMe().CreateTimer(new TimerHandler(() =>
            {

                UI_ExchangeSuccess.ShowOrHide(true);
                string icon = "ui_new/ui_new/icon/iocn_14";
                string desc = "+1";
                UI_ExchangeSuccess.getMe().UpdateUI(icon, desc);
                skinMgr.getMe().UnLockSkin(11);

                //刷新皮肤界面
                if (ui_Skin.getMe() != null)
                {
                    ui_Skin.getMe().UpdateUI();
                }


            }), 0.2f, 1);

        }
    }

    #endregion
}
