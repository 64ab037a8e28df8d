// The scenes' contents, in place of the engine's scene files (not written): for each program, the root objects a scene
// holds, the fewest that the code looks up there once the scene has loaded. The host creates them when the scene loads.
using System;
using System.Collections.Generic;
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
            // the client's first scene: its managers; CreateServerLogin.Awake makes netloopDontdestroy
            new Row { program = "client", scene = "login", create = () => { Root<xj_GameManager>(); Root<CreateServerLogin>(); } },
            // Home: MainSceneLogin.Start opens the main screen (ui_MainScene) once the scene is there
            new Row { program = "client", scene = "Home", create = () => Root<MainSceneLogin>() },
            // the 4v4 map: SingletonCurScene<M4v4Mgr>.getMe() finds only what the current scene holds
            new Row { program = "client", scene = "4v4", create = () => Root<M4v4Mgr>() },

            // the room server: ServerMgr (its Awake sets isServer and reads the net settings, its Update runs the start-up steps)
            // beside CreateServerLogin, whose netloopDontdestroy pumps the master link and the room traffic
            new Row { program = "server", scene = "ServerStart", create = () => { Root<ServerMgr>(); Root<CreateServerLogin>(); } },
            // RegRoomLoginServer and pServerMsgPlayerExitPServer change to the wait scene: ServerMgr is not DontDestroyOnLoad,
            // and its Update pumps the login server's channel there
            new Row { program = "server", scene = "ServerWaitScene", create = () => Root<ServerMgr>() },

            // the 4v4 server: M4v4ServerMgr with IsServer set, in each scene it passes through (not DontDestroyOnLoad;
            // its Update pumps the 4v4 channel and the room traffic)
            new Row { program = "4v4server", scene = "M4v4ServerStart", create = () => M4v4Server() },
            new Row { program = "4v4server", scene = "ServerWaitScene", create = () => M4v4Server() },
            // M4v4ServerMsgLogin changes to the 4v4 map, where SingletonCurScene<M4v4Mgr> is looked up
            new Row { program = "4v4server", scene = "4v4", create = () => { M4v4Server(); Root<M4v4Mgr>(); } },
        };

        /// <summary>Creates the root objects the scene holds in this program; a scene not in the table loads empty.</summary>
        public static void Populate(string program, string scene)
        {
            foreach (var r in s_rows)
                if (r.program == program && r.scene == scene) r.create();
        }

        /// <summary>The scenes in the table, for the help text.</summary>
        public static IEnumerable<string> Scenes(string program)
        {
            foreach (var r in s_rows) if (r.program == program) yield return r.scene;
        }

        static T Root<T>() where T : Component => new GameObject(typeof(T).Name).AddComponent<T>();

        static void M4v4Server() => Root<M4v4ServerMgr>().IsServer = true;
    }
}
