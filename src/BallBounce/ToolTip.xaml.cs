/*
 * User control that shows a single text; the write-only Text property copies its value into
 * lblText.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;

namespace BallBounce
{
    public partial class ToolTip : UserControl
    {
        public ToolTip()
        {
            // Required to initialize variables
            InitializeComponent();
        }


        public string Text
        {
            set { this.lblText.Text = value; }
        }
    }
}
