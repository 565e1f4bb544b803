/*
 * Collects a player's name for a high score. A click on the OK text raises OKClicked with the
 * trimmed name and the control itself, so the listener gets both the name and the instance that
 * sent it. Hovering turns the OK text and its border yellow, and leaving restores white.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;

namespace BallBounce
{
    public partial class HighScoreEnter : UserControl
    {
        public delegate void OKClickedEventHandler(string name, HighScoreEnter hs);
        public event OKClickedEventHandler OKClicked;

        public HighScoreEnter()
        {
            InitializeComponent();
            btnOk.MouseLeftButtonDown += btnOk_MouseLeftButtonDown;
            btnOk.MouseLeave += btnOk_MouseLeave;
            btnOk.MouseMove += btnOk_MouseMove ;
        }

        void btnOk_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Trim removes surrounding spaces, so an all-space entry arrives as an empty string. A
            // handler must be attached before the first click, because the event is raised without
            // a null check.
            OKClicked(txtName.Text.Trim(),this);
        }

        private void btnOk_MouseLeave(object sender, MouseEventArgs e)
        {
            TextBlock el = (TextBlock)sender;
            el.Foreground = new SolidColorBrush(System.Windows.Media.Colors.White);
            brdOk.BorderBrush = new SolidColorBrush(System.Windows.Media.Colors.White); 
        }

        private void btnOk_MouseMove(object sender, MouseEventArgs e)
        {
            TextBlock el = (TextBlock)sender;
            el.Foreground = new SolidColorBrush(System.Windows.Media.Colors.Yellow);
            brdOk.BorderBrush = new SolidColorBrush(System.Windows.Media.Colors.Yellow); 

        }
    }
}
