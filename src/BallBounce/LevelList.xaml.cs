/*
 * Level picker that asks the game service for the non-course levels when it is built and fills
 * lbmain once the reply arrives. Each ListBoxItem keeps the level ID in Name and shows LevelName.
 * Choosing an item, or pressing Cancel, collapses the control and raises ItemSelected with that ID
 * or with -1.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using Helper;

namespace BallBounce
{
    public partial class LevelList : UserControl
    {
        public delegate void ListSelectionChangedEventHandler(int id, LevelList ll);
        public event ListSelectionChangedEventHandler ItemSelected;

        public delegate void ListLoadedEventHandler(LevelList ll);
        public event ListLoadedEventHandler ListLoaded;
        


        private ServiceReference1.GameServiceSoapClient objGS = new ServiceReference1.GameServiceSoapClient();
        public LevelList()
        {
            // Required to initialize variables
            InitializeComponent();
            objGS.GetDataTableCompleted += new EventHandler<ServiceReference1.GetDataTableCompletedEventArgs>(objGS_GetDataTableCompleted);
            // The call is asynchronous, so the list stays empty until the completed handler runs
            // and raises ListLoaded. Rows come ordered by course name, then by hole number.
            objGS.GetDataTableAsync("select ID,LevelName from ball_levels where coursename not in('Course1','Course2','Course3') order by coursename,holenumber");

            lbmain.SelectionChanged += new SelectionChangedEventHandler(lbmain_SelectionChanged);

            btnCancel.MouseLeftButtonDown += new MouseButtonEventHandler(btnCancel_MouseLeftButtonDown);
            btnCancel.MouseMove += new MouseEventHandler(btnCancel_MouseMove);
            btnCancel.MouseLeave += new MouseEventHandler(btnCancel_MouseLeave);


        }

        private void btnCancel_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            this.Visibility = Visibility.Collapsed;
            // -1 tells the host that nothing was chosen.
            ItemSelected(-1, this);
        }
        void btnCancel_MouseLeave(object sender, MouseEventArgs e)
        {
            TextBlock btn = (TextBlock)sender;
            btn.Foreground = new SolidColorBrush(Colors.White);
            brdCancel.BorderBrush = new SolidColorBrush(Colors.White);
        }

        void btnCancel_MouseMove(object sender, MouseEventArgs e)
        {
            TextBlock btn = (TextBlock)sender;
            btn.Foreground = new SolidColorBrush(Colors.Yellow);
            brdCancel.BorderBrush = new SolidColorBrush(Colors.Yellow);
        }


        void lbmain_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            this.Visibility = Visibility.Collapsed;
            // The item Name holds the ID text, so Convert.ToInt32 gives the level number. Picking
            // the already selected item again raises no SelectionChanged.
            ItemSelected(Convert.ToInt32(((ListBoxItem)lbmain.SelectedItem).Name),this);
        }

        void objGS_GetDataTableCompleted(object sender, ServiceReference1.GetDataTableCompletedEventArgs e)
        {
            // A failed call lists no holes, so the list still opens and Cancel leads back.
            string strxml = e.Error == null ? e.Result : "";
            // Each parse moves strxml to the closing tag it has just read, so the loop walks the
            // rows. After ID and LevelName of row one are read, the next <ID> found belongs to row
            // two, and the loop ends when none is left.
            while (strxml.IndexOf("<ID>") != -1)
            {
                ListBoxItem lbi = new ListBoxItem();
                lbi.Name = Utils.ParseXMLValueByName(ref strxml, "ID");
                lbi.Content = Utils.ParseXMLValueByName(ref strxml, "LevelName");
                
                lbmain.Items.Add(lbi);
            }
            // Raised even when no rows were added, including after a failed call.
            ListLoaded(this);
        }
    }
}
