/*
 * Runs a mini golf game on MyCanvas. It loads holes from an embedded level file or the game
 * service, lets the player aim and putt with the mouse, and steps the ball through walls, hills,
 * water, sand and the cup. It also hosts a level editor, in which toolbox items follow the cursor
 * until clicked, and a timed putt challenge with random walls. CompositionTarget.Rendering drives
 * gameloop_tick, which builds everything on the first frame and then advances the clock, ball,
 * preview ball and animations. Mouse handlers and the loop share state through fields, and any
 * visible backblock pauses the loop.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Media.Imaging;
using System.Windows.Shapes;
using System.Globalization;
using Helper;
using BallBounce.ServiceReference1;
using System.Collections.Generic;
using System.Reflection;
using System.IO;
using System.Windows.Browser;
namespace BallBounce
{
    public partial class Page : UserControl {
        /// <summary>
        /// Size of the clipped play area. IsMouseInFieldBounds treats the field as 100 px narrower
        /// and 65 px shorter than this, which gives 500 by 385.
        /// </summary>
        private int _startingWidth = 600;
        private int _startingHeight = 450;
        /// <summary>
        /// False until the first frame runs LoadCanvas. Until then gameloop_tick does nothing else,
        /// and the other handlers must not run because the create items and the ball do not exist
        /// yet.
        /// </summary>
        private bool CanvasLoaded = false;
        /// <summary>
        /// Counts frames since start. The intro waits for 25 frames before the drive sound and 30
        /// before the menu animates.
        /// </summary>
        private long tickcount = 0;
        /// <summary>
        /// Every block on the current hole, including hazards and the drop mat. Collision, saving,
        /// erasing and dragging all iterate this list, and clearing it always goes with Kill and
        /// removal from MyCanvas.
        /// </summary>
        private List<WallBlock> wallblocks = new List<WallBlock>();
        /// <summary>
        /// Aiming line drawn from the ball's centre. Its end points also decide the stroke's angle
        /// and speed, so its coordinates matter even while it is hidden.
        /// </summary>
        private Line ball_line = new Line();
        private Ball ball;
        /// <summary>
        /// Translucent placement items for the editor, parked off the field at X -1000 until their
        /// tool is chosen, then moved with the cursor by Page_MouseMove.
        /// </summary>
        private WallBlock createitem_wallblock;
        private WallBlock createitem_triangle;
        private WallBlock createitem_wallhill;
        private WallBlock createitem_wallwater;
        private WallBlock createitem_wallballdrop;
        private WallBlock createitem_wallsand;
        /// <summary>
        /// The goal is a create item in name only. It is the hole's real cup during play, and
        /// collision, scoring and saving all read its position.
        /// </summary>
        private Goal createitem_goal;
        /// <summary>
        /// The hole's sign. LoadLevel fills its text and position, and saving requires it to be on
        /// the field.
        /// </summary>
        private Sign createitem_sign = new Sign();
        private Sprite createitem_mousepointer = new Sprite(12, 21, 535, 150, "images/mousepointer.png");
        private Sprite createitem_eraser = new Sprite(30, 30, -1000, 300, "images/erasor.png");
        /// <summary>
        /// Which editor tool is currently in hand. It decides what the next click places and what
        /// follows the cursor.
        /// </summary>
        private enSelectedCreateItem selectedcreateitem = enSelectedCreateItem.None;
        /// <summary>
        /// True while the player may aim. A putt, leaving the field in the editor, and the
        /// hole-drop sound clear it. The ball stopping or a release on the ball sets it again.
        /// </summary>
        private bool balllinestarted = false;
        /// <summary>
        /// Black cover at 0.75 opacity over the whole canvas. While it is visible, gameloop_tick
        /// and Page_MouseMove return early, so every dialogue that shows it pauses the game.
        /// </summary>
        private VectorShape backblock = new VectorShape(600, 450, 0, 0, VectorShape.enShape.rectangle);
        private LevelEditMenu leveleditmenu = new LevelEditMenu();
        /// <summary>
        /// Working copy of level XML. The parsers cut it down chunk by chunk, so after parsing it
        /// holds only what followed the last level.
        /// </summary>
        private string curlevelxml;
        /// <summary>
        /// Invisible 5 by 5 probe that follows the eraser image. The eraser deletes the first block
        /// this probe overlaps.
        /// </summary>
        private VectorShape eraserblock = new VectorShape(5, 5, -1000, 0, VectorShape.enShape.rectangle);
        /// <summary>
        /// Preview ball, with no shadow, used when issolving is on. It is replayed from the real
        /// ball's spot on each mouse move and leaves blue path lines.
        /// </summary>
        private Ball solveball;
        private List<Line> solvelines = new List<Line>();
        /// <summary>
        /// Turns the aiming preview on or off. The cheat button toggles it, CreateBall sets it and
        /// LoadCanvas clears it at start.
        /// </summary>
        private bool issolving = false;
        private bool mouseisdown = false;
        private WallBlock selectedwb;
        /// <summary>
        /// Cursor in MyCanvas coordinates. oldcursorpos remembers where the last drag update ran,
        /// so SnapToGrid skips frames in which the mouse has not moved.
        /// </summary>
        private Point cursorpos = new Point(0, 0);
        private Point oldcursorpos = new Point(0, 0);
        private List<VectorShape> gridlines_h = new List<VectorShape>();
        private List<VectorShape> gridlines_v = new List<VectorShape>();
        private MainMenu menu = new MainMenu();
        private Progress progress = new Progress();
        private Sprite putter = new Sprite(40, 40, -1000, 0,"images/putter.png");
        private TextBlock lbldrop = new TextBlock();
        /// <summary>
        /// When true, dragged and resized blocks snap to grid lines within 7 px.
        /// </summary>
        private bool GridSnapped = true;
        /// <summary>
        /// Set by Page_MouseMove whenever the cursor is right of or below the field. Dragging stops
        /// updating while it is set.
        /// </summary>
        private bool MouseOutOfBounds = false;
        /// <summary>
        /// Level XML chunks of the current course, in file order. ld_NextHoleClicked takes
        /// loadedlevels[curhole] as the next hole, so holes must be numbered from 1 in that order.
        /// </summary>
        private List<string> loadedlevels = new List<string>();
        /// <summary>
        /// When the last hole finished loading. A drop click is refused within one second of it.
        /// </summary>
        private DateTime lastloadtime = DateTime.Now;
        /// <summary>
        /// When the clock was last advanced. Course play counts up from it and the challenge counts
        /// down.
        /// </summary>
        private DateTime lastupdatetime;
        private string curcourse;
        /// <summary>
        /// Elapsed round time in course play, or the time remaining in the challenge.
        /// </summary>
        private System.TimeSpan time = new TimeSpan(0,0,0);
        /// <summary>
        /// Total strokes of the finished round. -1 means the round was incomplete and is not
        /// offered for a high score.
        /// </summary>
        private int lastscore = 0;
        /// <summary>
        /// Set while the preview cheat is turned on. It blocks high score entry until
        /// gd_FinishedClicked clears it at the end of a round.
        /// </summary>
        private bool cheatwason = false;
        private bool soundon = true;
        private bool playingminigame = false;
        /// <summary>
        /// Challenge balls still in play. The active one is also held in ball.
        /// </summary>
        private List<Ball> minigameballs = new List<Ball>();
        private bool driveplayed = false;
        private List<BounceEffect> bounceeffects = new List<BounceEffect>();
        /// <summary>
        /// Number of the hole being played, read from the level's HoleNumber. Hole 9 ends a course.
        /// </summary>
        private int curhole;
        /// <summary>
        /// Move steps the ball takes per frame. It is set from the aim line's length, one step for
        /// every 3 px.
        /// </summary>
        private int ballspeed = 20;
        /// <summary>
        /// Course name under which holes built in the editor are saved.
        /// </summary>
        private string USER_LEVEL_NAME = "USERCREATED";
        Sound back;
        /// <summary>
        /// The editor's tools. None means the selector, which moves and resizes blocks and lets the
        /// player putt.
        /// </summary>
        private enum enSelectedCreateItem
        {
            None = 0,
            WallBlock = 1,
            Goal = 2,
            Ball = 3,
            Eraser = 4,
            Triangle = 5,
            WallHill = 6,
            WallWater = 7,
            BallDrop = 8,
            WallSand = 9,
            Sign = 10
        }
        /// <summary>
        /// Subscribes to input and to the per-frame Rendering event, then caps the frame rate at
        /// 24. Each frame therefore moves the ball ballspeed steps about every 42 ms.
        /// </summary>
        public Page() {
            InitializeComponent();
            MouseMove += new MouseEventHandler(Page_MouseMove);
            MouseLeftButtonDown += new MouseButtonEventHandler(Page_MouseLeftButtonDown);
            KeyDown += new KeyEventHandler(Page_KeyDown);
            MouseLeftButtonUp += new MouseButtonEventHandler(Page_MouseLeftButtonUp);
            CompositionTarget.Rendering += new EventHandler(CompositionTarget_Rendering);
            Application.Current.Host.Settings.MaxFrameRate = 24;
        }

        private void Page_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            mouseisdown = false;
        }

        void Page_KeyDown(object sender, KeyEventArgs e) {

                  
        }
        /// <summary>
        /// The triangle is built with the constructor that takes a string, as LoadLevel does, and
        /// only then typed as Triangle. Like every Create helper it adds the block to wallblocks,
        /// makes it the selection and subscribes to its click so it can be picked and sized later.
        /// </summary>
        private void CreateNewWallTriangleBlock(double x, double y, double width, double height) {
            WallBlock wb = new WallBlock(MyCanvas,"");
            wb.PosX = x;
            wb.PosY = y;
            wb.setWidth((int)width);
            wb.setHeight((int)height);
            wb.WallBlockClicked += new WallBlock.WallMouseDownHandler(wb_WallBlockClicked);
            wb.RefreshCollisionRect();

            wb.WallType = WallBlock.enWallType.Triangle;
            wallblocks.Add(wb);
            selectedwb = wb;
        }
        /// <summary>
        /// Sand is created as a plain block and retyped only after its collision rectangle is
        /// refreshed. Water below follows the same order.
        /// </summary>
        private void CreateNewWallSandBlock(double x, double y, double width, double height) {
            WallBlock wb = new WallBlock(MyCanvas, WallBlock.enWallType.Block);
            wb.PosX = x;
            wb.PosY = y;
            wb.setWidth((int)width);
            wb.setHeight((int)height);
            wb.WallBlockClicked += new WallBlock.WallMouseDownHandler(wb_WallBlockClicked);
            wb.RefreshCollisionRect();

            wb.WallType = WallBlock.enWallType.WallSand;
            wallblocks.Add(wb);
            selectedwb = wb;
        }
        private void CreateNewWallWaterBlock(double x, double y, double width, double height) {
            WallBlock wb = new WallBlock(MyCanvas, WallBlock.enWallType.Block);
            wb.PosX = x;
            wb.PosY = y;
            wb.setWidth((int)width);
            wb.setHeight((int)height);
            wb.WallBlockClicked += new WallBlock.WallMouseDownHandler(wb_WallBlockClicked);
            wb.RefreshCollisionRect();

            wb.WallType = WallBlock.enWallType.WallWater;
            wallblocks.Add(wb);
            selectedwb = wb;
        }
        private void CreateNewWallBlock(double x, double y, double width, double height) {
            WallBlock wb = new WallBlock(MyCanvas, WallBlock.enWallType.Block);
            wb.PosX = x;
            wb.PosY = y;
            wb.setWidth((int)width);
            wb.setHeight((int)height);
            wb.WallBlockClicked += new WallBlock.WallMouseDownHandler(wb_WallBlockClicked);
            wb.RefreshCollisionRect();
            // Only plain walls get a preset move distance of "25". Ticking the move box later
            // replaces it with the text box value.
            wb.MoveDistance = "25";
            wallblocks.Add(wb);
            selectedwb = wb;
        }
        private void CreateNewWallHillBlock(double x, double y, double width, double height) {
            WallBlock wb = new WallBlock(MyCanvas, WallBlock.enWallType.WallHill);
            wb.PosX = x;
            wb.PosY = y;
            wb.setWidth((int)width);
            wb.setHeight((int)height);
            wb.WallBlockClicked += new WallBlock.WallMouseDownHandler(wb_WallBlockClicked);
            // New hills always slope down. btnRotate_Click turns them.
            wb.WallHillDirection = WallBlock.enWallHillDirection.down;
            wb.RefreshCollisionRect();
            wallblocks.Add(wb);
            selectedwb = wb;
        }

        /// <summary>
        /// A click does two separate things in turn. First it may putt, set a dropped ball on the
        /// mat, or stop a challenge ball. Then, inside the field, it places or erases whatever
        /// editor tool is in hand.
        /// </summary>
        private void Page_MouseLeftButtonDown(object sender, MouseButtonEventArgs e) {

            mouseisdown = true;

            // A putt needs the aim armed, the ball at rest, the click inside the field and a force
            // from 3 to 100. Stronger pulls are drawn red by Page_MouseMove and are ignored here.
            if (balllinestarted && !ball.IsMoving && IsMouseInFieldBounds(e) && ball.PotentialStrokeForce <= 100 && ball.PotentialStrokeForce >= 3 ) {
                // In the editor the putt fires only with the selector, so clicking to place an
                // item never strokes the ball.
                if ((leveleditmenu.Visibility == Visibility.Visible && selectedcreateitem == enSelectedCreateItem.None) || leveleditmenu.Visibility != Visibility.Visible) {
                    putter.PosX = -1000;
                    PlaySound("BallBounce.Sounds.putt.mp3");
                    ball_line.Visibility = System.Windows.Visibility.Collapsed;
                    balllinestarted = false;
                    ball.IsMoving = true;
                    // The start point and angle are kept so ld_ReplayClicked can play the same
                    // stroke again.
                    ball.LastStopX = ball.PosX;
                    ball.LastStopY = ball.PosY;
                    ball.LastMoveAngle = ball.MoveAngle;
                    ball.sandsoundplayed = false;
                    // In the challenge this label shows the score instead, so the stroke count is
                    // not written there.
                    if (!playingminigame) lblStrokes.Text = ball.Strokes.ToString();
                    
                    ClearSolveLines();
                }
            } else if (ball.IsDropping) {
                foreach (WallBlock wb in wallblocks) {
                    // The ball is placed only if it overlaps a drop mat and at least a second has
                    // passed since LoadLevel. A click made as the hole appears therefore cannot
                    // also drop the ball.
                    if (wb.WallType == WallBlock.enWallType.WallBallDrop && wb.IntersectsWith(ball) && DateTime.Now.Subtract(lastloadtime).TotalSeconds >= 1) {
                        ball.IsDropping = false;
                        balllinestarted = true;
                    }
                }
            } else if (playingminigame) {
                // Clicking within 15 px of the active ball's centre does what a release on the
                // ball does, which in the challenge stops a rolling ball where it is.
                if (Utils.GetDistance(cursorpos, ball.BallCenter()) < 15) {
                    ball_MouseLeftButtonUp(null, null);
                }
            }
            // Every placement branch runs only inside the field. Clicks on the toolbox or the
            // panels just show the hand cursor.
            if (!IsMouseInFieldBounds(e)) {
                Cursor = Cursors.Hand;
            } else if (selectedcreateitem == enSelectedCreateItem.WallBlock) {
                // A new wall is 10 wide and 100 high, placed where the item is, which
                // Page_MouseMove keeps 5 px left of and 50 px above the cursor. The wall therefore
                // ends up centred on the click.
                CreateNewWallBlock(createitem_wallblock.PosX, createitem_wallblock.PosY, 10, 100);
                Cursor = Cursors.Arrow;
                selectedcreateitem = enSelectedCreateItem.None;
                // After placing, the tool drops back to the selector, so each item is placed once
                // per pick from the toolbox.
                chkMove.IsChecked = false;                 
            } else if (selectedcreateitem == enSelectedCreateItem.Triangle) {
                CreateNewWallTriangleBlock(createitem_triangle.PosX, createitem_triangle.PosY, 30, 30);
                selectedcreateitem = enSelectedCreateItem.None;
            } else if (selectedcreateitem == enSelectedCreateItem.WallHill) {
                CreateNewWallHillBlock(createitem_wallhill.PosX, createitem_wallhill.PosY, 30, 30);
                selectedcreateitem = enSelectedCreateItem.None;
                chkMove.IsChecked = false;
            } else if (selectedcreateitem == enSelectedCreateItem.WallWater) {
                CreateNewWallWaterBlock(createitem_wallwater.PosX, createitem_wallwater.PosY, 30, 30);
                selectedcreateitem = enSelectedCreateItem.None;
                chkMove.IsChecked = false;
            }else if (selectedcreateitem == enSelectedCreateItem.WallSand) {
                CreateNewWallSandBlock(createitem_wallsand.PosX, createitem_wallsand.PosY, 30, 30);
                selectedcreateitem = enSelectedCreateItem.None;
                chkMove.IsChecked = false;
            } else if (selectedcreateitem == enSelectedCreateItem.Goal) {
                Cursor = Cursors.Arrow;
                selectedcreateitem = enSelectedCreateItem.None;
            } else if (selectedcreateitem == enSelectedCreateItem.Ball) {
                Cursor = Cursors.Arrow;
                selectedcreateitem = enSelectedCreateItem.None;
                // Marks the ball as freshly placed. The next release on it records its edit
                // position instead of arming a putt.
                ball.JustSet = true;
            } else if (selectedcreateitem == enSelectedCreateItem.Eraser) {
                    // Only the first block under the eraser probe is handled, and the loop breaks
                    // right after the list changes. The drop mat is not deleted but moved off the
                    // field, because it is one shared object reused for the next placement and for
                    // the save check.
                    foreach (WallBlock wb in wallblocks) {
                        if (wb.IntersectsWith(eraserblock)) {
                            if (wb == createitem_wallballdrop) {
                                createitem_wallballdrop.PosX = -1000;
                                break;
                            }else{
                            wallblocks.Remove(wb);
                            wb.Kill();
                            MyCanvas.Children.Remove(wb);
                            break;
                            }
                        }
                        
                    }
            } else if (selectedcreateitem == enSelectedCreateItem.BallDrop) {
                // The shared drop mat joins wallblocks only once. Placing it again just leaves it
                // where the cursor put it, at full opacity.
                if (!wallblocks.Contains(createitem_wallballdrop)) wallblocks.Add(createitem_wallballdrop);
                createitem_wallballdrop.Opacity = 1;
                Cursor = Cursors.Arrow;
                selectedcreateitem = enSelectedCreateItem.None;             
            } else if(selectedcreateitem == enSelectedCreateItem.Sign){
                Cursor = Cursors.Arrow;
                selectedcreateitem = enSelectedCreateItem.None;           
            }
        }
        /// <summary>
        /// Gives only the clicked block sizing handles and syncs the move controls and z-index box
        /// to it. Setting IsChecked raises Checked or Unchecked, whose handlers act on the
        /// selectedwb just assigned, so that assignment must come first.
        /// </summary>
        private void wb_WallBlockClicked(WallBlock wb) {
            foreach (WallBlock b in wallblocks) {
                b.HideSizingBlocks();
            }
            wb.ShowSizingBlocks();
            selectedwb = wb;
            if (wb.MoveDirection != WallBlock.enMoveDirection.none) {
                chkMove.IsChecked = true;
                if (wb.MoveDirection == WallBlock.enMoveDirection.leftright) {
                    btnLeftRight.IsChecked = true;
                }else {
                    btnUpDown.IsChecked = true;
                }
            } else {
                chkMove.IsChecked = false;
            }
            txtZIndex.Text = selectedwb.zIndex.ToString();     
        }
        /// <summary>
        /// Tracks the cursor and, depending on state, aims the putt, carries a ball being dropped,
        /// or moves the item of the editor tool in hand. It also parks unused items and handles
        /// leaving the field.
        /// </summary>
        private void Page_MouseMove(object sender, MouseEventArgs e) {
            // Nothing follows the mouse while a dialogue or the main menu is up.
            if (backblock.Visibility == Visibility.Visible) return;
            if (menu.Visibility == Visibility.Visible) return;
            cursorpos = e.GetPosition(MyCanvas);
            MyCanvas.Cursor = Cursors.Hand;
            if (balllinestarted && !ball.IsMoving) {
                MyCanvas.Cursor = Cursors.None;
                lbldrop.SetValue(Canvas.LeftProperty, -1000.0);
                // The putter image is offset so it sits at the cursor while the system cursor is
                // hidden.
                putter.PosX = cursorpos.X - 25;
                putter.PosY = cursorpos.Y  - 35;
                // Outside the field the aim line turns red, and Page_MouseLeftButtonDown will not
                // putt from there.
                if (!IsMouseInFieldBounds(e)) {
                    ball_line.Stroke = new SolidColorBrush(Colors.Red);
                } else {
                    ball_line.Stroke = new SolidColorBrush(Colors.Yellow);
                    if ((leveleditmenu.Visibility == Visibility.Visible && selectedcreateitem == enSelectedCreateItem.None) || leveleditmenu.Visibility != Visibility.Visible) {
                        ball_line.Visibility = Visibility.Visible;
                        //adjusting our 2 points so inner collision rect is considered
                        double ballcenterx = ball.PosX + ball.Radius;
                        double ballcentery = ball.PosY + ball.Radius;
                        //arbitrarily multiplying our distance by 3 to allow the same swing to accomplish a greater distance 
                        Point p1 = new Point(ballcenterx, ballcentery);
                        // p2 mirrors the cursor through the ball's centre and reaches twice as
                        // far. With the centre at (100,100) and the cursor at (90,100), p2.X = 90
                        // + 10 × 3 = 120, so the force, the p1 to p2 distance, is 20, twice the
                        // pull.
                        Point p2 = new Point((e.GetPosition(MyCanvas).X + ((ballcenterx - e.GetPosition(MyCanvas).X) * 3)), e.GetPosition(MyCanvas).Y + ((ballcentery - e.GetPosition(MyCanvas).Y) * 3));
                        ball.PotentialStrokeForce = Utils.GetDistance(p1,p2);
                        // A pull shorter than about half a pixel keeps the previous line, angle
                        // and speed.
                        if (ball.PotentialStrokeForce <= 1) return;
                        // Above 100 the line turns red as a warning, since a click will not putt.
                        if (ball.PotentialStrokeForce > 100) ball_line.Stroke = new SolidColorBrush(Colors.Red);

                        // Past a force of 200 the line is not redrawn outside the challenge. Its
                        // last end point stays, and it is hidden once the ball no longer sits at
                        // its start, so angle and speed keep their last in-range values.
                        if (ball.PotentialStrokeForce < 200 || playingminigame) {
                            ball_line.X1 = p1.X;
                            ball_line.Y1 = p1.Y;
                            ball_line.X2 = p2.X;
                            ball_line.Y2 = p2.Y;
                        } else if (ball_line.X1 != p1.X || ball_line.Y1 != p1.Y) {
                            ball_line.Visibility = Visibility.Collapsed;
                        }
                        //direction from the points
                        ball.MoveAngle = 180 / Math.PI * (Math.Atan2((ball_line.Y2 - ball_line.Y1), (ball_line.X2 - ball_line.X1)));
                        // One Move step per frame for each 3 px of line. A 60 px line gives
                        // ballspeed 20, and a line under 3 px gives 0.
                        ballspeed = (int)Utils.GetDistance(new Point(ball_line.X1,ball_line.Y1),new Point(ball_line.X2,ball_line.Y2)) / 3;
                        // Drag falls as both speed and length grow. For a 60 px line it is 0.2 /
                        // 20 / 60 ≈ 0.000167. With ballspeed 0 the old drag is kept, which also
                        // avoids dividing by zero.
                        if (ballspeed > 0) ball.Drag = 0.2 / ballspeed / (Utils.GetDistance(new Point(ball_line.X1,ball_line.Y1),new Point(ball_line.X2,ball_line.Y2)));
                        // With the preview on, the preview ball restarts from the ball's spot with
                        // the same aim and drag on every mouse move. The loop then runs it five
                        // times faster to trace where the putt would go.
                        if (issolving) {
                            ClearSolveLines();
                            solveball.Drag = 0.2 / ballspeed / (Utils.GetDistance(new Point(ball_line.X1,ball_line.Y1),new Point(ball_line.X2,ball_line.Y2)));
                            solveball.PotentialStrokeForce = ball.PotentialStrokeForce;
                            solveball.PosX = ball.PosX;
                            solveball.PosY = ball.PosY;
                            solveball.LastIntersectX = ball.PosX;
                            solveball.LastIntersectY = ball.PosY;
                            solveball.SpeedX = 1;
                            solveball.SpeedY = 1;
                            solveball.MoveAngle = ball.MoveAngle;
                            solveball.Bounces = 0;
                            solveball.IsMoving = true;


                        }
                    }
                }
            } else if (ball.IsDropping  && leveleditmenu.Visibility != Visibility.Visible) {
                MyCanvas.Cursor = Cursors.Hand;
                putter.PosX = -1000;
                lbldrop.SetValue(Canvas.LeftProperty, cursorpos.X - 12);
                lbldrop.SetValue(Canvas.TopProperty, cursorpos.Y - 20);
                ball.PosX = e.GetPosition(MyCanvas).X - ball.Radius;
                ball.PosY = e.GetPosition(MyCanvas).Y - ball.Radius;
                ball.UpdateShadowMove();
            }

            // Every editor item is parked first, and only the one in hand is brought back below,
            // so switching tools leaves nothing behind. The goal and sign are not parked because
            // they are the hole's real ones.
            createitem_wallblock.PosX = -1000;
            createitem_eraser.PosX = -1000;
            createitem_wallhill.PosX = -1000;
            createitem_wallwater.PosX = -1000;
            createitem_wallsand.PosX = -1000;
            createitem_triangle.PosX = -1000;
            MouseOutOfBounds = false;
            // Outside the field the handles, putter and label are hidden, and a ball being dropped
            // is moved off the canvas.
            if (!IsMouseInFieldBounds(e)) {
                MouseOutOfBounds = true;
                if (leveleditmenu.Visibility == Visibility.Visible) {
                    ball_line.Visibility = Visibility.Collapsed;
                    // In the editor, leaving the field also disarms aiming, so clicking the
                    // toolbox cannot putt.
                    balllinestarted = false;
                }
                Cursor = Cursors.Hand;
                foreach (WallBlock b in wallblocks) {
                    b.HideSizingBlocks();
                }
                lbldrop.SetValue(Canvas.LeftProperty, -1000.0);
                putter.PosX = -1000;
                if (ball.IsDropping) ball.PosX = -1000;
            } else {
                // Preview lines are cleared on each move unless the ball tool is in hand. The loop
                // draws them again from the restarted preview ball.
                if (selectedcreateitem != enSelectedCreateItem.Ball) {     
                    ClearSolveLines();
                }
                if (selectedcreateitem == enSelectedCreateItem.WallBlock) {
                    createitem_wallblock.Visibility = System.Windows.Visibility.Visible;
                    // Each item is centred on the cursor: half of 10 by 100 for the wall, half of
                    // 30 by 30 for hill, water, sand and triangle, and 7.5 for the goal.
                    createitem_wallblock.PosX = e.GetPosition(MyCanvas).X - 5;
                    createitem_wallblock.PosY = e.GetPosition(MyCanvas).Y - 50;
                }else if (selectedcreateitem == enSelectedCreateItem.WallHill) {
                    createitem_wallhill.Visibility = System.Windows.Visibility.Visible;
                    createitem_wallhill.PosX = e.GetPosition(MyCanvas).X - 15;
                    createitem_wallhill.PosY = e.GetPosition(MyCanvas).Y - 15;
                }else if (selectedcreateitem == enSelectedCreateItem.WallWater) {
                    createitem_wallwater.Visibility = System.Windows.Visibility.Visible;
                    createitem_wallwater.PosX = e.GetPosition(MyCanvas).X - 15;
                    createitem_wallwater.PosY = e.GetPosition(MyCanvas).Y - 15;
                }else if (selectedcreateitem == enSelectedCreateItem.WallSand) {
                    createitem_wallsand.Visibility = System.Windows.Visibility.Visible;
                    createitem_wallsand.PosX = e.GetPosition(MyCanvas).X - 15;
                    createitem_wallsand.PosY = e.GetPosition(MyCanvas).Y - 15;  
                } else if (selectedcreateitem == enSelectedCreateItem.Goal) {
                    createitem_goal.PosX = e.GetPosition(MyCanvas).X - 7.5;
                    createitem_goal.PosY = e.GetPosition(MyCanvas).Y - 7.5;
                } else if (selectedcreateitem == enSelectedCreateItem.None) {
                    Cursor = Cursors.Arrow;
                } else if (selectedcreateitem == enSelectedCreateItem.Ball) {
                    ball.PosX = e.GetPosition(MyCanvas).X - ball.Radius;
                    ball.PosY = e.GetPosition(MyCanvas).Y - ball.Radius;
                    ball.UpdateShadowMove();
                } else if (selectedcreateitem == enSelectedCreateItem.Eraser) {
                    // The eraser image and its probe share the cursor point as their top-left
                    // corner, so erasing hits what lies just below and right of the pointer.
                    createitem_eraser.PosX = e.GetPosition(MyCanvas).X;
                    createitem_eraser.PosY = e.GetPosition(MyCanvas).Y ;
                    eraserblock.PosX = createitem_eraser.PosX;
                    eraserblock.PosY = createitem_eraser.PosY;
                } else if (selectedcreateitem == enSelectedCreateItem.Triangle) {
                    createitem_triangle.PosX = e.GetPosition(MyCanvas).X- 15;
                    createitem_triangle.PosY = e.GetPosition(MyCanvas).Y- 15;
                } else if (selectedcreateitem == enSelectedCreateItem.BallDrop) {
                    // The drop mat is added to the canvas on first use only, because it stays on
                    // it afterwards.
                    if(!MyCanvas.Children.Contains(createitem_wallballdrop))MyCanvas.Children.Add(createitem_wallballdrop);
                    createitem_wallballdrop.PosX = e.GetPosition(MyCanvas).X - createitem_wallballdrop.GetWidth()/2;
                    createitem_wallballdrop.PosY = e.GetPosition(MyCanvas).Y - createitem_wallballdrop.GetHeight() / 2;
                } else if (selectedcreateitem == enSelectedCreateItem.Sign) {
                    createitem_sign.PosX = e.GetPosition(MyCanvas).X - createitem_sign.ActualWidth/2;
                    createitem_sign.PosY = e.GetPosition(MyCanvas).Y - createitem_sign.ActualHeight/2;
                }
            }
        }
        /// <summary>
        /// Returns the ball to an unhit, resting, not dropping state and drops the editor tool.
        /// Strokes go to 0, so callers that must keep the count, such as the water hazard, save and
        /// restore it. Callers set IsDropping or the position afterwards.
        /// </summary>
        public void Reset()
        {
            ball_line.Visibility = Visibility.Collapsed;
            balllinestarted = false;
            ball.IsMoving = false;
            ball.Bounces = 0;
            ball.SpeedX = 1;
            ball.SpeedY = 1;
            ball.Strokes = 0;
            ball.IsDropping = false;
            ball.InGoal = false;
            
            ball.Kill();
            chkMove.IsChecked = false;
            selectedcreateitem = enSelectedCreateItem.None;
            
        }
        /// <summary>
        /// Runs once, from the first frame. It builds the editor items, the ball, the aim line, the
        /// overlays and the menus, subscribes to their events and adds them to the canvases.
        /// CanvasLoaded is set only at the end, so the rest of gameloop_tick starts on the next
        /// frame.
        /// </summary>
        private void LoadCanvas() {

            RectangleGeometry rgt = new RectangleGeometry();
            rgt.Rect = new Rect(0, 0, _startingWidth, _startingHeight);
            // Clipping to 600 by 450 hides anything parked at negative coordinates, such as the X
            // -1000 used throughout to hide items.
            this.MainCanvas.Clip = rgt;

            back = new Helper.Sound("sounds/background.mp3",MainCanvas);
                        ImageBrush ib = new ImageBrush();
            ib.ImageSource = new BitmapImage(new Uri("images/back.png", UriKind.Relative));
            ib.Stretch = Stretch.None;
            MyCanvas.Background = ib;




            //add items to be created to the level editor toolbox
            createitem_wallblock = new WallBlock(MyCanvas,WallBlock.enWallType.Block);
            // Each editor item starts parked off the field, at 30% opacity and z 500, and waits
            // until its tool is picked.
            createitem_wallblock.PosX = -1000;
            createitem_wallblock.PosY = 50;
            createitem_wallblock.RefreshCollisionRect();
            createitem_wallblock.zIndex = 500;
            createitem_wallblock.Opacity = .3;

            createitem_triangle = new WallBlock(MyCanvas,"");
            createitem_triangle.PosX = -1000;
            createitem_triangle.PosY = 50;
            createitem_triangle.RefreshCollisionRect();
            createitem_triangle.zIndex = 500;
            createitem_triangle.Opacity = .3;
            createitem_triangle.Orientation = WallBlock.enOrientation.left;

            createitem_wallhill = new WallBlock(MyCanvas,WallBlock.enWallType.Block);
            createitem_wallhill.PosX = -1000;
            createitem_wallhill.PosY = 50;
            createitem_wallhill.RefreshCollisionRect();
            createitem_wallhill.zIndex = 500;
            createitem_wallhill.Opacity = .3;
            createitem_wallhill.setWidth(30);
            createitem_wallhill.setHeight(30);
            createitem_wallhill.WallType = WallBlock.enWallType.WallHill;
            createitem_wallhill.WallHillDirection = WallBlock.enWallHillDirection.down;

            createitem_wallwater = new WallBlock(MyCanvas, WallBlock.enWallType.Block);
            createitem_wallwater.PosX = -1000;
            createitem_wallwater.PosY = 50;
            createitem_wallwater.RefreshCollisionRect();
            createitem_wallwater.zIndex = 500;
            createitem_wallwater.Opacity = .3;
            createitem_wallwater.setWidth(30);
            createitem_wallwater.setHeight(30);
            createitem_wallwater.WallType = WallBlock.enWallType.WallWater;



            createitem_goal = new Goal(MyCanvas);
            createitem_goal.PosX = -1000;
            createitem_goal.PosY = 50;
            createitem_goal.zIndex = 500;
            createitem_wallblock.Opacity = .3;



            createitem_wallballdrop = new WallBlock(MyCanvas, WallBlock.enWallType.Block);
            createitem_wallballdrop.PosX = -1000;
            createitem_wallballdrop.PosY = 50;
            createitem_wallballdrop.RefreshCollisionRect();
            createitem_wallballdrop.zIndex = 500;
            createitem_wallballdrop.Opacity = .3;
            createitem_wallballdrop.setWidth(60);
            createitem_wallballdrop.setHeight(30);
            createitem_wallballdrop.WallType = WallBlock.enWallType.WallBallDrop;
            // Unlike the other items, the drop mat can be clicked. It becomes the hole's real mat
            // once placed and must be selectable and sizable like any block.
            createitem_wallballdrop.WallBlockClicked += new WallBlock.WallMouseDownHandler(wb_WallBlockClicked);


            createitem_wallsand = new WallBlock(MyCanvas, WallBlock.enWallType.Block);
            createitem_wallsand.PosX = -1000;
            createitem_wallsand.PosY = 50;
            createitem_wallsand.RefreshCollisionRect();
            createitem_wallsand.zIndex = 500;
            createitem_wallsand.Opacity = .3;
            createitem_wallsand.setWidth(30);
            createitem_wallsand.setHeight(30);
            createitem_wallsand.WallType = WallBlock.enWallType.WallSand;

            createitem_sign.PosX = -1000;


            // ClearItems uses the goal and sign, so it has to run after they exist. CreateBall
            // builds the ball that later steps rely on.
            ClearItems();
            CreateBall();

            //init our ball line
            ball_line.StrokeThickness = 2;
            ball_line.Stroke = new SolidColorBrush(Colors.Yellow);
            // z 1000 keeps the aim line above the blocks and the ball.
            ball_line.SetValue(Canvas.ZIndexProperty, 1000);

            //add item event handlers
            btnMoreGames.MouseLeftButtonDown += new MouseButtonEventHandler(btnMoreGames_MouseLeftButtonDown);
            btnHelp.MouseMove += new MouseEventHandler(btnHelp_MouseMove);
            btnHelp.MouseLeave += new MouseEventHandler(btnHelp_MouseLeave);
            btnHelp.MouseLeftButtonDown += new MouseButtonEventHandler(btnHelp_MouseLeftButtonDown);
            btnSound.MouseLeftButtonDown += new MouseButtonEventHandler(btnSound_MouseLeftButtonDown);
            btnHighScores.MouseMove += new MouseEventHandler(btnHelp_MouseMove);
            btnHighScores.MouseLeave += new MouseEventHandler(btnHelp_MouseLeave);
            btnHighScores.MouseLeftButtonDown += new MouseButtonEventHandler(btnHighScores_MouseLeftButtonDown);
            btnSave.MouseLeftButtonDown +=new MouseButtonEventHandler(btnSave_MouseLeftButtonDown);
            btnMainMenu.MouseLeftButtonDown +=new MouseButtonEventHandler(btnMainMenu_MouseLeftButtonDown);
            createitem_mousepointer.MouseLeftButtonDown +=new MouseButtonEventHandler(createitem_mousepointer_MouseLeftButtonDown);
            createitem_mousepointer.zIndex = 500;
            createitem_goal.MouseLeftButtonDown += new MouseButtonEventHandler(createitem_goal_MouseLeftButtonDown);
            createitem_goal.zIndex = 500;
            createitem_eraser.Opacity = .3;
            createitem_eraser.zIndex = 500;
            eraserblock.StrokeThickness = 0;
            eraserblock.FillColor = Colors.Transparent;
            backblock.FillColor = Colors.Black;
            backblock.Opacity = .75;
            // 599 puts the cover just under dialogues at z 600 and above. Dialogues that sit
            // higher move it and reset it to 599 when they close.
            backblock.zIndex = 599;
            backblock.Visibility = Visibility.Collapsed;
            chkMove.Checked += new RoutedEventHandler(chkMove_Checked);
            chkMove.Unchecked += new RoutedEventHandler(chkMove_Unchecked);
            btnUpDown.Click += new RoutedEventHandler(btnUpDown_Click);
            btnLeftRight.Click += new RoutedEventHandler(btnLeftRight_Click);
            btnUpDown.Visibility = Visibility.Collapsed;
            btnLeftRight.Visibility = Visibility.Collapsed;
            txtMoveDistance.Visibility = Visibility.Collapsed;
            lblMoveDistance.Visibility = Visibility.Collapsed;
            lbldrop.SetValue(Canvas.LeftProperty, -1000.0);
            lbldrop.SetValue(Canvas.ZIndexProperty, 605);
            lbldrop.FontSize = 10;
            lbldrop.Foreground = new SolidColorBrush(Colors.White);
            lbldrop.Text = "Drop";
            btnCheat.MouseLeftButtonDown += new MouseButtonEventHandler(btnCheat_MouseLeftButtonDown);
            putter.zIndex = 605;
            txtMoveDistance.TextChanged +=new TextChangedEventHandler(txtMoveDistance_TextChanged);
            txtZIndex.TextChanged +=new TextChangedEventHandler(txtZIndex_TextChanged);
            //setup leveledit menu's event handlers
            leveleditmenu.SetValue(Canvas.LeftProperty, 503.0);
            leveleditmenu.SetValue(Canvas.TopProperty, 5.0);
            leveleditmenu.WallBlockClicked +=new LevelEditMenu.WallBlockClickedEventHandler(leveleditmenu_WallBlockClicked);
            leveleditmenu.GoalClicked +=new LevelEditMenu.GoalClickedEventHandler(leveleditmenu_GoalClicked);
            leveleditmenu.BallClicked +=new LevelEditMenu.BallClickedEventHandler(leveleditmenu_BallClicked);
            leveleditmenu.CursorClicked +=new LevelEditMenu.CursorClickedEventHandler(leveleditmenu_CursorClicked);
            leveleditmenu.EraserClicked +=new LevelEditMenu.EraserClickedEventHandler(leveleditmenu_EraserClicked);
            leveleditmenu.chkGrid.Checked +=new RoutedEventHandler(chkGrid_Checked);
            leveleditmenu.chkGrid.Unchecked +=new RoutedEventHandler(chkGrid_Unchecked);
            leveleditmenu.TriangleClicked +=new LevelEditMenu.TriangleClickedHandler(leveleditmenu_TriangleClicked);
            leveleditmenu.Visibility = System.Windows.Visibility.Collapsed;
            leveleditmenu.WallHillClicked +=new LevelEditMenu.WallHillClickedHandler(leveleditmenu_WallHillClicked);
            leveleditmenu.btnRotate.Click +=new RoutedEventHandler(btnRotate_Click);
            leveleditmenu.btnClone.Click +=new RoutedEventHandler(btnClone_Click);
            leveleditmenu.WallWaterClicked +=new LevelEditMenu.WallWaterClickedHandler(leveleditmenu_WallWaterClicked);
            leveleditmenu.BallDropClicked +=new LevelEditMenu.BallDropClickedHandler(leveleditmenu_BallDropClicked);
            leveleditmenu.SandClicked +=new LevelEditMenu.SandClickedHandler(leveleditmenu_SandClicked);
            leveleditmenu.SignClicked +=new LevelEditMenu.SignClickedHandler(leveleditmenu_SignClicked);
            leveleditmenu.chkSnapGrid.Checked +=new RoutedEventHandler(chkSnapGrid_Checked);
            leveleditmenu.chkSnapGrid.Unchecked +=new RoutedEventHandler(chkSnapGrid_Unchecked);
            leveleditmenu.MouseOver +=new LevelEditMenu.MouseOverHandler(leveleditmenu_MouseOver);
            leveleditmenu.MouseOut +=new LevelEditMenu.MouseOutHandler(leveleditmenu_MouseOut);
            //add items to the canvas 
            MyCanvas.Children.Add(ball_line);
            MainCanvas.Children.Add(backblock);
            MainCanvas.Children.Add(leveleditmenu);
            MyCanvas.Children.Add(createitem_eraser);
            MyCanvas.Children.Add(eraserblock);
            MyCanvas.Children.Add(createitem_sign);
            MyCanvas.Children.Add(putter);
            MyCanvas.Children.Add(lbldrop);
            // z 2000 keeps the main menu above the field, and menu_HelpClicked lifts the cover
            // above it.
            menu.SetValue(Canvas.ZIndexProperty, 2000);
            menu.CourseClicked +=new MainMenu.CourseClickedHandler(menu_CourseClicked);
            menu.LevelEditClicked +=new MainMenu.LevelEditClickedHandler(menu_LevelEditClicked);
            menu.LoadLevelsClicked +=new MainMenu.LoadLevelsClickedHandler(menu_LoadLevelsClicked);
            menu.HelpClicked +=new MainMenu.HelpClickedHandler(menu_HelpClicked);
            menu.HighScoresClicked +=new MainMenu.HighScoresClickedHandler(menu_HighScoresClicked);
            menu.PuttChallengeClicked +=new MainMenu.PuttChallengeClickedHandler(menu_PuttChallengeClicked);
            menu.IsAnimating = true;
            menu.MenuCanvas.Visibility = Visibility.Collapsed;
            menu.CreateBirds();
            MainCanvas.Children.Add(menu);
            // z 8000 keeps the progress display above every dialogue.
            progress.SetValue(Canvas.ZIndexProperty, 8000);
            progress.Visibility = Visibility.Collapsed;
            MainCanvas.Children.Add(progress);
            // CreateBall switched the preview on. It starts off here until the cheat button turns
            // it on.
            issolving = false;
          

            //done, we can start
            CanvasLoaded = true;
        }

        void btnMoreGames_MouseLeftButtonDown(object sender, MouseButtonEventArgs e) {
            HtmlPage.Window.Navigate(new Uri("http://games.example"));
        }

        /// <summary>
        /// Toggles sound. While off, PlaySound plays nothing and gameloop_tick stops restarting the
        /// background track.
        /// </summary>
        void btnSound_MouseLeftButtonDown(object sender, MouseButtonEventArgs e) {
            Uri u;
            ImageSource i;
            if (soundon) {
                soundon = false;
                //muted image
                u = new Uri("images/speaker_no.png", UriKind.Relative);
                i = new BitmapImage(u);
                btnSound.Source = i;
                back.Stop();
            } else {
                soundon = true;
                //show enabled image
                u = new Uri("images/speaker.png", UriKind.Relative);
                i = new BitmapImage(u);
                btnSound.Source = i;
                back.Play();
            }
        }
        /// <summary>
        /// Clears the challenge board and sets level 1 again: 3 balls in 30 seconds, score 0, and
        /// the blue score labels. Each challenge ball's shadow is removed along with the ball.
        /// </summary>
        private void ResetMiniGame() {
            lbllblStrokes.Text = "Score";
            lblStrokes.Text = "0";
            lbllblStrokes.Foreground = new SolidColorBrush(Color.FromArgb(255,0,214,255));
            lblStrokes.Foreground = new SolidColorBrush(Color.FromArgb(255, 0, 214, 255));
            //cleanup level
            foreach (WallBlock wb in wallblocks) {
                wb.Kill();
                MyCanvas.Children.Remove(wb);
            }
            wallblocks = new List<WallBlock>();
            createitem_sign.PosX = -1000;
            foreach (Ball b in minigameballs) {
                b.RemoveShadow();
                MyCanvas.Children.Remove(b);
            }
            // The active ball is removed from the canvas as well, so a fresh one from CreateBall
            // is needed before normal play.
            MyCanvas.Children.Remove(ball);
            minigameballs = new List<Ball>();
            createitem_goal.MiniGameLevel = 1;
            createitem_goal.MiniGameBalls = 3;
            createitem_goal.MiniGameSeconds = 30;
        }
        /// <summary>
        /// One message type serves both the level start ("Play") and game over ("Restart"). The
        /// button text decides between starting the level and going back to level 1 and asking
        /// again.
        /// </summary>
        void msg_OKClicked(MiniGameMessage msgbox) {
            if (msgbox.OkText == "Play") {
                LoadMiniGame();
                backblock.Visibility = Visibility.Collapsed;
            } else {
                ResetMiniGame();
                ShowMiniGameMessage("Level 1." + Environment.NewLine + "Sink 3 balls in " + createitem_goal.MiniGameSeconds + " seconds." + Environment.NewLine + "Good luck!","Play");
            }
            MainCanvas.Children.Remove(msgbox);
            msgbox = null;

        }
        /// <summary>
        /// Quitting goes through the main menu button handler, which resets the challenge state and
        /// gives a fresh ball.
        /// </summary>
        void msg_QuitClicked(MiniGameMessage msgbox) {
            MainCanvas.Children.Remove(msgbox);
            msgbox = null;
            backblock.Visibility = Visibility.Collapsed;
            menu.Visibility = Visibility.Visible;
            menu.CreateBirds();
            btnMainMenu_MouseLeftButtonDown(null, null);
        }
        /// <summary>
        /// Builds a random challenge level: border walls, a goal, MiniGameBalls balls placed at
        /// least 50 px from the goal, then moving and fixed 10 px wide walls whose number grows
        /// with the level.
        /// </summary>
        void LoadMiniGame() {
            ClearItems();
            CreateWallBounds();

            ShowHideForLevelLoad();
            this.ScoreCard.ClearScoreText();

            //randomize the hole
            createitem_goal.PosX = Utils.RandomNumber(50, 340);
            createitem_goal.PosY = Utils.RandomNumber(50, 365);

            playingminigame = true;
            // The clock counts down from the level's seconds, and gameloop_tick shows game over
            // when it reaches zero.
            time = new TimeSpan(0, 0, createitem_goal.MiniGameSeconds);

            for (int i = 0; i <= createitem_goal.MiniGameBalls - 1; i++) {
               Ball ball = CreateBallCopy();
               // Ball positions are drawn again until the ball is at least 50 px from the goal.
               do {
                   ball.PosY = Utils.RandomNumber(50, 340);
                   ball.PosX = Utils.RandomNumber(50, 365);
               } while (Utils.GetDistance(new Point(ball.PosX,ball.PosY), new Point(createitem_goal.PosX,createitem_goal.PosY)) < 50);
                minigameballs.Add(ball);
            }
            // The first ball becomes the active one and can be aimed at once. The preview stays
            // off in the challenge.
            this.ball = minigameballs[0];
            balllinestarted = true;
            issolving = false;

            //setup walls for level
            int wallcount = createitem_goal.MiniGameLevel;
            if (wallcount > 6) wallcount = 6;
            for (int i = 1; i <= wallcount; i++) {
                WallBlock wb = new WallBlock(MyCanvas, WallBlock.enWallType.Block);
                double dist = 0;
                wb.PosY = 15;
                wb.setWidth(10);
                wb.setHeight(Utils.RandomNumber(10, 40));
                // X is drawn again while the wall lies between 10 and 50 px from the goal. A clash
                // with an existing 10 px wide wall's column, or with the goal's column, sets dist
                // to 30, which forces another draw.
                do {
                    wb.PosX = Utils.RandomNumber(50,340);
                    dist = Utils.GetDistance(new Point(wb.PosX,wb.PosY), new Point(createitem_goal.PosX,createitem_goal.PosY));
                    foreach (WallBlock wall in wallblocks) {
                        if ((wb.PosX > wall.PosX - 10 && wb.MaxX() < wall.MaxX() + 10 && wall.Width == 10) || (wb.PosX > createitem_goal.PosX - 10 && wb.MaxX() < createitem_goal.PosX + 20)) {
                            dist = 30;
                            break;
                        }
                    }
                } while (dist < 50 && dist > 10);
                wb.RefreshCollisionRect();
                wb.HideSizingBlocks();
                // The wall starts at y 15 and travels the rest of the field. A 30 px tall wall
                // gets 375 - (15 + 30) = 330 px.
                wb.MoveDistance = (375 - (wb.PosY + wb.GetHeight())).ToString();
                wb.MoveDirection = WallBlock.enMoveDirection.updown;
                wb.MoveSpeed = Utils.RandomNumber(1, 10);
                wb.EditMode = false;
                wallblocks.Add(wb);
            }
            for (int i = 1; i <= wallcount - 1; i++) {
                WallBlock wb = new WallBlock(MyCanvas, WallBlock.enWallType.Block);
                double dist = 0;
                wb.PosY = Utils.RandomNumber(50,340);
                wb.setWidth(10);
                wb.setHeight(Utils.RandomNumber(10, 40));
                do {
                    wb.PosX = Utils.RandomNumber(50, 340);
                    dist = Utils.GetDistance(new Point(wb.PosX, wb.PosY), new Point(createitem_goal.PosX, createitem_goal.PosY));
                    foreach (WallBlock wall in wallblocks) {
                        if ((wb.PosX > wall.PosX - 10 && wb.MaxX() < wall.MaxX() + 10 && wall.Width == 10) || (wb.PosX > createitem_goal.PosX - 10 && wb.MaxX() < createitem_goal.PosX + 20)) {
                            dist = 30;
                            break;
                        }
                    }
                } while (dist < 50 && dist > 10);
                wb.RefreshCollisionRect();
                wb.HideSizingBlocks();
                wb.EditMode = false;
                wallblocks.Add(wb);
            }
        }
        /// <summary>
        /// Encloses the field with four 10 px walls: left and right 377 high at x 0 and 490, and
        /// top and bottom 500 wide at y 0 and 377.
        /// </summary>
        void CreateWallBounds() {
            CreateNewWallBlock(0, 0, 10, 377);
            CreateNewWallBlock(0, 0, 500, 10);
            CreateNewWallBlock(0, 377, 500, 10);
            CreateNewWallBlock(490, 0, 10, 377);
            foreach (WallBlock wb in wallblocks) {
                wb.HideSizingBlocks();
                wb.EditMode = false;
            }
        }
        /// <summary>
        /// Picks the next challenge ball after a shot ends. destroyball is true when the ball was
        /// sunk or left the field. The first ball not yet hit this round becomes active, or the
        /// only ball left.
        /// </summary>
        void MoveToNextMiniGameBall(bool destroyball) {
            ball.IsMoving = false;
            ball.MiniHitDone = true;
            if (destroyball) {
                ball.Kill();
                ball.Visibility = Visibility.Collapsed;
                minigameballs.Remove(ball);
                ball = null;    
            }
            //all balls have already been hit once, lets start over and make sure  that they stay remaining
            foreach (Ball b in minigameballs) {
                if (!b.MiniHitDone || minigameballs.Count == 1) {
                    this.ball = b;
                    break;
                }
            }
            // The active ball is null only after a destroy. If several balls remain and all were
            // hit, the round starts over with the first; if none remain, the level is won.
            if (this.ball == null) {
                if (minigameballs.Count > 1) {
                    foreach (Ball b in minigameballs) {
                        b.MiniHitDone = false;
                    }
                    this.ball = minigameballs[0];
                } else {
                    // Every second level adds a ball, and the time is 27 + 3 × level. Level 2 has
                    // 4 balls in 33 seconds.
                    createitem_goal.MiniGameLevel++;
                    if(createitem_goal.MiniGameLevel %2 == 0)createitem_goal.MiniGameBalls++;
                    createitem_goal.MiniGameSeconds = 27 + (createitem_goal.MiniGameLevel * 3);
                    ShowMiniGameMessage("Good job! Continue to level " + createitem_goal.MiniGameLevel + Environment.NewLine + "Sink " + createitem_goal.MiniGameBalls + " balls in " + createitem_goal.MiniGameSeconds + " seconds." + Environment.NewLine + "Good luck!", "Play");
                    // A fresh ball replaces the null active one, so the loop always has a ball.
                    CreateBall();
                    return;
                }
            }

            ball.IsDropping = false;
            balllinestarted = true;
        }

        /// <summary>
        /// Shows a challenge message centred on the canvas. backblock pauses the loop until the
        /// player picks Play, Restart or Quit.
        /// </summary>
        void ShowMiniGameMessage(string message, string oktext) {
            backblock.Visibility = Visibility.Visible;
            MiniGameMessage msg = new MiniGameMessage();
            msg.Message = message;
            msg.QuitClicked +=new MiniGameMessage.QuitClickedEventHandler(msg_QuitClicked);
            msg.OKClicked +=new MiniGameMessage.OKClickedEventHandler(msg_OKClicked);
            msg.SetValue(Canvas.ZIndexProperty, 610);
            msg.SetValue(Canvas.LeftProperty, MainCanvas.ActualWidth / 2 - 150);
            msg.SetValue(Canvas.TopProperty, MainCanvas.ActualHeight / 2 - 75);
            msg.OkText = oktext;
            MainCanvas.Children.Add(msg);
        }


        /// <summary>
        /// Calls the insert-completed handler with null arguments only to open the high score list.
        /// That handler does not read its arguments.
        /// </summary>
        void menu_HighScoresClicked() {
            PlaySound("BallBounce.Sounds.click.mp3");         
            objGS_InsertHighScore(null, null);
        }
        /// <summary>
        /// The round's total counts only when none of txtParF9, txtParB9 and txtParBon9 shows "0".
        /// The top five is then fetched to see whether the score qualifies, unless cheat mode was
        /// used.
        /// </summary>
        void gd_FinishedClicked(GameDone gd) {
            progress.Visibility = Visibility.Visible;

            if (this.ScoreCard.txtParF9.Text != "0" && this.ScoreCard.txtParB9.Text != "0" && this.ScoreCard.txtParBon9.Text != "0") {
                lastscore = Convert.ToInt32(this.ScoreCard.txtScoreTotal2.Text);
            } else {
                lastscore = -1; //dont add the new highscore because  you havent completed the entire course
            }
            // Passing on through ld_NextHoleClicked returns to the main menu, since this box
            // appears only after hole 9.
            if (gd != null) ld_NextHoleClicked(null);
            MainCanvas.Children.Remove(gd);
            gd = null;
            if (lastscore != -1 && cheatwason == false) {
                GameServiceSoapClient objG = new GameServiceSoapClient();
                objG.GetDataTableCompleted += new EventHandler<GetDataTableCompletedEventArgs>(objGS_ReturnHighScores);
                objG.GetDataTableAsync("select top 5 * from SilverPuttHighScores order by score,replace([time],':','')");
            }

            // The cheat mark is cleared for the next round, whether or not a score was sent.
            cheatwason = false;
        }

        /// <summary>
        /// After the loop, score and time hold the last row read, which is the fifth best. The new
        /// total qualifies if fewer than five rows exist, if it is lower than that row's score, or
        /// if it is equal with a faster time.
        /// </summary>
        void objGS_ReturnHighScores(object sender, GetDataTableCompletedEventArgs e) {
            if (e.Error != null) {
                progress.Visibility = Visibility.Collapsed;
                return;
            }
            string results = e.Result;
            string score = "";
            string time = "";
            int count = 0;

            bool addscore = false;
            //doing a select 5 might make it alot quicker to not loop through all the records...
            while (results.IndexOf("<ID>") != -1) {
                score = Utils.ParseXMLValueByName(ref results, "Score");
                time = Utils.ParseXMLValueByName(ref results, "Time");
                count++;
            }
                // With no rows, score and time become "0" and count is 0, so the entry box opens.
                if (score == "") score = "0"; //if no high scores, take them straight to the high score menu
                if (time == "") time = "0";
                if (Convert.ToInt32(score) > lastscore || count < 5) {
                    //our score beats the 5th highest stroke
                    addscore = true;
                } else if (Convert.ToInt32(score) == lastscore && (Convert.ToInt32(lblTime.Text.Replace(":", "")) < Convert.ToInt32(time.Replace(":", "")))) {
                    //our score ties the last highest stroke but the time is faster
                    addscore = true;
                }
            if (addscore) {
                HighScoreEnter hs = new HighScoreEnter();
                hs.SetValue(Canvas.ZIndexProperty, 3000);
                hs.SetValue(Canvas.LeftProperty, MainCanvas.ActualWidth / 2 - 200);
                hs.SetValue(Canvas.TopProperty, MainCanvas.ActualHeight / 2 - 115);
                hs.OKClicked +=new HighScoreEnter.OKClickedEventHandler(hs_OKClicked);
                // The cover sits just under the entry box, at 2999.
                backblock.zIndex = Convert.ToInt32(hs.GetValue(Canvas.ZIndexProperty))-1;
                backblock.Visibility = Visibility.Visible;
                MainCanvas.Children.Add(hs);
            }
            progress.Visibility = Visibility.Collapsed;
        }

        /// <summary>
        /// An empty name skips saving. Otherwise single quotes are removed and the row is inserted
        /// with the round's score and clock text, and objGS_InsertHighScore then opens the list.
        /// </summary>
        void hs_OKClicked(string name,HighScoreEnter hs) {
            PlaySound("BallBounce.Sounds.click.mp3");
            MainCanvas.Children.Remove(hs);
            hs = null;
           
                backblock.Visibility = Visibility.Collapsed;
            if (name == "") {
            } else {
                name = name.Replace("'", "");
                //we dont check the high scores again here. lowering the load on the server
                GameServiceSoapClient objG = new GameServiceSoapClient();
                objG.UpdateDataBaseCompleted += new EventHandler<UpdateDataBaseCompletedEventArgs>(objGS_InsertHighScore);
                objG.UpdateDataBaseAsync("insert into silverputthighscores select '" + name + "'," + lastscore.ToString() + ",'" + lblTime.Text + "',getdate()");

            }
            
        }

        /// <summary>
        /// Opens the high score list with the progress display shown until HighScores raises
        /// ScoresLoaded.
        /// </summary>
        void objGS_InsertHighScore(object sender, UpdateDataBaseCompletedEventArgs e) {
            progress.Visibility = Visibility.Visible;
            HighScores hs = new HighScores();
            hs.SetValue(Canvas.ZIndexProperty, 3000);
            hs.SetValue(Canvas.LeftProperty, MainCanvas.ActualWidth / 2 - 200);
            hs.SetValue(Canvas.TopProperty, MainCanvas.ActualHeight / 2 - 188);
            hs.OKClicked +=new HighScores.OKClickedEventHandler(hs_OKClicked);
            hs.ScoresLoaded += new HighScores.ScoresLoadedEventHandler(hs_ScoresLoaded);
            backblock.zIndex = Convert.ToInt32(hs.GetValue(Canvas.ZIndexProperty)) - 1; 
            backblock.Visibility = Visibility.Visible;
            MainCanvas.Children.Add(hs);
        
        }

        void hs_ScoresLoaded() {
            progress.Visibility = Visibility.Collapsed;
        }

        void hs_OKClicked(HighScores hs) {
            PlaySound("BallBounce.Sounds.click.mp3");
            MainCanvas.Children.Remove(hs);
            hs = null;
            // Puts the cover back at its usual z of 599 for the next dialogue.
            backblock.zIndex = 599;
            backblock.Visibility = Visibility.Collapsed;
        }


        void leveleditmenu_MouseOut(FrameworkElement sender) {
            HideToolTips();
        }

        /// <summary>
        /// Picks the help text by the hovered control's Name. A name not listed gives an empty
        /// tooltip.
        /// </summary>
        void leveleditmenu_MouseOver(FrameworkElement sender) {
            string text = "";
            switch (sender.Name) {
                case "imgWallBlock":
                    text = "Wall: Use this to make the wooden walls of your hole. Select the wall then click on the grass to create it. Use the clone and rotate buttons to make the job easier.";
                    break;
                case "imgMousePointer":
                    text = "Selector: Use this to move and resize items";
                    break;
                case "imgEraser":
                    text = "Erasor: Use this to erase walls, water, hills, and sand. If you want to reposition a hole, ball, or sign simply select that item from the toolbox and reposition it.";
                    break;
                case "imgWallHill":
                    text = "Hill: Use this to create hills. Select the hill then click on the grass to create it. Use the rotate button to change the direction of the hill.";
                    break;
                case "imgSand":
                    text = "Sand: Use this to create sand. Select the sand then click on the grass to create it.";
                    break;
                case "imgWater":
                    text = "Water: Use this to create water. Select the water then click on the grass to create it.";
                    break;
                case "imgTriangle1":
                    text = "Wedge Bumper: Use this to a wedge bumper. Use the rotate button to change the direction of the wedge.";
                    break;
                case "imgSign":
                    text = "Sign: Use this to a create a sign for your hole. The sign will display the hole number and par. Select the sign then click on the grass to create it.";
                    break;
                case "imgBall":
                    text = "Ball: Use this to place a ball on your hole. This is usefull for testing your hole. Click on the ball once it is positioned and you will be able to putt.";
                    break;
                case "imgGoal":
                    text = "Goal: Use this to place a goal (hole) on your hole. Select the hole hten click on the grass to create it.";
                    break;
                case "imgBallDrop":
                    text = "Ball Mat: Use this to create a ball mat. The ball mat is the designated area that you can drop the ball at the start of the hole.";
                    break;
                case "btnClone":
                    text = "Clone: Use this to create exact copies of the wall or hill that is selected. The copy will apear in the exact position overlapping the original.";
                    break;
                case "btnRotate":
                    text = "Rotate: Use this to rotate walls,hills,sand, or water that are selected.";
                    break;
                case "chkSnapGrid":
                    text = "Snap to Grid: This causes items to align more easily when they are moved on the grass. Unchecking this box will allow more precice movement.";
                    break;
                case "chkGrid":
                    text = "Show Grid: This shows or hides a grid over the grass. Showing the grid is usefull for aligning items with one another.";
                    break;
            }
            // The menu's position is added because the control's coordinates are relative to the
            // toolbox.
            ShowToolTip(sender, text, (double)leveleditmenu.GetValue(Canvas.LeftProperty), (double)leveleditmenu.GetValue(Canvas.TopProperty));    
        }
        void levellist_ListLoaded(LevelList ll) {
            ll.Visibility = System.Windows.Visibility.Visible;
            progress.Visibility = Visibility.Collapsed;
        }
        /// <summary>
        /// Removes all blocks and parks the goal and sign. The ball is left where it is, and the
        /// save button is hidden until the editor shows it.
        /// </summary>
        void ClearItems() {
            foreach (WallBlock wb in wallblocks) {
                wb.Kill();
                MyCanvas.Children.Remove(wb);
            }
            wallblocks = new List<WallBlock>();
            createitem_sign.PosX = -1000;
            createitem_goal.PosX = -1000;
            btnSave.Visibility = Visibility.Collapsed;
        }
        /// <summary>
        /// Handles a release on the ball. In the challenge it stops a rolling ball. Elsewhere, the
        /// first release after placing the ball with its tool stores the edit position that
        /// resetting the hole returns to, and later releases arm aiming unless the ball waits to be
        /// dropped.
        /// </summary>
        void ball_MouseLeftButtonUp(object sender, MouseButtonEventArgs e) {
            if (playingminigame) {
                if (ball.IsMoving) {
                    ball.SpeedX = 0;
                    ball.SpeedY = 0;
                }
            } else {
                if (ball.JustSet) {
                    ball.EditX = ball.PosX;
                    ball.EditY = ball.PosY;
                    ball.JustSet = false;
                } else {
                    if (!ball.IsDropping) balllinestarted = true;
                }
            }
        }
        void CompositionTarget_Rendering(object sender, EventArgs e) {
            gameloop_tick();
        }
        /// <summary>
        /// Builds a ball set up like CreateBall's, but returns it without touching this.ball or the
        /// preview ball. Challenge balls are made this way.
        /// </summary>
        Ball CreateBallCopy() {
            //creates the ball
            Ball ball = new Ball(MyCanvas);
            ball.PosX = -1000;
            ball.PosY = 400;
            ball.MouseLeftButtonUp += new MouseButtonEventHandler(ball_MouseLeftButtonUp);
            ball.SpeedX = 1;
            ball.SpeedY = 1;
            ball.BounceGoal = 3;
            ball.MaxBounces = 5;
            ball.zIndex = 505;
            ball.BallStopped += new Ball.BallStoppedEventHandler(ball_BallStopped);
            ball.Kill();
            ball.UpdateShadowMove();
            return ball;
        }
        /// <summary>
        /// Replaces the active ball and rebuilds the hidden, shadowless preview ball. This turns
        /// the preview on, so callers that want it off clear issolving afterwards.
        /// </summary>
        void CreateBall() {
            //creates the ball
            if (this.ball != null) ball.Kill();
            this.ball = null;
            this.ball = new Ball(MyCanvas);
            this.ball.PosX = -1000;
            this.ball.PosY = 400;
            this.ball.MouseLeftButtonUp += new MouseButtonEventHandler(ball_MouseLeftButtonUp);
           this.ball.SpeedX = 1;
            this.ball.SpeedY = 1;
            this.ball.BounceGoal = 3;
            this.ball.MaxBounces = 5;
            this.ball.zIndex = 505;
            this.ball.BallStopped += new Ball.BallStoppedEventHandler(ball_BallStopped);
            this.ball.Kill();
            this.ball.UpdateShadowMove();
            if (this.solveball != null) this.solveball.Kill();
            this.solveball = null;
            //add a new solveball that only appears when the player has putt the ball and the ball is not moving anymore.
            this.solveball = new Ball(MyCanvas);
            solveball.PosX = -1000;
            solveball.PosY = 400;
            solveball.SpeedX = 1;
            solveball.SpeedY = 1;
            solveball.BounceGoal = 3;
            solveball.MaxBounces = 5;
            solveball.zIndex = 505;
            solveball.RemoveShadow();
            solveball.IsSolveBall = true;
            solveball.Visibility = Visibility.Collapsed;
            issolving = true;
        }

        /// <summary>
        /// Runs when the ball comes to rest, and directly after a water hazard. It marks a ball
        /// resting on the cup as in, and hands the hole over at the stroke limit.
        /// </summary>
        private void ball_BallStopped() {
            if (createitem_goal.IntersectsWith(ball)) {
                ball.InGoal = true;
            }
            ball.LipSoundPlaying = false;



            // Outside the editor, a stop at 9 or more strokes gives the hole: the ball counts as
            // in, so CheckIfBallIsInGoal scores it on the next frame. One stroke is taken off
            // unless the ball is waiting to be dropped.
            if (ball.Strokes >= 9 && leveleditmenu.Visibility == System.Windows.Visibility.Collapsed) {
                this.MsgBox("You have exceeded the 9 stroke limit for this hole. I'll go ahead and give you this one so we can move on. If you could come in on Saturday to practice that would be greeaaaat.");
                if (!ball.IsDropping)ball.Strokes--;
                ball.InGoal = true;
                ball.UpdateShadowMove();
            }else{
                if (!ball.IsDropping) balllinestarted = true;
                // A challenge ball resting on the cup moves play on without being destroyed;
                // CheckIfBallIsInGoal destroys it on its own pass.
                if (playingminigame && createitem_goal.IntersectsWith(ball)) {
                    MoveToNextMiniGameBall(false);
                }
            }
        }

        /// <summary>
        /// Advances a ball ballspeed × multiplier small steps, checking walls, hazards and the cup
        /// after every Move so each step is tested. The real ball uses 1 and the preview ball 5.
        /// </summary>
        void MoveBall(Ball theball, int multiplier) {
            for (int i = 1; i <= ballspeed*multiplier; i++) {

                theball.Move();
                bool hitwall = false;
                bool blockedbytriangle = false;
                //check for triangle collisions
                foreach (WallBlock wb in wallblocks) {
                    if (wb.WallType == WallBlock.enWallType.Triangle) {
                        if (theball.IntersectsWith(wb)) blockedbytriangle = true;
                    }
                }

                foreach (WallBlock wb in wallblocks) {
                    if (theball.IntersectsWith(wb)) {
                        // Each contact of the preview ball ends one blue segment of its path.
                        if (theball == solveball) AddLine();
                        hitwall = true;
                        if (wb.WallType == WallBlock.enWallType.Block && !blockedbytriangle) {
                            PlaySound("BallBounce.Sounds.bounce1.mp3");
                            theball.LastWallType = WallBlock.enWallType.Block;
                            BounceEffect be = new BounceEffect();
                            if (theball != solveball) {
                                MyCanvas.Children.Add(be);
                                bounceeffects.Add(be);
                            }
                            // The side strip that is touched decides the bounce. Left or right
                            // reflects the angle horizontally to 180 - a, and top or bottom
                            // reflects it vertically to -a. Every bounce takes a fifth off both
                            // speeds, so 2.5 becomes 2.
                            if (wb.leftrect.IntersectsWith(theball)) {
                                theball.SpeedX -= theball.SpeedX / 5;
                                theball.SpeedY -= theball.SpeedY / 5;
                                theball.ResolveCollision(wb);
                                theball.MoveAngle = 180 - theball.MoveAngle;
                                be.Direction = BounceEffect.enDirection.right;
                                be.SetValue(Canvas.LeftProperty, ball.PosX + 1);
                                be.SetValue(Canvas.TopProperty, ball.PosY);
                            } else if (wb.rightrect.IntersectsWith(theball)) {
                                theball.SpeedX -= theball.SpeedX / 5;
                                theball.SpeedY -= theball.SpeedY / 5;
                                theball.ResolveCollision(wb);
                                theball.MoveAngle = 180 - theball.MoveAngle;
                                be.Direction = BounceEffect.enDirection.left;
                                be.SetValue(Canvas.LeftProperty, ball.PosX - 5);
                                be.SetValue(Canvas.TopProperty, ball.PosY);
                            } else if (wb.bottomrect.IntersectsWith(theball)) {
                                theball.SpeedX -= theball.SpeedX / 5;
                                theball.SpeedY -= theball.SpeedY / 5;
                                theball.ResolveCollision(wb);
                                theball.MoveAngle *= -1;
                                be.Direction = BounceEffect.enDirection.top;
                                be.SetValue(Canvas.LeftProperty, ball.PosX);
                                be.SetValue(Canvas.TopProperty, ball.PosY - 1);
                            } else if (wb.toprect.IntersectsWith(theball)) {
                                theball.SpeedX -= theball.SpeedX / 5;
                                theball.SpeedY -= theball.SpeedY / 5;
                                theball.ResolveCollision(wb);
                                theball.MoveAngle *= -1;
                                be.Direction = BounceEffect.enDirection.bottom;
                                be.SetValue(Canvas.LeftProperty, ball.PosX - 5);
                                be.SetValue(Canvas.TopProperty, ball.PosY + 5);
                            }

                        }
                        // Triangles deflect the ball through RespondToTriangle whether or not a
                        // plain block was hit too.
                        if (wb.WallType == WallBlock.enWallType.Triangle) {
                            PlaySound("BallBounce.Sounds.bounce1.mp3");
                            theball.LastWallType = WallBlock.enWallType.Block;
                            theball.RespondToTriangle(wb);
                        } else if (wb.WallType == WallBlock.enWallType.WallWater && theball.IsInWater(wb)) {
                            //ball hit water
                            if (theball != solveball) { // dont play normal sounds if its the solve ball
                                PlaySound("BallBounce.Sounds.splash.mp3");
                                // Reset zeroes the strokes, so they are saved and restored. The
                                // ball then waits to be dropped again, and ball_BallStopped still
                                // applies the stroke limit.
                                int strokes = ball.Strokes;
                                wb.DoWaterRipple = true;
                                putter.PosX = -1000;
                                theball.PosX = -1000;
                                theball.UpdateShadowMove();
                                Reset();
                                ball.Strokes = strokes;
                                theball.IsDropping = true;
                                ball_BallStopped();
                            } else {
                                // The preview ball just stops at water, so the path shows where
                                // the putt would sink.
                                theball.IsMoving = false;
                            }
                        } else if (wb.WallType == WallBlock.enWallType.WallSand && theball.IsInWater(wb)) {

                            // The sand sound plays once per stroke. The flag is cleared when the
                            // next putt starts.
                            if (!theball.sandsoundplayed) {
                                PlaySound("BallBounce.Sounds.sand.mp3");
                                theball.sandsoundplayed = true;
                            }
                           
                            // Each step in sand takes 1/50 of a positive speed. A speed at or
                            // below 0 becomes 0.
                            if (theball.SpeedX > 0) theball.SpeedX -= theball.SpeedX / 50; else theball.SpeedX = 0;
                            if (theball.SpeedY > 0) theball.SpeedY -= theball.SpeedY / 50; else theball.SpeedY = 0;
                        } else if (wb.WallType == WallBlock.enWallType.WallHill) {
                            // Hills change one speed component per step. On a down hill, while the
                            // ball is not climbing, SpeedY gains 0.005 per step up to 3; when
                            // climbing it loses 1/80 per step. The cross speed loses 1/1000 per
                            // step.
                            theball.LastWallType = WallBlock.enWallType.WallHill;
                            switch (wb.WallHillDirection) {
                                case WallBlock.enWallHillDirection.down:
                                    if (theball.SpeedX > 0) theball.SpeedX -= theball.SpeedX / 1000;

                                    if (theball.prevY < theball.PosY + .05) {
                                        // The angle is folded so that values from -180 to 0 mean
                                        // heading up the screen. If the ball heads up against a
                                        // down hill more than 50 ticks after a wall, it is
                                        // mirrored to roll back down at its current speed.
                                        if (theball.MoveAngle > 0) theball.MoveAngle -= 360;
                                        if (theball.MoveAngle < -180) theball.MoveAngle += 360;
                                        if (theball.MoveAngle <= 0 && theball.MoveAngle >= -180 && theball.TicksFromLastResolve > 50) {
                                            //we are not rolling down the hill and hit an edge of the ball, lets go ahead and reverse the movement but keep the speed from the hill
                                            theball.MoveAngle *= -1;
                                            theball.RollingDownHill = true;
                                        }
                                        // Once rolling back, the gain drops to 0.002 per step, and
                                        // a speed below 0 or above 3.1 is reset to 0 first.
                                        if (theball.SpeedY < 3 && !theball.RollingDownHill) {
                                            theball.SpeedY += 0.005;
                                        } else {
                                            if (theball.SpeedY < 0 || theball.SpeedY > 3.1) theball.SpeedY = 0;

                                            if (theball.SpeedY < 3) {
                                                theball.SpeedY += .002;
                                            }
                                        }
                                    } else {
                                        theball.SpeedY -= theball.SpeedY / 80;
                                    }
                                    break;
                                case WallBlock.enWallHillDirection.up:
                                    // The up hill mirrors the down hill, and the left and right
                                    // hills do the same along x.
                                    if (theball.SpeedX > 0) theball.SpeedX -= theball.SpeedX / 1000;
                                    if (theball.PosY < theball.prevY + .05) {
                                        if (theball.MoveAngle > 0) theball.MoveAngle -= 360;
                                        if (theball.MoveAngle < -180) theball.MoveAngle += 360;
                                        if ((theball.MoveAngle > 0 || theball.MoveAngle < -180) && theball.TicksFromLastResolve > 50) {
                                            //we are not rolling down the hill and hit an edge of the ball, lets go ahead and reverse the movement but keep the speed from the hill
                                            theball.MoveAngle *= -1;
                                            theball.RollingDownHill = true;
                                        }
                                        if (theball.SpeedY < 3 && !theball.RollingDownHill) {
                                            theball.SpeedY += 0.005;
                                        } else {
                                            if (theball.SpeedY < 0 || theball.SpeedY > 3.1) theball.SpeedY = 0;

                                            if (theball.SpeedY < 3) {
                                                theball.SpeedY += .002;
                                            }
                                        }
                                    } else {
                                        theball.SpeedY -= theball.SpeedY / 80;
                                    }
                                    break;
                                case WallBlock.enWallHillDirection.left:
                                    if (theball.SpeedY > 0) theball.SpeedY -= theball.SpeedY / 1000;
                                    if (theball.PosX < theball.prevX + .05) {
                                        // Left hill angles are folded into -90 to 270. An angle
                                        // between -90 and 90 means heading right, up the slope,
                                        // and is mirrored with 180 - a.
                                        if (theball.MoveAngle > 90) theball.MoveAngle -= 360;
                                        if (theball.MoveAngle < -90) theball.MoveAngle += 360;
                                        if (theball.MoveAngle > -90 && theball.MoveAngle < 90 && theball.TicksFromLastResolve > 50) {
                                            //we are not rolling down the hill and hit an edge of the ball, lets go ahead and reverse the movement but keep the speed from the hill
                                            theball.MoveAngle = 180 - theball.MoveAngle;
                                            theball.RollingDownHill = true;
                                        }
                                        if (theball.SpeedX < 3 && !theball.RollingDownHill) {
                                            theball.SpeedX += 0.005;
                                        } else {
                                            if (theball.SpeedX < 0 || theball.SpeedX > 3.1) theball.SpeedX = 0;

                                            if (theball.SpeedX < 3) {
                                                theball.SpeedX += .002;
                                            }
                                        }
                                    } else {
                                        theball.SpeedX -= theball.SpeedX / 80;
                                    }


                                    break;
                                case WallBlock.enWallHillDirection.right:

                                    if (theball.SpeedY > 0) theball.SpeedY -= theball.SpeedY / 1000;
                                    if (theball.prevX < theball.PosX + .05) {
                                        // For the right hill, angles pointing left, between 90 and
                                        // 180 or between -180 and -90, count as climbing and are
                                        // mirrored.
                                        if (theball.MoveAngle > 180) theball.MoveAngle -= 360;
                                        if (theball.MoveAngle < -180) theball.MoveAngle += 360;
                                        if (((theball.MoveAngle <= -90 && theball.MoveAngle >= -180) || (theball.MoveAngle >= 90 && theball.MoveAngle <= 180)) && theball.TicksFromLastResolve > 50) {
                                            //we are not rolling down the hill and hit an edge of the ball, lets go ahead and reverse the movement but keep the speed from the hill
                                            theball.MoveAngle = 180 - theball.MoveAngle;
                                            theball.RollingDownHill = true;

                                        }
                                        if (theball.SpeedX < 3 && !theball.RollingDownHill) {
                                            theball.SpeedX += 0.005;
                                        } else {
                                            if (theball.SpeedX < 0 || theball.SpeedX > 3.1) theball.SpeedX = 0;

                                            if (theball.SpeedX < 3) {
                                                theball.SpeedX += .002;
                                            }
                                        }
                                    } else {
                                        theball.SpeedX -= theball.SpeedX / 80;
                                    }

                                    break;
                            }
                        }


                    }
                }
                //end foreach wallblocks


                //now check for goal...
                if (createitem_goal.IntersectsWith(theball) && theball.SpeedX < 1 && theball.SpeedY < 1 && !theball.IsLipping) {
                    // The cup catches only a ball slower than 1 on both axes that is not already
                    // lipping out. The ball is snapped 1.5 px inside the cup.
                    theball.PosX = createitem_goal.PosX + 1.5;
                    theball.PosY = createitem_goal.PosY + 1.5;
                    theball.UpdateShadowMove();
                    if (theball == solveball) AddLine();
                    // Outside the challenge, a catch with a speed above .93 lips out. The ball
                    // creeps at .05 while turning 85 degrees one degree at a time, then leaves at
                    // .2, and the step loop ends.
                    if ((theball.SpeedX > .93 || theball.SpeedY > .93) && !playingminigame) {

                        //ball approaching on the rim of the cup, lets make sure it doesnt stop inside it. 
                        theball.IsLipping = true;
                        theball.SpeedX = 0.05;
                        theball.SpeedY = 0.05;
                        //need to find our opposite angle and go that way.
                        for (int j = 1; j <= 85; j++) {
                            theball.MoveAngle += 1;
                            theball.Move();
                        }
                        theball.SpeedX = .2;
                        theball.SpeedY = .2;
                        break;
                    } else {
                        // Each challenge ball sunk adds 3 × level to the score, so level 2 adds 6.
                        if(playingminigame)lblStrokes.Text = (Convert.ToInt32(lblStrokes.Text) + (createitem_goal.MiniGameLevel *3)).ToString();
                        
                        // The loop ends with InGoal set, and CheckIfBallIsInGoal scores the ball
                        // on the next frame.
                        theball.InGoal = true;
                        break;
                    }
                }
                // The lip sound plays once per lip. ball_BallStopped clears the flag when the ball
                // rests.
                if (theball.IsLipping && !theball.LipSoundPlaying) {
                    theball.LipSoundPlaying = true;
                    if (theball != solveball) PlaySound("BallBounce.Sounds.lip.mp3");
                }
                // A step with no contact ends any roll back down a hill.
                if (!hitwall) {
                    theball.RollingDownHill = false;
                }
            }
            //Now lets add a nice line of where the ball ended up
            if (!theball.IsMoving && theball == solveball) {
                AddLine();
            }
        }
        /// <summary>
        /// Runs every frame. A holed ball is snapped into the cup, cheered for one or two strokes,
        /// and followed by the drop sound, whose end opens the level-done or game-done box. It is
        /// also called right away when sound is off.
        /// </summary>
        private void CheckIfBallIsInGoal() {
            
            // With the line hidden and aiming armed, the ball has rested after a putt, so a
            // simpler overlap with the cup also counts as in.
            if (!ball.IsMoving && ball_line.Visibility == Visibility.Collapsed && balllinestarted) {
                if (createitem_goal.SimpleIntersectsWith(ball)) {
                    ball.InGoal = true;
                }
            }
            if (ball.InGoal) {
                if (ball.Strokes == 1) {
                    PlaySound("BallBounce.Sounds.holeinonecheer.mp3");
                } else if (ball.Strokes <= 2) {
                    PlaySound("BallBounce.Sounds.clap.mp3");
                }
                ball.PosX = createitem_goal.PosX + 1.5;
                ball.PosY = createitem_goal.PosY + 1.5;
                // The drop sound also disarms aiming, which PlaySound does.
                PlaySound("BallBounce.Sounds.holedrop.mp3");

                if (playingminigame) {
                    MoveToNextMiniGameBall(true);
                }else{
                    // Course play writes the strokes to the card for this hole, and the ball stays
                    // in the cup until the next hole loads.
                    this.ScoreCard.SetScoreText(curhole, ball.Strokes.ToString(), curcourse);
                    ball.IsMoving = false;
                    ball.UpdateShadowMove();
                    ball.InGoal = false;
                    MyCanvas.Cursor = Cursors.Arrow;
                    putter.PosX = -1000;
                    lbldrop.SetValue(Canvas.LeftProperty, -1000.0);
                    ClearSolveLines();
                    ball_line.Visibility = Visibility.Collapsed;
                }
            }
        }
        /// <summary>
        /// Per-frame work in a fixed order: sound and overlay cleanup, the pause check, the clock,
        /// the goal check, the ball, the preview, dragging, moving blocks, progress, the intro,
        /// effects and the menu.
        /// </summary>
        private void gameloop_tick() {
            tickcount++;
            // The first frame only builds the canvas, and play starts on the next.
            if (!CanvasLoaded) {
                LoadCanvas();
            } else {
                // The background track restarts whenever it has stopped while sound is on.
                if (!back.IsPlaying && soundon) back.Play();
                              
                if (playingminigame) {
                    //remove the level done message if its showing
                    foreach (FrameworkElement item in MainCanvas.Children) {
                        if (item is LevelDone) {
                            MainCanvas.Children.Remove(item);
                            break;
                        }
                    }
                }
                // An overlay pauses everything below, including the clock, so time spent in
                // dialogues is not counted.
                if (backblock.Visibility == Visibility.Visible) return;
                
                if (!playingminigame) {
                    lblTime.Foreground = new SolidColorBrush(Colors.White);
                    // Seconds reads only the seconds part of the gap, so one second is added when
                    // at least one has passed since the last add. The text reads like 0:04:07.
                    if (DateTime.Now.Subtract(lastupdatetime).Seconds >= 1) {
                        lastupdatetime = DateTime.Now;
                        time = time.Add(new TimeSpan(0, 0, 1));
                        lblTime.Text = time.Hours.ToString("0") + ":" + time.Minutes.ToString("00") + ":" + time.Seconds.ToString("00");
                    }
                } else {
                    lblTime.Foreground = new SolidColorBrush(Colors.Yellow);
                    if (time.TotalMilliseconds > 0) {
                        // The countdown subtracts the millisecond part of the time since the last
                        // frame. The text shows minutes, seconds and the first two digits of the
                        // milliseconds.
                        time = time.Subtract(new TimeSpan(0, 0, 0, 0, DateTime.Now.Subtract(lastupdatetime).Milliseconds));
                        lastupdatetime = DateTime.Now;
                         lblTime.Text = time.Minutes.ToString("0") + ":" + time.Seconds.ToString("00") + ":" + time.Milliseconds.ToString("00").Substring(0, 2);
                        if (time.TotalMilliseconds <= 0) {
                            ShowMiniGameMessage("Game Over." + Environment.NewLine + "Your Score: " + lblStrokes.Text  + Environment.NewLine + "Go ahead, play again. You know you want to!","Restart");
                            lblTime.Text = "00:00:00";
                        }
                    }
                }
                // The goal check runs before the move, so a ball marked in during the last frame
                // is scored before it moves again.
                CheckIfBallIsInGoal();
                if (ball.IsMoving) {
                    MoveBall(ball,1);
                    // Beyond the 500 by 385 field, or left of or above it, a challenge ball is
                    // lost. Otherwise the ball stops and waits to be dropped again, keeping its
                    // strokes.
                    if ((ball.PosX > _startingWidth - 100 || ball.PosY > _startingHeight - 65 || ball.PosX < 0 || ball.PosY < 0) && !ball.IsDropping) {
                        if (playingminigame) {
                            MoveToNextMiniGameBall(true);
                        } else {
                            ball.IsMoving = false;
                            ball.IsDropping = true;
                            MsgBox("I don't really know how you managed to hit the ball out of bounds but if you kids don't settle down and act like adults your going to be booted from this course!");
                        }
                    }
                }
                //check if theres a solveball to be moved

                if (issolving && !ball.IsDropping && !ball.IsMoving && !ball.InGoal) {
                    
                        //only move the solve ball if the user is not currently dropping the ball or the ball is doing anything else
                        solveball.Visibility = Visibility.Visible;
                        // The preview runs only while the real ball rests and is not being dropped
                        // or in the cup.
                        MoveBall(solveball,5);
                    
                } else {
                    solveball.Visibility = Visibility.Collapsed;
                }

                //move any moving blocks
                SnapToGrid();


                foreach (WallBlock wb in wallblocks) {
                    if (wb.MoveDirection != WallBlock.enMoveDirection.none) {
                        // Blocks with a move direction step along their path every frame.
                        wb.DoMove();
                    }
                    if (wb.WallType == WallBlock.enWallType.WallWater) {
                        // Water that swallowed a ball plays its ripple each frame while
                        // DoWaterRipple is set.
                        if (wb.DoWaterRipple) wb.SplashWater(ball);
                    }
                }


                if (progress.Visibility == Visibility.Visible) progress.DoProgress();
                // The move and z-index controls work only while a block is selected.
                if (selectedwb == null) {
                    chkMove.IsEnabled = false;
                    txtZIndex.IsEnabled = false;
                } else {
                    chkMove.IsEnabled = true;
                    txtZIndex.IsEnabled = true;
                }

                // The drive sound plays at frame 25 and the menu animates from frame 30, about
                // 1.25 s at 24 frames a second.
                if (menu.IsAnimating && tickcount >= 25) {
                    if (!driveplayed) {
                        driveplayed = true;
                        PlaySound("BallBounce.Sounds.drive.mp3");
                    }
                    if (tickcount >= 30) menu.Animate();
                }
                // At most one faded effect is removed per frame, and the loop breaks right after
                // the list changes.
                foreach (BounceEffect be in bounceeffects) {
                    be.DoEffect();
                    if (be.Opacity <= 0) {
                        MyCanvas.Children.Remove(be);
                        bounceeffects.Remove(be);
                        bounceeffects.TrimExcess();
                        break;
                    }
                }
                if (menu.Visibility == System.Windows.Visibility.Visible) {
                    menu.DoBirds();
                    menu.DoHighLight();
                }
                   }  
        }

        /// <summary>
        /// Replays the last stroke from its start point and angle at the initial speed. Strokes is
        /// lowered by one, and the overlay is removed.
        /// </summary>
        private void ld_ReplayClicked(LevelDone ld) {
            PlaySound("BallBounce.Sounds.click.mp3");
            ball.SpeedX = 1;
            ball.SpeedY = 1;
            ball.PosX = ball.LastStopX;
            ball.PosY = ball.LastStopY;
            ball.MoveAngle = ball.LastMoveAngle;
            ball.InGoal = false;
            ball.IsMoving = true;
            ball.Strokes--;
            backblock.Visibility = Visibility.Collapsed;
            MainCanvas.Children.Remove(ld);
            ld = null;
        }
        /// <summary>
        /// Shows the end-of-course box with this course's card copied in. backblock pauses play
        /// until Finished or Next is chosen.
        /// </summary>
        private void ShowGameDone() {
            backblock.Visibility = Visibility.Visible;
            GameDone gd = new GameDone();
            gd.SetValue(Canvas.ZIndexProperty, 600);
            gd.SetValue(Canvas.LeftProperty, MainCanvas.ActualWidth / 2 - 260);
            gd.SetValue(Canvas.TopProperty, MainCanvas.ActualHeight / 2 - 62);
            gd.FinishedClicked += new GameDone.FinishedClickedEventHandler(gd_FinishedClicked);
            gd.NextClicked += new GameDone.NextClickedEventHandler(gd_NextClicked);
            gd.SyncScore(this.ScoreCard);
            gd.SetCourse(curcourse);
            MainCanvas.Children.Add(gd);
        }
        /// <summary>
        /// Next starts the following course with fromhuman false, so the round's clock keeps
        /// running.
        /// </summary>
        void gd_NextClicked(GameDone gd,string course) {
            menu_CourseClicked(course, false);
            MainCanvas.Children.Remove(gd);
            gd = null;
        }

        /// <summary>
        /// Shows nothing while the menu is up. If the ball is not over the cup it only lifts the
        /// cover. In the editor the box also offers resetting the hole.
        /// </summary>
        private void ShowLevelDone() {
            if (menu.Visibility == System.Windows.Visibility.Visible) return;
            if (!createitem_goal.SimpleIntersectsWith(ball)) {
                backblock.Visibility = Visibility.Collapsed;
                return;
            }
            backblock.Visibility = Visibility.Visible;
            LevelDone ld = new LevelDone();
            ld.SetValue(Canvas.ZIndexProperty, 600);
            ld.SetValue(Canvas.LeftProperty, MainCanvas.ActualWidth / 2 - 72);
            ld.SetValue(Canvas.TopProperty, MainCanvas.ActualHeight / 2 - 70);
            ld.QuitClicked +=new LevelDone.QuitClickedEventHandler(ld_QuitClicked);
            ld.ReplayClicked +=new LevelDone.ReplayClickedEventHandler(ld_ReplayClicked);
            ld.NextHoleClicked +=new LevelDone.NextHoleClickedEventHandler(ld_NextHoleClicked);
            if (leveleditmenu.Visibility == Visibility.Visible) {
                    ld.SetEditMode();
                    ld.ResetHoleClicked += new LevelDone.ResetHoleClickedEventHandler(ld_ResetHoleClicked);
            }
            MainCanvas.Children.Add(ld);
        }

        /// <summary>
        /// Clearing the course makes ld_NextHoleClicked return to the main menu.
        /// </summary>
        private void ld_QuitClicked(LevelDone ld) {
            curcourse = null;
            lblStrokes.Text = "0";
            ld_NextHoleClicked(ld);
        }

        private void ld_ResetHoleClicked(LevelDone ld) {
            PlaySound("BallBounce.Sounds.click.mp3");
            putter.PosX = -1000;
            lblStrokes.Text = "0";
            ball.PosX = ball.EditX;
            ball.PosY = ball.EditY;
            Reset();
            backblock.Visibility = Visibility.Collapsed;
            MainCanvas.Children.Remove(ld); 
            ld = null;
        }

        /// <summary>
        /// Goes back to the menu after hole 9, when no course is set, or when the course has no
        /// more holes. Otherwise it loads loadedlevels[curhole], the next hole when holes are
        /// numbered from 1.
        /// </summary>
        private void ld_NextHoleClicked(LevelDone ld) {
            lblStrokes.Text = "0";
            if (curhole == 9 || curcourse == null || loadedlevels.Count <= curhole) {
                backblock.Visibility = Visibility.Collapsed;
                MainCanvas.Children.Remove(ld);  
                ld = null;
                btnMainMenu_MouseLeftButtonDown(this, null);
            } else {
                PlaySound("BallBounce.Sounds.click.mp3");
                progress.Visibility = Visibility.Visible;
                MainCanvas.Children.Remove(ld);
                ld = null;
                LoadLevel(loadedlevels[curhole]);
            }
        }
        /// <summary>
        /// Shows a message centred on the canvas over backblock, which pauses play until OK is
        /// pressed.
        /// </summary>
        private void MsgBox(string msg) {
            backblock.Visibility = Visibility.Visible;
            MsgBox mb = new MsgBox();
            mb.SetValue(Canvas.ZIndexProperty, 610);
            mb.SetValue(Canvas.LeftProperty, MainCanvas.ActualWidth / 2 - 150);
            mb.SetValue(Canvas.TopProperty, MainCanvas.ActualHeight / 2 - 75);
            mb.OKClicked += new MsgBox.OKClickedEventHandler(mb_OKClicked);
            mb.Message = msg;
            MainCanvas.Children.Add(mb);
        }

        void mb_OKClicked(MsgBox msgbox) {
            PlaySound("BallBounce.Sounds.click.mp3");
            backblock.Visibility = Visibility.Collapsed;
            MainCanvas.Children.Remove(msgbox);
            msgbox = null;
        }
        /// <summary>
        /// Tooltips are gathered first and removed afterwards, because the canvas children cannot
        /// change during the foreach.
        /// </summary>
        void HideToolTips() {
            List<FrameworkElement> items = new List<FrameworkElement>();
            foreach (FrameworkElement i in MainCanvas.Children) {
                if (i is ToolTip) {
                    items.Add(i);
                }
            }
            foreach (FrameworkElement i in items) {
                MainCanvas.Children.Remove(i);
            }
        }
        /// <summary>
        /// Places the tooltip above the control and moves it left by its width past the right edge,
        /// or up or down to stay inside the canvas. Only one tooltip shows at a time, so a new one
        /// is dropped if one already exists.
        /// </summary>
        void ShowToolTip(FrameworkElement c, string text, double offsetx, double offsety) {
            bool doesexist = false;
            ToolTip t = new ToolTip();
            double newx = offsetx + (double)c.GetValue(Canvas.LeftProperty);
            double newy = offsety + (double)c.GetValue(Canvas.TopProperty) - t.Height;
            t.Opacity = .7;
            t.Text = text;
            if (newx + t.Width > _startingWidth) {
                newx -= t.Width;
            }
            if (newy + c.Height >= _startingHeight) {
                newy -= t.Height;
            } else if (newy < 0) {
                newy += t.Height;
            }
            t.SetValue(Canvas.LeftProperty, newx);
            t.SetValue(Canvas.TopProperty, newy);
            foreach (FrameworkElement item in MainCanvas.Children) {
                if (item is ToolTip) {
                    doesexist = true;
                    break;
                }
            }
            if (!doesexist) MainCanvas.Children.Add(t);

        }


        void btnHelp_MouseLeave(object sender, MouseEventArgs e) {
            TextBlock item = (TextBlock)sender;
            item.Foreground = new SolidColorBrush(Colors.White);
        }

        void btnHelp_MouseMove(object sender, MouseEventArgs e) {
            TextBlock item = (TextBlock)sender;
            item.Foreground = new SolidColorBrush(Colors.Yellow);
        }

        /// <summary>
        /// Draws a preview segment from the ball's last contact point to its current centre.
        /// Nothing is drawn while the real ball overlaps the cup.
        /// </summary>
        private void AddLine() {
            if (createitem_goal.IntersectsWith(ball)) return;
            Line line = new Line();
            line.StrokeThickness = 1;
            line.Stroke = new SolidColorBrush(Color.FromArgb(255, 32, 129, 211));
            line.X1 = solveball.LastIntersectX + solveball.Radius;
            line.Y1 = solveball.LastIntersectY + solveball.Radius;
            line.X2 = solveball.PosX + solveball.Radius;
            line.Y2 = solveball.PosY + solveball.Radius;
            MyCanvas.Children.Add(line);
            solvelines.Add(line);
        }
        /// <summary>
        /// Removes every preview segment and hides the preview ball until the loop runs it again.
        /// </summary>
        private void ClearSolveLines() {
            foreach (Line line in solvelines) {
                MyCanvas.Children.Remove(line);
            }
            solvelines = new List<Line>();
            if (solveball != null) solveball.Visibility = Visibility.Collapsed;
        }
        /// <summary>
        /// Starts the challenge flow: the menus are hidden, the ball and board reset to level 1,
        /// and the start message waits for Play.
        /// </summary>
        void menu_PuttChallengeClicked() {
            PlaySound("BallBounce.Sounds.click.mp3");
            menu.Visibility = Visibility.Collapsed;
            leveleditmenu.Visibility = Visibility.Collapsed;
            playingminigame = true;
            Reset();
            ResetMiniGame();
            ShowMiniGameMessage("Level 1." + Environment.NewLine + "Sink 3 balls in 30 seconds." + Environment.NewLine + "Good luck!", "Play");
        }
        void btnHighScores_MouseLeftButtonDown(object sender, MouseButtonEventArgs e) {
            menu_HighScoresClicked();
        }
        void btnHelp_MouseLeftButtonDown(object sender, MouseButtonEventArgs e) {
            menu_HelpClicked();
        }
        /// <summary>
        /// The preview is the cheat. Turning it on marks the round so gd_FinishedClicked submits no
        /// score. Turning it off leaves the mark until the round ends.
        /// </summary>
        void btnCheat_MouseLeftButtonDown(object sender, MouseButtonEventArgs e) {
            PlaySound("BallBounce.Sounds.click.mp3");
            if (!issolving) {
                cheatwason = true;
                this.MsgBox("Cheat mode is now enabled. Turning on cheat mode will exlude your score from the high score list. If you want to turn cheat mode off simply click the cheat button again. Have fun!");
            } else {
                this.MsgBox("Cheat mode is disabled. You need to restart your game if you want your score to show on the high score list.");
            }
            issolving = !issolving;
        }
        void menu_HelpClicked() {
            PlaySound("BallBounce.Sounds.click.mp3");
            // The cover goes just above the menu so help reads over it. h_OKClicked puts it back
            // at 599.
            backblock.zIndex = Convert.ToInt32(menu.GetValue(Canvas.ZIndexProperty)) + 1;
            backblock.Visibility = Visibility.Visible;
            Help help = new Help();
            help.SetValue(Canvas.ZIndexProperty, 5000);
            help.SetValue(Canvas.LeftProperty, MainCanvas.ActualWidth / 2 - 200);
            help.SetValue(Canvas.TopProperty, MainCanvas.ActualHeight / 2 - 138);
            help.OKClicked += new Help.OKClickedEventHandler(h_OKClicked);
            MainCanvas.Children.Add(help);
        }
        void h_OKClicked(Help help) {
            PlaySound("BallBounce.Sounds.click.mp3");
            backblock.Visibility = Visibility.Collapsed;
            backblock.zIndex = 599;
            MainCanvas.Children.Remove(help);
            help = null;
        }
        /// <summary>
        /// Opens the list of user-made holes over the cover. levellist_ListLoaded shows it once its
        /// rows arrive.
        /// </summary>
        void menu_LoadLevelsClicked() {
            PlaySound("BallBounce.Sounds.click.mp3");
            ShowHideForLevelLoad();
            this.ScoreCard.ClearScoreText();
            progress.Visibility = Visibility.Visible;
            backblock.Visibility = Visibility.Visible;
            ClearItems();
            LevelList levellist = new LevelList();
            levellist.SetValue(Canvas.ZIndexProperty, 600);
            levellist.SetValue(Canvas.LeftProperty, MainCanvas.ActualWidth / 2 - 90);
            levellist.SetValue(Canvas.TopProperty, MainCanvas.ActualHeight / 2 - 150);
            levellist.ItemSelected += new LevelList.ListSelectionChangedEventHandler(levellist_ItemSelected);
            levellist.ListLoaded += new LevelList.ListLoadedEventHandler(levellist_ListLoaded);
            levellist.Visibility = Visibility.Collapsed;
            MainCanvas.Children.Add(levellist);
        }
        /// <summary>
        /// Switches to the editor: the field is cleared, the toolbox and edit controls are shown,
        /// and the score card is hidden. The grid is built but starts hidden.
        /// </summary>
        void menu_LevelEditClicked() {
            PlaySound("BallBounce.Sounds.click.mp3");
            progress.Visibility = Visibility.Visible;
            ClearItems();
            ClearSolveLines();
            curlevelxml = null;
            createitem_wallblock.PosX = -1000;
            createitem_goal.PosX = -1000;
            ball.PosX = -1000;
            // The ball allows 99999 bounces in the editor, against 5 in play.
            ball.MaxBounces = 99999;
            chkMove.IsEnabled = false;
            leveleditmenu.Visibility = Visibility.Visible;
            btnSave.Visibility = Visibility.Visible;
            this.ScoreCard.Visibility = Visibility.Collapsed;
            brdMakeMove.Visibility = Visibility.Visible;
            txtZIndex.Visibility = Visibility.Visible;
            lblZIndex.Visibility = Visibility.Visible;
            brdZIndex.Visibility = Visibility.Visible;
            DrawGrid();
            selectedwb = null;
            leveleditmenu.chkGrid.IsChecked = false;
            // Called directly because IsChecked may already be false, in which case Unchecked does
            // not fire.
            chkGrid_Unchecked(this, null);
            progress.Visibility = Visibility.Collapsed;
            this.MsgBox("Welcome to the SilverPutt level editor. Here you can create your own hole by selecting items from the toolbox on the right and dragging them on to the grass. Have fun!");
        }
        /// <summary>
        /// fromhuman is false when the game-done box moves on to the next course, so the clock and
        /// time keep counting. The course's holes come from the embedded levels.xml.
        /// </summary>
        void menu_CourseClicked(string course, bool fromhuman) {
            PlaySound("BallBounce.Sounds.click.mp3");
            lblStrokes.Text = "0";
            if (fromhuman) {
                lblTime.Text = "0:00:00";
                lastupdatetime = DateTime.Now;
                time = new TimeSpan(0, 0, 0);
            }
            progress.Visibility = Visibility.Visible;
            curcourse = course;
            ShowHideForLevelLoad();
            Assembly assembly = Assembly.GetExecutingAssembly();
            Stream stream = assembly.GetManifestResourceStream("BallBounce.levels.xml");
            StreamReader reader = new StreamReader(stream);
            string levels = reader.ReadToEnd();
            reader.Close();
            this.ScoreCard.LoadScoreCard(curcourse, levels);
            ParseLevels(levels);
        }
        void ShowHideForLevelLoad() {
            brdMakeMove.Visibility = Visibility.Collapsed;
            txtZIndex.Visibility = Visibility.Collapsed;
            lblZIndex.Visibility = Visibility.Collapsed;
            brdZIndex.Visibility = Visibility.Collapsed;
            this.ScoreCard.Visibility = Visibility.Visible;
        }
        /// <summary>
        /// A hole can be saved only with a drop mat and a sign on the field, both checked by an X
        /// of 0 or more.
        /// </summary>
        void btnSave_MouseLeftButtonDown(object sender, MouseButtonEventArgs e) {
            PlaySound("BallBounce.Sounds.click.mp3");
            if (createitem_wallballdrop.PosX < 0) {
                this.MsgBox("You must place a drop matt on your hole before you can save.");
            } else if (createitem_sign.PosX < 0) {
                this.MsgBox("You must place a sign on your hole before you can save.");
            } else {
                backblock.Visibility = Visibility.Visible;
                LevelSaveDialogue savebox = new LevelSaveDialogue();
                savebox.SetValue(Canvas.ZIndexProperty, 600);
                savebox.SetValue(Canvas.LeftProperty, 180.0);
                savebox.SetValue(Canvas.TopProperty, 150.0);
                savebox.SaveClicked += new LevelSaveDialogue.SaveClickedHandler(savebox_SaveClicked);
                savebox.CancelClicked += new LevelSaveDialogue.CancelClickHandler(savebox_CancelClicked);
                MainCanvas.Children.Add(savebox);
            }
        }
        /// <summary>
        /// Back to the menu. Challenge state is cleared and a fresh ball made, then the labels,
        /// ball and score card are reset for course play.
        /// </summary>
        void btnMainMenu_MouseLeftButtonDown(object sender, MouseButtonEventArgs e) {
            PlaySound("BallBounce.Sounds.click.mp3");
            if (playingminigame) {
                ResetMiniGame();
                CreateBall();
                playingminigame = false;
                issolving = false;
                lbllblStrokes.Foreground = new SolidColorBrush(Color.FromArgb(255, 255, 217, 0));
                lblStrokes.Foreground = new SolidColorBrush(Color.FromArgb(255, 255, 217, 0));
            }
            lbllblStrokes.Text = "Strokes";
            lblStrokes.Text = "0";
            Reset();
            this.ScoreCard.Reset();
            menu.Visibility = Visibility.Visible;
            menu.CreateBirds();
        }
        /// <summary>
        /// The name must be 1 to 50 characters. Quotes are doubled, every block's data is joined,
        /// and the hole number is one more than the highest user hole, or 1 when there is none.
        /// </summary>
        void savebox_SaveClicked(string name, int par) {
            PlaySound("BallBounce.Sounds.click.mp3");
            if (name == "" || name.Length > 50) {
                this.MsgBox("Invalid Level Name. Please enter another one.");
            } else {
                string walldata = "";
                string levelname = name.Replace("'", "''");
                string description = "";
                foreach (WallBlock wb in wallblocks) {
                    walldata += wb.GetWallData();
                }
                GameServiceSoapClient objG = new GameServiceSoapClient();
                objG.UpdateDataBaseCompleted += new EventHandler<UpdateDataBaseCompletedEventArgs>(objGS_SaveCompleted);
                // Positions are written in invariant culture, so "12.5" reads back the same
                // through DblConv.
                objG.UpdateDataBaseAsync("insert into ball_levels select '" + levelname + "','" + description + "'," + ball.PosX.ToString(CultureInfo.InvariantCulture) + "," + ball.PosY.ToString(CultureInfo.InvariantCulture) + "," + createitem_goal.PosX.ToString(CultureInfo.InvariantCulture) + "," + createitem_goal.PosY.ToString(CultureInfo.InvariantCulture) + ",'" + walldata + "',(select isnull(max(holenumber),0) + 1 from ball_levels where coursename='" + USER_LEVEL_NAME + "')," + par.ToString() + ",'" + USER_LEVEL_NAME + "'," + createitem_sign.PosX.ToString(CultureInfo.InvariantCulture) + "," + createitem_sign.PosY.ToString(CultureInfo.InvariantCulture));
            }
        }
        void savebox_CancelClicked() {
            PlaySound("BallBounce.Sounds.click.mp3");
            backblock.Visibility = Visibility.Collapsed;
        }
        /// <summary>
        /// Only a reply with no error and a true result counts as saved.
        /// </summary>
        void objGS_SaveCompleted(object sender, UpdateDataBaseCompletedEventArgs e) {
            backblock.Visibility = Visibility.Collapsed;
            if (e.Error == null && e.Result) {
                this.MsgBox("Your hole has been saved! You can now view your hole under the User Created Holes menu option.");
            } else {
                this.MsgBox("Your hole could not be saved. Please try again.");
            }
        }
        /// <summary>
        /// Cuts the file into chunks that each end with &lt;/SignY&gt; and keeps those containing
        /// &lt;CourseName&gt; plus the course name, in file order. It then loads the first. Replace
        /// removes every identical copy of a chunk at once.
        /// </summary>
        void ParseLevels(string levelstring) {
            try {
                string level;
                curlevelxml = levelstring;
                loadedlevels = new List<string>();
                while (curlevelxml.IndexOf("</SignY>") != -1) {
                    level = curlevelxml.Substring(0, curlevelxml.IndexOf("</SignY>") + 8);
                    if (level.IndexOf("<CourseName>" + curcourse) != -1) loadedlevels.Add(level);
                    curlevelxml = curlevelxml.Replace(level, "");
                }
                // With no matching chunk, the index throws and the catch shows the error and
                // clears the overlays.
                LoadLevel(loadedlevels[0]);
            } catch (Exception ex) {
                MessageBox.Show("An error ocurreed in SilverPutt:" + Environment.NewLine + Environment.NewLine + ex.Message, "Critical Error", MessageBoxButton.OK);
                progress.Visibility = Visibility.Collapsed;
                backblock.Visibility = Visibility.Collapsed;
            }
        }
        /// <summary>
        /// Same splitting as ParseLevels, but every chunk in the service reply is kept, since it
        /// holds one requested hole.
        /// </summary>
        void objGS_LoadLevelCompleted(object sender, GetDataTableCompletedEventArgs e) {
            try {
                curlevelxml = e.Result;
                loadedlevels = new List<string>();
                while (curlevelxml.IndexOf("</SignY>") != -1) {
                    string level = curlevelxml.Substring(0, curlevelxml.IndexOf("</SignY>") + 8);
                    loadedlevels.Add(level);
                    curlevelxml = curlevelxml.Replace(level, "");
                }
                LoadLevel(loadedlevels[0]);
            } catch (Exception ex) {
                MessageBox.Show("An error ocurreed in SilverPutt:" + Environment.NewLine + Environment.NewLine + ex.Message, "Critical Error", MessageBoxButton.OK);
                progress.Visibility = Visibility.Collapsed;
                backblock.Visibility = Visibility.Collapsed;
            }
        }
        /// <summary>
        /// WallData is a list of records separated by ";", and the text after the last ";" is
        /// skipped. Each record is comma separated: type, x, y, width, height, hill direction, move
        /// direction, move distance, triangle orientation and an optional z-index.
        /// </summary>
        void LoadLevel(string xml) {
            foreach (WallBlock wb in wallblocks) {
                wb.Kill();
                MyCanvas.Children.Remove(wb);
            }
            wallblocks = new List<WallBlock>();
            string[] walls = Utils.ParseFirstXMLValueByName(xml, "WallData").Split(';');
            for (int i = 0; i <= walls.Length - 2; i++) {
                string[] values = walls[i].Split(',');
                WallBlock.enWallType walltype = WallBlock.enWallType.Block;
                WallBlock.enWallHillDirection hilldirection = WallBlock.enWallHillDirection.down;
                WallBlock.enMoveDirection movedirection = WallBlock.enMoveDirection.none;
                WallBlock.enOrientation orientation = WallBlock.enOrientation.left;
                // Type codes: 0 block, 1 triangle, 2 hill, 3 water, 4 drop mat, 5 sand. An unknown
                // code stays a block. "3,40,60,30,30,0,0,0,0" is 30 by 30 water at (40,60).
                if (Convert.ToInt32(values[0]) == 0) {
                    walltype = WallBlock.enWallType.Block;
                } else if (Convert.ToInt32(values[0]) == 2) {
                    walltype = WallBlock.enWallType.WallHill;
                    // Hill codes are 1 up, 2 down, 3 left and 4 right. Any other value leaves the
                    // hill sloping down.
                    switch (Convert.ToInt32(values[5])) {
                        case 1:
                            hilldirection = WallBlock.enWallHillDirection.up;
                            break;
                        case 2:
                            hilldirection = WallBlock.enWallHillDirection.down;
                            break;
                        case 3:
                            hilldirection = WallBlock.enWallHillDirection.left;
                            break;
                        case 4:
                            hilldirection = WallBlock.enWallHillDirection.right;
                            break;
                    }
                } else if (Convert.ToInt32(values[0]) == 1) {
                    walltype = WallBlock.enWallType.Triangle;
                } else if (Convert.ToInt32(values[0]) == 3) {
                    walltype = WallBlock.enWallType.WallWater;
                } else if (Convert.ToInt32(values[0]) == 4) {
                    walltype = WallBlock.enWallType.WallBallDrop;
                } else if (Convert.ToInt32(values[0]) == 5) {
                    walltype = WallBlock.enWallType.WallSand;
                }
                WallBlock wall;
                if (walltype == WallBlock.enWallType.Triangle) {
                    wall = new WallBlock(MyCanvas, "");
                } else {
                    wall = new WallBlock(MyCanvas, walltype);
                }
                wall.PosX = DblConv(values[1]);
                wall.PosY = DblConv(values[2]);
                wall.setWidth(Convert.ToInt32(values[3]));
                wall.setHeight(Convert.ToInt32(values[4]));
                switch (Convert.ToInt32(values[6])) {
                    case 0:
                        movedirection = WallBlock.enMoveDirection.none;
                        break;
                    case 1:
                        movedirection = WallBlock.enMoveDirection.updown;
                        break;
                    case 2:
                        movedirection = WallBlock.enMoveDirection.leftright;
                        break;
                }
                wall.MoveDistance = DblConv(values[7]).ToString();
                switch (Convert.ToInt32(values[8])) {
                    case 0:
                        orientation = WallBlock.enOrientation.left;
                        break;
                    case 1:
                        orientation = WallBlock.enOrientation.right;
                        break;
                    case 2:
                        orientation = WallBlock.enOrientation.bottomleft;
                        break;
                    case 3:
                        orientation = WallBlock.enOrientation.bottomright;
                        break;
                }
                if (values.Length >= 10) wall.zIndex = Convert.ToInt32(values[9]);
                wall.Orientation = orientation;
                wall.WallHillDirection = hilldirection;
                wall.MoveDirection = movedirection;
                wall.EditMode = false;
                wallblocks.Add(wall);
            }
            // Collision rectangles are refreshed only after every block has its size and type.
            foreach (WallBlock wb in wallblocks) {
                wb.RefreshCollisionRect();
                wb.HideSizingBlocks();
            }
            createitem_goal.PosX = DblConv(Utils.ParseFirstXMLValueByName(xml, "GoalX"));
            createitem_goal.PosY = DblConv(Utils.ParseFirstXMLValueByName(xml, "GoalY"));
            ball.PosX = -1000;
            ball.UpdateShadowMove();
            createitem_sign.PosX = DblConv(Utils.ParseFirstXMLValueByName(xml, "SignX"));
            createitem_sign.PosY = DblConv(Utils.ParseFirstXMLValueByName(xml, "SignY"));
            createitem_sign.HoleText = "Hole " + Utils.ParseFirstXMLValueByName(xml, "HoleNumber");
            createitem_sign.ParText = "Par " + Utils.ParseFirstXMLValueByName(xml, "Par");
            this.ScoreCard.SetParText(Convert.ToInt32(Utils.ParseFirstXMLValueByName(xml, "HoleNumber")), Utils.ParseFirstXMLValueByName(xml, "Par"), curcourse);
            curhole = Convert.ToInt32(Utils.ParseFirstXMLValueByName(xml, "HoleNumber"));
            // Reset clears strokes, and then the ball waits to be dropped on the mat. The load
            // time starts the one second drop lock.
            Reset();
            backblock.Visibility = Visibility.Collapsed;
            leveleditmenu.Visibility = Visibility.Collapsed;
            ball.IsDropping = true;
            progress.Visibility = Visibility.Collapsed;
            lastloadtime = DateTime.Now;
        }
        /// <summary>
        /// Tries invariant format first. Otherwise it turns "." into "," and converts with the
        /// current culture, so a value written with a comma decimal mark can still be read.
        /// </summary>
        double DblConv(string value) {
            double result;
            if (!double.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out result)) {
                value = value.Replace(".", ",");
                result = Convert.ToDouble(value);
            }
            return result;
        }
        /// <summary>
        /// An id of -1 means the list was closed without a choice, so the game returns to the menu.
        /// Otherwise the chosen hole is requested by id.
        /// </summary>
        void levellist_ItemSelected(int id, LevelList ll) {
            progress.Visibility = Visibility.Visible;
            PlaySound("BallBounce.Sounds.click.mp3");
            MainCanvas.Children.Remove(ll);
            ll = null;
            if (id == -1) {
                backblock.Visibility = Visibility.Collapsed;
                progress.Visibility = Visibility.Collapsed;
                menu.Visibility = Visibility.Visible;
                menu.CreateBirds();
            } else {
                GameServiceSoapClient objG = new GameServiceSoapClient();
                objG.GetDataTableCompleted += new EventHandler<GetDataTableCompletedEventArgs>(objGS_LoadLevelCompleted);
                objG.GetDataTableAsync("select top 1 * from ball_levels where id = " + id.ToString());
            }
        }
        void leveleditmenu_SignClicked() {
            selectedcreateitem = enSelectedCreateItem.Sign;
        }
        void leveleditmenu_SandClicked() {
            selectedcreateitem = enSelectedCreateItem.WallSand;
        }
        void leveleditmenu_WallHillClicked() {
            selectedcreateitem = enSelectedCreateItem.WallHill;
        }
        void leveleditmenu_BallDropClicked() {
            selectedcreateitem = enSelectedCreateItem.BallDrop;
        }
        void leveleditmenu_WallWaterClicked() {
            selectedcreateitem = enSelectedCreateItem.WallWater;
        }
        void leveleditmenu_TriangleClicked() {
            selectedcreateitem = enSelectedCreateItem.Triangle;
        }
        /// <summary>
        /// Only blocks, hills and triangles can be cloned. The copy lands exactly on top of the
        /// original and becomes the selection.
        /// </summary>
        void btnClone_Click(object sender, RoutedEventArgs e) {
            if (selectedwb == null) return;
            if (selectedwb.WallType == WallBlock.enWallType.Block) {
                CreateNewWallBlock(selectedwb.PosX, selectedwb.PosY, selectedwb.GetWidth(), selectedwb.GetHeight());
            } else if (selectedwb.WallType == WallBlock.enWallType.WallHill) {
                CreateNewWallHillBlock(selectedwb.PosX, selectedwb.PosY, selectedwb.GetWidth(), selectedwb.GetHeight());
            } else if (selectedwb.WallType == WallBlock.enWallType.Triangle) {
                CreateNewWallTriangleBlock(selectedwb.PosX, selectedwb.PosY, selectedwb.GetWidth(), selectedwb.GetHeight());
            }
        }
        /// <summary>
        /// Swaps width and height. Hills turn down, right, up, left, and triangles turn left,
        /// right, bottomright, bottomleft.
        /// </summary>
        void btnRotate_Click(object sender, RoutedEventArgs e) {
            if (selectedwb == null) return;
            double width = selectedwb.GetWidth();
            double height = selectedwb.GetHeight();
            selectedwb.setWidth((int)height);
            selectedwb.setHeight((int)width);
            if (selectedwb.WallType == WallBlock.enWallType.WallHill) {
                switch (selectedwb.WallHillDirection) {
                    case WallBlock.enWallHillDirection.down:
                        selectedwb.WallHillDirection = WallBlock.enWallHillDirection.right;
                        break;
                    case WallBlock.enWallHillDirection.right:
                        selectedwb.WallHillDirection = WallBlock.enWallHillDirection.up;
                        break;
                    case WallBlock.enWallHillDirection.up:
                        selectedwb.WallHillDirection = WallBlock.enWallHillDirection.left;
                        break;
                    case WallBlock.enWallHillDirection.left:
                        selectedwb.WallHillDirection = WallBlock.enWallHillDirection.down;
                        break;
                }
            } else if (selectedwb.WallType == WallBlock.enWallType.Triangle) {
                switch (selectedwb.Orientation) {
                    case WallBlock.enOrientation.left:
                        selectedwb.Orientation = WallBlock.enOrientation.right;
                        break;
                    case WallBlock.enOrientation.right:
                        selectedwb.Orientation = WallBlock.enOrientation.bottomright;
                        break;
                    case WallBlock.enOrientation.bottomright:
                        selectedwb.Orientation = WallBlock.enOrientation.bottomleft;
                        break;
                    case WallBlock.enOrientation.bottomleft:
                        selectedwb.Orientation = WallBlock.enOrientation.left;
                        break;
                }
            }
        }
        void chkGrid_Unchecked(object sender, RoutedEventArgs e) {
            foreach (VectorShape line in gridlines_h) {
                line.Visibility = Visibility.Collapsed;
            }
            foreach (VectorShape line in gridlines_v) {
                line.Visibility = Visibility.Collapsed;
            }
        }
        void chkGrid_Checked(object sender, RoutedEventArgs e) {
            DrawGrid();
        }
        void leveleditmenu_EraserClicked() {
            selectedcreateitem = enSelectedCreateItem.Eraser;
        }
        void leveleditmenu_CursorClicked() {
            selectedcreateitem = enSelectedCreateItem.None;
        }
        void leveleditmenu_BallClicked() {
            selectedcreateitem = enSelectedCreateItem.Ball;
        }
        void leveleditmenu_GoalClicked() {
            selectedcreateitem = enSelectedCreateItem.Goal;
        }
        void leveleditmenu_WallBlockClicked() {
            selectedcreateitem = enSelectedCreateItem.WallBlock;
        }
        void createitem_goal_MouseLeftButtonDown(object sender, MouseButtonEventArgs e) {
            Cursor = Cursors.Hand;
            selectedcreateitem = enSelectedCreateItem.Goal;
        }
        void createitem_mousepointer_MouseLeftButtonDown(object sender, MouseButtonEventArgs e) {
            Cursor = Cursors.Arrow;
            selectedcreateitem = enSelectedCreateItem.None;
            createitem_wallblock.PosX = 535;
            createitem_wallblock.PosY = 50;
        }
        /// <summary>
        /// Drives dragging. The first block in sizing mode is updated only when the cursor has
        /// moved since its last update, and releasing the mouse ends sizing.
        /// </summary>
        void SnapToGrid() {
            foreach (WallBlock wb in wallblocks) {
                if (wb.Sizing && oldcursorpos != cursorpos) {
                    if (!mouseisdown) {
                        wb.Sizing = false;
                        break;
                    }
                    DoSizingAndGridSnap(wb);
                    break;
                }
            }
        }
        /// <summary>
        /// Top and left handles move that edge while keeping the opposite one, bottom and right
        /// resize, and the centre drags. A left drag from MaxX 200 to x 150 gives width 50 at x
        /// 150. Triangles stay square.
        /// </summary>
        void DoSizingAndGridSnap(WallBlock wb) {
            if (selectedwb == null || MouseOutOfBounds || playingminigame) return;
            oldcursorpos = cursorpos;
            switch (wb.CurSizingRect) {
                case WallBlock.enSizingRect.top:
                    wb.setHeight((int)(wb.MaxY() - cursorpos.Y));
                    wb.PosY = cursorpos.Y;
                    wb.OldMaxY = wb.MaxY();
                    if (selectedwb.WallType == WallBlock.enWallType.Triangle) selectedwb.setWidth(wb.GetHeight());
                    break;
                case WallBlock.enSizingRect.bottom:
                    wb.setHeight((int)(cursorpos.Y - wb.PosY));
                    if (selectedwb.WallType == WallBlock.enWallType.Triangle) selectedwb.setWidth(wb.GetHeight());
                    break;
                case WallBlock.enSizingRect.left:
                    wb.setWidth((int)(wb.MaxX() - cursorpos.X));
                    wb.PosX = cursorpos.X;
                    wb.OldMaxX = wb.MaxX();
                    if (selectedwb.WallType == WallBlock.enWallType.Triangle) selectedwb.setHeight(wb.GetWidth());
                    break;
                case WallBlock.enSizingRect.right:
                    wb.setWidth((int)(cursorpos.X - wb.PosX));
                    if (selectedwb.WallType == WallBlock.enWallType.Triangle) selectedwb.setHeight(wb.GetWidth());
                    break;
                case WallBlock.enSizingRect.center:
                    // The grab offset is remembered on the first update of a drag. An offset of
                    // exactly 0 counts as unset and is measured again.
                    if (wb.MouseOffsetX == 0) wb.MouseOffsetX = cursorpos.X - wb.PosX;
                    if (wb.MouseOffsetY == 0) wb.MouseOffsetY = cursorpos.Y - wb.PosY;
                    wb.PosX = cursorpos.X - wb.MouseOffsetX;
                    wb.PosY = cursorpos.Y - wb.MouseOffsetY;
                    break;
            }
            // A moving block starts its path again from its new position.
            if (wb.MoveDirection != WallBlock.enMoveDirection.none) {
                wb.MovingStartX = wb.PosX;
                wb.MovingStartY = wb.PosY;
            }
            // Lines are checked in ascending order with a 7 px reach, and the first that fits
            // wins. Dragging to x 43 snaps to 40, and x 49 snaps to 50.
            if (GridSnapped) {
                foreach (VectorShape line in gridlines_v) {
                    if (wb.CurSizingRect == WallBlock.enSizingRect.center) {
                        if (wb.PosX >= line.PosX - 7 && wb.PosX <= line.PosX + line.GetWidth() + 7) {
                            wb.PosX = line.PosX;
                        }
                    } else if (wb.CurSizingRect == WallBlock.enSizingRect.left) {
                        if (wb.PosX <= line.PosX + line.GetWidth() + 7 && wb.PosX > line.PosX) {
                            wb.PosX = line.PosX;
                            wb.setWidth((int)(wb.OldMaxX - wb.PosX));
                        }
                    } else if (wb.CurSizingRect == WallBlock.enSizingRect.right) {
                        if (wb.MaxX() >= line.PosX - line.GetWidth() - 7 && wb.MaxX() < line.PosX) {
                            wb.setWidth((int)(wb.GetWidth() + line.PosX - wb.MaxX()));
                        }
                    }
                }
                foreach (VectorShape line in gridlines_h) {
                    if (wb.CurSizingRect == WallBlock.enSizingRect.center) {
                        if (wb.PosY >= line.PosY - 7 && wb.PosY <= line.PosY + line.GetHeight() + 7) {
                            wb.PosY = line.PosY;
                        }
                    } else if (wb.CurSizingRect == WallBlock.enSizingRect.top) {
                        if (wb.PosY <= line.PosY + line.GetHeight() + 7 && wb.PosY > line.PosY) {
                            wb.PosY = line.PosY;
                            wb.setHeight((int)(wb.OldMaxY - wb.PosY));
                        }
                    } else if (wb.CurSizingRect == WallBlock.enSizingRect.bottom) {
                        if (wb.MaxY() >= line.PosY - 7 && wb.MaxY() < line.PosY) {
                            wb.setHeight((int)(line.PosY - wb.PosY));
                        }
                    }
                }
                // While snapping, triangles are capped at 30 by 30.
                if (selectedwb.WallType == WallBlock.enWallType.Triangle && (selectedwb.GetWidth() > 30 || selectedwb.GetHeight() > 30)) {
                    selectedwb.setWidth(30d);
                    selectedwb.setHeight(30d);
                }
            }
            wb.RefreshCollisionRect();
        }
        /// <summary>
        /// The grid is built on the first call and starts hidden, and later calls only show it. For
        /// each 10 px point of the 500 by 385 field it adds one line down to 385 and one from x 0.
        /// </summary>
        void DrawGrid() {
            if (gridlines_h.Count != 0) {
                foreach (VectorShape line in gridlines_h) {
                    line.Visibility = Visibility.Visible;
                }
                foreach (VectorShape line in gridlines_v) {
                    line.Visibility = Visibility.Visible;
                }
            } else {
                for (int x = 0; x <= _startingWidth - 100; x += 10) {
                    for (int y = 0; y <= _startingHeight - 65; y += 10) {
                        AddVerticalLine(x, y, x, _startingHeight - 65);
                        AddHorizontalLine(x, y, 0, y);
                    }
                }
                foreach (VectorShape line in gridlines_h) {
                    line.Visibility = Visibility.Collapsed;
                }
                foreach (VectorShape line in gridlines_v) {
                    line.Visibility = Visibility.Collapsed;
                }
            }
        }
        /// <summary>
        /// Vertical lines are 1 px wide and run from y1 down to y2.
        /// </summary>
        void AddVerticalLine(double x1, double y1, double x2, double y2) {
            VectorShape line = new VectorShape(1, (int)(y2 - y1), (int)x1, (int)y1, VectorShape.enShape.rectangle);
            line.StrokeThickness = 0;
            line.Opacity = .3;
            MyCanvas.Children.Add(line);
            gridlines_v.Add(line);
        }
        /// <summary>
        /// Horizontal lines are 1 px high and x1 - x2 wide from x2. At x 0 the width is 0.
        /// </summary>
        void AddHorizontalLine(double x1, double y1, double x2, double y2) {
            VectorShape line = new VectorShape((int)(x1 - x2), 1, (int)x2, (int)y1, VectorShape.enShape.rectangle);
            line.StrokeThickness = 0;
            line.Opacity = .3;
            MyCanvas.Children.Add(line);
            gridlines_h.Add(line);
        }
        void chkSnapGrid_Unchecked(object sender, RoutedEventArgs e) {
            GridSnapped = false;
        }
        void chkSnapGrid_Checked(object sender, RoutedEventArgs e) {
            GridSnapped = true;
        }
        /// <summary>
        /// The text goes to SetZindex as typed.
        /// </summary>
        void txtZIndex_TextChanged(object sender, TextChangedEventArgs e) {
            if (selectedwb == null) return;
            selectedwb.SetZindex(txtZIndex.Text);
        }
        /// <summary>
        /// Changing any move setting puts the block back at its path start first, so the new path
        /// begins there.
        /// </summary>
        void txtMoveDistance_TextChanged(object sender, TextChangedEventArgs e) {
            if (selectedwb == null) return;
            selectedwb.PosX = selectedwb.MovingStartX;
            selectedwb.PosY = selectedwb.MovingStartY;
            selectedwb.MoveDistance = txtMoveDistance.Text;
        }
        void btnLeftRight_Click(object sender, RoutedEventArgs e) {
            if (selectedwb == null) return;
            selectedwb.PosX = selectedwb.MovingStartX;
            selectedwb.PosY = selectedwb.MovingStartY;
            selectedwb.MoveDirection = WallBlock.enMoveDirection.leftright;
            selectedwb.MoveDistance = txtMoveDistance.Text;
        }
        void btnUpDown_Click(object sender, RoutedEventArgs e) {
            if (selectedwb == null) return;
            selectedwb.PosX = selectedwb.MovingStartX;
            selectedwb.PosY = selectedwb.MovingStartY;
            selectedwb.MoveDirection = WallBlock.enMoveDirection.updown;
            selectedwb.MoveDistance = txtMoveDistance.Text;
        }
        void chkMove_Unchecked(object sender, RoutedEventArgs e) {
            if (selectedwb == null) return;
            selectedwb.PosX = selectedwb.MovingStartX;
            selectedwb.PosY = selectedwb.MovingStartY;
            selectedwb.RefreshCollisionRect();
            selectedwb.MoveDirection = WallBlock.enMoveDirection.none;
            lblMoveDistance.Visibility = Visibility.Collapsed;
            btnUpDown.Visibility = Visibility.Collapsed;
            btnLeftRight.Visibility = Visibility.Collapsed;
            txtMoveDistance.Visibility = Visibility.Collapsed;
        }
        /// <summary>
        /// The path starts at the block's current spot, up and down by default, over the distance
        /// in the text box.
        /// </summary>
        void chkMove_Checked(object sender, RoutedEventArgs e) {
            if (selectedwb == null) return;
            selectedwb.MovingStartX = selectedwb.PosX;
            selectedwb.MovingStartY = selectedwb.PosY;
            selectedwb.MoveDirection = WallBlock.enMoveDirection.updown;
            selectedwb.MoveDistance = txtMoveDistance.Text;
            btnUpDown.IsChecked = true;
            lblMoveDistance.Visibility = Visibility.Visible;
            btnUpDown.Visibility = Visibility.Visible;
            btnLeftRight.Visibility = Visibility.Visible;
            txtMoveDistance.Visibility = Visibility.Visible;
        }
        /// <summary>
        /// Finds the element already playing the same resource by its Tag and removes it, so a
        /// sound restarts instead of overlapping itself.
        /// </summary>
        void StopSound(string source) {
            foreach (UIElement item in MyCanvas.Children) {
                if (item is MediaElement) {
                    MediaElement m = (MediaElement)item;
                    if (m.Tag.ToString() == source) {
                        m.Stop();
                        MyCanvas.Children.Remove(m);
                        break;
                    }
                }
            }
        }
        /// <summary>
        /// Plays an embedded resource through a new MediaElement on MyCanvas. The hole-drop sound
        /// also disarms aiming, and its end opens the hole-done box. When muted, that step runs at
        /// once.
        /// </summary>
        void PlaySound(string source) {
            if (source == "BallBounce.Sounds.holedrop.mp3") {
                balllinestarted = false;
            }
            if (!soundon) {
                if (source == "BallBounce.Sounds.holedrop.mp3") {
                    m_HoleDropMediaEnded(null, null);
                }
            } else {
                StopSound(source);
                MediaElement m = new MediaElement();
                Assembly assembly = Assembly.GetExecutingAssembly();
                Stream stream = assembly.GetManifestResourceStream(source);
                StreamReader reader = new StreamReader(stream);
                m.SetSource(reader.BaseStream);
                m.Tag = source;
                MyCanvas.Children.Add(m);
                m.Play();
                m.Position = TimeSpan.FromSeconds(0);
                if (source == "BallBounce.Sounds.holedrop.mp3") {
                    m.MediaEnded += new RoutedEventHandler(m_HoleDropMediaEnded);
                }
            }
        }
        /// <summary>
        /// The challenge needs no hole-done box. Otherwise hole 9 ends the course and any other
        /// hole shows the level-done box.
        /// </summary>
        void m_HoleDropMediaEnded(object sender, RoutedEventArgs e) {
            if (playingminigame) return;
            backblock.Visibility = Visibility.Visible;
            ClearSolveLines();
            if (curhole == 9) {
                ShowGameDone();
            } else {
                ShowLevelDone();
            }
        }
        /// <summary>
        /// Tests only the right and bottom limits. x above 500 or y above 385 is outside, and
        /// negative values count as inside.
        /// </summary>
        public bool IsMouseInFieldBounds(MouseEventArgs e) {
            if (e.GetPosition(MyCanvas).X > _startingWidth - 100 || e.GetPosition(MyCanvas).Y > _startingHeight - 65) {
                return false;
            } else return true;
        }
    }
}
