/*
 * Tests of the level editor driven through the page. Game.Place drops toolbox images onto the
 * field, and the tests read the placed objects back from MyCanvas. Walls picks placed walls of one
 * type. Drag replays a press, move and release with frames in between, which the editor needs to
 * register a drag. The tests cover placement, handle resizing, snap and grid toggles, rotate and
 * clone, z-index, moving walls, tooltips, and putting the ball to try the hole.
 */
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using BallBounce;
using Helper;
using Silverlight.Hosting;
using Xunit;

namespace Tests
{
    public class EditorTests
    {
        private static WallBlock[] Walls(BallBounce.Page page, WallBlock.enWallType type)
        {
            // Keeps walls of the given type with PosX ≥ 0 and full opacity; walls failing either
            // test are not counted as placed.
            return page.MyCanvas.Children.OfType<WallBlock>().Where(w => w.WallType == type && w.PosX >= 0 && w.Opacity == 1).ToArray();
        }

        [Fact]
        public void EveryToolboxItemIsPlacedOnTheGrassAndTheEraserRemovesWalls()
        {
            BallBounce.Page page = Game.StartEditor();
            // Each drop point is offset from the stored position. The block is 10 by 100 (rotating
            // makes it 100 by 10), so a drop at 105,150 stores 105 − 5, 150 − 50 = 100,100. The
            // ball dropped at 203.5,303.5 stores 200,300.
            Game.Place("imgWallBlock", 105, 150);
            Game.Place("imgTriangle1", 165, 65);
            Game.Place("imgWallHill", 215, 65);
            Game.Place("imgWater", 265, 65);
            Game.Place("imgSand", 315, 65);
            Game.Place("imgBallDrop", 60, 320);
            Game.Place("imgGoal", 407.5, 207.5);
            Game.Place("imgSign", 425, 40);
            Game.Place("imgBall", 203.5, 303.5);

            Assert.Equal(new Point(100, 100), Pos(Assert.Single(Walls(page, WallBlock.enWallType.Block))));
            Assert.Equal(new Point(150, 50), Pos(Assert.Single(Walls(page, WallBlock.enWallType.Triangle))));
            Assert.Equal(new Point(200, 50), Pos(Assert.Single(Walls(page, WallBlock.enWallType.WallHill))));
            Assert.Equal(new Point(250, 50), Pos(Assert.Single(Walls(page, WallBlock.enWallType.WallWater))));
            Assert.Equal(new Point(300, 50), Pos(Assert.Single(Walls(page, WallBlock.enWallType.WallSand))));
            Assert.Equal(new Point(30, 305), Pos(Assert.Single(Walls(page, WallBlock.enWallType.WallBallDrop))));
            Goal goal = page.MyCanvas.Children.OfType<Goal>().Single();
            Assert.Equal(new Point(400, 200), new Point(goal.PosX, goal.PosY));
            Sign sign = page.MyCanvas.Children.OfType<Sign>().Single();
            Assert.Equal(new Point(400, 22), new Point(sign.PosX, sign.PosY));
            Assert.Equal(new Point(200, 300), Pos(Game.Ball(page)));

            // The eraser point 260,60 lies inside the water at 250,50, so only the water goes; the
            // sand at 300,50 stays.
            Game.Place("imgEraser", 260, 60);
            Assert.Empty(Walls(page, WallBlock.enWallType.WallWater));
            Assert.Single(Walls(page, WallBlock.enWallType.WallSand));
        }

        /// <summary>Presses at one point, moves to another with the button down, and releases,
        /// with frames between as a player's drag has.</summary>
        private static void Drag(double x1, double y1, double x2, double y2)
        {
            Plugin.MouseDown(x1, y1);
            // Frames between the steps let each mouse event be handled before the next one
            // arrives.
            Game.Frames(1);
            Plugin.MouseMove(x2, y2);
            Game.Frames(1);
            Plugin.MouseUp(x2, y2);
            Game.Frames(2);
        }

        [Fact]
        public void AWallIsDraggedAndSizedByItsHandlesWithAndWithoutSnapAndTheGridShows()
        {
            BallBounce.Page page = Game.StartEditor();
            Game.Place("imgWallBlock", 105, 150);
            WallBlock wall = Walls(page, WallBlock.enWallType.Block).Single();

            // Before chkSnapGrid is clicked, moves land on multiples of 10: a drag of 23,14 takes
            // the wall from 100,100 to 120,110, not 123,114.
            Drag(105, 150, 128, 164);
            Assert.Equal(new Point(120, 110), Pos(wall));
            // A drag of only 3,1 rounds back to the same place.
            Drag(125, 150, 128, 151);
            Assert.Equal(new Point(120, 110), Pos(wall));
            // Grabs the right-edge handle at mid-height; 23 pixels to the right gives width 40.
            Drag(wall.PosX + 10, wall.PosY + 50, wall.PosX + 33, wall.PosY + 50);
            Assert.Equal(40, wall.GetWidth());
            // Grabs the bottom handle; 37 pixels up takes the height from 100 to 70.
            Drag(wall.PosX + 20, wall.PosY + 101, wall.PosX + 20, wall.PosY + 64);
            Assert.Equal(70, wall.GetHeight());

            Plugin.Click("chkSnapGrid");
            // After the click, values are no longer rounded: a drag of 3,4 gives exactly 123,114,
            // and widening by 7 gives 40 + 7 = 47.
            Drag(wall.PosX + 5, wall.PosY + 5, wall.PosX + 8, wall.PosY + 9);
            Assert.Equal(new Point(123, 114), Pos(wall));
            Drag(wall.PosX + 40, wall.PosY + 35, wall.PosX + 47, wall.PosY + 35);
            Assert.Equal(47, wall.GetWidth());

            // A grid line is found as a shape 1 wide and taller than 300; chkGrid toggles it
            // between collapsed and visible.
            VectorShape gridline = page.MyCanvas.Children.OfType<VectorShape>().First(v => v.GetWidth() == 1 && v.GetHeight() > 300);
            Assert.Equal(Visibility.Collapsed, gridline.Visibility);
            Plugin.Click("chkGrid");
            Assert.Equal(Visibility.Visible, gridline.Visibility);
            Plugin.Click("chkGrid");
            Assert.Equal(Visibility.Collapsed, gridline.Visibility);
        }

        [Fact]
        public void RotateTurnsCloneCopiesAndTheSelectedWallMovesAndTakesAZIndex()
        {
            BallBounce.Page page = Game.StartEditor();
            Game.Place("imgWallHill", 215, 65);
            Game.Place("imgTriangle1", 165, 65);
            Game.Place("imgWallBlock", 105, 150);
            WallBlock wall = Walls(page, WallBlock.enWallType.Block).Single();
            WallBlock hill = Walls(page, WallBlock.enWallType.WallHill).Single();
            WallBlock wedge = Walls(page, WallBlock.enWallType.Triangle).Single();

            // Rotate acts on the last placed wall, turning the 10 by 100 block into 100 by 10. The
            // clone keeps that size.
            Plugin.Click("btnRotate");
            Assert.Equal(new Point(100, 10), new Point(wall.GetWidth(), wall.GetHeight()));
            Plugin.Click("btnClone");
            WallBlock[] walls = Walls(page, WallBlock.enWallType.Block);
            Assert.Equal(2, walls.Length);
            Assert.Equal(new Point(100, 10), new Point(walls[1].GetWidth(), walls[1].GetHeight()));
            // A press and release on a piece selects it, so the next Rotate turns the hill to the
            // right and then the wedge.
            Plugin.MouseDown(210, 55);
            Plugin.MouseUp(210, 55);
            Plugin.Click("btnRotate");
            Assert.Equal(WallBlock.enWallHillDirection.right, hill.WallHillDirection);
            Plugin.MouseDown(155, 55);
            Plugin.MouseUp(155, 55);
            Plugin.Click("btnRotate");
            Assert.Equal(WallBlock.enOrientation.right, wedge.Orientation);

            // The clone sits over the original at 100,100, and a press at 130,105 selects the
            // clone.
            wall = walls[1];
            Plugin.MouseDown(130, 105);
            Plugin.MouseUp(130, 105);
            Plugin.Type("txtZIndex", "7");
            Assert.Equal(7, wall.zIndex);
            Game.Frames(1);
            Plugin.Click("chkMove");
            Assert.Equal(WallBlock.enMoveDirection.updown, wall.MoveDirection);
            Plugin.Type("txtMoveDistance", "5");
            // With move distance 5 and 1 per frame, four frames bring the wall to y 104.
            Game.Frames(4);
            Assert.Equal(new Point(100, 104), Pos(wall));
            // Switching to left-right puts the wall back at 100,100. A round trip of 5 out and 5
            // back takes 10 frames, so after them it is at 100,100 again, and 2 more frames give
            // 102.
            Plugin.Click("btnLeftRight");
            Assert.Equal(new Point(100, 100), Pos(wall));
            Game.Frames(10);
            Assert.Equal(new Point(100, 100), Pos(wall));
            Game.Frames(2);
            Assert.Equal(new Point(102, 100), Pos(wall));
            // Turning movement off sets the direction to none and leaves the wall at its start.
            Plugin.Click("chkMove");
            Assert.Equal(WallBlock.enMoveDirection.none, wall.MoveDirection);
            Assert.Equal(new Point(100, 100), Pos(wall));
        }

        [Fact]
        public void HoveringAToolShowsItsTooltip()
        {
            BallBounce.Page page = Game.StartEditor();
            FrameworkElement hill = Plugin.Find("imgWallHill");
            Point p = Plugin.AbsolutePosition(hill);
            // Hovering 5 pixels inside the hill tool's corner adds the tooltip to MainCanvas.
            Plugin.MouseMove(p.X + 5, p.Y + 5);
            BallBounce.ToolTip tip = page.MainCanvas.Children.OfType<BallBounce.ToolTip>().Single();
            Assert.StartsWith("Hill:", ((TextBlock)tip.FindName("lblText")).Text);
            // Moving away removes the tooltip from MainCanvas instead of hiding it.
            Plugin.MouseMove(250, 200);
            Assert.Empty(page.MainCanvas.Children.OfType<BallBounce.ToolTip>());
        }

        [Fact]
        public void TheBallIsPuttedToTestTheHoleResetPutsItBackAndOutOfBoundsIsTold()
        {
            BallBounce.Page page = Game.StartEditor();
            Game.Place("imgGoal", 407.5, 207.5);
            Game.Place("imgBall", 203.5, 203.5);
            Ball ball = Game.Ball(page);
            // The ball is pressed and released before putting, as the editor requires before a
            // test putt.
            Plugin.MouseDown(203.5, 203.5);
            Plugin.MouseUp(203.5, 203.5);
            Game.PuttAtGoal(page);
            Game.Until(delegate { return Game.Shows<LevelDone>(page); });
            // In the editor the LevelDone button reads "Reset" and puts the ball back where it was
            // placed.
            Assert.Equal("Reset", Game.Text("btnNextLevel"));
            Plugin.Click("btnNextLevel");
            Assert.Equal(new Point(200, 200), Pos(ball));

            Plugin.MouseDown(203.5, 203.5);
            Plugin.MouseUp(203.5, 203.5);
            // A hard putt toward y 600 leaves the field and shows the out-of-bounds message.
            Game.Putt(page, 203.5, 600, 20);
            Assert.StartsWith("I don't really know how you managed to hit the ball out of bounds", Game.Text("lblMsg"));
        }

        [Fact]
        public void SandSlowsTheBallAndADownHillTurnsBackABallPuttedUpIt()
        {
            BallBounce.Page page = Game.StartEditor();
            Game.Place("imgBall", 53.5, 103.5);
            Plugin.MouseDown(53.5, 103.5);
            Plugin.MouseUp(53.5, 103.5);
            Ball ball = Game.Ball(page);
            // The first putt crosses plain grass. Since the ball started at PosX 50, grass is the
            // distance travelled at power 6.
            Game.Putt(page, 500, 103.5, 6);
            double grass = ball.PosX - 50;
            // Sand is placed just ahead of the ball, which is selected again before the same putt
            // is repeated.
            Game.Place("imgSand", ball.PosX + 25, 103.5);
            Plugin.MouseDown(ball.PosX + 3.5, 103.5);
            Plugin.MouseUp(ball.PosX + 3.5, 103.5);
            double start = ball.PosX;
            Game.Putt(page, 500, 103.5, 6);
            Assert.True(Game.Played(page, "BallBounce.Sounds.sand.mp3"));
            // Over the sand the ball must travel at least 10 but no more than 80 % of the grass
            // distance.
            Assert.InRange(ball.PosX - start, 10, grass * 0.8);

            // A hill is placed between the new ball position and the top of the field. A putt
            // straight up must end with the ball below 230, so it came back down.
            Game.Place("imgWallHill", 203.5, 215);
            Game.Place("imgBall", 203.5, 303.5);
            Plugin.MouseDown(203.5, 303.5);
            Plugin.MouseUp(203.5, 303.5);
            Plugin.MouseDown(203.5, 303.5);
            Plugin.MouseUp(203.5, 303.5);
            Game.Putt(page, 203.5, 0, 6);
            Assert.True(ball.PosY > 230);
        }

        /// <summary>
        /// One overload for each type, as both have PosX and PosY.
        /// </summary>
        private static Point Pos(VectorShape shape) { return new Point(shape.PosX, shape.PosY); }
        private static Point Pos(Sprite sprite) { return new Point(sprite.PosX, sprite.PosY); }
    }
}
