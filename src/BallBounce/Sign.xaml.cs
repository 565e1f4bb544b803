/*
 * A hole sign showing a hole label and a par label, placed on a parent Canvas through PosX and
 * PosY. Each position setter keeps the value in a field and also sets the Canvas.Left or
 * Canvas.Top attached property, and the getter returns the kept field.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;

namespace BallBounce
{
    public partial class Sign : UserControl
    {
        /// <summary>
        /// Copies of the last PosX and PosY set; they start at 0 until set.
        /// </summary>
        double _posx, _posy;

        public Sign()
        {
            InitializeComponent();
        }
        public string HoleText
        {
            get
            {
                return lblHole.Text;
            }
            set
            {
                lblHole.Text = value;
            }
        }

        public string ParText
        {
            get
            {
                return lblPar.Text;
            }
            set
            {
                lblPar.Text = value;
            }
        }
        public double PosX
        {
            get
            {
                return _posx;
            }
            set
            {
                _posx = value;
                // Canvas.Left only moves the sign when its parent is a Canvas. Changing
                // Canvas.Left elsewhere does not update _posx, so PosX then reports the old value.
                this.SetValue(Canvas.LeftProperty, value);
            }
        }
        public double PosY
        {
            get
            {
                return _posy;
            }
            set
            {
                _posy = value;
                // Same for the vertical position: Canvas.Top moves the sign only inside a Canvas,
                // and PosY keeps returning _posy.
                this.SetValue(Canvas.TopProperty, value);
            }
        }
    }
}
