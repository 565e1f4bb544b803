/*
 * A hole-finished panel that turns clicks on its three text buttons into events for the host: next
 * hole (or reset), replay and quit. The next-level button raises NextHoleClicked normally, but
 * after SetEditMode it is relabelled Reset and raises ResetHoleClicked instead. All three buttons
 * share one pair of hover handlers that colour the text yellow on move and white on leave.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;

namespace BallBounce
{
    public partial class LevelDone : UserControl
    {
        public delegate void NextHoleClickedEventHandler(LevelDone ld);
        public event NextHoleClickedEventHandler NextHoleClicked;

        public delegate void ResetHoleClickedEventHandler(LevelDone ld);
        public event ResetHoleClickedEventHandler ResetHoleClicked;
        
        public delegate void ReplayClickedEventHandler(LevelDone ld);
        public event ReplayClickedEventHandler ReplayClicked;

        public delegate void QuitClickedEventHandler(LevelDone ld);
        public event QuitClickedEventHandler QuitClicked;

        /// <summary>
        /// Set only by SetEditMode; nothing here turns it back off, so the switch to Reset lasts
        /// for the life of the panel.
        /// </summary>
        private bool editmode=false;

        public LevelDone()
        {
            InitializeComponent();
            
            btnNextLevel.MouseLeftButtonDown+=new MouseButtonEventHandler(btnNextLevel_MouseLeftButtonDown);
            btnNextLevel.MouseMove += new MouseEventHandler(btnNextLevel_MouseMove);
            btnNextLevel.MouseLeave += new MouseEventHandler(btnNextLevel_MouseLeave);

            btnReplay.MouseLeftButtonDown+=new MouseButtonEventHandler(btnReplay_MouseLeftButtonDown);
            btnReplay.MouseMove += new MouseEventHandler(btnNextLevel_MouseMove);
            btnReplay.MouseLeave += new MouseEventHandler(btnNextLevel_MouseLeave);

            btnQuit.MouseLeftButtonDown+=new MouseButtonEventHandler(btnQuit_MouseLeftButtonDown);
            btnQuit.MouseMove += new MouseEventHandler(btnNextLevel_MouseMove);
            btnQuit.MouseLeave += new MouseEventHandler(btnNextLevel_MouseLeave);
        }

        void btnQuit_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            QuitClicked(this);
        }

        /// <summary>
        /// Shared by all three buttons, so each must be a TextBlock or the cast throws.
        /// </summary>
        void btnNextLevel_MouseLeave(object sender, MouseEventArgs e)
        {
            TextBlock t = (TextBlock)sender;

            t.Foreground = new SolidColorBrush(Colors.White);
        }

        void btnNextLevel_MouseMove(object sender, MouseEventArgs e)
        {
            TextBlock t = (TextBlock)sender;

            t.Foreground = new SolidColorBrush(Colors.Yellow);
        }

        void btnReplay_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            ReplayClicked(this);
        }

        void btnNextLevel_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (editmode)
            {
                ResetHoleClicked(this);
            }
            else
            {
                NextHoleClicked(this);
            }
        }

        /// <summary>
        /// Changes the label and the click behaviour together, keeping what the button says in step
        /// with the event it raises.
        /// </summary>
        public void SetEditMode()
        {
            btnNextLevel.Text = "Reset";
            editmode = true;
        }

    }
}
