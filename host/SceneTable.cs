// The scenes' contents, in place of the engine's scene files (not written): for each program, the root objects a scene
// holds, the fewest that the code looks up there once the scene has loaded. The host creates them when the scene loads.
using System;
using Mode4v4;
using UnityEngine;

namespace Host
{
    public static class SceneTable
    {
        /// <summary>The first scene of each program: the one the host sets active at the start.</summary>
        public static string FirstScene(string program)
        {
            switch (program)
            {
                case "client": return "login";           // ui_ChooseServer.ShowOrHide shows only here
                case "server": return "ServerStart";     // named by nothing in the code
                case "4v4server": return "M4v4ServerStart";
                default: throw new ArgumentException("unknown program '" + program + "' (client, server or 4v4server)");
            }
        }

        sealed class Row
        {
            public string program, scene;
            public Action create;
        }

        // program, scene name, what the scene holds (where the code looks it up)
        static readonly Row[] s_rows =
        {
            // the client's first scene: its managers; CreateServerLogin.Awake makes netloopDontdestroy; NetWorkplayerManager
            // (kept) pumps the room traffic in its Update (clientMsgMgr: handlers' timers, the queued messages)
            new Row { program = "client", scene = "login", create = () => { Root<xj_GameManager>(); Root<CreateServerLogin>(); Root<NetWorkplayerManager>(); } },
            // Home: AdMobMgr (found only in the current scene, made by nothing) before MainSceneLogin, whose Start opens the
            // main screen; ShareMgr beside the ShareSDK its Start takes; the 3D lobby's walk-in zones (trigger boxes the
            // player's Hip stands in: skin shop, free-for-all room list, 4v4 room list); the camera and PlayerCreateInHome, the player
            new Row { program = "client", scene = "Home", create = () =>
                {
                    MainCamera();
                    Root<AdMobMgr>();
                    var share = new GameObject("ShareMgr");
                    share.AddComponent<cn.sharesdk.unity3d.ShareSDK>();
                    share.AddComponent<ShareMgr>();
                    Zone<creatskinlist>(); Zone<creatroomlist>(); Zone<Open4v4UI>();
                    Root<PlayerCreateInHome>();
                    Root<MainSceneLogin>();
                } },
            // the 4v4 map: SingletonCurScene<M4v4Mgr>.getMe() finds only what the current scene holds
            new Row { program = "client", scene = "4v4", create = Arena4v4 },

            // The two servers' managers change to "ServerWaitScene" (and on to the maps) without DontDestroyOnLoad, yet must
            // outlive the change: ServerMgr keeps the server id the login server gave (msgGetServerID writes it on the instance,
            // RegRoomLoginServer and the room reports read it back); a second M4v4ServerMgr would bind the 4v4 port again and
            // fail, leaving the first one's traffic unread (its loop_loginmaster checks for the wait scene it runs in).
            // So each sits on the object of ScenesMgr, which is kept (DontDestroyOnLoad of its object).
            // The room server: ServerMgr (Awake: isServer and the net settings; Update: the start-up steps, the login server's
            // channel) beside CreateServerLogin, whose netloopDontdestroy pumps the master link and the room traffic.
            // NetWorkplayerManager pumps the server's own client side (its loopback); MapManager (kept) holds the Inspector's
            // map series, one used series naming the fight maps the rounds rotate through (GetNextMapName picks from it)
            new Row { program = "server", scene = "ServerStart", create = () =>
                { Kept<ServerMgr>(); Root<CreateServerLogin>(); Root<NetWorkplayerManager>(); Root<MapManager>().m_SceneSeries.Add(Series(FightMap)); } },
            // a fight map (the series' one), in both programs: the camera that Camera.main finds (CameraFollow, PlayerName);
            // the birth points come from the brithPos prefab when the map has none (PlayerFallTrans.getBirthPos); the map's
            // hazard, a still strip of lava that burns whoever touches it (a way to die for one alone in a round); the client's
            // EventSystem, which the PC controls ask whether the pointer is over the HUD before an attack; the client's camera
            // rig (FightCamera); PingEx, whose start sets the client pinging the room server for the HUD's network icon
            new Row { program = "server", scene = FightMap, create = () => { MainCamera(); Lava(); } },
            new Row { program = "client", scene = FightMap, create = () => { MainCamera(); FightCamera(); Lava(); Root<UnityEngine.EventSystems.EventSystem>(); Root<PingEx>(); } },
            // the 4v4 server: M4v4ServerMgr with IsServer set; its Update pumps its own traffic and the 4v4 channel
            new Row { program = "4v4server", scene = "M4v4ServerStart", create = () => Kept<M4v4ServerMgr>().IsServer = true },
            // M4v4ServerMsgLogin changes to the 4v4 map, where SingletonCurScene<M4v4Mgr> is looked up
            new Row { program = "4v4server", scene = "4v4", create = Arena4v4 },

            // the weapon prefabs, in each first scene (WeaponMgr keeps itself); a fight map's brithPos, which
            // PlayerFallTrans.getBirthPos finds by name (else it makes one from the prefab at each call), with its
            // FallTrans that drop weapons on the room server
            new Row { program = "client", scene = "login", create = Weapons },
            new Row { program = "server", scene = "ServerStart", create = Weapons },
            new Row { program = "server", scene = FightMap, create = BirthPoints },
            new Row { program = "client", scene = FightMap, create = BirthPoints },
        };

        /// <summary>Creates the root objects the scene holds in this program; a scene not in the table loads empty.</summary>
        public static void Populate(string program, string scene)
        {
            foreach (var r in s_rows)
                if (r.program == program && r.scene == scene) r.create();
        }

        // The 4v4 map: M4v4Mgr with the teams' birth points (GetBirthPos), and the camera (with its shake and state
        // manager) the fighters' name tags and controls find through Camera.main.
        static void Arena4v4()
        {
            var go = new GameObject(nameof(M4v4Mgr));
            go.SetActive(false);
            var mgr = go.AddComponent<M4v4Mgr>();
            mgr.m_RedBirthPoint = new GameObject("RedBirthPoint").transform;
            mgr.m_BlueBirthPoint = new GameObject("BlueBirthPoint").transform;
            mgr.m_RedBirthPoint.SetParent(go.transform);
            mgr.m_BlueBirthPoint.SetParent(go.transform);
            MainCamera();
            Camera.main.gameObject.AddComponent<ScreenShake_4v4>();   // a blow shakes the camera through CameraAI_4v4
            Camera.main.gameObject.AddComponent<CameraAI_4v4>().m_IsCameraNeedFollow = true;
            // it follows the player's hip on both axes, kept within the map's corners (without them it stays at 0, 0)
            var follow = Camera.main.gameObject.AddComponent<CameraFollow_4v4>();
            follow.NeedXFollow = follow.NeedYFollow = true;
            (follow.m_leftUpPoint = new GameObject("LeftUpPoint").transform).position = new Vector3(-50, 30, 0);
            (follow.m_rightDownPoint = new GameObject("RightDownPoint").transform).position = new Vector3(50, -30, 0);
            // a weapon pad, named by its sync number (NetObjMgr_4v4 reads the names), where the 4v4 server drops weapons;
            // WeaponMgr_4v4 with the weapons' models it makes them from and the weapons a fighter holds once he picks one up
            var pad = new GameObject("1");
            pad.AddComponent<NetworkSyncObject_4v4>().isSync = false;
            var refresh = pad.AddComponent<WeaponRefresh_4v4>();
            refresh.m_fallpoint = pad.transform;
            refresh.m_E_WeaponTypes.Add(E_WeaponType.gun_fanbao);
            var weapons = new GameObject(nameof(WeaponMgr_4v4));
            weapons.SetActive(false);
            var mgr4v4 = weapons.AddComponent<WeaponMgr_4v4>();
            mgr4v4.m_WeaponModel = new[] { Resources.Load<WeaponModel_4v4>("Prefabs/Weapon4v4/gun_fanbao"), Resources.Load<WeaponModel_4v4>("Prefabs/Weapon4v4/GoldHoop") };
            mgr4v4.m_WeaponKu = new[] { Resources.Load<WeaponBase_4v4>("Prefabs/Weapon4v4/HotWeapon/gun_fanbao"), Resources.Load<WeaponBase_4v4>("Prefabs/Weapon4v4/ColdWeapon/GoldHoop") };
            weapons.SetActive(true);
            Root<NetObjMgr_4v4>();
            go.SetActive(true);
        }

        /// <summary>The fight map the room server's series names (no scene name for one is in the code).</summary>
        public const string FightMap = "FightMap1";

        static void Lava()
        {
            var lava = Root<LavaMove>();
            (lava.m_LavaCollider = lava.gameObject.AddComponent<BoxCollider>()).isTrigger = true;
            lava.m_MoveTrans = lava.m_endTrans = lava.transform;
            lava.name = "Lava";
        }

        static T Root<T>() where T : Component => new GameObject(typeof(T).Name).AddComponent<T>();

        static void MainCamera() => new GameObject("Main Camera") { tag = "MainCamera" }.AddComponent<Camera>().orthographic = true; // as the scenes set it

        // the client's fight-map camera as the scene sets it: it eases after the player's hip within the map's corners and shakes
        static void FightCamera()
        {
            GameObject cam = Camera.main.gameObject;
            cam.AddComponent<ScreenShake>();
            CameraFollow follow = cam.AddComponent<CameraFollow>();
            follow.NeedXFollow = follow.NeedYFollow = true;
            (follow.m_leftUpPoint = new GameObject("leftUpPoint").transform).position = new Vector3(-30, 20, 0);
            (follow.m_rightDownPoint = new GameObject("rightDownPoint").transform).position = new Vector3(30, -20, 0);
            cam.AddComponent<CameraAI>().m_IsCameraNeedFollow = true;
        }

        static SceneSeriesClass Series(params string[] maps)
        {
            var s = new SceneSeriesClass();
            s.m_SceneSeriesInfo.IsUseSceneSeries = true;
            foreach (string m in maps) s.m_SceneInfoList.Add(new SceneInfo { SceneName = m, IsUseScene = true });
            return s;
        }

        // a walk-in zone: T on a trigger box, named after T
        static void Zone<T>() where T : Component
        {
            var go = new GameObject(typeof(T).Name);
            go.AddComponent<BoxCollider>().isTrigger = true;
            go.AddComponent<T>();
        }

        // T on one object with ScenesMgr
        static T Kept<T>() where T : Component
        {
            var go = new GameObject(typeof(T).Name);
            go.AddComponent<ScenesMgr>();
            return go.AddComponent<T>();
        }

        // WeaponMgr with the Inspector's m_WeaponKu: the weapon prefabs dropped weapons are made from (pClientMsgDropWeapon)
        public static void Weapons()
        {
            var go = new GameObject(nameof(WeaponMgr));
            go.SetActive(false);
            go.AddComponent<WeaponMgr>().m_WeaponKu = new[] { Resources.Load<GameObject>("Prefabs/Weapon/DaLuanDouMode/HotWeapon/gun_fanbao"),
                Resources.Load<GameObject>("Prefabs/Weapon/DaLuanDouMode/ColdWeapon/GoldHoop") };
            go.SetActive(true);
        }

        static void BirthPoints() => UnityEngine.Object.Instantiate(Resources.Load<GameObject>("Prefabs/Character/DaLuanDouMode/brithPos")).name = "brithPos";
    }
}
