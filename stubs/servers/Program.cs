// Stand-in for the outside servers (HTTP host, login server, master server, relay): starts them and runs until stopped.
// Usage: dotnet run --project stubs/servers [-- path/to/net_config.json]; default: the game's own settings file.
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading;

namespace Servers
{
    static class Program
    {
        const string GameConfig = "001_MasterServer/src/StreamingAssets/JsonData/net_config.json";

        static int Main(string[] args)
        {
            string path = args.Length > 0 ? args[0] : FindGameConfig();
            if (path == null || !File.Exists(path))
            {
                Console.Error.WriteLine("net_config.json not found; pass its path as the argument");
                return 1;
            }
            Console.WriteLine("settings: " + Path.GetFullPath(path));

            ManualResetEventSlim stop = new ManualResetEventSlim();
            Console.CancelKeyPress += (s, e) => { e.Cancel = true; stop.Set(); };
            using PosixSignalRegistration term = PosixSignalRegistration.Create(PosixSignal.SIGTERM, c => { c.Cancel = true; stop.Set(); });

            using (StandIns.Start(path, Console.Out))
            {
                if (StdinIsOwnTerminal())
                {
                    Console.WriteLine("running; Ctrl+C or Ctrl+D stops");
                    new Thread(() => { while (Console.In.ReadLine() != null) { } stop.Set(); }) { IsBackground = true }.Start();
                }
                else
                {
                    Console.WriteLine("running; Ctrl+C or SIGTERM stops");
                }
                stop.Wait();
                Console.WriteLine("stopping");
            }
            return 0;
        }

        // the settings file of the game in the repository this program was built from (or the current folder's)
        static string FindGameConfig()
        {
            foreach (string start in new[] { Directory.GetCurrentDirectory(), AppContext.BaseDirectory })
            {
                for (DirectoryInfo d = new DirectoryInfo(start); d != null; d = d.Parent)
                {
                    string p = Path.Combine(d.FullName, GameConfig);
                    if (File.Exists(p)) return p;
                }
            }
            return null;
        }

        // stdin is a terminal and this process is in its foreground (a background job reading it would be stopped)
        static bool StdinIsOwnTerminal()
        {
            if (Console.IsInputRedirected) return false;
            if (OperatingSystem.IsWindows()) return true;
            try
            {
                return tcgetpgrp(0) == getpgrp();
            }
            catch (Exception)
            {
                return false;
            }
        }

        [DllImport("libc")] static extern int tcgetpgrp(int fd);
        [DllImport("libc")] static extern int getpgrp();
    }
}
