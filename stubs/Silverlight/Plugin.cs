// Host side of the Silverlight stand-in (not Silverlight API): what the browser plug-in does for an
// application. It starts the Application, runs frames (queued work, timers, sounds, the Rendering
// event), hands the mouse to the element under it and prints the visible tree.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows;
using System.Windows.Browser;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Media.Imaging;
using System.Windows.Shapes;
using System.Windows.Threading;

namespace Silverlight.Hosting
{
    public static class Plugin
    {
        private static readonly List<Storyboard> Storyboards = new List<Storyboard>();
        private static readonly Dictionary<MediaElement, long> Sounds = new Dictionary<MediaElement, long>();
        private static List<UIElement> _hovered = new List<UIElement>();
        private static Point _mouse;
        private static long _frame;

        /// <summary>What the browser showed: navigation, script calls and message boxes.</summary>
        public static List<string> Output
        {
            get { lock (HtmlPage.Output) return HtmlPage.Output.ToList(); }
        }

        public static UIElement Root
        {
            get { return Application.Current == null ? null : Application.Current.RootVisual; }
        }

        /// <summary>Creates the application on this thread, which becomes the game's thread, and
        /// raises Startup.</summary>
        public static Application Start(Func<Application> create)
        {
            Application.Reset();
            CompositionTarget.Reset();
            Deployment.Current = new Deployment();
            Storyboards.Clear();
            Sounds.Clear();
            lock (HtmlPage.Output) HtmlPage.Output.Clear();
            _hovered = new List<UIElement>();
            _frame = 0;
            SynchronizationContext.SetSynchronizationContext(new DispatcherSynchronizationContext());
            Application app = null;
            Guard(delegate { app = create(); app.RaiseStartup(); });
            return app;
        }

        public static void RunFrame()
        {
            _frame++;
            Queue<Action> queue = Deployment.Current.Dispatcher.Queue;
            int count;
            lock (queue) count = queue.Count;
            for (int i = 0; i < count; i++)
            {
                Action work;
                lock (queue) work = queue.Dequeue();
                Guard(work);
            }
            foreach (Storyboard sb in Storyboards.Where(s => DateTime.Now >= s.Due).ToList())
            {
                Storyboards.Remove(sb);
                Guard(sb.Complete);
            }
            // A sound's End runs on the frame after the one in which it was scheduled, whatever
            // the media's length, unlike Silverlight, which plays the media to its end.
            foreach (MediaElement m in Sounds.Where(s => s.Value < _frame).Select(s => s.Key).ToList())
            {
                Sounds.Remove(m);
                Guard(m.End);
            }
            Guard(CompositionTarget.RaiseRendering);
        }

        internal static void Schedule(Storyboard sb) { if (!Storyboards.Contains(sb)) Storyboards.Add(sb); }
        internal static void Unschedule(Storyboard sb) { Storyboards.Remove(sb); }
        internal static void Schedule(MediaElement m) { Sounds[m] = _frame; }
        internal static void Unschedule(MediaElement m) { Sounds.Remove(m); }

        /// <summary>An exception that no code caught goes to Application.UnhandledException; one that
        /// stays unhandled stops the plug-in.</summary>
        private static void Guard(Action a)
        {
            try
            {
                a();
            }
            catch (Exception ex)
            {
                if (Application.Current == null || !Application.Current.RaiseUnhandledException(ex)) throw;
            }
        }

        public static void MouseMove(double x, double y)
        {
            _mouse = new Point(x, y);
            MoveOver(Chain(HitTest(Root, new Point(0, 0))));
        }

        public static void MouseDown(double x, double y)
        {
            if (_mouse != new Point(x, y) || _hovered.Count == 0) MouseMove(x, y);
            Bubble(Chain(HitTest(Root, new Point(0, 0))), "MouseLeftButtonDown");
        }

        public static void MouseUp(double x, double y)
        {
            if (_mouse != new Point(x, y) || _hovered.Count == 0) MouseMove(x, y);
            Bubble(Chain(HitTest(Root, new Point(0, 0))), "MouseLeftButtonUp");
        }

        /// <summary>Moves to the middle of the topmost visible element of that name, presses and
        /// releases there.</summary>
        public static void Click(string name)
        {
            FrameworkElement el = Find(name);
            if (el == null) throw new ArgumentException("No visible element named " + name);
            Point p = AbsolutePosition(el);
            _mouse = new Point(p.X + el.ActualWidth / 2, p.Y + el.ActualHeight / 2);
            List<UIElement> chain = Chain(el);
            MoveOver(chain);
            Bubble(chain, "MouseLeftButtonDown");
            Bubble(chain, "MouseLeftButtonUp");
        }

        public static void Type(string name, string text)
        {
            TextBox box = Find(name) as TextBox;
            if (box == null) throw new ArgumentException("No visible text box named " + name);
            Guard(delegate { box.Text = text; });
        }

        /// <summary>The topmost visible element of that name.</summary>
        public static FrameworkElement Find(string name)
        {
            return Walk(Root).OfType<FrameworkElement>().FirstOrDefault(e => e.Name == name);
        }

        /// <summary>One line an element: type, name, position, size and text, indented by depth;
        /// unnamed shapes, sounds and elements off the page are left out.</summary>
        public static string Dump()
        {
            StringBuilder sb = new StringBuilder();
            Dump(Root, 0, sb);
            return sb.ToString();
        }

        private static void Dump(UIElement e, int depth, StringBuilder sb)
        {
            if (e == null || e.Visibility != Visibility.Visible) return;
            FrameworkElement fe = e as FrameworkElement;
            Point p = AbsolutePosition(e);
            if (p.X < -100) return;
            string text = Text(e);
            bool show = fe != null && (fe.Name != null || text != null || (e is Control && !(e is TextBox)));
            if (show)
            {
                sb.Append(' ', depth * 2).Append(e.GetType().Name);
                if (fe.Name != null) sb.Append(" ").Append(fe.Name);
                sb.Append(string.Format(CultureInfo.InvariantCulture, " @{0:0.#},{1:0.#} {2:0.#}x{3:0.#}", p.X, p.Y, fe.ActualWidth, fe.ActualHeight));
                if (text != null) sb.Append(" \"").Append(text.Replace("\r", "").Replace("\n", "\\n")).Append('"');
                sb.AppendLine();
            }
            foreach (UIElement child in Ordered(e)) Dump(child, show ? depth + 1 : depth, sb);
        }

        private static string Text(UIElement e)
        {
            if (e is TextBlock) return ((TextBlock)e).Text;
            if (e is TextBox) return ((TextBox)e).Text;
            ToggleButton toggle = e as ToggleButton;
            if (toggle != null) return (toggle.IsChecked == true ? "[x] " : "[ ] ") + toggle.Content;
            ContentControl cc = e as ContentControl;
            if (cc != null && cc.Content is string) return (string)cc.Content;
            Image img = e as Image;
            if (img != null && img.Source is BitmapImage) return ((BitmapImage)img.Source).UriSource.OriginalString;
            return null;
        }

        private static void MoveOver(List<UIElement> chain)
        {
            foreach (UIElement old in _hovered.Where(h => !chain.Contains(h)).ToList()) Raise(old, "MouseLeave");
            foreach (UIElement added in chain.Where(c => !_hovered.Contains(c)).ToList()) Raise(added, "MouseEnter");
            _hovered = chain;
            Bubble(chain, "MouseMove");
        }

        private static void Bubble(List<UIElement> chain, string name)
        {
            // The event is raised on every element from the hit one up to the root, each with its
            // own args. Unlike Silverlight routed mouse events, a handler cannot mark it handled
            // to keep it from the parents.
            foreach (UIElement e in chain) Raise(e, name);
        }

        private static void Raise(UIElement e, string name)
        {
            MouseEventArgs args = name.StartsWith("MouseLeftButton") ? new MouseButtonEventArgs() : new MouseEventArgs();
            args.Position = _mouse;
            Guard(delegate { e.RaiseMouse(name, args); });
        }

        private static List<UIElement> Chain(UIElement e)
        {
            List<UIElement> chain = new List<UIElement>();
            for (; e != null; e = e.VisualParent) chain.Add(e);
            return chain;
        }

        /// <summary>Children in drawing order: by Canvas.ZIndex, then in the order added.</summary>
        private static IEnumerable<UIElement> Ordered(UIElement e)
        {
            return e.VisualChildren().ToList().OrderBy(c => (int)c.GetValue(Canvas.ZIndexProperty));
        }

        /// <summary>Visible elements, topmost first.</summary>
        private static IEnumerable<UIElement> Walk(UIElement e)
        {
            if (e == null || e.Visibility != Visibility.Visible) yield break;
            foreach (UIElement child in Ordered(e).Reverse())
            {
                foreach (UIElement d in Walk(child)) yield return d;
            }
            yield return e;
        }

        /// <summary>The topmost visible element under the mouse that takes hits itself: a shape
        /// with a brush, an image with a source, text, a panel or border with a background, or a
        /// control drawn without a template.</summary>
        private static UIElement HitTest(UIElement e, Point origin)
        {
            if (e == null || e.Visibility != Visibility.Visible) return null;
            foreach (UIElement child in Ordered(e).Reverse())
            {
                Point o = Offset(child);
                UIElement hit = HitTest(child, new Point(origin.X + o.X, origin.Y + o.Y));
                if (hit != null) return hit;
            }
            FrameworkElement fe = e as FrameworkElement;
            if (fe == null || !TakesHits(e)) return null;
            // The hit test uses each element's layout box: its Offset sums and its ActualWidth and
            // ActualHeight. RenderTransform and the true outline of an ellipse or path are
            // ignored, unlike Silverlight, which tests the drawn shape.
            return _mouse.X >= origin.X && _mouse.X < origin.X + fe.ActualWidth && _mouse.Y >= origin.Y && _mouse.Y < origin.Y + fe.ActualHeight ? e : null;
        }

        private static bool TakesHits(UIElement e)
        {
            if (e is Shape) return ((Shape)e).Fill != null || ((Shape)e).Stroke != null;
            if (e is Image) return ((Image)e).Source != null;
            if (e is TextBlock) return ((TextBlock)e).Text != "";
            if (e is Panel) return ((Panel)e).Background != null;
            if (e is Border) return ((Border)e).Background != null;
            if (e is UserControl) return false;
            Control c = e as Control;
            return c != null && c.Template == null;
        }

        internal static Point AbsolutePosition(UIElement e)
        {
            double x = 0, y = 0;
            for (; e != null; e = e.VisualParent)
            {
                Point o = Offset(e);
                x += o.X;
                y += o.Y;
            }
            return new Point(x, y);
        }

        /// <summary>Where an element sits in its parent: Canvas.Left/Top in a Canvas, after its
        /// visible siblings in a StackPanel or ListBox, inside the border's edge, plus its margin.</summary>
        private static Point Offset(UIElement e)
        {
            FrameworkElement fe = e as FrameworkElement;
            double x = fe != null ? fe.Margin.Left : 0, y = fe != null ? fe.Margin.Top : 0;
            // Only Canvas, StackPanel, ListBox and Border place children here. In any other
            // parent, a Grid for one, a child sits at its margin alone, and HorizontalAlignment
            // and VerticalAlignment are never applied.
            UIElement parent = e.VisualParent;
            if (parent is Canvas)
            {
                x += (double)e.GetValue(Canvas.LeftProperty);
                y += (double)e.GetValue(Canvas.TopProperty);
            }
            else if (parent is StackPanel || parent is ListBox)
            {
                bool vertical = !(parent is StackPanel) || ((StackPanel)parent).Orientation == Orientation.Vertical;
                foreach (UIElement sibling in parent.VisualChildren())
                {
                    FrameworkElement s = sibling as FrameworkElement;
                    if (sibling == e) break;
                    if (s == null || s.Visibility != Visibility.Visible) continue;
                    if (vertical) y += s.ActualHeight + s.Margin.Top + s.Margin.Bottom;
                    else x += s.ActualWidth + s.Margin.Left + s.Margin.Right;
                }
            }
            else if (parent is Border)
            {
                x += ((Border)parent).BorderThickness.Left;
                y += ((Border)parent).BorderThickness.Top;
            }
            return new Point(x, y);
        }
    }
}
