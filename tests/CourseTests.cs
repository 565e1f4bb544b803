/*
 * Tests that play course holes end to end with Game helpers and Plugin mouse input. Each hole
 * follows the same order: drop the ball on the mat, putt, wait for LevelDone, then replay, go to
 * the next hole or quit. Results are read from the sign, the score card, the stroke label, sounds
 * played and Ball state. One test builds a Ball and a WallBlock directly to check the stopping
 * rules outside the running game.
 */
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using BallBounce;
using Silverlight.Hosting;
using Xunit;

namespace Tests
{
    public class CourseTests
    {
        [Fact]
        public void AHoleIsDroppedOnTheMatPuttedAndRecordedThenNextReplayAndQuit()
        {
            BallBounce.Page page = Game.StartCourse();
            Sign sign = page.MyCanvas.Children.OfType<Sign>().Single();
            Assert.Equal("Hole 1", sign.HoleText);
            Assert.Equal("Par 2", sign.ParText);
            // Hole pars run 2, 2, 3 three times, so the front nine totals 3 × (2 + 2 + 3) = 21,
            // while the back-nine total reads 0.
            Assert.Equal(new[] { "2", "2", "3", "2", "2", "3", "2", "2", "3" }, Enumerable.Range(1, 9).Select(i => page.ScoreCard.GetParText(i)));
            Assert.Equal("21", page.ScoreCard.GetParF9Text());
            Assert.Equal("0", page.ScoreCard.GetParB9Text());

            // Real time is let pass before pressing on the field; after the press at 300,300 the
            // ball must be in its dropping state.
            System.Threading.Thread.Sleep(1100);
            Plugin.MouseMove(300, 300);
            Plugin.MouseDown(300, 300);
            Assert.True(Game.Ball(page).IsDropping);
            Game.Drop(page);
            Game.PuttAtGoal(page);
            Game.Until(delegate { return Game.Shows<LevelDone>(page); });
            // A single putt from the mat sinks the ball, so hole 1 is recorded as 1.
            Assert.Equal("1", page.ScoreCard.GetScoreText(1));
            Assert.Equal("1", Game.Text("lblStrokes"));

            // Replay hides LevelDone at once. Replaying the hole leaves the recorded score at 1
            // instead of adding a second result.
            Plugin.Click("btnReplay");
            Assert.False(Game.Shows<LevelDone>(page));
            Game.Until(delegate { return Game.Shows<LevelDone>(page); });
            Assert.Equal("1", page.ScoreCard.GetScoreText(1));

            Plugin.Click("btnNextLevel");
            Assert.Equal("Hole 2", sign.HoleText);
            Assert.True(Game.Ball(page).IsDropping);
            Game.Drop(page);
            Game.PuttAtGoal(page);
            Game.Until(delegate { return Game.Shows<LevelDone>(page); });
            Plugin.Click("btnQuit");
            Assert.Equal(Visibility.Visible, page.MainCanvas.Children.OfType<MainMenu>().Single().Visibility);
            // Quitting to the menu clears the score card, so the front-nine par total is back to
            // 0.
            Assert.Equal("0", page.ScoreCard.GetParF9Text());
        }

        [Fact]
        public void WallsBounceTheBallAndWaterSendsItBackToTheDrop()
        {
            BallBounce.Page page = Game.StartCourse();
            Game.Drop(page);
            Ball ball = Game.Ball(page);
            double start = ball.PosX;
            // Aims at x = 0 along the ball's own row with power 9. The ball ends right of where it
            // started with Bounces above zero, so it came back off the left boundary.
            Game.Putt(page, 0, ball.PosY + 3.5, 9);
            Assert.True(Game.Played(page, "BallBounce.Sounds.bounce1.mp3"));
            Assert.True(ball.PosX > start);
            Assert.True(ball.Bounces > 0);

            Game.PuttAtGoal(page);
            Game.Until(delegate { return Game.Shows<LevelDone>(page); });
            Plugin.Click("btnNextLevel");
            // Holes 2 and 3 are played out only to reach hole 4.
            for (int hole = 2; hole <= 3; hole++)
            {
                Game.Drop(page);
                Game.PuttAtGoal(page);
                Game.Until(delegate { return Game.Shows<LevelDone>(page); });
                Plugin.Click("btnNextLevel");
            }
            // hole 4: water lies between the mat and the goal's side of the field
            Game.Drop(page);
            // Putts from the mat into the water at 156,223. The splash sends the ball back to
            // dropping, with the stroke count at 1.
            Game.Putt(page, 156, 223, 12);
            Assert.True(Game.Played(page, "BallBounce.Sounds.splash.mp3"));
            Assert.True(Game.Ball(page).IsDropping);
            Assert.Equal("1", Game.Text("lblStrokes"));
            Game.Drop(page);
            Game.PuttAtGoal(page);
            Game.Until(delegate { return Game.Shows<LevelDone>(page); });
            // The hole costs 2: the stroke into the water plus the sinking putt, with no added
            // penalty.
            Assert.Equal("2", page.ScoreCard.GetScoreText(4));
        }

        [Fact]
        public void AFastBallLipsOutNineStrokesEndTheHoleAndMovingWallsMove()
        {
            BallBounce.Page page = Game.StartCourse();
            Game.Drop(page);
            // A putt of power 40 straight at the goal is too fast to drop and plays the lip-out
            // sound instead.
            Game.Putt(page, 400, 190, 40);
            Assert.True(Game.Played(page, "BallBounce.Sounds.lip.mp3"));
            for (int putts = 0; !Game.Shows<LevelDone>(page); putts++)
            {
                // Together with the lipped stroke, at most nine strokes are allowed before
                // LevelDone must appear.
                Assert.True(putts < 8);
                Game.PuttAtGoal(page);
                Game.Frames(3);
            }
            Plugin.Click("btnNextLevel");

            Game.Drop(page);
            // Nine weak putts straight up (power 1.6) cannot reach the goal. After the ninth, the
            // message about the 9-stroke limit shows, and closing it ends the hole.
            for (int stroke = 1; stroke <= 9; stroke++)
            {
                Ball ball = Game.Ball(page);
                Game.Putt(page, ball.PosX + 3.5, 0, 1.6);
                Game.Frames(2);
            }
            Assert.True(Game.Shows<MsgBox>(page));
            Assert.Contains("9 stroke limit", Game.Text("lblMsg"));
            Plugin.Click("btnOk");
            Game.Until(delegate { return Game.Shows<LevelDone>(page); });
            Plugin.Click("btnNextLevel");

            // Hole 3 has exactly one wall moving up and down.
            WallBlock moving = page.MyCanvas.Children.OfType<WallBlock>().Single(w => w.MoveDirection == WallBlock.enMoveDirection.updown);
            double y = moving.PosY;
            Game.Frames(10);
            // The wall moves 1 per frame: after 10 frames it is 10 lower.
            Assert.Equal(y + 10, moving.PosY);
            Game.Frames(100);
            // After 100 more frames it stays within 61 of where it started, so it turns back
            // instead of drifting away.
            Assert.InRange(moving.PosY, y, y + 61);
        }

        [Fact]
        public void ASpentBallStopsAndASlowBallStopsAtTheWallItTouchesWithItsSpeedsForward()
        {
            BallBounce.Page page = Game.StartCourse();
            // A ball built straight onto the canvas; stops counts each BallStopped event it
            // raises.
            Ball ball = new Ball(page.MyCanvas);
            int stops = 0;
            ball.BallStopped += delegate { stops++; };
            ball.SpeedX = 1;
            ball.SpeedY = 1;
            ball.IsMoving = true;
            ball.SpeedX = 0;
            ball.SpeedY = 0;
            // Moving with IsMoving set but zero speed must stop the ball and raise BallStopped
            // once.
            ball.Move();
            Assert.False(ball.IsMoving);
            Assert.Equal(1, stops);

            // RefreshCollisionRect is called after setting the position, so the collision check
            // uses the wall at 100,100.
            WallBlock wall = new WallBlock(page.MyCanvas, WallBlock.enWallType.Block);
            wall.PosX = 100;
            wall.PosY = 100;
            wall.RefreshCollisionRect();
            ball.PosX = 94;
            ball.PosY = 140;
            ball.MoveAngle = 0;
            ball.Drag = 0.5;
            ball.IsMoving = true;
            ball.SpeedX = 0.4;
            ball.SpeedY = 0.4;
            // A slow ball (speeds 0.4, drag 0.5) touching the wall stops: a second event, PosX
            // unchanged at 94, and getSpeedX reading 1.
            ball.ResolveCollision(wall);
            Assert.False(ball.IsMoving);
            Assert.Equal(2, stops);
            Assert.Equal(94, ball.PosX);
            Assert.Equal(1, ball.getSpeedX());
        }

        [Fact]
        public void TheMainMenuButtonLeavesAHoleResetsThePageAndShowsTheMenu()
        {
            BallBounce.Page page = Game.StartCourse();
            Game.Drop(page);
            // A weak putt to the left counts one stroke. Leaving through the main menu then resets
            // the stroke label, the par total and the ball's dropping state.
            Game.Putt(page, 0, Game.Ball(page).PosY + 3.5, 3);
            Assert.Equal("1", Game.Text("lblStrokes"));
            Plugin.Click("btnMainMenu");
            Assert.Equal(Visibility.Visible, page.MainCanvas.Children.OfType<MainMenu>().Single().Visibility);
            Assert.Equal("0", Game.Text("lblStrokes"));
            Assert.Equal("0", page.ScoreCard.GetParF9Text());
            Assert.False(Game.Ball(page).IsDropping);
            // Waits until the menu's course button exists again.
            Game.Until(delegate { return Plugin.Find("btnCourseStart") != null; });
        }
    }
}
