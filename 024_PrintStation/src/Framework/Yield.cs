/*
 * Blocks the caller for about the given time while still letting the dispatcher run queued work,
 * by pushing nested frames that each end on a one-shot timer.
 */
using System;
using System.Diagnostics;
using System.Windows.Threading;

namespace Seagull.Framework.UI.Wpf
{
    /// <summary>Waits while the UI thread's dispatcher keeps handling its work.</summary>
    public static class Yield
    {
        public static void Wait(int milliseconds)
        {
            Stopwatch watch = Stopwatch.StartNew();
            while (watch.ElapsedMilliseconds < milliseconds)
            {
                DispatcherFrame frame = new DispatcherFrame();
                // Slices last at most 50 ms: a 120 ms wait runs about 50, 50, then 20.
                DispatcherTimer timer = new DispatcherTimer { Interval = TimeSpan.FromMilliseconds(Math.Min(50, Math.Max(1, milliseconds - watch.ElapsedMilliseconds))) };
                timer.Tick += (s, e) => { timer.Stop(); frame.Continue = false; };
                timer.Start();
                Dispatcher.PushFrame(frame);
            }
        }
    }
}
