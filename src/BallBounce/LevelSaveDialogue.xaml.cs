/*
 * Asks for a name and a par for a hole built in the editor. Save reads the checked radio button in
 * spPar and raises SaveClicked with the typed name and that par. Cancel raises CancelClicked,
 * which carries no data. Both buttons share one pair of hover handlers, which tint the pointed
 * button and its parent border yellow and turn them back to white on leave.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace BallBounce
{
    /// <summary>
    /// Asks for the name and par of a hole made in the editor; both buttons collapse the dialogue.
    /// </summary>
    public partial class LevelSaveDialogue : UserControl
    {
        public delegate void SaveClickedHandler(string name, int par);
        public event SaveClickedHandler SaveClicked;

        public delegate void CancelClickHandler();
        public event CancelClickHandler CancelClicked;

        public LevelSaveDialogue()
        {
            InitializeComponent();
            btnSave.MouseLeftButtonDown += new MouseButtonEventHandler(btnSave_MouseLeftButtonDown);
            btnSave.MouseLeave += new MouseEventHandler(btn_MouseLeave);
            btnSave.MouseMove += new MouseEventHandler(btn_MouseMove);
            btnCancel.MouseLeftButtonDown += new MouseButtonEventHandler(btnCancel_MouseLeftButtonDown);
            btnCancel.MouseLeave += new MouseEventHandler(btn_MouseLeave);
            btnCancel.MouseMove += new MouseEventHandler(btn_MouseMove);
        }

        void btnSave_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Par is 3 unless a checked radio button says otherwise. If more than one were
            // checked, the last one wins. Every child of spPar must be a RadioButton whose content
            // converts to an integer, or this handler throws.
            int par = 3;
            foreach (UIElement item in spPar.Children)
            {
                RadioButton rb = (RadioButton)item;
                if (rb.IsChecked == true) par = Convert.ToInt32(rb.Content);
            }
            // The dialogue hides itself before raising SaveClicked, so the handler already finds
            // it collapsed. Checking the name is left to the handler.
            this.Visibility = Visibility.Collapsed;
            SaveClicked(txtName.Text, par);
        }

        void btnCancel_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            this.Visibility = Visibility.Collapsed;
            // CancelClicked is raised without a null check, so the owner must subscribe to it.
            CancelClicked();
        }

        void btn_MouseLeave(object sender, MouseEventArgs e)
        {
            // The button's parent must be a Border, because the cast below throws otherwise. Both
            // buttons rely on this layout.
            TextBlock btn = (TextBlock)sender;
            btn.Foreground = new SolidColorBrush(Colors.White);
            ((Border)btn.Parent).BorderBrush = new SolidColorBrush(Colors.White);
        }

        void btn_MouseMove(object sender, MouseEventArgs e)
        {
            // New brushes are made on every mouse move, and the colour only changes back on
            // MouseLeave.
            TextBlock btn = (TextBlock)sender;
            btn.Foreground = new SolidColorBrush(Colors.Yellow);
            ((Border)btn.Parent).BorderBrush = new SolidColorBrush(Colors.Yellow);
        }
    }
}
