/*
 * An image control placed on a Canvas that callers can move, rotate, scale and test for overlap.
 * The constructor loads a control template holding one Image with a rotate and a scale transform,
 * applies it so OnApplyTemplate can grab those parts, then sets the picture and position. PosX,
 * PosY and zIndex keep their own copies and push each change into the Canvas attached properties,
 * while the stored width and height drive both the transform centres and the bounding-box overlap
 * tests.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace Helper
{
    public class Sprite : Control
    {
        public Sprite LastIntersectSprite;

        private Image _spriteImage;
        private RotateTransform _rotateTransform;
        private ScaleTransform _scaleTransform;
        private int _width;
        private int _height;
        private int _zIndex;
        private double _posX = 0;
        private double _posY = 0;
        private double _Opacity = 1;
        private string _spriteTemplate = "<ControlTemplate xmlns=\"http://schemas.microsoft.com/winfx/2006/xaml/presentation\"                  xmlns:x=\"http://schemas.microsoft.com/winfx/2006/xaml\"><Image x:Name=\"SpriteImage\">   <Image.RenderTransform>      <TransformGroup>      <RotateTransform x:Name=\"ImageTransform\">      </RotateTransform>      <ScaleTransform x:Name=\"ImageTransform_Scale\">      </ScaleTransform>      </TransformGroup>   </Image.RenderTransform></Image></ControlTemplate>";

        /// <summary>
        /// Order matters: width and height are stored before ApplyTemplate because OnApplyTemplate
        /// centres the transforms on them, and SetImage needs the _spriteImage that OnApplyTemplate
        /// fills.
        /// </summary>
        public Sprite(int width, int height, int left, int top, string image)
        {
            _width = width;
            _height = height;

            Template = (ControlTemplate)XamlReader.Load(_spriteTemplate);
            ApplyTemplate();

            SetImage(image);

            PosX = left;
            PosY = top;
        }

        /// <summary>
        /// Only the stored size changes; the transform centres set in OnApplyTemplate stay where
        /// they were, while IntersectsWith uses the new size at once.
        /// </summary>
        public void setWidth(int value)
        {
            _width = value;
        }

        public void setHeight(int value)
        {
            _height = value;
        }

        public int GetWidth()
        {
            return _width;
        }

        public int GetHeight()
        {
            return _height;
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            _spriteImage = (Image)GetTemplateChild("SpriteImage");
            _rotateTransform = (RotateTransform)GetTemplateChild("ImageTransform");
            _scaleTransform = (ScaleTransform)GetTemplateChild("ImageTransform_Scale");

            // Integer division: a width of 101 puts the centre at 50.
            _rotateTransform.CenterX = _width / 2;
            _rotateTransform.CenterY = _height / 2;
            _scaleTransform.CenterX = _width / 2;
            _scaleTransform.CenterY = _height / 2;
        }

        public void SetImage(string resource)
        {
            Uri uri = new Uri(resource, UriKind.Relative);
            ImageSource source = new BitmapImage(uri);

            _spriteImage.Source = source;
        }

        /// <summary>
        /// Hides the base Opacity and applies the value to the inner image, leaving the control's
        /// own Opacity untouched.
        /// </summary>
        public new double Opacity
        {
            get
            {
                return _Opacity;
            }
            set
            {
                _Opacity = value;
                _spriteImage.Opacity = value;
            }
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

        public void TRotate(double angle)
        {
            _rotateTransform.Angle = angle;
            _rotateTransform.Transform(new Point(_width, _height));
        }

        /// <summary>
        /// Adds to the current angle, so two calls of 10 turn it by 20, whereas TRotate sets the
        /// angle outright.
        /// </summary>
        public void Rotate(int angle)
        {
            _rotateTransform.Angle += angle;
            _rotateTransform.Transform(new Point(_width, _height));
        }

        public void ResetRotate()
        {
            _rotateTransform.Angle = 0;
            _rotateTransform.Transform(new Point(_width, _height));
        }

        public bool IntersectsWith(VectorShape sp)
        {
            double right = PosX + _width;
            double otherRight = sp.PosX + sp.GetWidth();
            double bottom = PosY + _height;
            double otherBottom = sp.PosY + sp.GetHeight();

            // Two spans overlap when either right edge lies within the other span, and edges that
            // only touch count. Example: this at X 0 width 10 and the other at X 5 width 10 give
            // right 10 within 5 to 15, so overlapX is true.
            bool overlapX = (right >= sp.PosX && right <= otherRight) || (otherRight >= PosX && otherRight <= right);
            bool overlapY = (bottom >= sp.PosY && bottom <= otherBottom) || (otherBottom >= PosY && otherBottom <= bottom);

            return overlapX && overlapY;
        }

        public bool IntersectsWith(Sprite sp)
        {
            double right = PosX + _width;
            double otherRight = sp.PosX + sp.GetWidth();
            double bottom = PosY + _height;
            double otherBottom = sp.PosY + sp.GetHeight();

            bool overlapX = (right >= sp.PosX && right <= otherRight) || (otherRight >= PosX && otherRight <= right);
            bool overlapY = (bottom >= sp.PosY && bottom <= otherBottom) || (otherBottom >= PosY && otherBottom <= bottom);

            // Unlike the VectorShape overload, this one records the hit sprite in
            // LastIntersectSprite and clears it to null on a miss.
            if (overlapX && overlapY)
            {
                LastIntersectSprite = sp;
                return true;
            }

            LastIntersectSprite = null;
            return false;
        }

        /// <summary>
        /// Sets absolute factors about the centre, so a negative value mirrors the image along that
        /// axis.
        /// </summary>
        public void Scale(double scalex, double scaley)
        {
            _scaleTransform.ScaleX = scalex;
            _scaleTransform.ScaleY = scaley;
        }
    }
}
