/*
 * Models a golf-style ball on a WPF canvas: it moves each tick from per-axis speeds and an angle,
 * slows until it stops, and bounces off wall blocks. The caller calls Move every tick and, when
 * IntersectsWith reports a hit, calls RespondToTriangle. That method backs the ball out of the
 * block through ResolveCollision or ResolveCollisionTriangle and then mirrors MoveAngle. Backing
 * out works by calling Move repeatedly with reversed speeds, so the ball can stop, and raise
 * BallStopped, during a bounce. RespondToTriangle picks its branch from _trianglehit, which only
 * IntersectsWith sets, so that check has to run first.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System;
using System.Collections.Generic;
using System.Linq;

using Helper;
/*
 * a note on rotating an object or return negative / positive x/y
 * use _moveangle_radians although get/set is in degrees
 * */
namespace BallBounce
{
    /// <summary>
    /// A 7x7 sprite with a shadow circle that follows it two pixels lower. Speeds are per-axis
    /// magnitudes, and the direction comes from the angle.
    /// </summary>
    public class Ball : Sprite 
    {
        public string DebugStr;
        /// <summary>
        /// Position before the latest step in Move. After five seconds of movement it is compared
        /// with the current position to detect a ball that no longer moves.
        /// </summary>
        public double prevX;
        public double prevY;
        /// <summary>
        /// Position where the ball last came to rest, recorded after BallStopped is raised.
        /// </summary>
        public double LastStopX;
        public double LastStopY;
        public double LastMoveAngle;

        public WallBlock.enWallType LastWallType;

        /// <summary>
        /// Kept in step with _moveangle_degrees by the MoveAngle setter. getSpeedX and getSpeedY
        /// read this value, not the degrees.
        /// </summary>
        private double _moveangle_radians;
        private double _moveangle_degrees;

        private Canvas _pc;

        private double _speedx;
        private double _speedy;

        /// <summary>
        /// The first nonzero speed assigned through SpeedX or SpeedY. It is restored when the ball
        /// stops, so the next shot starts from it.
        /// </summary>
        private double _originalspeedx;
        private double _originalspeedy;

        public int Bounces = 0;
        public int BounceGoal = 0;
        public int MaxBounces = 0;
        public bool JustSet = false;

        public double EditX = 0;
        public double EditY = 0;

        /// <summary>
        /// Position at the start of the latest collision resolve. Rounded to whole pixels, it shows
        /// whether the ball keeps bouncing in the same spot.
        /// </summary>
        public double LastIntersectX = 0;
        public double LastIntersectY = 0;
        /// <summary>
        /// Half the 7-pixel sprite size, so BallCenter lands in the middle of the sprite.
        /// </summary>
        public double Radius = 3.5;

        /// <summary>
        /// Taken off each positive speed per tick. Both speeds at or below this value mean the ball
        /// stops.
        /// </summary>
        public double Drag = 0.0;

        public bool InGoal = false;

        public bool RollingDownHill = false;
        public bool Resolving = false;

        public int TicksFromLastResolve = 0;

        public double PotentialStrokeForce = 0;

        public bool IsDropping = false;

        public int Strokes = 0;

        public bool IsSolveBall = false;

        public bool IsLipping = false;

        public bool LipSoundPlaying = false;

        public bool sandsoundplayed = false;

        public bool MiniHitDone = false;

        /// <summary>
        /// A value of 1900-01-01 marks that no movement is being timed.
        /// </summary>
        private DateTime _movestarttime = new DateTime(1900, 1, 1);

        private bool _ismoving = false;

        private VectorShape _ballshadow = new VectorShape(7, 7, 0, 0, VectorShape.enShape.circle);

        /// <summary>
        /// Set by IntersectsWith when the ball is near the hypotenuse of a triangle block.
        /// RespondToTriangle reads it to choose the triangle response.
        /// </summary>
        private bool _trianglehit = false;

        /// <summary>
        /// Number of consecutive resolves at the same whole-pixel spot; reset when the spot
        /// changes.
        /// </summary>
        private int _bouncecount = 0;

        private List<VectorShape> _trailshapes = new List<VectorShape>();

        private int _trailtickcount = 0;

        #region events
        public delegate void BallStoppedEventHandler();

        public event BallStoppedEventHandler BallStopped;
        #endregion
        public enum enHitDirection { none , left , right, top , bottom }

        /// <summary>
        /// The ball and then its shadow are added to the parent canvas, which is kept for later
        /// shadow and trail removal.
        /// </summary>
        public Ball(Canvas _parentcanvas) : base(7,7,0,0, "images/ball.png")
        {
            _ballshadow.Opacity = .5;
            _ballshadow.FillColor = Colors.Black;
            _ballshadow.StrokeThickness = 0;

            _pc = _parentcanvas;

            _parentcanvas.Children.Add(this);
            _parentcanvas.Children.Add(_ballshadow);
        }

        public void RemoveShadow()
        {
            if (_pc.Children.Contains(_ballshadow)) _pc.Children.Remove(_ballshadow);
        }

        /// <summary>
        /// Hides the shadow but leaves it on the canvas. Any later assignment to IsMoving shows it
        /// again.
        /// </summary>
        public void Kill()
        {
            _ballshadow.Visibility = Visibility.Collapsed;
        }

        public bool IsMoving
        {
            get { return _ismoving; }
           // Every assignment of true, even a repeated one, counts a stroke and restarts the
           // five-second timer.
           set
            {
                _ismoving = value;

                if(_ismoving) {
                    _movestarttime = DateTime.Now;
                    this.Strokes++;
                }

                if (_ballshadow.Visibility == Visibility.Collapsed) _ballshadow.Visibility = Visibility.Visible;
            }
        }

        public double SpeedX
        {
            get { return _speedx; }
            // Writes to _speedx inside Move skip this setter, so drag never changes the stored
            // original. Example: setting 4 and then 2 keeps an original of 4.
            set 
            { 
                _speedx= value;

                if (_originalspeedx == 0) _originalspeedx = value;
            }
        }

        public double SpeedY
        {
            get { return _speedy; }
            set 
            { 
                _speedy = value;
                if (_originalspeedy == 0) _originalspeedy = value;
            }
        }

        public Point BallCenter()
        {
            return new Point(this.PosX + Radius, this.PosY + Radius);
        }

        public double MaxX()
        {
            return this.PosX + this.GetWidth(); 
        }

        public double MaxY()
        {
            return this.PosY + this.GetHeight();
        }




        private void setRectDefaults(VectorShape rect)
        {
            rect.FillColor = Colors.Red;
            rect.StrokeThickness = 0;
            rect.zIndex = 500;
        }

       /// <summary>
       /// Example: 90 degrees gives 90/360 * 2π = π/2.
       /// </summary>
       public static double DegreesToRadians(double degrees)
        {
            double radians = (degrees / 360) * 2 * Math.PI;
            return radians;
        }

        private void AnimateTrail()
        {
        }

        public double MoveAngle
        {
            get { return _moveangle_degrees; }
            set 
            {
                this._moveangle_radians = Ball.DegreesToRadians(value);
                _moveangle_degrees = value;
            }
        }

        /// <summary>
        /// Example: SpeedX 2 at 0 degrees gives +2 per tick along x. At 90 degrees the x step is
        /// about 0 and getSpeedY gives +2, which is downward because canvas y grows down.
        /// </summary>
        public double getSpeedX()
        {
            return SpeedX * Math.Cos(_moveangle_radians);
        }

        public double getSpeedY()
        {
            return SpeedY * Math.Sin(_moveangle_radians);
        }

        public void UpdateShadowMove()
        {
            this._ballshadow.PosX = this.PosX;
            this._ballshadow.PosY = this.PosY + 2;
        }

        /// <summary>
        /// Runs once per tick. It either stops the ball, restoring its speeds and clearing trail
        /// state, or advances it one step and applies drag.
        /// </summary>
        public void Move()
        {
            if (!IsMoving) return;

            UpdateShadowMove();

            //slow down after about 5 sec
            if (DateTime.Now.Subtract(_movestarttime).TotalSeconds > 5)
            {
                // After five seconds, each positive speed loses 0.1% per tick. If the position no
                // longer changes to two decimals, both speeds go to zero so that the stop check
                // below ends the move.
                if (SpeedX > 0) SpeedX -= SpeedX / 1000;
                if (SpeedY > 0) SpeedY -= SpeedY / 1000;

                if (Math.Round(prevX, 2) == Math.Round(this.PosX,2)
                   && Math.Round(prevY, 2) == Math.Round(PosY,2))
                    {
                    this.SpeedX = 0;
                    this.SpeedY = 0;
                    }
            }

            // The ball stops once both speeds have fallen to Drag or below. With Drag at 0 it
            // stops when both speeds are zero, as the time-limit path above leaves them.
            if (Math.Abs(this.SpeedX) <= this.Drag && Math.Abs(this.SpeedY) <= this.Drag)
            {
                //at this time ball should stop
                this.IsMoving= false;
                // The original speeds come back so the next shot reuses them, and the speeds are
                // no longer zero once the ball is at rest.
                SpeedX = this._originalspeedx;
                SpeedY = this._originalspeedy;

                TicksFromLastResolve = 0;
                this.RollingDownHill = false;

                this.IsLipping = false;

                _movestarttime = new DateTime(1900, 1, 1);

                // Raised before LastStopX and LastStopY are updated, so handlers still see the
                // previous stop point there.
                if (BallStopped != null) BallStopped();

                LastStopX = PosX;
                LastStopY = PosY;

                // Trail shapes are taken off the canvas and the list replaced, so the next move
                // starts with no trail.
                foreach (VectorShape r in _trailshapes)
                {
                    this._pc.Children.Remove(r);
                }

                _trailshapes = new List<VectorShape>();

                _trailtickcount = 0;
            }
            else {
                prevX = this.PosX;
                prevY = this.PosY;
                PosX += getSpeedX();
                PosY += getSpeedY();
                // Drag brings a positive speed toward zero. A speed that goes below zero is pushed
                // back up by Drag, so a speed smaller than Drag flips sign instead of growing, and
                // the stop check ends the move next tick. While Resolving, a negative speed has
                // Drag taken off and added back: -2 with Drag 0.1 gives -2.1, then -2.0.
                if(_speedx > 0 || Resolving)_speedx -= Drag;
                if(_speedy > 0 || Resolving)_speedy -= Drag;
                if(_speedx < 0 )_speedx += Drag;
                if (_speedy < 0) _speedy += Drag;
                TicksFromLastResolve++;
                DebugStr = "speedx: " + Math.Round(this.SpeedX,2) + " speedy: " + Math.Round(this.SpeedY,2) + " A: " + this.MoveAngle;
                AnimateTrail();
            }
        }

        /// <summary>
        /// Reverses both speeds and steps back with Move until IntersectsWith no longer reports a
        /// hit or the ball stops. The speeds saved right after reversing are then put back and
        /// negated again. The ball therefore leaves with the speeds it had on entry, and changes
        /// made by Move during the back-off are dropped.
        /// </summary>
        public void ResolveCollisionTriangle(WallBlock wb)
        {
            this.Resolving = true;
            TicksFromLastResolve = 0;
            LastIntersectX = this.PosX;
            LastIntersectY = this.PosY;

            this.SpeedX *= -1;
            this.SpeedY *= -1;

            double savesx = this.SpeedX;
            double savesy = this.SpeedY;

            do
            {
                this.Move();
                if (_ismoving == false)
                {
                    break;
                }
            } while (IntersectsWith(wb));

            this.SpeedX = savesx;
            this.SpeedY = savesy;

            this.SpeedX *= -1;
            this.SpeedY *= -1;

            Bounces++;

            this.Resolving = false;
        }

        /// <summary>
        /// Backs the ball out of the block's side rectangles and then out of its corner rectangles,
        /// stepping with reversed speeds. A ball resolved three times in a row at the same spot has
        /// its speeds zeroed.
        /// </summary>
        public void ResolveCollision(WallBlock wb)
        {
            DateTime dt = DateTime.Now;

            this.Resolving = true;
            TicksFromLastResolve = 0;

            // The comparison uses whole pixels. The first hit at a new spot sets 0, the second
            // sets 1, and the third sets 2, which triggers the zeroing below.
            if((int)LastIntersectX == (int)this.PosX
               && (int)LastIntersectY == (int)this.PosY)
            {
                _bouncecount++;
            }
            else
            {
                _bouncecount = 0;
            }

            LastIntersectX = this.PosX;
            LastIntersectY = this.PosY;

            this.SpeedX *= -1;
            this.SpeedY *= -1;

            // Move can stop the ball during these loops and raise BallStopped. The loops exit then,
            // so a stopped ball is not pushed any further and keeps the speeds Move gave it.
            do
            {
                Move();
                if (_ismoving == false)
                {
                    break;
                }

                // Seconds is the seconds part of the elapsed TimeSpan. Once it exceeds 1, each
                // loop pass also moves the ball 3 pixels right to get it out of the block.
                if (DateTime.Now.Subtract(dt).Seconds > 1)
                {
                    //ball is stuck trying to resolve!!! in a corner somehow
                    PosX += 3;
                }
            } while (wb.toprect.IntersectsWith(this) || wb.bottomrect.IntersectsWith(this) || wb.leftrect.IntersectsWith(this) || wb.rightrect.IntersectsWith(this));

            // In a corner rectangle the angle turns 5 degrees per step and wraps to 90 after
            // passing 350. Example: 348 becomes 353, and the next step gives 90. The loop ends on
            // clearing the corner, on the time limit, or when the ball stops.
            while (wb.topleftrect.IntersectsWith(this) || wb.toprightrect.IntersectsWith(this) || wb.bottomleftrect.IntersectsWith(this) || wb.bottomrightrect.IntersectsWith(this))
            {
               if(MoveAngle <= 350)
               {
                   MoveAngle += 5;
               }
               else
               {
                   MoveAngle = 90;
               }

                Move();

                if (DateTime.Now.Subtract(dt).Seconds > 1 || _ismoving == false)
                {
                    break;
                }
            }
            // Restores the speeds' original signs only while the ball still moves. A ball stopped
            // during resolving keeps the speeds Move restored.
            if (_ismoving)
            {
                this.SpeedX *= -1;
                this.SpeedY *= -1;
            }
            Bounces++;

            //if ball bounces repeatedly in the same spot, stop it
            if (_bouncecount > 1)
            {
                SpeedX = 0;
                SpeedY = 0;
            }

            this.Resolving = false;
        }

        /// <summary>
        /// Removes Line children one at a time, restarting the scan after each removal because a
        /// collection cannot change while foreach runs over it. It then draws red lines from p1 and
        /// p2 to the ball's center.
        /// </summary>
        private void DrawTestLines(Point p1 , Point p2)
        {
            bool ok = false;

            do
            {
                ok = false;

                foreach (object a in _pc.Children)
                {
                    if (a is System.Windows.Shapes.Line)
                    {
                        _pc.Children.Remove((System.Windows.Shapes.Line)a);
                        ok = true;
                        break;
                    }
                }
            } while (ok);

            System.Windows.Shapes.Line l = new System.Windows.Shapes.Line();

            l.X1 = p1.X;
            l.Y1 = p1.Y;
            l.X2 = this.BallCenter().X;
            l.Y2 = this.BallCenter().Y;
            l.Stroke = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Colors.Red);
            l.StrokeThickness = 1;

            this._pc.Children.Add(l);

            System.Windows.Shapes.Line l1 = new System.Windows.Shapes.Line();

            l1.X1 = p2.X;
            l1.Y1 = p2.Y;
            l1.X2 = this.BallCenter().X;
            l1.Y2 = this.BallCenter().Y;

            l1.Stroke = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Colors.Red);
            l1.StrokeThickness = 1;

            this._pc.Children.Add(l1);
        }

        /// <summary>
        /// True only when the ball fits inside the block on both axes. On an axis, fitting means
        /// being within the block's edges or having the same far edge.
        /// </summary>
        public bool IsInWater(WallBlock wb)
        {
            double ballw = this.PosX + this.GetWidth();
            double wallw = wb.PosX + wb.GetWidth();

            double ballh = this.PosY + this.GetHeight();
            double wallh = wb.PosY + wb.GetHeight();

            bool tw = false;
            bool th = false;

            //completely in water
            if (this.PosX >= wb.PosX && ballw <= wallw)
            {
                tw = true;
            }

            if (wallw >= ballw && wallw <= ballw)
            {
                tw = true;
            }

            if (this.PosY >= wb.PosY && ballh <= wallh)
            {
                th = true;
            }

            if (wallh >= ballh && wallh <= ballh)
            {
                th = true;
            }

            if (tw && th)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Starts with the sprite bounding-box test. A triangle block then needs the center near
        /// its hypotenuse. A plain block needs the center within Radius of a corner when the center
        /// lies diagonally beyond that corner.
        /// </summary>
        public bool IntersectsWith(WallBlock wb)
        {
            if (base.IntersectsWith(wb))
            {
                double value = 0;

                if (wb.WallType == WallBlock.enWallType.Triangle)
                {
                    Point p1 = new Point();
                    Point p2 = new Point();
                    Point p3 = new Point();

                    double side1 = 0;
                    double side2 = 0;
                    double side3 = 0;
                    double hypotenuse = 0;

                    bool go = false;

                    // For each orientation, p1 and p2 are the ends of the hypotenuse and p3 is the
                    // right-angle corner. A branch only applies when the center lies on the
                    // triangle's side of the block's edges.
                    if (wb.Orientation == WallBlock.enOrientation.left && this.BallCenter().X > wb.PosX && this.BallCenter().Y < wb.MaxY())
                    { // pos x and pos y are upper left hand corner
                        p1 = new Point(wb.PosX, wb.PosY);
                        p2 = new Point(wb.MaxX(), wb.MaxY());
                        p3 = new Point(wb.PosX, wb.MaxY());

                        go = true;

                    }
                    else if (wb.Orientation == WallBlock.enOrientation.right && this.BallCenter().X < wb.MaxX() && this.BallCenter().Y < wb.MaxY())
                    {
                        p1 = new Point(wb.MaxX(), wb.PosY);
                        p2 = new Point(wb.PosX, wb.MaxY());
                        p3 = new Point(wb.MaxX(), wb.MaxY());
                        go = true;
                    }
                    else if (wb.Orientation == WallBlock.enOrientation.bottomleft && this.BallCenter().X > wb.PosX && this.BallCenter().Y > wb.PosY)
                    {
                        p1 = new Point(wb.MaxX(), wb.PosY);
                        p2 = new Point(wb.PosX, wb.MaxY());
                        p3 = new Point(wb.PosX, wb.PosY);
                        go = true;
                    }
                    else if (wb.Orientation == WallBlock.enOrientation.bottomright && this.BallCenter().X < wb.MaxX() && this.BallCenter().Y > wb.PosY)
                    {
                        p1 = new Point(wb.PosX, wb.PosY);
                        p2 = new Point(wb.MaxX(), wb.MaxY());
                        p3 = new Point(wb.MaxX(), wb.PosY);
                        go = true;
                    }

                    side1 = Utils.GetDistance(p1, this.BallCenter());
                    side1 = Math.Round(side1, 10);

                    side2 = Helper.Utils.GetDistance(p2, this.BallCenter());
                    side2 = Math.Round(side2, 10);

                    side3 = Helper.Utils.GetDistance(p3, this.BallCenter());
                    side3 = Math.Round(side3, 10);

                    hypotenuse = Helper.Utils.GetDistance(p1, p2);
                    hypotenuse = Math.Round(hypotenuse, 10);

                    // If no orientation branch applied, the box overlap counts as a hit without
                    // the triangle flag, so RespondToTriangle uses the side-rectangle response.
                    if (!go)
                    {
                        _trianglehit = false;
                        return true;
                    }
                    //disregard ball radius becuase we're checking the vertex
                    value = ((side1 + side2) - 1.5);

                    DebugStr = "p1 = " + side1 + " p2 = " + side2 + " distance = " + value + " sl = " + hypotenuse;

                    if (Math.Abs(value) < Math.Abs(hypotenuse))
                    {
                        _trianglehit = true;
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                }
                else
                {
                    // Each branch handles the center lying diagonally past one corner, measuring
                    // to that corner. Example: a distance of 3 is under the radius of 3.5, so it
                    // is a hit. Any other overlapping position counts as a hit straight away.
                    if (this.BallCenter().Y > wb.MaxY() && this.BallCenter().X < wb.PosX)
                    {
                        value = Utils.GetDistance(this.BallCenter(), new Point(wb.PosX, wb.MaxY()));
                    }
                    else if (this.BallCenter().Y < wb.PosY && this.BallCenter().X < wb.PosX)
                    {
                        value = Utils.GetDistance(this.BallCenter(), new Point(wb.PosX, wb.PosY));
                    }
                    else if (this.BallCenter().Y < wb.PosY && this.BallCenter().X > wb.MaxX())
                    {
                        value = Utils.GetDistance(this.BallCenter(), new Point(wb.MaxX(), wb.PosY));
                    }
                    else if (this.BallCenter().Y > wb.MaxY() && this.BallCenter().X > wb.MaxX())
                    {
                        value = Utils.GetDistance(this.BallCenter(), new Point(wb.MaxX(), wb.MaxY()));
                    }
                    else
                    {
                        return true;
                    }

                    if (value < this.Radius)
                    {
                        return true;
                    }

                    return false;
                }
            }
            return false;
        }

        /// <summary>
        /// responds to a collision with a wall block, triangle or not
        /// </summary>
        /// <param name="wb"></param>
        public void RespondToTriangle(WallBlock wb)
        {

            if (_trianglehit)
            {
                // The distance from the last resolve point must be taken before
                // ResolveCollisionTriangle overwrites LastIntersectX and LastIntersectY. Being
                // within one pixel marks a repeat hit in the same spot.
                bool stop = false;
                if(!IsSolveBall) Console.Write("test");
                if (Math.Abs((int)LastIntersectX - (int)this.PosX) <= 1 && Math.Abs((int)LastIntersectY - (int)this.PosY) <= 1) 
                {
                    stop = true;
                }

                this.ResolveCollisionTriangle(wb);

                //lose some speed when entering water
                SpeedX -= (SpeedX / 5);
                // A 20% loss: a SpeedX of 5 becomes 4.
                SpeedY -= (SpeedY / 5);

                //moving too straight - bump the force
                if (stop)
                {
                    SpeedX *= -1;
                }
                double savespeedx = SpeedX;
                double savespeedy = SpeedY;

                // When one speed is more than five times the other, the two are swapped. Example:
                // SpeedX 6 and SpeedY 1 become 1 and 6, turning a shallow path steep.
                if (SpeedX > (SpeedY * 5))
                {
                    SpeedY = SpeedX;
                    SpeedX = savespeedy;
                }
                else if (SpeedY > (SpeedX * 5))
                {
                    SpeedX = SpeedY;
                    SpeedY = savespeedx;
                }

                // Reflects the angle off the hypotenuse. For left, 0 degrees (moving right)
                // becomes 90 (moving down). For right, 180 becomes 90.
                switch (wb.Orientation)
                {
                    case WallBlock.enOrientation.left:
                       MoveAngle = (90 - MoveAngle);
                        break;
                    case WallBlock.enOrientation.right:
                        MoveAngle = (270 - MoveAngle);
                        break;
                    case WallBlock.enOrientation.bottomleft:
                        MoveAngle = (270 - (MoveAngle));
                        break;
                    case WallBlock.enOrientation.bottomright:
                        MoveAngle = (90 - MoveAngle);
                        break;
                }
           }
            else
            {
                // Side rectangles are checked in the order left, right, bottom, top, and only the
                // first match responds. Speed is cut by 20% before resolving.
                if (wb.leftrect.IntersectsWith(this))
                {
                    //lose some speed when entering water
                    SpeedX -= (SpeedX / 5);
                    SpeedY -= (SpeedY / 5);

                    ResolveCollision(wb);
                    // 180 - angle flips the cosine and keeps the sine, reversing horizontal
                    // motion. Example: 30 becomes 150.
                    MoveAngle = 180 - MoveAngle;
                }
                else if (wb.rightrect.IntersectsWith(this))
                {
                    //lose some speed when entering water
                    SpeedX -= (SpeedX / 5);
                    SpeedY -= (SpeedY / 5);

                    ResolveCollision(wb);
                    MoveAngle = 180 - MoveAngle;
                }
                else if (wb.bottomrect.IntersectsWith(this))
                {
                    //lose some speed when entering water
                    SpeedX -= (SpeedX / 5);
                    SpeedY -= (SpeedY / 5);

                    ResolveCollision(wb);
                    // Negating the angle flips the sine and keeps the cosine, reversing vertical
                    // motion. Example: 30 becomes -30.
                    MoveAngle *= -1;
                }
                else if (wb.toprect.IntersectsWith(this))
                {
                    //lose some speed when entering water
                    SpeedX -= (SpeedX / 5);
                    SpeedY -= (SpeedY / 5);

                    ResolveCollision(wb);
                    MoveAngle *= -1;
                }
            }
        }


    }
}
