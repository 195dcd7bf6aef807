using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;

namespace Helper {
    /// <summary>
    /// Class to create a simple game loop 
    /// </summary>
    public class GameLoop {

        /// <summary>
        /// The GameLoopTick delegate
        /// </summary>
        public delegate void GameLoopTick();

        /// <summary>
        /// Event to call with the GameLoopTick delegate when the interval is passed
        /// with the Start(int interval) fucntion
        /// </summary>
        public event GameLoopTick tick;

        /// <summary>
        /// instance of the timer to do the ticks
        /// </summary>
        private Storyboard timer = new Storyboard();

        /// <summary>
        /// when set to true the game loop will stop in the next tick
        /// </summary>
        private bool stoptimer = false;

        /// <summary>
        /// Start the Gameloop with a short interval, in this interval the GameLoopTick delegate will be called once
        /// </summary>
        /// <param name="interval">a time in milliseconds</param>
        public void Start(int interval) {
            stoptimer = false;
            // Each interval is one run of an empty storyboard, restarted from Completed, so the
            // real period is the interval plus the time the tick handlers take.
            timer.Duration = TimeSpan.FromMilliseconds(interval);
            // Removing before adding keeps exactly one Completed handler when Start is called more
            // than once.
            timer.Completed -= new EventHandler(timer_Completed);
            timer.Completed += new EventHandler(timer_Completed);
            timer.Begin();
        }

        /// <summary>
        /// Stop the game loop
        /// </summary>
        public void Stop() {
            stoptimer = true;
            timer.Stop();
        }

        private void timer_Completed(object sender, EventArgs e) {
            // tick is invoked without a null check, so a handler must be attached before the first
            // interval ends.
            tick();
            // Checked after the tick, so calling Stop from inside a handler still ends the loop
            // once that tick is done.
            if (stoptimer) return;
            timer.Begin();
        }
    }
}
