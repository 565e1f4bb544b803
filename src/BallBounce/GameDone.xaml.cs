/*
 * Shows a copy of a ScoreCard's totals and first nine holes, then routes the player either on to
 * the next course or to finish. SetCourse must run before the player clicks: it stores the next
 * course name and sets btnNext's text, and the click handler picks its event by comparing that
 * text. Both buttons share hover handlers that turn their text yellow and back to white.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;

namespace BallBounce
{
    public partial class GameDone : UserControl
    {
        public delegate void FinishedClickedEventHandler(GameDone gd);
        public event FinishedClickedEventHandler FinishedClicked;

        public delegate void NextClickedEventHandler(GameDone gd, string course);
        public event NextClickedEventHandler NextClicked;

        private string _course;

        public GameDone()
        {
            InitializeComponent();
            
            btnFinish.MouseLeftButtonDown+=new MouseButtonEventHandler(btnFinish_MouseLeftButtonDown);
            btnFinish.MouseMove += new MouseEventHandler(btn_MouseMove);
            btnFinish.MouseLeave += new MouseEventHandler(btn_MouseLeave);

            btnNext.MouseLeftButtonDown+=new MouseButtonEventHandler(btnNext_MouseLeftButtonDown);
            btnNext.MouseMove += new MouseEventHandler(btn_MouseMove);
            btnNext.MouseLeave += new MouseEventHandler(btn_MouseLeave);
        }

        /// <summary>
        /// Both continue texts raise NextClicked with the course stored by SetCourse; any other
        /// text, such as Finish, raises FinishedClicked just as the Finish button does.
        /// </summary>
        void btnNext_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if(btnNext.Text=="Continue to Back Nine >>")
            {
                NextClicked(this,_course);
            }
            else
                if (btnNext.Text == "Continue to Bonus Nine >>")
                {
                    NextClicked(this, _course);
                }
                else
                {
                    FinishedClicked(this);
                }
        }

        /// <summary>
        /// Example: Course1 stores Course2 and Course2 stores Course3; any other name is kept
        /// unchanged and the button reads Finish.
        /// </summary>
        public void SetCourse(string course)
        {
            _course = course;
            //if course 1 then next is course 2
            if (course == "Course1")
            {
                _course = "Course2";
                btnNext.Text = "Continue to Back Nine >>";
            }
            else
                if (_course == "Course2")
                {
                    _course = "Course3";
                    btnNext.Text = "Continue to Bonus Nine >>";
                }
                else
                {
                    btnNext.Text = "Finish";
                }
        }

        /// <summary>
        /// Only holes 1 to 9 are copied, each with an empty third argument, alongside the front,
        /// back, bonus and overall par and score totals.
        /// </summary>
        public void SyncScore(ScoreCard sc)
        {
            scorecard.SetParF9Text(sc.GetParF9Text());
            scorecard.SetParB9Text(sc.GetParB9Text());
            scorecard.SetParBon9Text(sc.GetParBon9Text());
            scorecard.SetParTotalText(sc.GetParTotalText());

            scorecard.SetScoreF9Text(sc.GetScoreF9Text());
            scorecard.SetScoreB9Text(sc.GetScoreB9Text());
            scorecard.SetScoreBon9Text(sc.GetScoreBon9Text());
            scorecard.SetScoreTotal2Text(sc.GetScoreTotal2Text());

            for (int i = 1; i <= 9; i++)
            {
                scorecard.SetParText(i, sc.GetParText(i),"");
                scorecard.SetScoreText(i, sc.GetScoreText(i), "");

            }
        }

        private void btnFinish_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            FinishedClicked(this);
        }

        /// <summary>
        /// The casts mean these handlers work only on TextBlock senders, which btnFinish and
        /// btnNext must be.
        /// </summary>
        void btn_MouseLeave(object sender, MouseEventArgs e)
        {
            TextBlock t = (TextBlock)sender;

            t.Foreground = new SolidColorBrush(Colors.White);
        }

        void btn_MouseMove(object sender, MouseEventArgs e)
        {
            TextBlock t = (TextBlock)sender;

            t.Foreground = new SolidColorBrush(Colors.Yellow);
        }
    }
}
