/*
 * Models one wall piece of a ball-bouncing level as a VectorShape that also owns helper shapes on
 * the same parent canvas: four thin edge strips and four corner squares that follow its outline,
 * five white handles for resizing and dragging in edit mode, a shadow, and, for water walls, a
 * clipped canvas with two ripple rings. CreateObject puts all of these on the canvas, and
 * RefreshCollisionRect must run after any move or resize to realign them and reapply the texture.
 * The type, hill-direction and orientation setters restyle the shape, and DoMove steps a moving
 * wall back and forth. GetWallData turns the wall into one save record, and Kill detaches the
 * helpers.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Media.Imaging;
using Helper;

namespace BallBounce
{
    public class WallBlock : VectorShape
    {
        /// <summary>
        /// Raised from rect_MouseLeftButtonDown in edit mode, after the pressed handle has been
        /// identified, so subscribers can read CurSizingRect and Sizing.
        /// </summary>
        public delegate void WallMouseDownHandler(WallBlock wb);
        public event WallMouseDownHandler WallBlockClicked;

        /// <summary>
        /// GetWallData saves these as their numeric positions, so the order of members is part of
        /// the save format.
        /// </summary>
        public enum enWallType
        {
            Block,
            Triangle,
            WallHill,
            WallWater,
            WallBallDrop,
            WallSand
        }

        public enum enMoveDirection
        {
            none,
            updown,
            leftright
        }

        /// <summary>
        /// Values are explicit and saved as numbers by GetWallData; a new wall starts as down.
        /// </summary>
        public enum enWallHillDirection
        {
            up = 1,
            down = 2,
            left = 3,
            right = 4
        }

        /// <summary>
        /// Only used for Triangle walls, where the Orientation setter maps each value to a
        /// rotation.
        /// </summary>
        public enum enOrientation
        {
            left,
            right,
            bottomleft,
            bottomright
        }

        /// <summary>
        /// Records which handle the current edit drag began on; set by rect_MouseLeftButtonDown.
        /// </summary>
        public enum enSizingRect
        {
            left,
            right,
            top,
            bottom,
            center
        }

        public enum enHitDirection
        {
            left,
            right,
            top,
            bottom,
            none
        }


        //sets the zIndex when the text is a whole number
        public void SetZindex(string zindex)
        {
            int i;
            // Text that is not a whole number leaves zIndex unchanged: "3" sets 3, while "3.5" or
            // "" are ignored.
            if (int.TryParse(zindex, out i))
            {
                zIndex = Convert.ToInt32(zindex);
            }
        }
        /// <summary>
        /// Exposed as text so it can be bound to an editor field; the getter formats with the
        /// current culture.
        /// </summary>
        public string MoveDistance
        {
            get
            {
                return _movedistance.ToString();
            }
            set
            {
                double d;
                // Unparseable text is ignored. A valid value restarts the cycle by zeroing
                // progress and setting the step to +1, so the next DoMove goes right or down from
                // wherever the wall is now.
                if (double.TryParse(value.ToString(), out d))
                {
                    _movedistance = Convert.ToDouble(value);
                    _curmoveddistance = 0;
                    MoveSpeed = 1;
                }
            }
        }

        public enMoveDirection MoveDirection
        {
            get
            {
                return _movedirection;
            }
            set
            {
                _movedirection = value;
                // Stopping clears progress and direction, so a later restart begins a fresh cycle
                // from the current position.
                if (_movedirection == enMoveDirection.none)
                {
                    _curmoveddistance = 0;
                    MoveSpeed = 1;
                }
            }
        }

        public enWallHillDirection WallHillDirection
        {
            get { return _wallhilldirection; }
            set { 
                _wallhilldirection = value;
                // The picture is only applied when the wall already is a hill, so WallType must be
                // set before this property; otherwise only the field changes. Stretch.None draws
                // the image at its natural size rather than filling the shape.
                if (WallType == enWallType.WallHill)
                {
                    ImageBrush imageBrush = new ImageBrush();
                    switch (value)
                    {
                        case enWallHillDirection.left:
                            imageBrush.ImageSource = new BitmapImage(new Uri("images/LeftHill.png", UriKind.Relative)); 
                            break;
                        case enWallHillDirection.right:
                            imageBrush.ImageSource = new BitmapImage(new Uri("images/RightHill.png", UriKind.Relative)); 
                            break;
                        case enWallHillDirection.up:
                            imageBrush.ImageSource = new BitmapImage(new Uri("images/UpHill.png", UriKind.Relative)); 
                            break;
                        case enWallHillDirection.down:
                            imageBrush.ImageSource = new BitmapImage(new Uri("images/DownHill.png", UriKind.Relative)); 
                            break;
                    }
                    imageBrush.Stretch = Stretch.None;
                    _vectorrectangle.Fill = imageBrush;
                    _vectorrectangle.StrokeThickness = 0;
                }
            }
        }

        public enWallType WallType
        {
            get { return _walltype; }
            set { 
                _walltype = value;
                // Reuses the size-change handler to apply the texture and shadow for the new type;
                // the null event args are fine because the handler reads neither argument.
                WallBlock_SizeChanged(this, null);
            }
        }

        public enOrientation Orientation
        {
            get { return _orientation; }
            set { 
                _orientation = value;
                // Rotation applies only to triangles. Each case starts from ResetRotate, then left
                // stays at 0 degrees, right turns 270, bottomleft 90 and bottomright 180.
                if (WallType == enWallType.Triangle)
                {
                    ResetRotate();
                    switch (_orientation)
                    {
                        case enOrientation.left:
                            ResetRotate();
                            break;
                        case enOrientation.right:
                            Rotate(270);
                            break;
                        case enOrientation.bottomleft:
                            Rotate(90);
                            break;
                        case enOrientation.bottomright:
                            Rotate(180);
                            break;
                    }
                }
            }
        }


        /// <summary>
        /// Called once per step for moving walls. With a distance of 3 and speed 1, progress runs
        /// 1, 2, 3; the fourth call sees 3 &gt;= 3, flips the speed to -1 and zeroes progress, then
        /// progress runs -1, -2, -3 back to the start, and the eighth call flips again, so the wall
        /// swings between its start and start + 3.
        /// </summary>
        public void DoMove()
        {
            // The reversal test runs before the step, so the wall reaches the full distance before
            // turning.
            if (Math.Abs(_curmoveddistance) >= _movedistance)
            {
                MoveSpeed *= -1;
                _curmoveddistance = 0;
            }

            switch (MoveDirection)
            {
                case enMoveDirection.updown:
                    PosY += MoveSpeed;
                    break;
                case enMoveDirection.leftright:
                    PosX += MoveSpeed;
                    break;
            }
            // The strips and handles are moved with the wall before progress is counted.
            RefreshCollisionRect();
            _curmoveddistance += MoveSpeed;
        }


        /// <summary>
        /// For a moving wall this first snaps it back to MovingStartX/MovingStartY, so the saved
        /// position is the start of its path, and the wall visibly jumps back as a side effect.
        /// </summary>
        public string GetWallData()
        {
            if (MoveDirection != enMoveDirection.none)
            {
                PosX = MovingStartX;
                PosY = MovingStartY;
            }
            // Fields are saved in a fixed order, comma-separated and ended by a semicolon: type,
            // x, y, width, height, hill direction, move direction, move distance, orientation,
            // z-index. Enums are written as their numeric values, so reordering any enum changes
            // what saved levels mean. Numbers are written with a dot, whatever the culture, so a
            // decimal comma never splits a field.
            return Convert.ToInt32(WallType).ToString() + "," + PosX.ToString(CultureInfo.InvariantCulture) + "," + PosY.ToString(CultureInfo.InvariantCulture) + "," + GetWidth().ToString(CultureInfo.InvariantCulture) + "," + GetHeight().ToString(CultureInfo.InvariantCulture) + "," + Convert.ToInt32(WallHillDirection).ToString() + "," + Convert.ToInt32(MoveDirection) + "," + _movedistance.ToString(CultureInfo.InvariantCulture) + "," + Convert.ToInt32(Orientation) + "," + zIndex.ToString() + ";" ;
        }


        /// <summary>
        /// Realigns every helper shape to the wall's current box. For a wall at (100, 50) sized 30
        /// by 20: the top strip sits at (102, 50), 26 wide; the bottom strip at (102, 68); the left
        /// strip at (100, 52), 16 tall; the right strip at (128, 52); and the edit handles sit at
        /// top (113, 47), bottom (113, 68), left (97, 58), right (128, 58) and center (113, 58).
        /// </summary>
        public void RefreshCollisionRect()
        {
            // After Kill the strips are null, so this becomes a no-op.
            if (toprect != null)
            {
                toprect.PosX = PosX + 2;
                toprect.PosY = PosY;

                bottomrect.PosX = PosX + 2;
                bottomrect.PosY = PosY + GetHeight() - 2;

                leftrect.PosX = PosX;
                leftrect.PosY = PosY + 2;

                rightrect.PosX = PosX + GetWidth() - 2;
                rightrect.PosY = PosY + 2;
                
                toprect.setWidth(GetWidth() - 4);
                bottomrect.setWidth(GetWidth() - 4);
                leftrect.setHeight(GetHeight() - 4);
                rightrect.setHeight(GetHeight() - 4);

                // For walls 4 pixels or less across, the computed length would be zero or
                // negative, so the strips are kept 1 pixel long.
                if (GetWidth() - 4 <= 0)
                {
                    toprect.setWidth(1);
                    bottomrect.setWidth(1);
                }
                if (GetHeight() - 4 <= 0)
                {
                    leftrect.setHeight(1);
                    rightrect.setHeight(1);
                }

                // The 5-pixel corner squares sit flush inside each corner, e.g. the right pair at
                // PosX + width - 5.
                toprightrect.PosX = PosX + GetWidth() - 5;
                toprightrect.PosY = PosY;

                bottomrightrect.PosX = PosX + GetWidth() - 5;
                bottomrightrect.PosY = PosY + GetHeight() - 5;

                topleftrect.PosX = PosX;
                topleftrect.PosY = PosY;

                bottomleftrect.PosX = PosX;
                bottomleftrect.PosY = PosY + GetHeight() - 5;

                // These formulas are repeated exactly in rect_MouseLeftButtonDown to tell the
                // handles apart, so both places must change together.
                edit_toprect.PosX = PosX + GetWidth() / 2 - 2;
                edit_toprect.PosY = PosY - 3;

                edit_bottomrect.PosX = PosX + GetWidth() / 2 - 2;
                edit_bottomrect.PosY = PosY + GetHeight() - 2;

                edit_leftrect.PosX = PosX - 3;
                edit_leftrect.PosY = PosY + GetHeight() / 2 - 2;

                edit_rightrect.PosX = PosX + GetWidth() - 2;
                edit_rightrect.PosY = PosY + GetHeight() / 2 - 2;

                edit_centerrect.PosX = PosX + GetWidth() / 2 - 2;
                edit_centerrect.PosY = PosY + GetHeight() / 2 - 2;
                
                // Re-running the size handler keeps the shadow under a moved wall and the wood
                // texture matched to its shape.
                WallBlock_SizeChanged(this, null);
            }
        }
        //vector shape variables
        public VectorShape edit_toprect = new VectorShape(5, 5, 5, 0, VectorShape.enShape.rectangle);
        /// <summary>
        /// Starting spots suit a 30 by 30 box at the origin; RefreshCollisionRect replaces them
        /// with real positions.
        /// </summary>
        public VectorShape edit_bottomrect = new VectorShape(5, 5, 5, 30, VectorShape.enShape.rectangle);
        public VectorShape edit_leftrect = new VectorShape(5, 5, 0, 5, VectorShape.enShape.rectangle);
        public VectorShape edit_rightrect = new VectorShape(5, 5, 30, 5, VectorShape.enShape.rectangle);
        public VectorShape edit_centerrect = new VectorShape(5, 5, 12, 12, VectorShape.enShape.rectangle);

        /// <summary>
        /// Edge strips are 2 pixels thick, inset 2 pixels from the corners so that neighbouring
        /// strips do not overlap.
        /// </summary>
        public VectorShape toprect = new VectorShape(20, 2, 5, 0, VectorShape.enShape.rectangle);
        public VectorShape bottomrect = new VectorShape(20, 2, 5, 30, VectorShape.enShape.rectangle);
        public VectorShape leftrect = new VectorShape(2, 20, 0, 5, VectorShape.enShape.rectangle);
        public VectorShape rightrect = new VectorShape(2, 20, 30, 5, VectorShape.enShape.rectangle);

        public VectorShape toprightrect = new VectorShape(5, 5, 30, 0, VectorShape.enShape.rectangle);
        public VectorShape bottomrightrect = new VectorShape(5, 5, 30, 30, VectorShape.enShape.rectangle);
        public VectorShape topleftrect = new VectorShape(5, 5, 0, 0, VectorShape.enShape.rectangle);
        public VectorShape bottomleftrect = new VectorShape(5, 5, 0, 30, VectorShape.enShape.rectangle);

        /// <summary>
        /// Set when the wall or a handle is pressed in edit mode, and cleared when a handle is
        /// released.
        /// </summary>
        public bool Sizing = false;
        public enSizingRect CurSizingRect = enSizingRect.top;
        public double OldX = 0;
        public double OldY = 0;
        public double OldMaxX = 0;
        public double OldMaxY = 0;
        /// <summary>
        /// Zeroed on each handle press.
        /// </summary>
        public double MouseOffsetX = 0;
        public double MouseOffsetY = 0;
        public bool EditMode = true;

        /// <summary>
        /// Cleared by SplashWater once the ripple has grown to full size.
        /// </summary>
        public bool DoWaterRipple = false;
        /// <summary>
        /// The start of a moving wall's path; GetWallData restores the wall here before saving.
        /// </summary>
        public double MovingStartX = 0;
        public double MovingStartY = 0;
        /// <summary>
        /// Signed step in pixels per DoMove; only its sign is flipped, so a wall moves 1 pixel per
        /// step.
        /// </summary>
        public int MoveSpeed = 1;

        public enHitDirection HitDirection = enHitDirection.top;

        //block
        VectorShape _shadowblock = new VectorShape(0, 0, 0, 0, VectorShape.enShape.rectangle);


        enOrientation _orientation = enOrientation.left;
        enWallHillDirection _wallhilldirection = enWallHillDirection.down;
        enWallType _walltype = enWallType.Block;

        //------------wallwater
        double _wateropacity = 1;
        int _waterimageindex = 1;
        int _waterbufferimageindex = 5;
        VectorShape _waterbuffer = new VectorShape(0, 0, 0, 0, VectorShape.enShape.rectangle);
        //--------------wallwater
        enMoveDirection _movedirection = enMoveDirection.none;

        /// <summary>
        /// The two ripple rings, drawn inside _watercanvas so that its clip trims them to the
        /// water.
        /// </summary>
        VectorShape _watersplash = new VectorShape(5, 5, 0, 0, VectorShape.enShape.circle);
        VectorShape _watersplash2 = new VectorShape(5, 5, 0, 0, VectorShape.enShape.circle);
        Canvas _watercanvas = new Canvas();

        /// <summary>
        /// _movedistance is the swing length; _curmoveddistance is the signed travel since the last
        /// reversal.
        /// </summary>
        double _movedistance = 0;
        double _curmoveddistance = 0;

        Canvas _pc;

        /// <summary>
        /// Builds a 30 by 30 triangle from a fixed path and sets it up as a Triangle wall.
        /// </summary>
        public WallBlock(Canvas _parentcanvas, string pathdata)
            : base(30, 30, 0, 0, VectorShape.enShape.triangle, "M34,156 L34,190 C34,190 67,190 67,190")
        {
            CreateObject(_parentcanvas, enWallType.Triangle);
        }

        /// <summary>
        /// Rectangle walls start 9 wide and 100 tall; CreateObject resizes hills.
        /// </summary>
        public WallBlock(Canvas _parentcanvas, enWallType wt)
            : base(9, 100, 0, 0, VectorShape.enShape.rectangle)
        {
            CreateObject(_parentcanvas, wt);
        }


        /// <summary>
        /// Order matters here: the helpers and shadow are added to the canvas before WallType is
        /// assigned, because the WallType setter runs the size handler, which positions the shadow.
        /// </summary>
        private void CreateObject(Canvas _parentcanvas, enWallType wt)
        {
            _pc = _parentcanvas;

            //initializing rects
            setRectDefaults(toprightrect);
            setRectDefaults(bottomrightrect);
            setRectDefaults(topleftrect);
            setRectDefaults(bottomleftrect);
            setRectDefaults(toprect);
            setRectDefaults(bottomrect);
            setRectDefaults(leftrect);
            setRectDefaults(rightrect);


            setEditRectDefaults(edit_toprect);
            setEditRectDefaults(edit_bottomrect);
            setEditRectDefaults(edit_leftrect);
            setEditRectDefaults(edit_rightrect);
            setEditRectDefaults(edit_centerrect);

            edit_toprect.Cursor = Cursors.SizeNS;
            edit_bottomrect.Cursor = Cursors.SizeNS;
            edit_leftrect.Cursor = Cursors.SizeWE;
            edit_rightrect.Cursor = Cursors.SizeWE;
            edit_centerrect.Cursor = Cursors.Hand;


            // Helpers go onto the canvas before the wall itself.
            _parentcanvas.Children.Add(toprect);
            _parentcanvas.Children.Add(bottomrect);
            _parentcanvas.Children.Add(leftrect);
            _parentcanvas.Children.Add(rightrect);
            _parentcanvas.Children.Add(toprightrect);
            _parentcanvas.Children.Add(bottomrightrect);
            _parentcanvas.Children.Add(topleftrect);
            _parentcanvas.Children.Add(bottomleftrect);

            _parentcanvas.Children.Add(edit_toprect);
            _parentcanvas.Children.Add(edit_bottomrect);
            _parentcanvas.Children.Add(edit_leftrect);
            _parentcanvas.Children.Add(edit_rightrect);
            _parentcanvas.Children.Add(edit_centerrect);

            _parentcanvas.Children.Add(_shadowblock);

            WallType = wt;
            // Hills become 30 by 30 with a green fill; their picture only appears once
            // WallHillDirection is set.
            if (WallType == enWallType.WallHill)
            {
                setWidth(30);
                setHeight(30);
                FillColor = Color.FromArgb(255, 14, 123, 40);
                WallType = enWallType.WallHill;
            }

            // The wall sits at zIndex 1, while its strips and handles use 500.
            this.zIndex = 1;
            this.StrokeThickness = 1;
            this.StrokeColor = Colors.Black;

            // The size handler is hooked only after the first styling, so later resizes re-run the
            // texture choice.
            this.MouseLeftButtonDown += new MouseButtonEventHandler(WallBlock_MouseLeftButtonDown);
            this.SizeChanged += new SizeChangedEventHandler(WallBlock_SizeChanged);
            _parentcanvas.Children.Add(this);

            // Water parts exist only for water walls and stay hidden until SplashWater shows them.
            if(WallType == enWallType.WallWater)
            {
                _parentcanvas.Children.Add(_waterbuffer);
                _parentcanvas.Children.Add(_watercanvas);
                _watercanvas.Children.Add(_watersplash);
                _watercanvas.Children.Add(_watersplash2);

                _waterbuffer.Visibility = Visibility.Collapsed;
                _watercanvas.Visibility = Visibility.Collapsed;
                _watersplash.Visibility = Visibility.Collapsed;
                _watersplash2.Visibility = Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Chooses the fill for the current type. A Block wall gets wood.png when it is taller than
        /// or as tall as it is wide (for example 9 by 100) and wood2.png when it is wider (for
        /// example 100 by 9). Only Block walls show the shadow; every other type, including hills,
        /// hides it and keeps its own fill.
        /// </summary>
        void WallBlock_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            if (WallType == enWallType.Block)
            {
                ImageBrush imageBrush = new ImageBrush();
                if (GetWidth() <= GetHeight())
                {
                    imageBrush.ImageSource = new BitmapImage(new Uri("images/wood.png", UriKind.Relative));
                }
                else
                {
                    imageBrush.ImageSource = new BitmapImage(new Uri("images/wood2.png", UriKind.Relative));
                }
                imageBrush.Stretch = Stretch.Fill;
                _vectorrectangle.Fill = imageBrush;

                // The shadow is a half-opaque black copy of the box, offset 3 pixels downward.
                _shadowblock.PosX = PosX;
                _shadowblock.PosY = PosY + 3;
                _shadowblock.setWidth(GetWidth());
                _shadowblock.setHeight(GetHeight());
                _shadowblock.FillColor = Colors.Black;
                _shadowblock.Opacity = .5;
                _shadowblock.Visibility = Visibility.Visible;
            }
            else if (WallType == enWallType.WallWater)
            {
                ImageBrush imageBrush = new ImageBrush();
                imageBrush.ImageSource = new BitmapImage(new Uri("images/water1.png", UriKind.Relative));
                imageBrush.Stretch = Stretch.Fill;
                _vectorrectangle.Fill = imageBrush;
                StrokeThickness = 0;

                // The null check lets this run after Kill has dropped the shadow.
                if (_shadowblock != null) _shadowblock.Visibility = Visibility.Collapsed;
            }
            else if (WallType == enWallType.WallBallDrop)
            {
                ImageBrush imageBrush = new ImageBrush();
                imageBrush.ImageSource = new BitmapImage(new Uri("images/mat.png", UriKind.Relative));
                imageBrush.Stretch = Stretch.Fill;
                _vectorrectangle.Fill = imageBrush;
                StrokeThickness = 0;

                if (_shadowblock != null) _shadowblock.Visibility = Visibility.Collapsed;
            }
            else if (WallType == enWallType.WallSand)
            {
                ImageBrush imageBrush = new ImageBrush();
                imageBrush.ImageSource = new BitmapImage(new Uri("images/sand.png", UriKind.Relative));
                imageBrush.Stretch = Stretch.Fill;
                _vectorrectangle.Fill = imageBrush;
                StrokeThickness = 0;

                if (_shadowblock != null) _shadowblock.Visibility = Visibility.Collapsed;
            }
            else if (WallType == enWallType.Triangle)
            {
                ImageBrush imageBrush = new ImageBrush();
                imageBrush.ImageSource = new BitmapImage(new Uri("images/whitewood.png", UriKind.Relative));
                imageBrush.Stretch = Stretch.Fill;
                _vectorpath.Fill = imageBrush;

                if (_shadowblock != null) _shadowblock.Visibility = Visibility.Collapsed;
            }
            else
            {
                if (_shadowblock != null) _shadowblock.Visibility = Visibility.Collapsed;
            }
        }
        /// <summary>
        /// Each call advances the ripple by one frame: the outer ring grows by 15 pixels and the
        /// inner ring by 10. Starting from 5, the outer ring reaches 500 on the 33rd call (5 + 33 *
        /// 15), and that same call hides everything and shrinks both rings back to 5.
        /// </summary>
        public void SplashWater(Ball ball)
        {
            // The ripple canvas is inset 10 pixels into the water and clipped to its own bounds,
            // so the rings are cut off at its edges.
            _watercanvas.SetValue(Canvas.ZIndexProperty, zIndex+1);
            _watercanvas.Width = GetWidth() - 10;
            _watercanvas.Height = GetHeight() - 10;
            _watercanvas.SetValue(Canvas.LeftProperty, PosX + 10);
            _watercanvas.SetValue(Canvas.TopProperty, PosY + 10);

            RectangleGeometry rectangleGeometry = new RectangleGeometry();
            rectangleGeometry.Rect = new Rect(0, 0, _watercanvas.Width, _watercanvas.Height);
            _watercanvas.Clip = rectangleGeometry;

            _watersplash.zIndex = zIndex + 1;
            _watersplash.FillColor = Colors.Transparent;
            _watersplash.StrokeColor = Color.FromArgb(255, 137, 172, 63);
            _watersplash.StrokeThickness = 1;
            _watersplash.Visibility = Visibility.Visible;
            _watersplash2.zIndex = zIndex + 1;
            _watersplash2.FillColor = Colors.Transparent;
            _watersplash2.StrokeColor = Color.FromArgb(255, 137, 172, 63);
            _watersplash2.StrokeThickness = 1;
            _watersplash2.Visibility = Visibility.Visible;

            // Each ring is placed at the ball's previous distance from the wall's top-left, offset
            // by half the width it had before growing on this call.
            _watersplash.PosX = Math.Abs(PosX - ball.prevX) - _watersplash.GetWidth() / 2;
            _watersplash.PosY = Math.Abs(PosY - ball.prevY) - _watersplash.GetHeight() / 2;
            _watersplash.setWidth(_watersplash.GetWidth() + 15);
            _watersplash.setHeight(_watersplash.GetHeight() + 15);
            _watersplash2.PosX = Math.Abs(PosX - ball.prevX) - _watersplash2.GetWidth() / 2;
            _watersplash2.PosY = Math.Abs(PosY - ball.prevY) - _watersplash2.GetHeight() / 2;
            _watersplash2.setWidth(_watersplash2.GetWidth() + 10);
            _watersplash2.setHeight(_watersplash2.GetHeight() + 10);
            _waterbuffer.Visibility = Visibility.Visible;
            _watercanvas.Visibility = Visibility.Visible;
            _watersplash.Visibility = Visibility.Visible;
            _watersplash2.Visibility = Visibility.Visible;


            // The size check comes after growth, so the reset happens on the frame that reaches
            // 500.
            if (_watersplash.GetWidth() >= 500)
            {
                DoWaterRipple = false;
                _watersplash.setWidth(5);
                _watersplash.setHeight(5);
                _watersplash2.setWidth(5);
                _watersplash2.setHeight(5);
                _waterbuffer.Visibility = Visibility.Collapsed;
                _watercanvas.Visibility = Visibility.Collapsed;
                _watersplash.Visibility = Visibility.Collapsed;
                _watersplash2.Visibility = Visibility.Collapsed;
            }
        }
        /// <summary>
        /// Pressing the wall body in edit mode shows the handles and is handled as a press on the
        /// center handle, which starts a drag. A zero-width or zero-height wall puts the center
        /// handle where the right or bottom one belongs, so such a press is classified as that
        /// handle instead.
        /// </summary>
        void WallBlock_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (!EditMode) return;

            ShowSizingBlocks();
            Sizing = true;
            rect_MouseLeftButtonDown(edit_centerrect, e);
            if (this.WallType == enWallType.WallBallDrop)
                RefreshCollisionRect();
        }

        /// <summary>
        /// The handles are null after Kill, so this returns early.
        /// </summary>
        public void ShowSizingBlocks()
        {
            if (edit_leftrect == null) return;
            edit_leftrect.Visibility = Visibility.Visible;
            edit_rightrect.Visibility = Visibility.Visible;
            edit_toprect.Visibility = Visibility.Visible;
            edit_bottomrect.Visibility = Visibility.Visible;
            edit_centerrect.Visibility = Visibility.Visible;
        }

        public void HideSizingBlocks()
        {
            if (edit_leftrect == null) return;
            edit_leftrect.Visibility = Visibility.Collapsed;
            edit_rightrect.Visibility = Visibility.Collapsed;
            edit_toprect.Visibility = Visibility.Collapsed;
            edit_bottomrect.Visibility = Visibility.Collapsed;
            edit_centerrect.Visibility = Visibility.Collapsed;
        }

        /// <summary>
        /// Handles are opaque white and share the strips' zIndex of 500; pressing one starts a
        /// resize and releasing it ends the resize.
        /// </summary>
        private void setEditRectDefaults(VectorShape rect)
        {
            rect.FillColor = Colors.White;
            rect.StrokeThickness = 0;
            rect.zIndex = 500;
            rect.MouseLeftButtonDown += new MouseButtonEventHandler(rect_MouseLeftButtonDown);
            rect.MouseLeftButtonUp += new MouseButtonEventHandler(rect_MouseLeftButtonUp);
        }
        void rect_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            Sizing = false;
        }
        /// <summary>
        /// Works out which handle was pressed by comparing its position with the placement formulas
        /// from RefreshCollisionRect, checking top, bottom, left and right in that order; the first
        /// exact match wins. A handle whose position matches none of them, for example because it
        /// has not been refreshed since a move, counts as center.
        /// </summary>
        void rect_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (!EditMode) return;
            if (sender == null) return;

            MouseOffsetX = 0;
            MouseOffsetY = 0;

            VectorShape rect = (VectorShape)sender;
            if (rect.PosX == PosX + GetWidth() / 2 - 2 && rect.PosY == PosY - 3)
            {
                CurSizingRect = enSizingRect.top;
            }
            else if (rect.PosX == PosX + GetWidth() / 2 - 2 && rect.PosY == PosY + GetHeight() - 2)
            {
                CurSizingRect = enSizingRect.bottom;
            }
            else if (rect.PosX == PosX - 3 && rect.PosY == PosY + GetHeight() / 2 - 2)
            {
                CurSizingRect = enSizingRect.left;
            }
            else if (rect.PosX == PosX + GetWidth() - 2 && rect.PosY == PosY + GetHeight() / 2 - 2)
            {
                CurSizingRect = enSizingRect.right;
            }
            else
            {
                CurSizingRect = enSizingRect.center;
            }
            Sizing = true;

            // The event fires only after CurSizingRect and Sizing are set.
            if(WallBlockClicked != null)  WallBlockClicked(this);
        }

        /// <summary>
        /// Strips and corners are invisible, and pressing one forwards to the wall's own press
        /// handler, so they behave like the wall body.
        /// </summary>
        private void setRectDefaults(VectorShape rect)
        {
            rect.FillColor = Colors.Transparent;
            rect.StrokeThickness = 0;
            rect.zIndex = 500;
            rect.MouseLeftButtonDown += new MouseButtonEventHandler(WallBlock_MouseLeftButtonDown);
        }

        /// <summary>
        /// Right edge of the wall box; MaxY below gives the bottom edge.
        /// </summary>
        public double MaxX()
        {
            return PosX + GetWidth();
        }
        public double MaxY()
        {
            return PosY + GetHeight();
        }

        /// <summary>
        /// Removes the helper shapes and shadow from the parent canvas, then nulls them so that
        /// refresh and show/hide calls become no-ops. The wall shape itself is not removed here.
        /// </summary>
        public void Kill()
        {
            _pc.Children.Remove(toprect);
            _pc.Children.Remove(bottomrect);
            _pc.Children.Remove(leftrect);
            _pc.Children.Remove(rightrect);
            _pc.Children.Remove(toprightrect);
            _pc.Children.Remove(bottomrightrect);
            _pc.Children.Remove(topleftrect);
            _pc.Children.Remove(bottomleftrect);
            _pc.Children.Remove(edit_toprect);
            _pc.Children.Remove(edit_bottomrect);
            _pc.Children.Remove(edit_leftrect);
            _pc.Children.Remove(edit_rightrect);
            _pc.Children.Remove(edit_centerrect);
            _pc.Children.Remove(_shadowblock);
            _pc.Children.Remove(_waterbuffer);

            toprightrect = null;
            bottomrightrect = null;
            topleftrect = null;
            bottomleftrect = null;
            toprect = null;
            bottomrect = null;
            leftrect = null;
            rightrect = null;
            

            edit_toprect = null;
            edit_bottomrect = null;
            edit_leftrect = null;
            edit_rightrect = null;
            edit_centerrect = null;
            _shadowblock = null;
        }
    }
}
