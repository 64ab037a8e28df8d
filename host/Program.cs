// The host program: dotnet run --project host -- client|server|4v4server [--data DIR]
// Starts the program, then runs frames at the fixed step until Application.Quit, carrying out the commands typed on
// standard input between frames (one a line; the answer is printed). Debug.Log goes to standard output.
using System;
using System.Collections.Concurrent;
using System.Threading;
using UnityEngine;

namespace Host
{
    static class Program
    {
        static int Main(string[] args)
        {
            string program = null;
            for (int i = 0; i < args.Length; i++)
            {
                // --data DIR: this instance's persistent data folder (saved files), so clients can run side by side
                if (args[i] == "--data" && i + 1 < args.Length) Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", args[++i]);
                else if (program == null) program = args[i];
                else { Usage(); return 2; }
            }
            if (program != "client" && program != "server" && program != "4v4server") { Usage(); return 2; }

            var lines = new BlockingCollection<string>();
            var reader = new Thread(() =>
            {
                string l;
                while ((l = Console.In.ReadLine()) != null) lines.Add(l);
            }) { IsBackground = true };

            Host.Start(program);
            reader.Start();
            Console.Out.WriteLine("[host] " + program + " started; data in " + Application.persistentDataPath + "; type help for the commands");
            while (!EngineLoop.Quit)
            {
                while (!EngineLoop.Quit && lines.TryTake(out var line))
                {
                    string answer = Host.Execute(line);
                    if (answer.Length > 0) Console.Out.WriteLine(answer);
                }
                if (!EngineLoop.Quit) Host.Frame();
            }
            Console.Out.WriteLine("[host] quit");
            Console.Out.Flush();
            // the network threads the game left open end with the process, as with the engine's
            Environment.Exit(0);
            return 0;
        }

        static void Usage() =>
            Console.Error.WriteLine("usage: dotnet run --project host -- client|server|4v4server [--data DIR]");
    }
}
