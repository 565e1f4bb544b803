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

        /// <summary>The ball in play: the last one made that is not the cheat's solve ball.</summary>
        public static BallBounce.Ball Ball(BallBounce.Page page)
        {
            return page.MyCanvas.Children.OfType<BallBounce.Ball>().Last(b => !b.IsSolveBall);
        }

        /// <summary>Drops the ball in the middle of the hole's mat; the game takes the drop a second
        /// after the hole is loaded.</summary>
        public static void Drop(BallBounce.Page page)
        {
            BallBounce.WallBlock mat = page.MyCanvas.Children.OfType<BallBounce.WallBlock>()
                .Last(w => w.WallType == BallBounce.WallBlock.enWallType.WallBallDrop && w.PosX >= 0);
            double x = mat.PosX + mat.GetWidth() / 2, y = mat.PosY + mat.GetHeight() / 2;
            Plugin.MouseMove(x, y);
            Until(delegate
            {
                Plugin.MouseDown(x, y);
                Plugin.MouseUp(x, y);
                Thread.Sleep(20);
                return !Ball(page).IsDropping;
            });
        }

        /// <summary>Aims from the opposite side of the ball and putts with a pull of the given
        /// length (the aiming line is twice the pull), then lets the ball roll out.</summary>
        public static void Putt(BallBounce.Page page, double toX, double toY, double pull)
        {
            Putt(Ball(page), toX, toY, pull);
        }

        public static void Putt(BallBounce.Ball ball, double toX, double toY, double pull)
        {
            double bx = ball.PosX + 3.5, by = ball.PosY + 3.5;
            double d = Math.Sqrt((toX - bx) * (toX - bx) + (toY - by) * (toY - by));
            double mx = bx - (toX - bx) / d * pull, my = by - (toY - by) / d * pull;
            Plugin.MouseMove(mx, my);
            Plugin.MouseDown(mx, my);
            Plugin.MouseUp(mx, my);
            Until(delegate { return !ball.IsMoving; }, 30);
        }

        /// <summary>Putts at the goal with a pull that rolls the ball about half again past it.</summary>
        public static void PuttAtGoal(BallBounce.Page page)
        {
            PuttAtGoal(page, Ball(page));
        }

        public static void PuttAtGoal(BallBounce.Page page, BallBounce.Ball ball)
        {
            BallBounce.Goal goal = page.MyCanvas.Children.OfType<BallBounce.Goal>().Single();
            double d = Math.Sqrt(Math.Pow(goal.PosX + 2 - ball.PosX - 3.5, 2) + Math.Pow(goal.PosY + 2 - ball.PosY - 3.5, 2));
            Putt(ball, goal.PosX + 2, goal.PosY + 2, Math.Max(2, Math.Min(49, Math.Sqrt(1.8 * d) / 2)));
        }

        /// <summary>Plays the three nines from the first hole, each hole putted at the goal; on the
        /// last hole it stops at the course-done dialog.</summary>
        public static void PlayRound(BallBounce.Page page)
        {
            string[] next = { "Continue to Back Nine >>", "Continue to Bonus Nine >>", "Finish" };
            for (int course = 0; course < 3; course++)
            {
                for (int hole = 1; hole <= 9; hole++)
                {
                    Drop(page);
                    for (int putts = 0; !Shows<BallBounce.LevelDone>(page) && !Shows<BallBounce.GameDone>(page); putts++)
                    {
                        Assert.True(putts < 8);
                        PuttAtGoal(page);
                        Frames(3);
                    }
                    if (hole < 9) Plugin.Click("btnNextLevel");
                }
                Assert.Equal(next[course], Text("btnNext"));
                if (course < 2) Plugin.Click("btnNext");
            }
            Assert.Equal("27", page.ScoreCard.GetScoreTotal2Text());
            Assert.Equal("63", page.ScoreCard.GetParTotalText());
        }

        /// <summary>Starts the front nine from the menu.</summary>
        public static BallBounce.Page StartCourse()
        {
            BallBounce.Page page = Start();
            Until(delegate { return Plugin.Find("btnCourseStart") != null; });
            Plugin.Click("btnCourseStart");
            return page;
        }

        /// <summary>Opens the hole editor from the menu and closes its welcome message.</summary>
        public static BallBounce.Page StartEditor()
        {
            BallBounce.Page page = Start();
            Until(delegate { return Plugin.Find("btnCreateHole") != null; });
            Plugin.Click("btnCreateHole");
            Plugin.Click("btnOk");
            return page;
        }

        /// <summary>Picks a toolbox item and clicks on the grass with it.</summary>
        public static void Place(string tool, double x, double y)
        {
            Plugin.Click(tool);
            Plugin.MouseMove(x, y);
            Plugin.MouseDown(x, y);
            Plugin.MouseUp(x, y);
        }

        /// <summary>Whether the game has played that embedded sound.</summary>
        public static bool Played(BallBounce.Page page, string sound)
        {
            return page.MyCanvas.Children.OfType<MediaElement>().Any(m => (string)m.Tag == sound);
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
