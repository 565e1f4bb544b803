// Stand-in for the Silverlight 2 runtime, namespace System.Windows.Input: cursors and the mouse and
// key event arguments that the host hands to the elements.
using Silverlight.Hosting;

namespace System.Windows.Input
{
    public sealed class Cursor
    {
        internal Cursor(string name) { Name = name; }
        internal string Name;
        public override string ToString() { return Name; }
    }

    public static class Cursors
    {
        public static Cursor Arrow { get; } = new Cursor("Arrow");
        public static Cursor Hand { get; } = new Cursor("Hand");
        public static Cursor None { get; } = new Cursor("None");
        public static Cursor SizeNS { get; } = new Cursor("SizeNS");
        public static Cursor SizeWE { get; } = new Cursor("SizeWE");
    }

    public class MouseEventArgs : RoutedEventArgs
    {
        internal Point Position;

        /// <summary>The mouse point relative to the element, or to the page when it is null.</summary>
        public Point GetPosition(UIElement relativeTo)
        {
            Point origin = relativeTo == null ? new Point(0, 0) : Plugin.AbsolutePosition(relativeTo);
            return new Point(Position.X - origin.X, Position.Y - origin.Y);
        }
    }

    public class MouseButtonEventArgs : MouseEventArgs { }

    public class KeyEventArgs : RoutedEventArgs { }

    public delegate void MouseEventHandler(object sender, MouseEventArgs e);
    public delegate void MouseButtonEventHandler(object sender, MouseButtonEventArgs e);
    public delegate void KeyEventHandler(object sender, KeyEventArgs e);
}

namespace System.Windows.Ink
{
    // Named in the game's using lines only.
    internal class StrokeCollection { }
}

namespace System.Windows.Documents
{
    // Named in the game's using lines only.
    internal class Run { }
}
