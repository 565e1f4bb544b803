// Stand-in for the Silverlight 2 runtime, namespaces System.Windows.Browser and .Threading: the page's
// window, whose navigation and script calls are recorded and written out, and the dispatcher.
using System.Collections.Generic;
using System.Threading;

namespace System.Windows.Browser
{
    public class HtmlWindow
    {
        public void Navigate(Uri navigateToUri) { HtmlPage.Record("Navigate: " + navigateToUri.OriginalString); }

        public object Eval(string code)
        {
            HtmlPage.Record("Eval: " + code);
            return null;
        }
    }

    public static class HtmlPage
    {
        public static HtmlWindow Window { get; } = new HtmlWindow();

        /// <summary>What the browser showed, in order.</summary>
        internal static readonly List<string> Output = new List<string>();

        internal static void Record(string line)
        {
            lock (Output) Output.Add(line);
            Console.WriteLine(line);
        }
    }
}

namespace System.Windows.Threading
{
    /// <summary>Runs queued work on the game's thread, at the start of each frame.</summary>
    public class Dispatcher
    {
        internal readonly Queue<Action> Queue = new Queue<Action>();

        public void BeginInvoke(Action a)
        {
            lock (Queue) Queue.Enqueue(a);
        }
    }

    /// <summary>Posts to the dispatcher, so that service replies arrive on the game's thread.</summary>
    internal class DispatcherSynchronizationContext : SynchronizationContext
    {
        public override void Post(SendOrPostCallback d, object state)
        {
            Deployment.Current.Dispatcher.BeginInvoke(delegate { d(state); });
        }

        public override void Send(SendOrPostCallback d, object state) { d(state); }

        public override SynchronizationContext CreateCopy() { return this; }
    }
}
