/*
 * A golf-style scorecard with par and score boxes for holes 1 to 9, one par and score subtotal for
 * each of three courses (F9 for Course1, B9 for Course2, Bon9 for Course3) and grand totals over
 * the three. LoadScoreCard zeroes the hole boxes, then walks the level XML and fills in the par of
 * each hole belonging to the chosen course. Each SetParText or SetScoreText call writes one box
 * and then recomputes the totals by parsing the text of every box involved, so all those boxes
 * must hold integer text at every call. Reset zeroes every box and subtotal.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using BallBounce.ServiceReference1;
using Helper;

namespace BallBounce
{
    public partial class ScoreCard : UserControl
    {
       GameServiceSoapClient objGS = new GameServiceSoapClient();
        /// <summary>
        /// Course name of the last LoadScoreCard call, compared with each hole's CourseName while
        /// parsing.
        /// </summary>
        string _course = "";

        public ScoreCard()
        {
            InitializeComponent();
        }

        public void LoadScoreCard(string course, string levelxml)
        {
            // Working copy handed to the parser by ref; the loop below runs while "<ID>" can still
            // be found in it.
            string sLevelXML = levelxml;
            string sId, sHoleNumber, sPar, sCourseName;

            // Zeroing first means holes the XML gives no par for show "0", and the par and score
            // sums start from zero for this course.
            ClearScoreText();
            _course = course;

            #region LevelXML Parser
            while (!(sLevelXML.IndexOf("<ID>") == -1))
            {
                // ID, HoleNumber, Par and CourseName are read in that order for each hole, since
                // each call continues from where the previous one left the string.
                sId = Utils.ParseXMLValueByName(ref sLevelXML, "ID");
                sHoleNumber = Utils.ParseXMLValueByName(ref sLevelXML, "HoleNumber");
                sPar= Utils.ParseXMLValueByName(ref sLevelXML, "Par");
                sCourseName = Utils.ParseXMLValueByName(ref sLevelXML, "CourseName");

                // Only the holes of the course being played set a par. HoleNumber must parse as an
                // integer, or Convert.ToInt32 throws. Numbers outside 1-9 set no box but still
                // recompute the totals.
                if (sCourseName == _course) SetParText(Convert.ToInt32(sHoleNumber), sPar, _course);

            }
            #endregion
        }

        #region Getter/Setter

        /// <summary>
        /// Returns the score box for holes 1 to 9; any other index, such as 0 or 10, returns "".
        /// </summary>
        public string GetScoreText(int index)
        {
            string str = "";
            switch (index)
            {
                case 1:
                    str = txtScore1.Text;
                    break;
                case 2:
                    str = txtScore2.Text;
                    break;
                case 3:
                    str = txtScore3.Text;
                    break;
                case 4:
                    str = txtScore4.Text;
                    break;
                case 5:
                    str = txtScore5.Text;
                    break;
                case 6:
                    str = txtScore6.Text;
                    break;
                case 7:
                    str = txtScore7.Text;
                    break;
                case 8:
                    str = txtScore8.Text;
                    break;
                case 9:
                    str = txtScore9.Text;
                    break;
             
            }
            return str;
        }

        /// <summary>
        /// Same lookup for the par boxes, again "" outside 1 to 9.
        /// </summary>
        public string GetParText(int index)
        {
            string str = "";
            switch (index)
            {
                case 1:
                    str = txtPar1.Text;
                    break;
                case 2:
                    str = txtPar2.Text;
                    break;
                case 3:
                    str = txtPar3.Text;
                    break;
                case 4:
                    str = txtPar4.Text;
                    break;
                case 5:
                    str = txtPar5.Text;
                    break;
                case 6:
                    str = txtPar6.Text;
                    break;
                case 7:
                    str = txtPar7.Text;
                    break;
                case 8:
                    str = txtPar8.Text;
                    break;
                case 9:
                    str = txtPar9.Text;
                    break;

            }
            return str;
        }

        /// <summary>
        /// Writes the par of hole index (1 to 9; other indexes write nothing), then recomputes the
        /// totals. Callers use an out-of-range index to recompute without writing.
        /// </summary>
        public void SetParText(int index, string text, string course)
        {
            switch (index)
            {
                case 1:
                    txtPar1.Text = text;
                    break;
                case 2:
                    txtPar2.Text = text;
                    break;
                case 3:
                    txtPar3.Text = text;
                    break;
                case 4:
                    txtPar4.Text = text;
                    break;
                case 5:
                    txtPar5.Text = text;
                    break;
                case 6:
                    txtPar6.Text = text;
                    break;
                case 7:
                    txtPar7.Text = text;
                    break;
                case 8:
                    txtPar8.Text = text;
                    break;
                case 9:
                    txtPar9.Text = text;
                    break;

            }
            // Sum of the nine hole pars, e.g. pars 3,4,3,5,4,3,4,4,5 give "35". Convert.ToInt32
            // throws FormatException if any box holds text that is not an integer, such as "".
            txtParScore.Text = Convert.ToString(
                                                Convert.ToInt32(txtPar1.Text) +
                                                Convert.ToInt32(txtPar2.Text) +
                                                Convert.ToInt32(txtPar3.Text) +
                                                Convert.ToInt32(txtPar4.Text) +
                                                Convert.ToInt32(txtPar5.Text) +
                                                Convert.ToInt32(txtPar6.Text) +
                                                Convert.ToInt32(txtPar7.Text) +
                                                Convert.ToInt32(txtPar8.Text) +
                                                Convert.ToInt32(txtPar9.Text));
            // Only the named course's subtotal is refreshed; any other name, such as "" from
            // ClearScoreText, leaves all three subtotals as they were, so each keeps the last sum
            // computed while its course was given.
            if (course == "Course1")
            {
                txtParF9.Text = Convert.ToString(
                                                    Convert.ToInt32(txtPar1.Text) +
                                                    Convert.ToInt32(txtPar2.Text) +
                                                    Convert.ToInt32(txtPar3.Text) +
                                                    Convert.ToInt32(txtPar4.Text) +
                                                    Convert.ToInt32(txtPar5.Text) +
                                                    Convert.ToInt32(txtPar6.Text) +
                                                    Convert.ToInt32(txtPar7.Text) +
                                                    Convert.ToInt32(txtPar8.Text) +
                                                    Convert.ToInt32(txtPar9.Text));

            }
            else if (course == "Course2")
            {
                txtParB9.Text = Convert.ToString(
                                                    Convert.ToInt32(txtPar1.Text) +
                                                    Convert.ToInt32(txtPar2.Text) +
                                                    Convert.ToInt32(txtPar3.Text) +
                                                    Convert.ToInt32(txtPar4.Text) +
                                                    Convert.ToInt32(txtPar5.Text) +
                                                    Convert.ToInt32(txtPar6.Text) +
                                                    Convert.ToInt32(txtPar7.Text) +
                                                    Convert.ToInt32(txtPar8.Text) +
                                                    Convert.ToInt32(txtPar9.Text));

            }
            else if (course == "Course3")
            {
                txtParBon9.Text = Convert.ToString(
                                                    Convert.ToInt32(txtPar1.Text) +
                                                    Convert.ToInt32(txtPar2.Text) +
                                                    Convert.ToInt32(txtPar3.Text) +
                                                    Convert.ToInt32(txtPar4.Text) +
                                                    Convert.ToInt32(txtPar5.Text) +
                                                    Convert.ToInt32(txtPar6.Text) +
                                                    Convert.ToInt32(txtPar7.Text) +
                                                    Convert.ToInt32(txtPar8.Text) +
                                                    Convert.ToInt32(txtPar9.Text));
            }
            // Grand par total over the three course subtotals, e.g. 35 + 36 + 34 gives "105". It
            // uses whatever the subtotal boxes hold, so results of earlier courses stay in it.
            txtParTotal.Text = Convert.ToString(
               Convert.ToInt32(txtParF9.Text) +
               Convert.ToInt32(txtParB9.Text) +
               Convert.ToInt32(txtParBon9.Text));

        }
        public string GetParF9Text()
        {
            return txtParF9.Text;
        }
        public string GetParB9Text()
        {
            return txtParB9.Text;
        }
        public string GetParBon9Text()
        {
            return txtParBon9.Text;
        }
        public string GetParTotalText()
        {
            return txtParTotal.Text;
        }
        public string GetScoreF9Text()
        {
            return txtScoreF9.Text; 
        }
        public string GetScoreB9Text()
        {
            return txtScoreB9.Text;
        }
        public string GetScoreBon9Text()
        {
            return txtScoreBon9.Text;
        }
        public string GetScoreTotal2Text()
        {
            return txtScoreTotal2.Text;
        }
        /// <summary>
        /// The subtotal setters write one box only and do not update txtParTotal or txtScoreTotal2;
        /// those change on the next SetParText or SetScoreText call.
        /// </summary>
        public void SetParF9Text(string str)
        {
            txtParF9.Text = str;
        }
        public void SetParB9Text(string str)
        {
            txtParB9.Text = str;
        }
        public void SetParBon9Text(string str)
        {
            txtParBon9.Text = str;
        }
        public void SetParTotalText(string str)
        {
            txtParTotal.Text = str;
        }
        public void SetScoreF9Text(string str)
        {
            txtScoreF9.Text = str;
        }
        public void SetScoreB9Text(string str)
        {
            txtScoreB9.Text = str;
        }
        public void SetScoreBon9Text(string str)
        {
            txtScoreBon9.Text = str;
        }
        public void SetScoreTotal2Text(string str)
        {
            txtScoreTotal2.Text = str;
        }

        /// <summary>
        /// Writes the score of hole index (1 to 9; other indexes write nothing), then recomputes
        /// the score totals the same way SetParText does for pars.
        /// </summary>
        public void SetScoreText(int index, string text, string course)
        {
            #region scoretext
            // Parsed before anything is written, so text that is not an integer throws and leaves
            // every box unchanged. Scores of 10 or more are stored as "9", so a hole box holds at
            // most one digit: "12" becomes "9", while "7" or "-1" pass through.
            if (Convert.ToInt32(text) >= 10)
            {
                text = "9";
            }
            switch (index)
            {
                case 1:
                    txtScore1.Text = text;
                    break;
                case 2:
                    txtScore2.Text = text;
                    break;
                case 3:
                    txtScore3.Text = text;
                    break;
                case 4:
                    txtScore4.Text = text;
                    break;
                case 5:
                    txtScore5.Text = text;
                    break;
                case 6:
                    txtScore6.Text = text;
                    break;
                case 7:
                    txtScore7.Text = text;
                    break;
                case 8:
                    txtScore8.Text = text;
                    break;
                case 9:
                    txtScore9.Text = text;
                    break;
               
            }
            // Sum of the nine hole scores for the current course, e.g. 4,5,3,9,4,3,4,4,5 give
            // "41".
            txtScoreTotal.Text = Convert.ToString(
                                                Convert.ToInt32(txtScore1.Text) +
                                                Convert.ToInt32(txtScore2.Text) +
                                                Convert.ToInt32(txtScore3.Text) +
                                                Convert.ToInt32(txtScore4.Text) +
                                                Convert.ToInt32(txtScore5.Text) +
                                                Convert.ToInt32(txtScore6.Text) +
                                                Convert.ToInt32(txtScore7.Text) +
                                                Convert.ToInt32(txtScore8.Text) +
                                                Convert.ToInt32(txtScore9.Text));
            // As with par, only the given course's subtotal is refreshed; other names keep all
            // three subtotals.
            if (course == "Course1")
            {
                txtScoreF9.Text = Convert.ToString(
                                                    Convert.ToInt32(txtScore1.Text) +
                                                    Convert.ToInt32(txtScore2.Text) +
                                                    Convert.ToInt32(txtScore3.Text) +
                                                    Convert.ToInt32(txtScore4.Text) +
                                                    Convert.ToInt32(txtScore5.Text) +
                                                    Convert.ToInt32(txtScore6.Text) +
                                                    Convert.ToInt32(txtScore7.Text) +
                                                    Convert.ToInt32(txtScore8.Text) +
                                                    Convert.ToInt32(txtScore9.Text));

            }
            else if (course == "Course2")
            {
                txtScoreB9.Text = Convert.ToString(
                                                    Convert.ToInt32(txtScore1.Text) +
                                                    Convert.ToInt32(txtScore2.Text) +
                                                    Convert.ToInt32(txtScore3.Text) +
                                                    Convert.ToInt32(txtScore4.Text) +
                                                    Convert.ToInt32(txtScore5.Text) +
                                                    Convert.ToInt32(txtScore6.Text) +
                                                    Convert.ToInt32(txtScore7.Text) +
                                                    Convert.ToInt32(txtScore8.Text) +
                                                    Convert.ToInt32(txtScore9.Text));

            }
            else if (course == "Course3")
            {
                txtScoreBon9.Text = Convert.ToString(
                                                    Convert.ToInt32(txtScore1.Text) +
                                                    Convert.ToInt32(txtScore2.Text) +
                                                    Convert.ToInt32(txtScore3.Text) +
                                                    Convert.ToInt32(txtScore4.Text) +
                                                    Convert.ToInt32(txtScore5.Text) +
                                                    Convert.ToInt32(txtScore6.Text) +
                                                    Convert.ToInt32(txtScore7.Text) +
                                                    Convert.ToInt32(txtScore8.Text) +
                                                    Convert.ToInt32(txtScore9.Text));
            }
            // Grand score total over the three course subtotals, recomputed on every call even
            // when no subtotal changed.
            txtScoreTotal2.Text = Convert.ToString(
               Convert.ToInt32(txtScoreF9.Text) +
               Convert.ToInt32(txtScoreB9.Text) +
               Convert.ToInt32(txtScoreBon9.Text));
            #endregion
        }


        /// <summary>
        /// Zeroes everything, including the course subtotals that ClearScoreText leaves alone.
        /// </summary>
        public void Reset()
        {
            //For resetting all data
            ClearScoreText();

            // Index -1 writes no hole box, but naming a course makes that course's subtotal the
            // sum of the zeroed hole boxes, which is 0. After the six calls F9, B9 and Bon9 are 0
            // for both par and score, and so are both grand totals. Until the last call, the grand
            // totals still add the subtotals not yet zeroed.
            SetParText(-1, "0", "Course1");
            SetScoreText(-1, "0", "Course1");
            SetParText(-1, "0", "Course2");
            SetScoreText(-1, "0", "Course2");
            SetParText(-1, "0", "Course3");
            SetScoreText(-1, "0", "Course3");
        }
        /// <summary>
        /// Zeroes only the par and score boxes of holes 1 to 9 and their sums. With course "" no
        /// subtotal changes, so the F9, B9 and Bon9 figures survive.
        /// </summary>
        public void ClearScoreText()
        {
            //For single Course clear
            for (int i=0; i <= 9;i++)
            {
                // Starting at i = 0 writes no box and only recomputes. Each recompute parses all
                // nine boxes, including those not yet zeroed, so they must already hold integer
                // text when this runs.
                SetParText(i, "0","");
                SetScoreText(i, "0" , "");
            }
        }
        #endregion
    }
}
