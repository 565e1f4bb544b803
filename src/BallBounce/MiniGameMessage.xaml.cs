/*
 * A message box with two clickable text labels, OK and Quit, each raising its own event with this
 * control as the argument so the host knows which box was answered. The two labels share one pair
 * of hover handlers: moving over a label turns its text and the border around it yellow, and
 * leaving turns both back to white. The handlers tell the labels apart by comparing the sender
 * with btnOk.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;

namespace BallBounce
{
    public partial class MiniGameMessage : UserControl
    {
        public delegate void OKClickedEventHandler(MiniGameMessage msgbox);
        /// <summary>
        /// Raised on a left click on the OK label. Handlers receive this instance, so one handler
        /// can serve several message boxes.
        /// </summary>
        public event OKClickedEventHandler OKClicked;

        public delegate void QuitClickedEventHandler(MiniGameMessage msgbox);
        public event QuitClickedEventHandler QuitClicked;

        public MiniGameMessage()
        {
            InitializeComponent();
            btnOk.MouseLeftButtonDown += new MouseButtonEventHandler(btnOk_MouseLeftButtonDown);
            btnOk.MouseLeave += new MouseEventHandler(btnOk_MouseLeave);
            btnOk.MouseMove += new MouseEventHandler(btnOk_MouseMove);
            btnQuit.MouseLeftButtonDown += new MouseButtonEventHandler(btnQuit_MouseLeftButtonDown);
            // Quit deliberately reuses the OK hover handlers, which choose brdOk or brdQuit from
            // the sender.
            btnQuit.MouseLeave += new MouseEventHandler(btnOk_MouseLeave);
            btnQuit.MouseMove += new MouseEventHandler(btnOk_MouseMove);
        }

        void btnQuit_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            QuitClicked(this);
        }

        public string OkText
        {
            get
            {
                return btnOk.Text;
            }
            set
            {
                btnOk.Text = value;
            }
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
            OKClicked(this);
        }

        private void btnOk_MouseLeave(object sender, MouseEventArgs e)
        {
            // The sender is cast to TextBlock, so these handlers only suit TextBlock labels.
            TextBlock btn = (TextBlock)sender;
            btn.Foreground = new SolidColorBrush(Colors.White);
            // Any sender other than btnOk is treated as the Quit label, so only these two labels
            // should be wired to this handler.
            if (btn == btnOk)
            {
                brdOk.BorderBrush = new SolidColorBrush(Colors.White);
            }
            else
            {
                brdQuit.BorderBrush = new SolidColorBrush(Colors.White);
            }
        }

        private void btnOk_MouseMove(object sender, MouseEventArgs e)
        {
            TextBlock btn = (TextBlock)sender;
            btn.Foreground = new SolidColorBrush(Colors.Yellow);
            if (btn == btnOk)
            {
                brdOk.BorderBrush = new SolidColorBrush(Colors.Yellow);
            }
            else
            {
                brdQuit.BorderBrush = new SolidColorBrush(Colors.Yellow);
            }
        }
    }
}
