// Stand-in for the Silverlight 2 runtime, namespaces System.Windows.Media (.Animation, .Imaging) and
// System.Windows.Shapes: colours, brushes, transforms, shapes, the frame event and storyboard timers.
// Values are kept; nothing is drawn.
using System.Collections.Generic;
using System.IO;
using System.Windows.Media.Imaging;

namespace System.Windows
{
    public enum FontWeight { Normal, Bold }
    public enum TextWrapping { NoWrap, Wrap }
}

namespace System.Windows.Media
{
    public enum Stretch { None, Fill, Uniform, UniformToFill }

    public struct Color
    {
        public byte A, R, G, B;

        public static Color FromArgb(byte a, byte r, byte g, byte b)
        {
            Color c = new Color();
            c.A = a; c.R = r; c.G = g; c.B = b;
            return c;
        }
    }

    public static class Colors
    {
        public static Color Black { get { return Color.FromArgb(255, 0, 0, 0); } }
        public static Color White { get { return Color.FromArgb(255, 255, 255, 255); } }
        public static Color Red { get { return Color.FromArgb(255, 255, 0, 0); } }
        public static Color Yellow { get { return Color.FromArgb(255, 255, 255, 0); } }
        public static Color Transparent { get { return Color.FromArgb(0, 255, 255, 255); } }
    }

    public class Brush : DependencyObject { }

    public class SolidColorBrush : Brush
    {
        public SolidColorBrush(Color color) { Color = color; }
        public Color Color { get; set; }
    }

    public class ImageBrush : Brush
    {
        public ImageSource ImageSource { get; set; }
        public Stretch Stretch { get; set; }
    }

    public class ImageSource : DependencyObject { }

    public class Geometry : DependencyObject { }

    /// <summary>Path markup such as "M34,156 L34,190", kept as it is given.</summary>
    internal class PathMarkupGeometry : Geometry
    {
        internal string Markup;
    }

    public class RectangleGeometry : Geometry
    {
        public Rect Rect { get; set; }
    }

    public class Transform : DependencyObject { }

    public class RotateTransform : Transform
    {
        public double Angle { get; set; }
        public double CenterX { get; set; }
        public double CenterY { get; set; }

        public Point Transform(Point point)
        {
            double r = Angle * Math.PI / 180, dx = point.X - CenterX, dy = point.Y - CenterY;
            return new Point(CenterX + dx * Math.Cos(r) - dy * Math.Sin(r), CenterY + dx * Math.Sin(r) + dy * Math.Cos(r));
        }
    }

    public class ScaleTransform : Transform
    {
        public double ScaleX { get; set; } = 1;
        public double ScaleY { get; set; } = 1;
        public double CenterX { get; set; }
        public double CenterY { get; set; }
    }

    public class TransformGroup : Transform
    {
        public List<Transform> Children { get; } = new List<Transform>();
    }

    public static class CompositionTarget
    {
        public static event EventHandler Rendering;

        internal static void RaiseRendering()
        {
            if (Rendering != null) Rendering(null, EventArgs.Empty);
        }

        internal static void Reset() { Rendering = null; }
    }
}

namespace System.Windows.Media.Imaging
{
    /// <summary>An image file of the application, relative to its folder; its pixel size is read
    /// from the PNG header, and a missing file has no size.</summary>
    public class BitmapImage : ImageSource
    {
        private static readonly Dictionary<string, int[]> Sizes = new Dictionary<string, int[]>();

        /// <summary>
        /// Unlike Silverlight, which learns the pixel size only once the image has been downloaded
        /// and decoded, this stub reads it at once from the file beside the running program. It
        /// keeps the result per full path for the life of the process. A missing file gives 0 by 0
        /// and raises no error.
        /// </summary>
        public BitmapImage(Uri uriSource)
        {
            UriSource = uriSource;
            string path = Path.Combine(AppContext.BaseDirectory, uriSource.OriginalString);
            int[] size;
            lock (Sizes)
            {
                if (!Sizes.TryGetValue(path, out size))
                {
                    size = new int[2];
                    if (File.Exists(path))
                    {
                        byte[] header = new byte[24];
                        using (FileStream f = File.OpenRead(path)) f.ReadExactly(header, 0, 24);
                        // Width and height are the big-endian 32-bit numbers at bytes 16 to 19 and
                        // 20 to 23, where the PNG standard puts the IHDR chunk's width and height.
                        size[0] = (header[16] << 24) | (header[17] << 16) | (header[18] << 8) | header[19];
                        size[1] = (header[20] << 24) | (header[21] << 16) | (header[22] << 8) | header[23];
                    }
                    Sizes[path] = size;
                }
            }
            PixelWidth = size[0];
            PixelHeight = size[1];
        }

        public Uri UriSource { get; private set; }
        public int PixelWidth { get; private set; }
        public int PixelHeight { get; private set; }
    }
}

namespace System.Windows.Media.Animation
{
    public struct Duration
    {
        internal TimeSpan TimeSpan;
        public static implicit operator Duration(TimeSpan timeSpan) { Duration d; d.TimeSpan = timeSpan; return d; }
    }

    /// <summary>A storyboard with no children: Completed is raised on the first frame after its
    /// Duration has passed since Begin.</summary>
    public class Storyboard : DependencyObject
    {
        internal DateTime Due;

        public Duration Duration { get; set; }
        public event EventHandler Completed;

        public void Begin()
        {
            Due = DateTime.Now + Duration.TimeSpan;
            global::Silverlight.Hosting.Plugin.Schedule(this);
        }

        public void Stop() { global::Silverlight.Hosting.Plugin.Unschedule(this); }

        internal void Complete()
        {
            if (Completed != null) Completed(this, EventArgs.Empty);
        }
    }
}

namespace System.Windows.Shapes
{
    using System.Windows.Media;

    public class Shape : FrameworkElement
    {
        public Brush Fill { get; set; }
        public Brush Stroke { get; set; }
        public double StrokeThickness { get; set; } = 1;
        public Stretch Stretch { get; set; }
    }

    public class Rectangle : Shape { }

    public class Ellipse : Shape { }

    public class Path : Shape
    {
        public Geometry Data { get; set; }
    }

    public class Line : Shape
    {
        public double X1 { get; set; }
        public double Y1 { get; set; }
        public double X2 { get; set; }
        public double Y2 { get; set; }
    }
}
