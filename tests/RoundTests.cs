/*
 * Plays whole courses through the hosted page and checks when a finished round reaches the
 * high-score list. Each test starts a course, plays it with the Game helpers, leaves the last
 * dialog through Finish, and then checks which dialog follows. Both tests share one Service
 * instance through the class fixture, so rows saved by one test stay in the same database for the
 * other.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Shapes;
using BallBounce;
using Silverlight.Hosting;
using Xunit;

namespace Tests
{
    public class RoundTests : IClassFixture<Service>
    {
        /// <summary>Finish on the last course-done dialog goes back to the menu and, unless the
        /// round was cheated, checks the high scores while the progress bars show.</summary>
        private static void Finish(BallBounce.Page page)
        {
            Plugin.Click("btnNext");
            // The menu must be visible right after the click; the two frames then let the
            // high-score check begin.
            Assert.Equal(Visibility.Visible, page.MainCanvas.Children.OfType<MainMenu>().Single().Visibility);
            Game.Frames(2);
        }

        private static bool Loading(BallBounce.Page page)
        {
            // Single throws unless the canvas holds exactly one Progress, so this also checks that
            // exactly one exists.
            return page.MainCanvas.Children.OfType<Progress>().Single().Visibility == Visibility.Visible;
        }

        [Fact]
        public void AQualifyingRoundAsksForANameAndAnEmptyNameSavesNothing()
        {
            BallBounce.Page page = Game.StartCourse();
            Game.PlayRound(page);
            Finish(page);
            Game.Until(delegate { return Game.Shows<HighScoreEnter>(page); });
            // The name box is left untouched, so OK must close the entry without opening the list.
            Plugin.Click("btnOk");
            Game.Frames(20);
            Assert.False(Game.Shows<HighScores>(page));

            Plugin.Click("btnCourseStart");
            Game.PlayRound(page);
            Finish(page);
            Game.Until(delegate { return Game.Shows<HighScoreEnter>(page); });
            Plugin.Type("txtName", "Tess");
            Plugin.Click("btnOk");
            // The label may not exist yet and fills in only when the service replies, so both
            // conditions are awaited.
            Game.Until(delegate { return Plugin.Find("lblScores") != null && Game.Text("lblScores") != ""; });
            string[] rows = Game.Text("lblScores").Split(Environment.NewLine, StringSplitOptions.RemoveEmptyEntries);
            // A single row here shows that the earlier empty-name round saved nothing.
            Assert.Single(rows);
            Assert.StartsWith("1. Tess   27   ", rows[0]);
        }

        [Fact]
        public void ACheatedRoundAndOneOutsideTheBestFiveAreKeptOffTheList()
        {
            BallBounce.Page page = Game.StartCourse();
            Game.Drop(page);
            Plugin.Click("btnCheat");
            Assert.StartsWith("Cheat mode is now enabled", Game.Text("lblMsg"));
            Plugin.Click("btnOk");
            Ball ball = Game.Ball(page);
            Plugin.MouseMove(ball.PosX + 20, ball.PosY + 3.5);
            Game.Frames(10);
            // With cheat mode on, moving near the ball must show a visible line of thickness 1.
            Assert.Contains(page.MyCanvas.Children.OfType<Line>(), l => l.StrokeThickness == 1 && l.Visibility == Visibility.Visible);
            Plugin.Click("btnCheat");
            Assert.StartsWith("Cheat mode is disabled", Game.Text("lblMsg"));
            Plugin.Click("btnOk");
            // Moving one pixel further fires a fresh move, which must leave no thin line once
            // cheat mode is off.
            Plugin.MouseMove(ball.PosX + 21, ball.PosY + 3.5);
            Assert.DoesNotContain(page.MyCanvas.Children.OfType<Line>(), l => l.StrokeThickness == 1);
            Game.PlayRound(page);
            Finish(page);
            // The cheated round ends with no name entry.
            Assert.False(Game.Shows<HighScoreEnter>(page));

            // Five rows of score 20 fill the best five, and the list ranks lower scores first, so
            // the next round stays outside it.
            for (int i = 0; i < 5; i++) Service.Update("insert into SilverPuttHighScores select 'Pro',20,'0:01:00',getdate()");
            Plugin.Click("btnCourseStart");
            Game.PlayRound(page);
            Finish(page);
            // Waiting for the progress bar to hide ensures the check has finished, so the
            // assertion below cannot pass merely because no result has arrived yet.
            Game.Until(delegate { return !Loading(page); });
            Assert.False(Game.Shows<HighScoreEnter>(page));
        }
    }
}
