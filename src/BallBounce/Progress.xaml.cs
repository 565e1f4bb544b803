/*
 * Animates three rectangles in a looping ripple, one step per DoProgress call. Each bar grows to
 * its peak in blue, shrinks back, then is marked done and painted white; the bars start a few
 * ticks apart so they ripple. When all three are done, the flags and tick count reset and the
 * cycle begins again after a pause.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Shapes;

namespace BallBounce
{
    public partial class Progress : UserControl
    {
        const int GROW_SPEED = 5;

        int _tickcount = 0;
        bool r1g = true;
        bool r2g = true;
        bool r3g = true;
        bool r1cd = false;
        bool r2cd = false;
        bool r3cd = false;

        public Progress()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Returns true while it still grew; lifting Top by 2 per step makes the bar rise upward.
        /// From height 27 it goes 32, 37, 42, and the fourth call returns false.
        /// </summary>
        private bool Grow(Rectangle r)
        {
            if (r.Height < 40)
            {
                r.Fill = new SolidColorBrush(Color.FromArgb(255, 87, 157, 242));
                r.Height += GROW_SPEED;
                r.SetValue(Canvas.TopProperty, Convert.ToDouble(r.GetValue(Canvas.TopProperty)) - 2);
                return true;

            }
            else
            {
                //completed
                return false;
           
            }
        }

        private bool Shrink(Rectangle r)
        {
           
            if (r.Height > 27)
            {
                r.Height -= GROW_SPEED;
                r.SetValue(Canvas.TopProperty, Convert.ToDouble(r.GetValue(Canvas.TopProperty)) + 2);

                return true;

            }
            else
            {
                //completed
                return false;

            }
        }

        /// <summary>
        /// The flag b holds the phase for one bar, true to grow and false to shrink; a finished
        /// shrink marks that bar done and sets b back to grow for the next cycle.
        /// </summary>
        private void GrowShrink(Rectangle r,ref bool b)
        {
            if (b)
            {
                if (!Grow(r))
                {

                    b = false;
                }
            }
            else
            {

                if (!Shrink(r))
                {
                    if (r == r1) r1cd = true;
                    if (r == r2) r2cd = true;
                    if (r == r3) r3cd = true;
                    b = true;

                }
            }
        }

        public void DoProgress()
        {
            _tickcount++;

            // Ticks 1 to 6 are a pause; r1 starts at tick 7, r2 after tick 9 and r3 after tick 11.
            if (_tickcount < 7) return;

          
          

            if (!r1cd) GrowShrink(r1, ref r1g);
            if (_tickcount > 9 && !r2cd) GrowShrink(r2, ref r2g);
            if (_tickcount > 11 && !r3cd) GrowShrink(r3, ref r3g);

            if (r1cd) r1.Fill = new SolidColorBrush(Colors.White);
            if (r2cd) r2.Fill = new SolidColorBrush(Colors.White);
            if (r3cd) r3.Fill = new SolidColorBrush(Colors.White);

            if (r1cd && r2cd && r3cd)
            {
                r1cd = false;
                r2cd = false;
                r3cd = false;
                _tickcount = 0;
            }
        }
       
    }
}
