/*
 * Tool palette for the level editor that turns clicks and hovers into events for its host. Each
 * tool image's left press raises its own parameterless event, so the host learns the chosen tool
 * only from which event fires; the palette keeps no selection of its own. Every tool image, plus
 * btnClone, btnRotate, chkSnapGrid and chkGrid, shares two hover handlers that forward the element
 * under the pointer through MouseOver and MouseOut. The constructor runs InitializeComponent first
 * because the named elements it wires come from the markup.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Animation;



namespace BallBounce
{
    public partial class LevelEditMenu : UserControl
    {
        /// <summary>
        /// Each event is raised without a null check, so the host must subscribe to all of them
        /// before the palette can be clicked or hovered.
        /// </summary>
        public event WallBlockClickedEventHandler WallBlockClicked;
        public event GoalClickedEventHandler GoalClicked;
        public event BallClickedEventHandler BallClicked;
        public event CursorClickedEventHandler CursorClicked;
        public event EraserClickedEventHandler EraserClicked;
        public event WallHillClickedHandler WallHillClicked;
        public event WallWaterClickedHandler WallWaterClicked;
        public event BallDropClickedHandler BallDropClicked;
        public event SandClickedHandler SandClicked;
        public event TriangleClickedHandler TriangleClicked;
        public event SignClickedHandler SignClicked;
        public event MouseOverHandler MouseOver;
        public event MouseOutHandler MouseOut;

        /// <summary>
        /// The click delegates carry no arguments; the event itself is the tool's identity.
        /// </summary>
        public delegate void WallBlockClickedEventHandler();
        public delegate void GoalClickedEventHandler();
        public delegate void BallClickedEventHandler();
        public delegate void CursorClickedEventHandler();
        public delegate void EraserClickedEventHandler();
        public delegate void WallHillClickedHandler();
        public delegate void WallWaterClickedHandler();
        public delegate void BallDropClickedHandler();
        public delegate void SandClickedHandler();
        public delegate void TriangleClickedHandler();
        public delegate void SignClickedHandler();
        /// <summary>
        /// The hover delegates pass the element itself, so one pair of handlers serves all fifteen
        /// hovered controls.
        /// </summary>
        public delegate void MouseOverHandler(FrameworkElement sender);
        public delegate void MouseOutHandler(FrameworkElement sender);

        public LevelEditMenu()
        {
            // Required to initialize variables
            InitializeComponent();

            // There is one click handler per tool. imgWater raises WallWaterClicked and
            // imgMousePointer raises CursorClicked.
            imgWallBlock.MouseLeftButtonDown += new MouseButtonEventHandler(imgWallBlock_MouseLeftButtonDown);
            imgGoal.MouseLeftButtonDown += new MouseButtonEventHandler(imgGoal_MouseLeftButtonDown);
            imgBall.MouseLeftButtonDown += new MouseButtonEventHandler(imgBall_MouseLeftButtonDown);
            imgMousePointer.MouseLeftButtonDown += new MouseButtonEventHandler(imgMousePointer_MouseLeftButtonDown);
            imgEraser.MouseLeftButtonDown += new MouseButtonEventHandler(imgEraser_MouseLeftButtonDown);
            imgWallHill.MouseLeftButtonDown += new MouseButtonEventHandler(imgWallHill_MouseLeftButtonDown);
            imgWater.MouseLeftButtonDown += new MouseButtonEventHandler(imgWater_MouseLeftButtonDown);
            imgBallDrop.MouseLeftButtonDown += new MouseButtonEventHandler(imgBallDrop_MouseLeftButtonDown);
            imgSand.MouseLeftButtonDown += new MouseButtonEventHandler(imgSand_MouseLeftButtonDown);
            imgTriangle1.MouseLeftButtonDown += new MouseButtonEventHandler(imgTriangle_MouseLeftButtonDown);
            imgSign.MouseLeftButtonDown += new MouseButtonEventHandler(imgSign_MouseLeftButtonDown);



            // btnClone, btnRotate and the two checkboxes get only hover handlers here; their
            // clicks are not routed through these events.
            imgWallBlock.MouseMove += new MouseEventHandler(img_MouseMove);
            imgGoal.MouseMove += new MouseEventHandler(img_MouseMove);
            imgBall.MouseMove += new MouseEventHandler(img_MouseMove);
            imgMousePointer.MouseMove += new MouseEventHandler(img_MouseMove);
            imgEraser.MouseMove += new MouseEventHandler(img_MouseMove);
            imgWallHill.MouseMove += new MouseEventHandler(img_MouseMove);
            imgWater.MouseMove += new MouseEventHandler(img_MouseMove);
            imgBallDrop.MouseMove += new MouseEventHandler(img_MouseMove);
            imgSand.MouseMove += new MouseEventHandler(img_MouseMove);
            imgTriangle1.MouseMove += new MouseEventHandler(img_MouseMove);
            imgSign.MouseMove += new MouseEventHandler(img_MouseMove);
            btnClone.MouseMove += new MouseEventHandler(img_MouseMove);
            btnRotate.MouseMove += new MouseEventHandler(img_MouseMove);
            chkSnapGrid.MouseMove += new MouseEventHandler(img_MouseMove);
            chkGrid.MouseMove += new MouseEventHandler(img_MouseMove);

            // This list mirrors the MouseMove list, so every element that raises MouseOver also
            // raises MouseOut when the pointer leaves it.
            imgWallBlock.MouseLeave += new MouseEventHandler(img_MouseLeave);
            imgGoal.MouseLeave += new MouseEventHandler(img_MouseLeave);
            imgBall.MouseLeave += new MouseEventHandler(img_MouseLeave);
            imgMousePointer.MouseLeave += new MouseEventHandler(img_MouseLeave);
            imgEraser.MouseLeave += new MouseEventHandler(img_MouseLeave);
            imgWallHill.MouseLeave += new MouseEventHandler(img_MouseLeave);
            imgWater.MouseLeave += new MouseEventHandler(img_MouseLeave);
            imgBallDrop.MouseLeave += new MouseEventHandler(img_MouseLeave);
            imgSand.MouseLeave += new MouseEventHandler(img_MouseLeave);
            imgTriangle1.MouseLeave += new MouseEventHandler(img_MouseLeave);
            imgSign.MouseLeave += new MouseEventHandler(img_MouseLeave);
            btnClone.MouseLeave += new MouseEventHandler(img_MouseLeave);
            btnRotate.MouseLeave += new MouseEventHandler(img_MouseLeave);
            chkSnapGrid.MouseLeave += new MouseEventHandler(img_MouseLeave);
            chkGrid.MouseLeave += new MouseEventHandler(img_MouseLeave);


        }

        /// <summary>
        /// The cast assumes every wired control is a FrameworkElement; a sender of another type
        /// would throw InvalidCastException.
        /// </summary>
        void img_MouseLeave(object sender, MouseEventArgs e)
        {
            MouseOut((FrameworkElement)sender);
        }

        /// <summary>
        /// MouseMove fires on every pointer move, so MouseOver can arrive many times during one
        /// hover and its handler must tolerate repeats.
        /// </summary>
        void img_MouseMove(object sender, MouseEventArgs e)
        {
            MouseOver((FrameworkElement)sender);
        }

        /// <summary>
        /// Each click handler ignores the mouse arguments and leaves Handled unset, so the press
        /// still bubbles to parent elements.
        /// </summary>
        void imgSign_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            SignClicked();
        }

        void imgSand_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            SandClicked();
        }

        void imgBallDrop_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            BallDropClicked();
        }

        void imgWater_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            WallWaterClicked();
        }

        void imgWallHill_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            WallHillClicked();
        }

        void imgTriangle_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // imgTriangle1 is the only triangle image wired to this handler.
            TriangleClicked();
        }

        void imgEraser_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Erasing is reported only as a mode change; what gets erased is decided by the host.
            EraserClicked();
        }

        void imgMousePointer_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            CursorClicked();
        }

        void imgBall_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            BallClicked();
        }

        void imgGoal_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            GoalClicked();
        }

        void imgWallBlock_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            WallBlockClicked();
        }







    }
}
