/*
 * Shows a panel that asks the game service for five high-score rows as soon as it is constructed,
 * and writes one ranked line per returned row into lblScores when the reply arrives. The owner
 * learns that the list is filled through ScoresLoaded. It learns that the player pressed the OK
 * text through OKClicked, and removing the panel is left to the owner. The OK text and its border
 * turn yellow while the mouse moves over them and white again when it leaves.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using Helper;

namespace BallBounce
{
    /// <summary>
    /// Lists the five best rounds (fewest strokes, then fastest time) from the service.
    /// </summary>
    public partial class HighScores : UserControl
    {
        public delegate void OKClickedEventHandler(HighScores hs);
        public event OKClickedEventHandler OKClicked;

        public delegate void ScoresLoadedEventHandler();
        public event ScoresLoadedEventHandler ScoresLoaded;

        private ServiceReference1.GameServiceSoapClient objGS = new ServiceReference1.GameServiceSoapClient();

        public HighScores()
        {
            InitializeComponent();
            objGS.GetDataTableCompleted += new EventHandler<ServiceReference1.GetDataTableCompletedEventArgs>(objGS_GetDataTableCompleted);
            // The request starts inside the constructor, and objGS_GetDataTableCompleted handles
            // the reply later. The rows come back ordered by score, then by the time text with its
            // colons removed.
            objGS.GetDataTableAsync("select top 5 * from SilverPuttHighScores order by score,replace([time],':','')");

            btnOk.MouseLeftButtonDown += new MouseButtonEventHandler(btnOk_MouseLeftButtonDown);
            btnOk.MouseLeave += new MouseEventHandler(btnOk_MouseLeave);
            btnOk.MouseMove += new MouseEventHandler(btnOk_MouseMove);
        }

        private void btnOk_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // OKClicked is raised without a null check, so the owner must subscribe before the
            // player can press OK.
            OKClicked(this);
        }

        private void btnOk_MouseLeave(object sender, MouseEventArgs e)
        {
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

        void objGS_GetDataTableCompleted(object sender, ServiceReference1.GetDataTableCompletedEventArgs e)
        {
            // On a service error the text stays empty and the loop never runs, so the list is left
            // blank. ScoresLoaded is still raised, so the owner's progress display is always
            // cleared.
            string strxml = e.Error == null ? e.Result : "";
            int rank = 0;
            // Every row carries an <ID> element. The loop ends only once strxml holds no more
            // <ID>, so it relies on ParseXMLValueByName shortening strxml through its ref
            // parameter as it reads each value.
            while (strxml.IndexOf("<ID>") != -1)
            {
                rank++;
                string name = Utils.ParseXMLValueByName(ref strxml, "Name");
                string score = Utils.ParseXMLValueByName(ref strxml, "Score");
                string time = Utils.ParseXMLValueByName(ref strxml, "Time");
                // Lines are appended in rank order. The first row gives "1. " followed by the
                // name, score and time, separated by three spaces and ended with a newline.
                lblScores.Text += rank.ToString() + ". " + name + "   " + score + "   " + time + Environment.NewLine;
            }
            ScoresLoaded();
        }
    }
}
