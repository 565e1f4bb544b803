/*
 * Tests that drive the putting challenge through the hosted page. StartChallenge launches the
 * game, waits for the challenge button, clicks it, checks the level-1 briefing and presses Play.
 * Balls then reads the canvas to find the balls still in play. One test sinks every ball and
 * checks the score and the move to level 2. The other lets the clock expire, then restarts and
 * quits back to the menu.
 */
using System;
using System.Linq;
using System.Threading;
using System.Windows;
using BallBounce;
using Silverlight.Hosting;
using Xunit;

namespace Tests
{
    public class ChallengeTests
    {
        /// <summary>
        /// Asserts the exact briefing text, so any change to its wording or line breaks fails every
        /// challenge test, not just one.
        /// </summary>
        private static BallBounce.Page StartChallenge()
        {
            BallBounce.Page page = Game.Start();
            // The challenge button is created only after the menu has been built, so the click
            // waits until Plugin.Find returns it.
            Game.Until(delegate { return Plugin.Find("btnPuttingChallenge") != null; });
            Plugin.Click("btnPuttingChallenge");
            Assert.Equal("Level 1." + Environment.NewLine + "Sink 3 balls in 30 seconds." + Environment.NewLine + "Good luck!", Game.Text("lblMsg"));
            Assert.Equal("Play", Game.Text("btnOk"));
            Plugin.Click("btnOk");
            return page;
        }

        /// <summary>The balls of the level still on the grass.</summary>
        private static Ball[] Balls(BallBounce.Page page)
        {
            // Leaves out the solve ball, hidden balls and balls whose PosX is negative. The count
            // therefore drops by one for each sunk ball.
            return page.MyCanvas.Children.OfType<Ball>().Where(b => !b.IsSolveBall && b.Visibility == Visibility.Visible && b.PosX >= 0).ToArray();
        }

        [Fact]
        public void EachSunkBallScoresAndAllSunkGoesToTheNextLevel()
        {
            BallBounce.Page page = StartChallenge();
            Assert.Equal(3, Balls(page).Length);
            Assert.Equal("Score", Game.Text("lbllblStrokes"));
            Assert.Single(page.MyCanvas.Children.OfType<WallBlock>(), w => w.MoveDirection == WallBlock.enMoveDirection.updown);
            for (int putts = 0; !Game.Shows<MiniGameMessage>(page); putts++)
            {
                // The cap of 20 putts makes a ball that never sinks fail the test instead of
                // looping forever.
                Assert.True(putts < 20);
                Ball[] balls = Balls(page);
                // Putts a ball not yet marked MiniHitDone when there is one, otherwise the first
                // remaining ball.
                Game.PuttAtGoal(page, balls.FirstOrDefault(b => !b.MiniHitDone) ?? balls[0]);
                Game.Frames(2);
                // Each sunk ball scores 3. With two balls sunk, one remains, so the label must
                // read 3 × (3 − 1) = 6.
                Assert.Equal(3 * (3 - Balls(page).Length), int.Parse(Game.Text("lblStrokes")));
            }
            Assert.StartsWith("Good job! Continue to level 2" + Environment.NewLine + "Sink 4 balls in 33 seconds.", Game.Text("lblMsg"));
            Plugin.Click("btnOk");
            Assert.Equal(4, Balls(page).Length);
            // The score carries into level 2: three balls at 3 each gives 9.
            Assert.Equal("9", Game.Text("lblStrokes"));
        }

        [Fact]
        public void TheClockRunningOutEndsTheGameThenRestartAndQuit()
        {
            BallBounce.Page page = StartChallenge();
            // Waits, with the limit 40 given to Until, for the message that appears when the
            // 30-second level runs out unplayed.
            Game.Until(delegate { return Game.Shows<MiniGameMessage>(page); }, 40);
            Assert.Equal("Game Over." + Environment.NewLine + "Your Score: 0" + Environment.NewLine + "Go ahead, play again. You know you want to!", Game.Text("lblMsg"));
            Assert.Equal("Restart", Game.Text("btnOk"));
            Plugin.Click("btnOk");
            Assert.StartsWith("Level 1.", Game.Text("lblMsg"));
            Plugin.Click("btnQuit");
            Assert.Equal(Visibility.Visible, page.MainCanvas.Children.OfType<MainMenu>().Single().Visibility);
            // After quitting, the caption that read "Score" in the challenge is back to "Strokes".
            Assert.Equal("Strokes", Game.Text("lbllblStrokes"));
        }
    }
}
