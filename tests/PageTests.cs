using System.Linq;
using System.Windows;
using System.Windows.Controls;
using BallBounce;
using Silverlight.Hosting;
using Xunit;

namespace Tests
{
    public class PageTests
    {
        [Fact]
        public void AppStartsThePageAndTheFirstFrameBuildsTheFieldAndMenu()
        {
            Application app = Plugin.Start(delegate { return new App(); });
            BallBounce.Page page = Assert.IsType<BallBounce.Page>(app.RootVisual);
            Assert.Equal(24, app.Host.Settings.MaxFrameRate);
            Assert.Empty(page.MyCanvas.Children.OfType<Ball>());

            Plugin.RunFrame();
            Assert.Equal(2, page.MyCanvas.Children.OfType<Ball>().Count());
            Assert.Contains(page.MainCanvas.Children, e => e is LevelEditMenu && e.Visibility == Visibility.Collapsed);
            MainMenu menu = page.MainCanvas.Children.OfType<MainMenu>().Single();
            Assert.Equal(10, menu.LayoutRoot.Children.OfType<Crow>().Count());
            Assert.Empty(Plugin.Output);
        }
    }
}
