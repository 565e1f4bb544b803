/*
 * A single-button message box: Message sets the text shown and a left click on the OK label raises
 * OKClicked with this box. Hovering over the label turns its text and brdOk yellow, and leaving
 * turns them white.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;

namespace BallBounce
{
    public partial class MsgBox : UserControl
    {
        public delegate void OKClickedEventHandler(MsgBox msgbox);
        public event OKClickedEventHandler OKClicked;

        public MsgBox()
        {
            InitializeComponent();
            btnOk.MouseLeftButtonDown += new MouseButtonEventHandler(btnOk_MouseLeftButtonDown);
            btnOk.MouseLeave += new MouseEventHandler(btnOk_MouseLeave);
            btnOk.MouseMove += new MouseEventHandler(btnOk_MouseMove);

        }

        public string Message
        {
            set
            {
                lblMsg.Text = value;
            }
        }

        private void btnOk_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // The handler gets this box, so the host can hide or remove the box that was clicked.
            OKClicked(this);
        }

        private void btnOk_MouseLeave(object sender, MouseEventArgs e)
        {
            // The sender is cast to TextBlock, so this handler suits only TextBlock labels.
            TextBlock btn = (TextBlock)sender;
            btn.Foreground = new SolidColorBrush(Colors.White);
            brdOk.BorderBrush = new SolidColorBrush(Colors.White);
        }

        private void btnOk_MouseMove(object sender, MouseEventArgs e)
        {
            TextBlock btn = (TextBlock)sender;
            btn.Foreground = new SolidColorBrush(Colors.Yellow);
            brdOk.BorderBrush = new SolidColorBrush(Colors.Yellow);
        }
    }
}
