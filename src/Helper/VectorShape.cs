/*
 * Draws a single shape as a control whose template is XAML text built in the constructor and
 * loaded with XamlReader. The template holds a Path from caller-supplied path data, an Ellipse for
 * circles, or a Rectangle otherwise. OnApplyTemplate looks up the named parts, and only the parts
 * present in the loaded template come back non-null, so each setter null-checks the fields to
 * update whichever shape exists. Position and stacking are written to Canvas attached properties.
 * IntersectsWith compares bounding boxes built from position plus the stored width and height.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Shapes;

namespace Helper
{
    public class VectorShape : Control
    {
        public enum enShape { circle, triangle, rectangle };
        /// <summary>
        /// Set by IntersectsWith(Sprite) on a hit and reset to null on a miss, so it reflects only
        /// the latest check.
        /// </summary>
        public Sprite LastIntersectSprite;

        private Ellipse _vectorellipse;
        public Path _vectorpath;
        public Rectangle _vectorrectangle;
        /// <summary>
        /// Only the path template contains a rotate transform, so this stays null for circles and
        /// rectangles, and Rotate has no effect on them.
        /// </summary>
        private RotateTransform _vectorpathtransform = null;

        private double _StrokeThickness = 1;
        /// <summary>
        /// These defaults match the brushes the constructors set, so the getters report the drawn
        /// colours until a setter changes them.
        /// </summary>
        private Color _StrokeColor = Colors.Black;
        private Color _FillColor = Colors.White;

        private double _posX = 0;
        private double _posY = 0;
        private double _width;
        private double _height;
        private int _zIndex;

        private string _shapeTemplate;
        
        public VectorShape(int width, int height, int left, int top,enShape shape, string pathdata)
        {
            // pathdata is inserted into the attribute text unchanged, so it must be valid path
            // markup with no double quote for XamlReader.Load to succeed.
            _shapeTemplate = "<ControlTemplate xmlns=\"http://schemas.microsoft.com/winfx/2006/xaml/presentation\"" +
            @" xmlns:x=""http://schemas.microsoft.com/winfx/2006/xaml"">" +
 @" <Path Data=""" + pathdata + @""" x:Name=""VectorPath"">" +
 @"  <Path.RenderTransform>" +
 @"      <TransformGroup>" +
 @"          <RotateTransform x:Name=""VectorPathTransform"">" +
 @"          </RotateTransform>" +
 @"      </TransformGroup>" +
 @"  </Path.RenderTransform>" +
@"</Path></ControlTemplate>";

            // Width and height are stored before ApplyTemplate because OnApplyTemplate uses them
            // to centre the rotation. For example, 40 by 20 gives a centre of (20, 10).
            _width = width;
            _height = height;

            Template = (ControlTemplate)XamlReader.Load(_shapeTemplate);
            ApplyTemplate();

            PosX = left;
            PosY = top;

            _vectorpath.Width = width;
            _vectorpath.Height = height;

            _vectorpath.Fill = new SolidColorBrush(Colors.White);
            _vectorpath.Stroke = new SolidColorBrush(Colors.Black);
            // Stretch.Fill scales the path geometry to the given width and height, whatever
            // coordinates the data uses.
            _vectorpath.Stretch = Stretch.Fill;
        }

        public VectorShape(int width, int height, int left, int top, enShape shape)
        {
            // Any shape other than circle, including triangle, gets the Rectangle template.
            if (shape == enShape.circle)
            {
                _shapeTemplate = "<ControlTemplate xmlns=\"http://schemas.microsoft.com/winfx/2006/xaml/presentation\"" +
            @" xmlns:x=""http://schemas.microsoft.com/winfx/2006/xaml"">" +
 @" <Ellipse x:Name=""VectorEllipse"">" +
 @" </Ellipse>" +
@"</ControlTemplate>";
            }
            else
            {
                _shapeTemplate = "<ControlTemplate xmlns=\"http://schemas.microsoft.com/winfx/2006/xaml/presentation\"" +
            @" xmlns:x=""http://schemas.microsoft.com/winfx/2006/xaml"">" +
 @" <Rectangle x:Name=""VectorRectangle"">" +
 @" </Rectangle>" +
@"</ControlTemplate>";

            }
            _width = width;
            _height = height;

            Template = (ControlTemplate)XamlReader.Load(_shapeTemplate);
            ApplyTemplate();

            PosX = left;
            PosY = top;

            if (shape == enShape.circle)
            {
                _vectorellipse.Width = width;
                _vectorellipse.Height = height;

                _vectorellipse.Fill = new SolidColorBrush(Colors.White);
                _vectorellipse.Stroke = new SolidColorBrush(Colors.Black);
            }
            else
            {
                _vectorrectangle.Width = width;
                _vectorrectangle.Height = height;

                _vectorrectangle.Fill = new SolidColorBrush(Colors.White);
                _vectorrectangle.Stroke = new SolidColorBrush(Colors.Black);
            }
        }

        public void setWidth(double value)
        {
            // Zero or negative values are ignored and leave the old size in place. The check goes
            // rectangle, then path, then ellipse, matching whichever part the template produced.
            // The rotation centre set in OnApplyTemplate is not recomputed here.
            if (value <= 0) return;

            _width = value;
            if(_vectorrectangle!=null)
                _vectorrectangle.Width = value;
            else if (_vectorpath != null)
                _vectorpath.Width = value;
            else
                _vectorellipse.Width = value;
        }

        public void setHeight(double value)
        {
            if (value <= 0) return;
            
            _height = value;
            if (_vectorrectangle != null)
                _vectorrectangle.Height = value;
            else if (_vectorpath != null)
                _vectorpath.Height = value;
            else
                _vectorellipse.Height = value;
        }

        public double GetWidth()
        {
            return _width;
        }

        public double GetHeight()
        {
            return _height;
        }

        public double StrokeThickness 
        { 
            get
            {
                return _StrokeThickness;
            }
            set
            {
                _StrokeThickness = value;
                if(_vectorellipse!=null) _vectorellipse.StrokeThickness = value;
                if(_vectorpath!=null) _vectorpath.StrokeThickness = value;
                if(_vectorrectangle!=null) _vectorrectangle.StrokeThickness = value;
            }
        }

        public Color StrokeColor
        {
            get 
            {
                return _StrokeColor;
            }
            set 
            {
                _StrokeColor = value;
                // Each set creates a new SolidColorBrush for every existing shape part.
                if (_vectorellipse != null) _vectorellipse.Stroke = new SolidColorBrush(_StrokeColor);
                if (_vectorpath != null) _vectorpath.Stroke = new SolidColorBrush(_StrokeColor);
                if (_vectorrectangle != null) _vectorrectangle.Stroke = new SolidColorBrush(_StrokeColor);
            }
        }

        public Color FillColor
        {
            get 
            {
                return _FillColor;
            }
            set
            { 
                _FillColor = value;
                if (_vectorellipse != null) _vectorellipse.Fill = new SolidColorBrush(_FillColor);
                if (_vectorpath != null) _vectorpath.Fill = new SolidColorBrush(_FillColor);
                if (_vectorrectangle != null) _vectorrectangle.Fill = new SolidColorBrush(_FillColor);
            }
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            _vectorellipse = (Ellipse)GetTemplateChild("VectorEllipse");
            _vectorpath = (Path)GetTemplateChild("VectorPath");
            _vectorrectangle = (Rectangle)GetTemplateChild("VectorRectangle");
            _vectorpathtransform = (RotateTransform)GetTemplateChild("VectorPathTransform");
            if (_vectorpathtransform != null) _vectorpathtransform.CenterX = _width / 2;
            if (_vectorpathtransform != null) _vectorpathtransform.CenterY = _height / 2;
        }

        public int zIndex
        {
            get
            {
                return _zIndex;
            }
            set
            {
                _zIndex = value;
                SetValue(Canvas.ZIndexProperty, _zIndex);
            }
        }

        public double PosX
        {
            get
            {
                return _posX;
            }
            set
            {
                _posX = value;
                // Canvas.Left and Canvas.Top only position the control when its parent is a
                // Canvas. The getter returns the cached field, so a value set on the attached
                // property elsewhere does not show here.
                SetValue(Canvas.LeftProperty, _posX);
            }
        }

        public double PosY
        {
            get
            {
                return _posY;
            }
            set
            {
                _posY = value;
                SetValue(Canvas.TopProperty, _posY);
            }
        }

        public void Rotate(int angle)
        {
            // The angle accumulates: two calls with 10 leave the path turned 20 degrees.
            if (_vectorpathtransform != null) _vectorpathtransform.Angle = _vectorpathtransform.Angle + angle;
            if (_vectorpathtransform != null) _vectorpathtransform.Transform(new Point(_width, _height));

        }

        public void ResetRotate()
        {
            if (_vectorpathtransform != null) _vectorpathtransform.Angle = 0;
            if (_vectorpathtransform != null) _vectorpathtransform.Transform(new Point(_width, _height));
        }

        public bool IntersectsWith(VectorShape sp)
        {
            // check to see if intersect
            double maxRight1 = this.PosX + _width;
            // The maxRight values are right edges and the maxTop values are bottom edges, each
            // position plus size. An axis counts as hit when either box's far edge lies within the
            // other box's span, edges included. For example, with boxes at x 0-100 and 10-20, 100
            // is outside 10-20 but 20 is inside 0-100, so they overlap horizontally. Both axes
            // must hit.
            double maxRight2 = sp.PosX + sp.GetWidth();
            double maxTop1 = this.PosY + _height;
            double maxTop2 = sp.PosY + sp.GetHeight();

            bool hHit = false;
            bool vHit = false;

            if (maxRight1 >= sp.PosX && maxRight1 <= maxRight2)
            {
                hHit = true;
            }
            if (maxRight2 >= this.PosX && maxRight2 <= maxRight1)
            {
                hHit = true;
            }
            if (maxTop1 >= sp.PosY && maxTop1 <= maxTop2)
            {
                vHit = true;
            }
            if (maxTop2 >= this.PosY && maxTop2 <= maxTop1)
            {
                vHit = true;
            }
            if (hHit && vHit)
            {
                return true;
            }
            return false;
        }

        public bool IntersectsWith(Sprite sp)
        {

            // check to see if intersect
            double maxRight1 = this.PosX + _width;
            // Uses the same box test as the VectorShape overload, with the sprite's GetWidth and
            // GetHeight, and also records the outcome in LastIntersectSprite.
            double maxRight2 = sp.PosX + sp.GetWidth();
            double maxTop1 = this.PosY + _height;
            double maxTop2 = sp.PosY + sp.GetHeight();

            bool hHit = false;
            bool vHit = false;

            if (maxRight1 >= sp.PosX && maxRight1 <= maxRight2)
            {
                hHit = true;
            }
            if (maxRight2 >= this.PosX && maxRight2 <= maxRight1)
            {
                hHit = true;
            }
            if (maxTop1 >= sp.PosY && maxTop1 <= maxTop2)
            {
                vHit = true;
            }
            if (maxTop2 >= this.PosY && maxTop2 <= maxTop1)
            {
                vHit = true;
            }
            if (hHit && vHit)
            {
                LastIntersectSprite = sp;
                return true;
            }
            else
            {
                LastIntersectSprite = null;
            }
            return false;
        }
    }
}
