// Stand-in for the Silverlight 2 runtime, namespace System.Windows: the element tree, dependency
// properties, the application object and the few value types that the game calls. Nothing is drawn.
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Markup;
using System.Windows.Media;
using System.Windows.Threading;

namespace System.Windows
{
    public enum Visibility { Visible, Collapsed }
    public enum HorizontalAlignment { Left, Center, Right, Stretch }
    public enum VerticalAlignment { Top, Center, Bottom, Stretch }
    public enum MessageBoxButton { OK, OKCancel }
    public enum MessageBoxResult { None, OK, Cancel }

    public struct Point
    {
        public Point(double x, double y) { X = x; Y = y; }
        public double X { get; set; }
        public double Y { get; set; }
        public static bool operator ==(Point a, Point b) { return a.X == b.X && a.Y == b.Y; }
        public static bool operator !=(Point a, Point b) { return !(a == b); }
        public override bool Equals(object o) { return o is Point && this == (Point)o; }
        public override int GetHashCode() { return X.GetHashCode() ^ Y.GetHashCode(); }
    }

    public struct Rect
    {
        public Rect(double x, double y, double width, double height) { X = x; Y = y; Width = width; Height = height; }
        public double X { get; set; }
        public double Y { get; set; }
        public double Width { get; set; }
        public double Height { get; set; }
    }

    public struct Thickness
    {
        public Thickness(double left, double top, double right, double bottom) { Left = left; Top = top; Right = right; Bottom = bottom; }
        public double Left { get; set; }
        public double Top { get; set; }
        public double Right { get; set; }
        public double Bottom { get; set; }
    }

    public struct CornerRadius
    {
        public CornerRadius(double uniformRadius) { Radius = uniformRadius; }
        internal double Radius;
    }

    public class DependencyProperty
    {
        internal string Name;
        internal Type PropertyType;
        internal object DefaultValue;

        public static DependencyProperty RegisterAttached(string name, Type propertyType, Type ownerType, PropertyMetadata metadata)
        {
            DependencyProperty p = new DependencyProperty();
            p.Name = name;
            p.PropertyType = propertyType;
            p.DefaultValue = metadata != null ? metadata.DefaultValue : (propertyType.IsValueType ? Activator.CreateInstance(propertyType) : null);
            return p;
        }
    }

    public class PropertyMetadata
    {
        public PropertyMetadata(object defaultValue) { DefaultValue = defaultValue; }
        internal object DefaultValue;
    }

    public class DependencyObject
    {
        private readonly Dictionary<DependencyProperty, object> _values = new Dictionary<DependencyProperty, object>();

        public object GetValue(DependencyProperty dp)
        {
            object v;
            return _values.TryGetValue(dp, out v) ? v : dp.DefaultValue;
        }

        public void SetValue(DependencyProperty dp, object value)
        {
            if (value != null && dp.PropertyType.IsValueType && value.GetType() != dp.PropertyType)
                throw new ArgumentException("Value does not fall within the expected range.");
            _values[dp] = value;
        }
    }

    public class RoutedEventArgs : EventArgs { }

    public delegate void RoutedEventHandler(object sender, RoutedEventArgs e);

    public class SizeChangedEventArgs : RoutedEventArgs { }
    public delegate void SizeChangedEventHandler(object sender, SizeChangedEventArgs e);

    public class UIElement : DependencyObject
    {
        public Visibility Visibility { get; set; }
        public double Opacity { get; set; } = 1;
        public Geometry Clip { get; set; }
        public Transform RenderTransform { get; set; }

        public event MouseEventHandler MouseMove;
        public event MouseEventHandler MouseEnter;
        public event MouseEventHandler MouseLeave;
        public event MouseButtonEventHandler MouseLeftButtonDown;
        public event MouseButtonEventHandler MouseLeftButtonUp;
        /// <summary>
        /// KeyDown is never raised by this stub, as only RaiseMouse invokes this class's events.
        /// </summary>
        public event KeyEventHandler KeyDown;

        internal UIElement VisualParent;

        /// <summary>The elements drawn inside this one, in the order they were added.</summary>
        internal virtual IEnumerable<UIElement> VisualChildren() { yield break; }

        internal void RaiseMouse(string name, MouseEventArgs e)
        {
            MouseEventHandler move = name == "MouseMove" ? MouseMove : name == "MouseEnter" ? MouseEnter : name == "MouseLeave" ? MouseLeave : null;
            MouseButtonEventHandler button = name == "MouseLeftButtonDown" ? MouseLeftButtonDown : name == "MouseLeftButtonUp" ? MouseLeftButtonUp : null;
            if (move != null) move(this, e);
            if (button != null) button(this, (MouseButtonEventArgs)e);
        }
    }

    public class FrameworkElement : UIElement
    {
        public string Name { get; set; }
        public double Width { get; set; } = double.NaN;
        public double Height { get; set; } = double.NaN;
        public Thickness Margin { get; set; }
        public HorizontalAlignment HorizontalAlignment { get; set; }
        public VerticalAlignment VerticalAlignment { get; set; }
        public Cursor Cursor { get; set; }
        public object Tag { get; set; }
        public DependencyObject Parent { get { return VisualParent as FrameworkElement; } }

        /// <summary>
        /// Unlike Silverlight, which fills ActualWidth and ActualHeight from a layout pass, this
        /// stub gives Width or Height when set and otherwise MeasureSize. It answers at once and
        /// never stretches an element to its parent.
        /// </summary>
        public double ActualWidth { get { return double.IsNaN(Width) ? MeasureSize().X : Width; } }
        public double ActualHeight { get { return double.IsNaN(Height) ? MeasureSize().Y : Height; } }

        /// <summary>
        /// SizeChanged is never raised by this stub, unlike Silverlight, which raises it when
        /// layout changes an element's size.
        /// </summary>
        public event SizeChangedEventHandler SizeChanged;

        /// <summary>Names given by x:Name in the XAML that this element is the root of.</summary>
        internal Dictionary<string, object> NameScope;

        /// <summary>The size an element takes when Width or Height is not set.</summary>
        internal virtual Point MeasureSize() { return new Point(0, 0); }

        public object FindName(string name)
        {
            for (UIElement e = this; e != null; e = e.VisualParent)
            {
                FrameworkElement fe = e as FrameworkElement;
                if (fe != null && fe.NameScope != null)
                {
                    object found;
                    return fe.NameScope.TryGetValue(name, out found) ? found : null;
                }
            }
            return null;
        }
    }

    /// <summary>A list of child elements that sets each child's parent as it is added.</summary>
    public class PresentationFrameworkCollection<T> : Collection<T>
    {
        private readonly UIElement _owner;

        internal PresentationFrameworkCollection(UIElement owner) { _owner = owner; }

        protected override void InsertItem(int index, T item)
        {
            UIElement child = item as UIElement;
            if (child != null)
            {
                if (child.VisualParent != null) throw new InvalidOperationException("Element is already the child of another element.");
                child.VisualParent = _owner;
            }
            base.InsertItem(index, item);
        }

        protected override void RemoveItem(int index)
        {
            UIElement child = this[index] as UIElement;
            if (child != null) child.VisualParent = null;
            base.RemoveItem(index);
        }

        protected override void ClearItems()
        {
            foreach (T item in this)
            {
                UIElement child = item as UIElement;
                if (child != null) child.VisualParent = null;
            }
            base.ClearItems();
        }

        protected override void SetItem(int index, T item)
        {
            RemoveItem(index);
            InsertItem(index, item);
        }
    }

    public class UIElementCollection : PresentationFrameworkCollection<UIElement>
    {
        internal UIElementCollection(UIElement owner) : base(owner) { }
    }

    public class StartupEventArgs : EventArgs { }
    public delegate void StartupEventHandler(object sender, StartupEventArgs e);

    public class ApplicationUnhandledExceptionEventArgs : EventArgs
    {
        public ApplicationUnhandledExceptionEventArgs(Exception ex, bool handled) { ExceptionObject = ex; Handled = handled; }
        public Exception ExceptionObject { get; set; }
        public bool Handled { get; set; }
    }

    public class Settings
    {
        public int MaxFrameRate { get; set; } = 60;
    }

    public class SilverlightHost
    {
        public Settings Settings { get; } = new Settings();
    }

    public class Application
    {
        public Application() { Current = this; }

        public static Application Current { get; private set; }
        public SilverlightHost Host { get; } = new SilverlightHost();
        public UIElement RootVisual { get; set; }

        public event StartupEventHandler Startup;
        /// <summary>
        /// Exit is never raised by this stub.
        /// </summary>
        public event EventHandler Exit;
        public event EventHandler<ApplicationUnhandledExceptionEventArgs> UnhandledException;

        /// <summary>Builds the component's tree from the .xaml embedded in its assembly, for example
        /// "/BallBounce;component/Page.xaml" reads the resource "Page.xaml".</summary>
        public static void LoadComponent(object component, Uri resourceLocator)
        {
            string path = resourceLocator.OriginalString;
            // Unlike Silverlight, which looks the XAML up in the assembly's compiled resources,
            // this stub takes the text after ";component/" as a manifest resource name. The .xaml
            // must be embedded under that bare name.
            string file = path.Substring(path.IndexOf(";component/", StringComparison.Ordinal) + ";component/".Length);
            using (IO.Stream s = component.GetType().Assembly.GetManifestResourceStream(file))
            {
                if (s == null) throw new ArgumentException("No XAML resource " + path);
                XamlLoader.Load(new IO.StreamReader(s).ReadToEnd(), component);
            }
        }

        internal void RaiseStartup() { if (Startup != null) Startup(this, new StartupEventArgs()); }

        /// <summary>Returns true when a handler marked the exception handled.</summary>
        internal bool RaiseUnhandledException(Exception ex)
        {
            ApplicationUnhandledExceptionEventArgs e = new ApplicationUnhandledExceptionEventArgs(ex, false);
            if (UnhandledException != null) UnhandledException(this, e);
            return e.Handled;
        }

        internal static void Reset() { Current = null; }
    }

    public class Deployment : DependencyObject
    {
        public static Deployment Current { get; internal set; } = new Deployment();
        public Dispatcher Dispatcher { get; } = new Dispatcher();
    }

    public static class MessageBox
    {
        public static MessageBoxResult Show(string messageBoxText, string caption, MessageBoxButton button)
        {
            // Unlike Silverlight, which waits for the user and can return Cancel, this stub only
            // records the text and returns OK at once, whatever the button choice.
            Browser.HtmlPage.Record("MessageBox: " + caption + ": " + messageBoxText);
            return MessageBoxResult.OK;
        }
    }
}
