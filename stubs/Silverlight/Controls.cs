// Stand-in for the Silverlight 2 runtime, namespaces System.Windows.Controls and .Primitives: the
// panels and controls that the game's XAML and code use, with their values and events.
using System.Collections.Generic;
using System.IO;
using System.Windows.Controls.Primitives;
using System.Windows.Markup;
using System.Windows.Media;
using System.Xml.Linq;

namespace System.Windows.Controls
{
    public enum Orientation { Vertical, Horizontal }

    public class ControlTemplate : DependencyObject
    {
        internal XElement Root;
    }

    public class Control : FrameworkElement
    {
        private UIElement _templateRoot;
        private Dictionary<string, object> _templateNames;

        public ControlTemplate Template { get; set; }
        public bool IsEnabled { get; set; } = true;
        public Brush Foreground { get; set; }
        public double FontSize { get; set; } = 11;

        public bool ApplyTemplate()
        {
            if (Template == null || _templateRoot != null) return false;
            _templateNames = new Dictionary<string, object>();
            _templateRoot = (UIElement)XamlLoader.Build(Template.Root, null, _templateNames);
            _templateRoot.VisualParent = this;
            OnApplyTemplate();
            return true;
        }

        public virtual void OnApplyTemplate() { }

        protected DependencyObject GetTemplateChild(string childName)
        {
            object found = null;
            if (_templateNames != null) _templateNames.TryGetValue(childName, out found);
            return found as DependencyObject;
        }

        internal override IEnumerable<UIElement> VisualChildren()
        {
            if (_templateRoot != null) yield return _templateRoot;
        }

        internal override Point MeasureSize()
        {
            FrameworkElement root = _templateRoot as FrameworkElement;
            return root != null ? new Point(root.ActualWidth, root.ActualHeight) : new Point(0, 0);
        }
    }

    public class ContentControl : Control
    {
        private object _content;

        public object Content
        {
            get { return _content; }
            set
            {
                UIElement old = _content as UIElement;
                if (old != null) old.VisualParent = null;
                _content = value;
                UIElement child = value as UIElement;
                if (child != null) child.VisualParent = this;
            }
        }

        internal override IEnumerable<UIElement> VisualChildren()
        {
            UIElement child = _content as UIElement;
            if (child != null) yield return child;
        }

        internal override Point MeasureSize()
        {
            FrameworkElement child = _content as FrameworkElement;
            if (child != null) return new Point(child.ActualWidth, child.ActualHeight);
            return TextBlock.Measure(_content as string, FontSize, 16);
        }
    }

    public class UserControl : Control
    {
        private UIElement _content;

        public UIElement Content
        {
            get { return _content; }
            set
            {
                if (_content != null) _content.VisualParent = null;
                _content = value;
                if (value != null) value.VisualParent = this;
            }
        }

        internal override IEnumerable<UIElement> VisualChildren()
        {
            if (_content != null) yield return _content;
        }

        internal override Point MeasureSize()
        {
            FrameworkElement child = _content as FrameworkElement;
            return child != null ? new Point(child.ActualWidth, child.ActualHeight) : new Point(0, 0);
        }
    }

    public class Panel : FrameworkElement
    {
        public Panel() { Children = new UIElementCollection(this); }
        public UIElementCollection Children { get; private set; }
        public Brush Background { get; set; }

        internal override IEnumerable<UIElement> VisualChildren() { return Children; }
    }

    public class Canvas : Panel
    {
        /// <summary>
        /// Unlike Silverlight's Canvas, there are no static GetLeft/SetLeft-style helpers, so these
        /// values are read and written only through GetValue and SetValue.
        /// </summary>
        public static readonly DependencyProperty LeftProperty = DependencyProperty.RegisterAttached("Left", typeof(double), typeof(Canvas), new PropertyMetadata(0.0));
        public static readonly DependencyProperty TopProperty = DependencyProperty.RegisterAttached("Top", typeof(double), typeof(Canvas), new PropertyMetadata(0.0));
        public static readonly DependencyProperty ZIndexProperty = DependencyProperty.RegisterAttached("ZIndex", typeof(int), typeof(Canvas), new PropertyMetadata(0));
    }

    public class StackPanel : Panel
    {
        public Orientation Orientation { get; set; }

        internal override Point MeasureSize()
        {
            double w = 0, h = 0;
            foreach (UIElement c in Children)
            {
                FrameworkElement fe = c as FrameworkElement;
                if (fe == null || fe.Visibility != Visibility.Visible) continue;
                double cw = fe.ActualWidth + fe.Margin.Left + fe.Margin.Right;
                double ch = fe.ActualHeight + fe.Margin.Top + fe.Margin.Bottom;
                if (Orientation == Orientation.Vertical) { w = Math.Max(w, cw); h += ch; }
                else { w += cw; h = Math.Max(h, ch); }
            }
            return new Point(w, h);
        }
    }

    public class Border : FrameworkElement
    {
        private UIElement _child;

        public UIElement Child
        {
            get { return _child; }
            set
            {
                if (_child != null) _child.VisualParent = null;
                _child = value;
                if (value != null) value.VisualParent = this;
            }
        }
        public Brush BorderBrush { get; set; }
        public Thickness BorderThickness { get; set; }
        public CornerRadius CornerRadius { get; set; }
        public Brush Background { get; set; }

        internal override IEnumerable<UIElement> VisualChildren()
        {
            if (_child != null) yield return _child;
        }

        internal override Point MeasureSize()
        {
            FrameworkElement child = _child as FrameworkElement;
            if (child == null) return new Point(0, 0);
            return new Point(child.ActualWidth + child.Margin.Left + child.Margin.Right + BorderThickness.Left + BorderThickness.Right,
                             child.ActualHeight + child.Margin.Top + child.Margin.Bottom + BorderThickness.Top + BorderThickness.Bottom);
        }
    }

    /// <summary>
    /// Text, Foreground and the font values are plain properties here, not dependency properties as
    /// in Silverlight, so SetValue cannot reach them.
    /// </summary>
    public class TextBlock : FrameworkElement
    {
        public string Text { get; set; } = "";
        public Brush Foreground { get; set; }
        public double FontSize { get; set; } = 11;
        public FontWeight FontWeight { get; set; }
        public TextWrapping TextWrapping { get; set; }

        /// <summary>A rough text size: no fonts are loaded, so each character counts as 0.55 em.</summary>
        internal static Point Measure(string text, double fontSize, double extraWidth)
        {
            if (string.IsNullOrEmpty(text)) return new Point(0, 0);
            string[] lines = text.Replace("\r\n", "\n").Split('\n');
            int longest = 0;
            foreach (string line in lines) longest = Math.Max(longest, line.Length);
            return new Point(longest * fontSize * 0.55 + extraWidth, lines.Length * fontSize * 1.3);
        }

        internal override Point MeasureSize() { return Measure(Text, FontSize, 0); }
    }

    public class Image : FrameworkElement
    {
        public ImageSource Source { get; set; }

        internal override Point MeasureSize()
        {
            Media.Imaging.BitmapImage bitmap = Source as Media.Imaging.BitmapImage;
            return bitmap != null ? new Point(bitmap.PixelWidth, bitmap.PixelHeight) : new Point(0, 0);
        }
    }

    public class TextChangedEventArgs : RoutedEventArgs { }
    public delegate void TextChangedEventHandler(object sender, TextChangedEventArgs e);

    public class TextBox : Control
    {
        private string _text = "";

        public string Text
        {
            get { return _text; }
            set
            {
                if (_text == value) return;
                _text = value ?? "";
                if (TextChanged != null) TextChanged(this, new TextChangedEventArgs());
            }
        }

        public event TextChangedEventHandler TextChanged;

        internal override Point MeasureSize() { return new Point(TextBlock.Measure("MMMMMMMMMM", FontSize, 8).X, FontSize * 1.3 + 8); }
    }

    public class Button : ButtonBase { }

    public class CheckBox : ToggleButton { }

    public class RadioButton : ToggleButton
    {
        public string GroupName { get; set; }

        /// <summary>
        /// Only RadioButtons in the same Panel are unchecked. In Silverlight a named GroupName
        /// spans the whole visual tree, not just siblings.
        /// </summary>
        internal override void OnClick()
        {
            IsChecked = true;
            Panel panel = VisualParent as Panel;
            if (panel != null)
            {
                foreach (UIElement sibling in panel.Children)
                {
                    RadioButton other = sibling as RadioButton;
                    if (other != null && other != this && other.GroupName == GroupName) other.IsChecked = false;
                }
            }
            RaiseClick();
        }
    }

    /// <summary>
    /// Unlike Silverlight's, these args carry no AddedItems or RemovedItems.
    /// </summary>
    public class SelectionChangedEventArgs : RoutedEventArgs { }
    public delegate void SelectionChangedEventHandler(object sender, SelectionChangedEventArgs e);

    public class ItemCollection : PresentationFrameworkCollection<object>
    {
        internal ItemCollection(UIElement owner) : base(owner) { }
    }

    public class ListBox : Control
    {
        private object _selectedItem;

        public ListBox() { Items = new ItemCollection(this); }

        public ItemCollection Items { get; private set; }

        public object SelectedItem
        {
            get { return _selectedItem; }
            set
            {
                if (_selectedItem == value) return;
                _selectedItem = value;
                if (SelectionChanged != null) SelectionChanged(this, new SelectionChangedEventArgs());
            }
        }

        public event SelectionChangedEventHandler SelectionChanged;

        /// <summary>
        /// Items that are not UIElements are not wrapped in ListBoxItem containers as in
        /// Silverlight, so they are never shown.
        /// </summary>
        internal override IEnumerable<UIElement> VisualChildren()
        {
            foreach (object item in Items)
            {
                if (item is UIElement) yield return (UIElement)item;
            }
        }
    }

    public class ListBoxItem : ContentControl
    {
        /// <summary>
        /// Selection happens when the left button is released. Silverlight's ListBoxItem selects
        /// when it is pressed.
        /// </summary>
        public ListBoxItem() { MouseLeftButtonUp += delegate { ((ListBox)VisualParent).SelectedItem = this; }; }
    }

    public class MediaElement : FrameworkElement
    {
        /// <summary>
        /// Setting Source loads nothing and never starts playback, despite AutoPlay, unlike
        /// Silverlight, which plays once the media opens.
        /// </summary>
        public Uri Source { get; set; }
        public bool AutoPlay { get; set; } = true;
        public TimeSpan Position { get; set; }
        /// <summary>Playing from Play until MediaEnded or Stop.</summary>
        public MediaElementState CurrentState { get; private set; }

        public event RoutedEventHandler MediaEnded;

        /// <summary>
        /// The stream is only checked for null and is otherwise ignored, so nothing is decoded.
        /// </summary>
        public void SetSource(Stream stream)
        {
            if (stream == null) throw new ArgumentNullException("stream");
        }

        /// <summary>The sounds are silent placeholders, so each one ends on the next frame.</summary>
        public void Play()
        {
            CurrentState = MediaElementState.Playing;
            global::Silverlight.Hosting.Plugin.Schedule(this);
        }

        public void Stop()
        {
            CurrentState = MediaElementState.Stopped;
            Position = TimeSpan.Zero;
            global::Silverlight.Hosting.Plugin.Unschedule(this);
        }

        internal void End()
        {
            CurrentState = MediaElementState.Stopped;
            if (MediaEnded != null) MediaEnded(this, new RoutedEventArgs());
        }
    }
}

namespace System.Windows.Media
{
    /// <summary>
    /// Silverlight's enum also has Opening, Buffering, Paused and further states; only Playing and
    /// Stopped are ever set here.
    /// </summary>
    public enum MediaElementState { Closed, Playing, Stopped }
}

namespace System.Windows.Controls.Primitives
{
    public class ButtonBase : ContentControl
    {
        private bool _pressed;

        public ButtonBase()
        {
            MouseLeftButtonDown += delegate { _pressed = true; };
            MouseLeftButtonUp += delegate
            {
                if (!_pressed || !IsEnabled) return;
                _pressed = false;
                OnClick();
            };
        }

        public event RoutedEventHandler Click;

        internal virtual void OnClick() { RaiseClick(); }

        internal void RaiseClick()
        {
            if (Click != null) Click(this, new RoutedEventArgs());
        }
    }

    public class ToggleButton : ButtonBase
    {
        private bool? _isChecked = false;

        public bool? IsChecked
        {
            get { return _isChecked; }
            set
            {
                if (_isChecked == value) return;
                _isChecked = value;
                if (value == true && Checked != null) Checked(this, new RoutedEventArgs());
                if (value == false && Unchecked != null) Unchecked(this, new RoutedEventArgs());
            }
        }

        public event RoutedEventHandler Checked;
        public event RoutedEventHandler Unchecked;

        internal override void OnClick()
        {
            // There is no IsThreeState. False and null both become true, and setting null raises
            // nothing, where Silverlight raises Indeterminate.
            IsChecked = IsChecked != true;
            RaiseClick();
        }
    }
}
