/*
 * Help panel whose OK text acts as a button. Hovering turns the text and its border yellow, and
 * leaving restores white. A left press raises OKClicked with this control, so the host can act on
 * it.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using Helper;

namespace BallBounce
{
    public partial class Help : UserControl
    {
        public delegate void OKClickedEventHandler(Help help);
        public event OKClickedEventHandler OKClicked;
        
        public Help()
        {
            // Required to initialize variables
            InitializeComponent();

            btnOk.MouseLeftButtonDown += new MouseButtonEventHandler(btnOk_MouseLeftButtonDown);
            btnOk.MouseLeave += new MouseEventHandler(btnOk_MouseLeave);
            btnOk.MouseMove += new MouseEventHandler(btnOk_MouseMove);
        }

        private void btnOk_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // The event is raised directly, so the host must subscribe to OKClicked before the
            // panel can be clicked.
            OKClicked(this);
        }



        void btnOk_MouseLeave(object sender, MouseEventArgs e)
        {
            TextBlock btn = (TextBlock)sender;
            btn.Foreground = new SolidColorBrush(Colors.White);
            brdOk.BorderBrush = new SolidColorBrush(Colors.White);
        }

        /// <summary>
        /// MouseMove repeats while the pointer moves, so the yellow brushes are reassigned on each
        /// move, not once on entry.
        /// </summary>
        void btnOk_MouseMove(object sender, MouseEventArgs e)
        {
            TextBlock btn = (TextBlock)sender;
            btn.Foreground = new SolidColorBrush(Colors.Yellow);
            brdOk.BorderBrush = new SolidColorBrush(Colors.Yellow);
        }
    }
}
