/*
 * Tests of the page as a whole: start-up, the main menu, help, sound, navigation and behaviour
 * when the service is down. Each test starts the App through Plugin and steps frames with Game and
 * Plugin helpers. Results are checked through the children of MainCanvas and MyCanvas and through
 * Plugin.Output, which records browser calls such as navigation and script evaluation.
 */
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;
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
            // The field is built on the first frame, not when the page is constructed. There are
            // no balls before that frame and two after it.
            Assert.Empty(page.MyCanvas.Children.OfType<Ball>());

            Plugin.RunFrame();
            Assert.Equal(2, page.MyCanvas.Children.OfType<Ball>().Count());
            Assert.Contains(page.MainCanvas.Children, e => e is LevelEditMenu && e.Visibility == Visibility.Collapsed);
            MainMenu menu = page.MainCanvas.Children.OfType<MainMenu>().Single();
            Assert.Equal(10, menu.LayoutRoot.Children.OfType<Crow>().Count());
            // An empty Plugin.Output means start-up made no browser calls, such as an error
            // report.
            Assert.Empty(Plugin.Output);
        }

        [Fact]
        public void MenuGrowsInBirdsFlyAndTheHighlightPassesTheClickOn()
        {
            BallBounce.Page page = Game.Start();
            MainMenu menu = page.MainCanvas.Children.OfType<MainMenu>().Single();
            Crow crow = menu.LayoutRoot.Children.OfType<Crow>().First();
            double crowX = crow.PosX;
            // Once the menu's animation ends, its canvas is visible at left 150 with scale 1, and
            // the first crow has flown left.
            Game.Until(delegate { return !menu.IsAnimating; });
            Assert.Equal(Visibility.Visible, menu.MenuCanvas.Visibility);
            Assert.Equal(150.0, menu.MenuCanvas.GetValue(Canvas.LeftProperty));
            Assert.Equal(1, menu.CanvasScale.ScaleX);
            Assert.True(crow.PosX < crowX);

            Plugin.MouseMove(300, 200);
            Helper.Sprite highlight = menu.MenuCanvas.Children.OfType<Helper.Sprite>().Single();
            // Hovering at 300,200 puts the highlight on the row at Y 125, and it fades in over the
            // next frames.
            Assert.Equal(125, highlight.PosY);
            Game.Frames(3);
            Assert.True(highlight.Opacity > 0);
            // Pressing on the highlighted row hides the menu and shows the challenge's
            // MiniGameMessage.
            Plugin.MouseDown(300, 200);
            Assert.Equal(Visibility.Collapsed, menu.Visibility);
            Assert.True(Game.Shows<MiniGameMessage>(page));
        }

        [Fact]
        public void HelpOpensFromThePageLinkAndTheMenuAndOkClosesIt()
        {
            Plugin.Start(delegate { return new App(); });
            Game.Frames(2);
            BallBounce.Page page = (BallBounce.Page)Plugin.Root;
            // The help link on the page works before the menu's buttons have appeared.
            Plugin.Click("btnHelp");
            Assert.True(Game.Shows<Help>(page));
            Plugin.Click("btnOk");
            Assert.False(Game.Shows<Help>(page));

            Game.Until(delegate { return Plugin.Find("btnCourseStart") != null; });
            // Opened from the menu, help shows over the menu, which stays visible.
            Plugin.Click("btnHelp");
            Assert.Equal(System.Windows.Visibility.Visible, page.MainCanvas.Children.OfType<MainMenu>().Single().Visibility);
            Assert.True(Game.Shows<Help>(page));
            Plugin.Click("btnOk");
            Assert.False(Game.Shows<Help>(page));
        }

        [Fact]
        public void SpeakerStopsAndRestartsTheMusicAndSilencesTheEffects()
        {
            BallBounce.Page page = Game.Start();
            MediaElement music = page.MainCanvas.Children.OfType<MediaElement>().Single();
            Image speaker = Game.Find<Image>("btnSound");
            Plugin.Click("btnSound");
            Game.Frames(3);
            Assert.NotEqual(MediaElementState.Playing, music.CurrentState);
            Assert.EndsWith("speaker_no.png", ((BitmapImage)speaker.Source).UriSource.OriginalString);
            int sounds = page.MyCanvas.Children.OfType<MediaElement>().Count();
            // While muted, btnCheat adds no MediaElement to MyCanvas, so no effect sound is
            // created.
            Plugin.Click("btnCheat");
            Assert.Equal(sounds, page.MyCanvas.Children.OfType<MediaElement>().Count());

            Plugin.Click("btnSound");
            // Turning sound back on plays the music at once and restores the speaker icon.
            Assert.Equal(MediaElementState.Playing, music.CurrentState);
            Assert.EndsWith("speaker.png", ((BitmapImage)speaker.Source).UriSource.OriginalString);
        }

        [Fact]
        public void MoreGamesNavigatesTheBrowser()
        {
            Game.Start();
            Plugin.Click("btnMoreGames");
            // The navigation call is recorded in Plugin.Output, where the test reads it.
            Assert.Contains("Navigate: http://games.example", Plugin.Output);
        }

        [Fact]
        public void WithTheServiceDownTheListsOpenEmptyAndAnUncaughtErrorIsReportedToThePage()
        {
            BallBounce.Page page = Game.Start();
            Progress progress = page.MainCanvas.Children.OfType<Progress>().Single();
            Game.Until(delegate { return Plugin.Find("btnUserLevels") != null; });
            Plugin.Click("btnUserLevels");
            // With the service unreachable, the user-level list still opens, with no items.
            Game.Until(delegate { return Game.Shows<LevelList>(page); });
            Assert.Empty(Game.Find<ListBox>("lbmain").Items);
            Plugin.Click("btnCancel");
            Assert.Equal(Visibility.Visible, page.MainCanvas.Children.OfType<MainMenu>().Single().Visibility);
            Plugin.Click("btnHighScores");
            // The progress display collapsing marks the end of the high-score request. The list
            // shows and Output stays empty, so the failure is not reported as an error.
            Game.Until(delegate { return progress.Visibility == Visibility.Collapsed; });
            Assert.True(Game.Shows<HighScores>(page));
            Assert.Empty(Plugin.Output);
            Plugin.Click("btnOk");

            page.MouseLeftButtonDown += delegate { throw new System.InvalidOperationException("lost ball"); };
            Plugin.MouseDown(300, 200);
            Game.Frames(1);
            // An exception thrown in a page handler is reported once to the browser as a single
            // Eval line, and the page still responds afterwards.
            Assert.StartsWith("Eval: throw new Error(\"Unhandled Error in Silverlight 2 Application lost ball", Assert.Single(Plugin.Output));
            Plugin.Click("btnHelp");
            Assert.True(Game.Shows<Help>(page));
        }
    }
}
