// The host's part: plays Unity's role for ET.Init. It builds the scene objects the game finds
// (/Global, /Global/UI with its layers), adds Init, runs the stand-in frame loop in real time and
// reads typed commands from standard input:
//   click PATH | drag PATH PATH | hold PATH SECONDS | type PATH TEXT | print [PATH] | wait SECONDS | quit
// Options: --login HOST:PORT  --account NAME  --password WORD  --hotfix URL  --async
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Threading;
using ET;
using UnityEngine;

public static class Program
{
    public static void Main(string[] args)
    {
        GameObject global = Host.BuildScene();
        global.AddComponent<Init>();
        // The test i + 1 < args.Length keeps args[++i] in range. A flag in last place with no
        // value after it is ignored, and words it doesn't know, such as --async, are skipped.
        for (int i = 0; i + 1 < args.Length; i++)
        {
            switch (args[i])
            {
                case "--login": Options.Instance.LoginAddress = args[++i]; break;
                case "--account": Options.Instance.Account = args[++i]; break;
                case "--password": Options.Instance.Password = args[++i]; break;
                case "--hotfix": Options.Instance.HotfixUrl = args[++i]; break;
            }
        }
        // --async is looked for anywhere in args, so it counts even where it was read above as the
        // value of another flag.
        Define.IsAsync = Array.IndexOf(args, "--async") >= 0;

        // Console.ReadLine blocks, so a background thread feeds lines into this thread-safe
        // collection while the frame loop only polls it. When input ends, "quit" is added so the
        // loop returns. IsBackground keeps the thread from holding the process open.
        var lines = new BlockingCollection<string>();
        new Thread(() =>
        {
            string line;
            while ((line = Console.ReadLine()) != null)
            {
                lines.Add(line);
            }
            lines.Add("quit");
        }) { IsBackground = true }.Start();

        Stopwatch clock = Stopwatch.StartNew();
        double resumeAt = 0;
        GameObject held = null;
        while (true)
        {
            Engine.Step();
            // After each step this sleeps until the wall clock catches up with the game's
            // Time.time. For example, Time.time 2.5 s with 2480 ms elapsed sleeps 20 ms. If the
            // wall clock is already ahead, Math.Max gives 0 and there is no sleep.
            Thread.Sleep(Math.Max(0, (int)(Time.time * 1000 - clock.ElapsedMilliseconds)));
            // This runs before any command is read, so a hold is released on time even while
            // commands are waiting.
            if (held != null && clock.Elapsed.TotalSeconds >= resumeAt)
            {
                Engine.Hold(held, false);
                held = null;
            }
            // During a wait or a hold, commands stay queued. TryTake doesn't block, so frames keep
            // running either way.
            if (clock.Elapsed.TotalSeconds < resumeAt || !lines.TryTake(out string command))
            {
                continue;
            }
            string[] words = command.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0)
            {
                continue;
            }
            switch (words[0])
            {
                case "quit":
                    return;
                case "wait":
                    // "wait 1.5" holds back the next command for 1.5 seconds of wall time while
                    // frames go on.
                    resumeAt = clock.Elapsed.TotalSeconds + double.Parse(words[1]);
                    break;
                case "print":
                    // With no path, null is passed to Print.
                    Console.Write(Engine.Print(words.Length > 1 ? GameObject.Find(words[1]) : null));
                    break;
                case "click":
                    Console.WriteLine(Engine.Click(GameObject.Find(words[1])) ? "clicked " + words[1] : "nothing to click at " + words[1]);
                    break;
                case "type":
                    Engine.Type(GameObject.Find(words[1]), words[2]);
                    break;
                case "hold":
                    // If Find gives null, held stays null and the release step above is skipped.
                    // The SECONDS set below also hold back other commands until the release.
                    held = GameObject.Find(words[1]);
                    Console.WriteLine(Engine.Hold(held, true) ? "holding " + words[1] : "nothing to hold at " + words[1]);
                    resumeAt = clock.Elapsed.TotalSeconds + double.Parse(words[2]);
                    break;
                case "drag":
                    Console.WriteLine(Engine.Drag(GameObject.Find(words[1]), GameObject.Find(words[2])) ? "dragged" : "nothing to drag");
                    break;
                default:
                    Console.WriteLine("commands: click PATH | drag PATH PATH | hold PATH SECONDS | type PATH TEXT | print [PATH] | wait SECONDS | quit");
                    break;
            }
        }
    }
}
