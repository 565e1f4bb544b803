using System;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using Silverlight.Hosting;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>Runs the game the way the plug-in does: App, frames and the player's mouse.</summary>
    public static class Game
    {
        public static BallBounce.Page Start()
        {
            Plugin.Start(delegate { return new BallBounce.App(); });
            Frames(35);
            return (BallBounce.Page)Plugin.Root;
        }

        public static void Frames(int count)
        {
            for (int i = 0; i < count; i++) Plugin.RunFrame();
        }

        /// <summary>Runs frames until the condition holds; fails after the time allowed.</summary>
        public static void Until(Func<bool> condition, int seconds = 10)
        {
            Stopwatch clock = Stopwatch.StartNew();
            while (!condition())
            {
                Assert.True(clock.Elapsed.TotalSeconds < seconds, "timed out");
                Plugin.RunFrame();
                Thread.Sleep(2);
            }
        }

        public static T Find<T>(string name) where T : FrameworkElement
        {
            return (T)Plugin.Find(name);
        }

        public static string Text(string name)
        {
            return Find<TextBlock>(name).Text;
        }

        public static bool Shows<T>(BallBounce.Page page) where T : UIElement
        {
            return page.MainCanvas.Children.OfType<T>().Any(e => e.Visibility == Visibility.Visible);
        }
    }
}
