/*
 * Tests of the Helper library's GameLoop and of WiggleWorm.Button, run inside Plugin without the
 * game page. The loop test counts ticks across frames spaced by Thread.Sleep, before and after
 * Stop. The button test hovers, clicks and leaves, checking the outline sprite, the scale
 * transforms and the click sound.
 */
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Helper;
using Silverlight.Hosting;
using Xunit;

namespace Tests
{
    public class LibraryTests
    {
        [Fact]
        public void GameLoopTicksOncePerIntervalUntilStopped()
        {
            Plugin.Start(delegate { return new Application(); });
            GameLoop loop = new GameLoop();
            int ticks = 0;
            loop.tick += delegate { ticks++; };
            // No tick happens on the first frame after Start. About 60 sleeps of 5 ms give only a
            // few intervals, so the count is checked against a loose range of 2 to 8.
            loop.Start(40);
            Plugin.RunFrame();
            Assert.Equal(0, ticks);
            for (int i = 0; i < 60; i++) { Thread.Sleep(5); Plugin.RunFrame(); }
            Assert.InRange(ticks, 2, 8);
            loop.Stop();
            int stopped = ticks;
            for (int i = 0; i < 30; i++) { Thread.Sleep(5); Plugin.RunFrame(); }
            // After Stop, further frames add no ticks.
            Assert.Equal(stopped, ticks);
        }

        [Fact]
        public void WiggleWormButtonOutlinesOnHoverAndClicksOnRelease()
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
            // The button puts its outline sprite into the page before the button itself is added,
            // so it is child 0.
            Sprite outline = (Sprite)page.Children[0];
            MediaElement click = page.Children.OfType<MediaElement>().Single();

            Plugin.MouseMove(150, 100);
            // Hovering moves the outline to 88,63 and scales the outline and the button to 1.05.
            // The click sound plays only on release.
            Assert.Equal(88, outline.PosX);
            Assert.Equal(63, outline.PosY);
            Assert.Equal(1.05, Scale(outline).ScaleX);
            Assert.Equal(1.05, Scale(button).ScaleX);
            Assert.NotEqual(MediaElementState.Playing, click.CurrentState);

            Plugin.MouseDown(150, 100);
            Plugin.MouseUp(150, 100);
            Assert.Equal(MediaElementState.Playing, click.CurrentState);

            Plugin.MouseMove(10, 10);
            // Leaving parks the outline at −1000 and returns the button's scale to 1.
            Assert.Equal(-1000, outline.PosX);
            Assert.Equal(1, Scale(button).ScaleX);
        }

        private static ScaleTransform Scale(Sprite sprite)
        {
            // Reads the ScaleTransform from the TransformGroup of the sprite's single Image child.
            Image image = (Image)sprite.VisualChildren().Single();
            return ((TransformGroup)image.RenderTransform).Children.OfType<ScaleTransform>().Single();
        }
    }
}
