// The browser plug-in's part, on the Silverlight stand-in's host calls: it starts the game, runs
// frames in real time at the rate the game sets, and reads the player's mouse and keyboard as
// commands from standard input, one a line (see the README).
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Globalization;
using System.Threading;
using System.Windows;
using Silverlight.Hosting;

namespace Host
{
    public static class Program
    {
        public static int Main()
        {
            // A background thread queues the lines read from standard input here, so the loop can
            // poll with TryTake without waiting for input.
            BlockingCollection<string> commands = new BlockingCollection<string>();
            new Thread(delegate ()
            {
                string line;
                while ((line = Console.ReadLine()) != null) commands.Add(line);
                // The loop exits only after the queue is drained and any pending wait has passed.
                commands.CompleteAdding();
            }) { IsBackground = true }.Start();

            Application app = Plugin.Start(delegate { return new BallBounce.App(); });
            Stopwatch clock = Stopwatch.StartNew();
            // Both are milliseconds on the clock. nextFrame is when the next frame is due, and
            // waitUntil is the earliest a further command may be taken.
            double nextFrame = 0, waitUntil = 0;
            while (true)
            {
                // The rate is read again each pass, so a rate the game sets applies at once. At 24
                // the step is about 41.7 ms, and Math.Max guards against zero.
                double frameMs = 1000.0 / Math.Max(1, app.Host.Settings.MaxFrameRate);
                if (clock.Elapsed.TotalMilliseconds >= nextFrame)
                {
                    Plugin.RunFrame();
                    // Advancing by a fixed step keeps the average rate, and a late loop runs
                    // frames back to back.
                    nextFrame += frameMs;
                }
                string command;
                // A pending wait holds back commands but not frames.
                if (clock.Elapsed.TotalMilliseconds >= waitUntil && commands.TryTake(out command))
                {
                    double wait = Run(command);
                    if (wait < 0) return 0;
                    waitUntil = clock.Elapsed.TotalMilliseconds + wait;
                }
                else if (commands.IsCompleted && clock.Elapsed.TotalMilliseconds >= waitUntil)
                {
                    return 0;
                }
                else
                {
                    // Sleeping a millisecond keeps the loop from spinning.
                    Thread.Sleep(1);
                }
            }
        }

        /// <summary>Carries out one command; returns how many milliseconds to wait, or -1 to quit.</summary>
        private static double Run(string command)
        {
            // Splitting into at most three words lets typed text keep its spaces. "type txtName
            // Hello world" gives "Hello world" as the third word.
            string[] w = command.Trim().Split(new[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
            if (w.Length == 0) return 0;
            try
            {
                switch (w[0])
                {
                    case "move": Plugin.MouseMove(Number(w[1]), Number(w[2])); break;
                    case "press": Plugin.MouseDown(Number(w[1]), Number(w[2])); break;
                    case "release": Plugin.MouseUp(Number(w[1]), Number(w[2])); break;
                    case "click": Plugin.Click(w[1]); break;
                    case "type": Plugin.Type(w[1], w.Length > 2 ? w[2] : ""); break;
                    case "wait": return Number(w[1]);
                    case "tree": Console.Write(Plugin.Dump()); break;
                    case "quit": return -1;
                    default: Console.WriteLine("unknown command: " + command); break;
                }
            }
            catch (Exception ex)
            {
                // A missing argument or a bad number is reported, and the loop carries on.
                Console.WriteLine("error: " + ex.Message);
            }
            return 0;
        }

        private static double Number(string s)
        {
            // Invariant culture reads "2.5" the same on any locale.
            return double.Parse(s, CultureInfo.InvariantCulture);
        }
    }
}
