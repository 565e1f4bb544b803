/*
 * Drives the start menu, where each call to Animate, DoBirds or DoHighLight advances one step.
 * Animate grows the menu canvas from nothing to past full size and then settles it back. DoBirds
 * moves the Crow sprites made by CreateBirds, and DoHighLight fades in a highlight sprite.
 * Hovering an image button moves the highlight over it and records that button in _curbutton.
 * Because the highlight then sits on top, it receives the click and forwards it to that button's
 * handler. The Help and HighScores text buttons only recolour on hover and leave the menu visible
 * when clicked.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;

using Helper;

namespace BallBounce
{
    public partial class MainMenu : UserControl
    {
        /// <summary>
        /// Animate clears this once the settle-back finishes; nothing in this class sets it to
        /// true.
        /// </summary>
        public bool IsAnimating = false;
        /// <summary>
        /// Starting at 0 makes the first Animate call place the menu at zero scale.
        /// _menuscaleaddvalue is the step per call: +0.2 while growing, switched to -0.02 for the
        /// slower settle.
        /// </summary>
        private double _menuscale = 0;
        private double _menuscaleaddvalue = 0.2;
        private double _tickcount = 0;


        /// <summary>
        /// While no button is hovered, the highlight is parked at x = -1000 with zero opacity.
        /// DoHighLight only fades it in once PosX is positive.
        /// </summary>
        private Sprite _highlight = new Sprite(252, 60, -1000, 0, "images/buttonhighlight.png");

        public delegate void CourseClickedHandler(string course, bool fromhuman);
        public event CourseClickedHandler CourseClicked;

        public delegate void LevelEditClickedHandler();
        public event LevelEditClickedHandler LevelEditClicked;

        public delegate void LoadLevelsClickedHandler();
        public event LoadLevelsClickedHandler LoadLevelsClicked;

        public delegate void HelpClickedHandler();
        public event HelpClickedHandler HelpClicked;

        public delegate void HighScoresClickedHandler();
        public event HighScoresClickedHandler HighScoresClicked;

        public delegate void PuttChallengeClickedHandler();
        public event PuttChallengeClickedHandler PuttChallengeClicked;
        

        public MainMenu()
        {
            InitializeComponent();

            MenuCanvas.Children.Add(_highlight);
            _highlight.Opacity = 0;
            _highlight.Cursor = Cursors.Hand;
            // Only the highlight gets the leave handler. Once it covers a button the pointer is
            // over the highlight, so leaving the highlight is what ends the hover.
            _highlight.MouseLeave += btn_MouseLeave;
            _highlight.MouseLeftButtonDown += _highlight_MouseLeftButtonDown;

            btnCourseStart.MouseLeftButtonDown += btnCourseStart_MouseLeftButtonDown;
            btnCourseStart.MouseMove += btn_MouseMove;
            btnCreateHole.MouseLeftButtonDown += btnCreateHole_MouseLeftButtonDown;
            btnCreateHole.MouseMove += btn_MouseMove;
            btnUserLevels.MouseLeftButtonDown += btnUserLevels_MouseLeftButtonDown;
            btnUserLevels.MouseMove += btn_MouseMove;
            btnHelp.MouseLeftButtonDown += btnHelp_MouseLeftButtonDown;
            btnHighScores.MouseLeftButtonDown += btnHighScores_MouseLeftButtonDown;
            btnPuttingChallenge.MouseLeftButtonDown += btnPuttingChallenge_MouseLeftButtonDown;
            btnPuttingChallenge.MouseMove += btn_MouseMove;

            btnHelp.MouseMove += btnHelp_MouseMove;
            btnHelp.MouseLeave += btnHelp_MouseLeave;

            // HighScores reuses the Help hover handlers, which cast the sender to TextBlock and
            // only recolour its text.
            btnHighScores.MouseMove += btnHelp_MouseMove;
            btnHighScores.MouseLeave += btnHelp_MouseLeave;

        }

        /// <summary>
        /// Holds the last image button hovered; its Name decides which handler a click on the
        /// highlight is routed to.
        /// </summary>
        private Image _curbutton;

        void _highlight_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Names not listed here are ignored. The forwarded handlers receive the highlight as
            // sender.
            switch (_curbutton.Name)
            {
                case "btnCourseStart":
                    btnCourseStart_MouseLeftButtonDown(sender, e);
                    break;

                case "btnCreateHole":
                    btnCreateHole_MouseLeftButtonDown(sender, e);
                    break;

                case "btnUserLevels":
                    btnUserLevels_MouseLeftButtonDown(sender, e);
                    break;

                case "btnPuttingChallenge":
                    btnPuttingChallenge_MouseLeftButtonDown(sender, e);
                    break;
            }            
        }

        private void btn_MouseLeave(object sender, MouseEventArgs e)
        {
            _highlight.PosX = -1000;
            _highlight.Opacity = 0;
       }

        private void btn_MouseMove(object sender, MouseEventArgs e)
        {
            FrameworkElement el = sender as FrameworkElement;
            // The check keeps _curbutton on the real button if the highlight itself raises this
            // handler. A sender that is not an Image sets _curbutton to null.
            if (el != _highlight) _curbutton = el as Image;
            // A z level one above the hovered element makes the highlight draw over it and take
            // its mouse input. The position copies the element's Canvas.Left and Canvas.Top.
            _highlight.zIndex = Convert.ToInt32(el.GetValue(Canvas.ZIndexProperty)) + 1;
            _highlight.PosX =  Convert.ToDouble(el.GetValue(Canvas.LeftProperty));
            _highlight.PosY =  Convert.ToDouble(el.GetValue(Canvas.TopProperty));
        }

        private void btnPuttingChallenge_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // The menu is collapsed before the event is raised, so a handler that shows another
            // screen finds the menu already hidden.
            this.Visibility = System.Windows.Visibility.Collapsed;
            PuttChallengeClicked();
        }

        private void btnHelp_MouseLeave(object sender, MouseEventArgs e)
        {
            TextBlock el = (TextBlock)sender;
            el.Foreground = new SolidColorBrush(System.Windows.Media.Colors.White); 
        }

        private void btnHelp_MouseMove(object sender, MouseEventArgs e)
        {
            TextBlock el = (TextBlock)sender;
            el.Foreground = new SolidColorBrush(System.Windows.Media.Colors.Yellow); 
        }

        private void btnHighScores_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            HighScoresClicked();
        }

        private void btnHelp_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            HelpClicked();
        }

        private void btnUserLevels_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            this.Visibility = System.Windows.Visibility.Collapsed;
            LoadLevelsClicked();
        }

        private void btnCreateHole_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            this.Visibility = System.Windows.Visibility.Collapsed;
            LevelEditClicked();
        }

        private void btnCourseStart_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            this.Visibility = System.Windows.Visibility.Collapsed;
            CourseClicked("Course1",true);
        }


        /// <summary>
        /// Traced over calls, the scale goes 0, 0.2, 0.4 and so on up to 1.2, then eases down by
        /// 0.02 per call. At or below 1.0 it snaps to exactly 1 and clears IsAnimating. _menuscale
        /// is not reset, so later calls land in that final branch again and reapply the resting
        /// layout.
        /// </summary>
        public void Animate()
        {
            double newwidth = 0;
            double newheight = 0;

            // _tickcount only goes up here and is not read anywhere in this class.
            _tickcount += 1;

            if (MenuCanvas.Visibility == System.Windows.Visibility.Collapsed) MenuCanvas.Visibility = Visibility.Visible;

            // The test on _menuscaleaddvalue < 0 in the next branch stops the early growing steps,
            // which are also at or below 1.0, from ending the animation.
            if (_menuscale >= 1.2)    //ishrink
                _menuscaleaddvalue = -0.02;
            else if (_menuscale <= 1.0 && _menuscaleaddvalue < 0)
            {
                CanvasScale.ScaleX = 1;
                CanvasScale.ScaleY = 1;

                // The resting layout centres a 300 by 350 box on (300, 225): left is 300 - 150 =
                // 150 and top is 225 - 175 = 50.
                newwidth = 300.0;
                newheight = 350.0;

                MenuCanvas.SetValue(Canvas.LeftProperty, 300.0 - (newwidth/2.0));
                MenuCanvas.SetValue(Canvas.TopProperty, 225.0 - (newheight/2.0));
                IsAnimating = false;
                return;
            }

            if(_menuscale==0)
            {
                MenuCanvas.SetValue(Canvas.LeftProperty, 300.0 );
                MenuCanvas.SetValue(Canvas.TopProperty, 225.0 );
                
            }
            else
            {
                
                // Offsetting by half the scaled size keeps the menu centred on (300, 225). For
                // example, a width of 300 at scale 0.6 becomes 180, so left = 300 - 90 = 210.
                newwidth = MenuCanvas.Width * _menuscale;
                newheight = MenuCanvas.Height * _menuscale;
            MenuCanvas.SetValue(Canvas.LeftProperty, 300.0 - (newwidth/2.0));
            MenuCanvas.SetValue(Canvas.TopProperty, 225.0 - (newheight/2.0));
            };
            CanvasScale.ScaleX = _menuscale;
            CanvasScale.ScaleY = _menuscale;

            // The step is added after drawing, so the next call checks the value it is about to
            // draw.
            _menuscale += _menuscaleaddvalue;
                    
        }

        public void CreateBirds()
        {
            // Earlier crows are hidden rather than removed, so they stay in LayoutRoot and DoBirds
            // still moves them.
            foreach (FrameworkElement el in LayoutRoot.Children)
            {
                if (el is Crow)
                {
                    Crow crow = (Crow)el;
                    crow.Visibility = System.Windows.Visibility.Collapsed;
                }
            }

            for (int i = 1; i <= 10; i++)
            {
                // Ten crows start at positions from Utils.RandomNumber(500, 700) and
                // Utils.RandomNumber(30, 70), each with its own random FlyDelay. Their z level is
                // one below the menu, so they pass behind it.
                Crow crow = new Crow(Utils.RandomNumber(500, 700), Utils.RandomNumber(30, 70));
                crow.zIndex = Convert.ToInt32(MenuCanvas.GetValue(Canvas.ZIndexProperty))-1;
                crow.FlyDelay = Utils.RandomNumber(0, 5);
                LayoutRoot.Children.Add(crow);
            }
        }

        public void DoBirds()
        {
            foreach (FrameworkElement el in LayoutRoot.Children)
            {
                if (el is Crow)
                {
                    Crow crow = el as Crow;
                    crow.DoFly();
                    // Removing an element from LayoutRoot.Children inside the foreach would
                    // invalidate the enumerator, so the loop breaks right after the removal. At
                    // most one crow is removed per call, and crows after it skip DoFly for that
                    // call.
                    if (crow.PosX <= -100)
                    {
                        LayoutRoot.Children.Remove(crow);
                        crow = null;
                        break;
                    };
                }
            }
          
        }

        public void DoHighLight()
        {

            // Opacity rises by 0.1 per call until it reaches 0.7, so a new hover fades in over
            // about seven calls. A parked highlight at PosX -1000 stays invisible.
            if (_highlight.Opacity < 0.7)
            {
                if (_highlight.PosX > 0)
                {
                    _highlight.Opacity += 0.1;
                }
            };

        }

    }
}
