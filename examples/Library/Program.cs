// One short example of the library parts that the game does not call, on the Silverlight stand-in's
// host calls: a Helper.GameLoop ticking at an interval until stopped, and a WiggleWorm.Button that
// shows its outline while hovered and plays its click sound on release.
using System;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using Helper;
using Silverlight.Hosting;

namespace Library
{
    public static class Program
    {
        public static void Main()
        {
            Canvas page = new Canvas();
            Plugin.Start(delegate
            {
                Application app = new Application();
                app.Startup += delegate { app.RootVisual = page; };
                return app;
            });
            WiggleWorm.Button button = new WiggleWorm.Button(252, 60, 100, 80, "images/buttonhighlight.png", page);
            page.Children.Add(button);
            Console.WriteLine("The button:");
            Console.Write(Plugin.Dump());

            GameLoop loop = new GameLoop();
            int ticks = 0;
            loop.tick += delegate { ticks++; };
            loop.Start(100);
            RunFrames(1000);
            loop.Stop();
            Console.WriteLine("GameLoop at 100 ms: {0} ticks in 1000 ms", ticks);
            RunFrames(500);
            Console.WriteLine("after Stop: {0} ticks 500 ms later", ticks);

            MediaElement click = page.Children.OfType<MediaElement>().Single();
            Console.WriteLine("Mouse over the button (150, 100):");
            Plugin.MouseMove(150, 100);
            Console.Write(Plugin.Dump());
            Console.WriteLine("Pressed and released:");
            Plugin.MouseDown(150, 100);
            Plugin.MouseUp(150, 100);
            Console.Write(Plugin.Dump());
            Console.WriteLine("click sound: {0}", click.CurrentState);
            Console.WriteLine("Mouse away (10, 10):");
            Plugin.MouseMove(10, 10);
            Console.Write(Plugin.Dump());
        }

        /// <summary>Runs frames in real time, about 60 a second, for that many milliseconds.</summary>
        private static void RunFrames(int ms)
        {
            Stopwatch clock = Stopwatch.StartNew();
            while (clock.ElapsedMilliseconds < ms)
            {
                Plugin.RunFrame();
                Thread.Sleep(16);
            }
        }
    }
}
