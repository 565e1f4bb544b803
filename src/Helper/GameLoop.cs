/*
 * Runs a repeating tick with an empty Storyboard as the timer. Each Completed event raises tick
 * and begins the storyboard again until Stop sets the flag.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;

namespace Helper
{
    public class GameLoop
    {

        public delegate void GameLoopTick();
        public event GameLoopTick tick;

        Storyboard timer = new Storyboard();

        private bool stoptimer = false;

        public void Start(int interval)
        {
            stoptimer = false;
            timer.Duration = TimeSpan.FromMilliseconds(interval);
            // Removing the handler before adding it keeps repeated Start calls from attaching it
            // twice, which would raise tick twice per interval.
            timer.Completed -= timer_Completed;
            timer.Completed += timer_Completed;
            timer.Begin();
        }

        public void Stop()
        {
            stoptimer = true;
            timer.Stop();
        }

        void timer_Completed(object sender, EventArgs e)
        {
            // tick runs before the flag check, so a handler that calls Stop prevents the restart.
            tick();
            if (stoptimer) return;
            timer.Begin();

        }

    }
}
