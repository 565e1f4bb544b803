/*
 * Represents the hole as a sprite drawn from images/goal.png that adds itself to the given canvas;
 * balls get a stricter test that needs the base overlap plus centres within 8 of each other.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using Helper;

namespace BallBounce
{
    public class Goal : Helper.Sprite
    {
        public double Radius = 5;
        public int MiniGameBalls = 0;
        public int MiniGameSeconds = 0;
        public int MiniGameLevel = 0;
        public Goal(Canvas _parentcanvas)
            : base(10,10,0,0,"images/goal.png")
        {
            _parentcanvas.Children.Add(this);
                
        }
        public Point GoalCenter()
        {
            return new Point(this.PosX + Radius, this.PosY + Radius);
        }
        public bool SimpleIntersectsWith(Sprite b)
        {
            if (base.IntersectsWith(b))
            {
                return true;
               
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// This overload is the one chosen for Ball arguments. Example: a goal at PosX 100, PosY 50
        /// has its centre at (105,55). A ball centred at (111,55) is 6 away and counts; one at
        /// (114,55) is 9 away and does not.
        /// </summary>
        public bool IntersectsWith(Ball b)
        {
            if (base.IntersectsWith(b))
            {
                double dist = Utils.GetDistance(this.GoalCenter(), b.BallCenter());
                if (dist > 8)
                {
                    return false;
                }
                else
                {
                    return true;
                 
                }
            }
            else
            {
                return false;
            }
        }







    }
}
