/*
 * Draws a short-lived bounce mark that a caller orients with Direction and then advances one frame
 * per DoEffect call. Direction rotates the shape to face the chosen side; each DoEffect call
 * widens the Path, lowers opacity and nudges the control's Canvas position. Opacity falls by 0.09
 * per call, so from 1 it reaches about 0.1 after ten calls and drops below zero after twelve.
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
    public partial class BounceEffect : UserControl
    {

        public enum enDirection
        {
            right = 0,
            left = 1,
            top = 2,
            bottom = 3
        }


        private enDirection _direction;

        public enDirection Direction
        {
            get
            {
                return _direction;
            }
            set
            {
                _direction = value;

                // Rotation is absolute, so setting Direction again replaces the angle; bottom is
                // the unrotated pose (0) and top is turned 180 degrees.
                switch (_direction)
                {

                    case enDirection.left:
                        RotateTransform.Angle = 90;
                        break;
                    case enDirection.right:
                          RotateTransform.Angle = -90;
                        break;
                    case enDirection.top:
                         RotateTransform.Angle = 180;
                        break;
                    case enDirection.bottom:
                        RotateTransform.Angle = 0;
                        break;

                }

                RotateTransform.Transform(new Point(0,0));
            }
        }

       

        public void DoEffect()
        {
            Path.Width = Path.Width + 2;
            Path.Height = Path.Height + 1;
            Opacity = Opacity - 0.09;

            // Only the bottom case moves the control vertically; the left, right and top cases
            // shift Canvas.Left by 0.5, 1.5 and 1 pixel.
            switch (_direction)
            {

                case enDirection.left:
                    SetValue(Canvas.LeftProperty, Convert.ToDouble(GetValue(Canvas.LeftProperty))-0.5);
                    break;
                case enDirection.right:
                    SetValue(Canvas.LeftProperty, Convert.ToDouble(GetValue(Canvas.LeftProperty)) -1.5);
                    break;
                case enDirection.top:
                    SetValue(Canvas.LeftProperty, Convert.ToDouble(GetValue(Canvas.LeftProperty)) - 1);
                    break;
                case enDirection.bottom:
                    SetValue(Canvas.TopProperty, Convert.ToDouble(GetValue(Canvas.TopProperty)) -1);
                    break;

            }
        }

        public BounceEffect()
        {
            InitializeComponent();
        }
    }
}
