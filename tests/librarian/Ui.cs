using System;
using System.Diagnostics;
using System.Threading;
using System.Windows.Forms;

namespace Seagull.Tests.Librarian
{
    /// <summary>
    /// Runs a dialog on an STA thread and acts on the window once it shows (optionally saving a
    /// screenshot of the display when LIBRARIAN_SHOTS names a folder).
    /// </summary>
    internal static class Ui
    {
        public static void RunSta(Action action)
        {
            Exception error = null;
            Thread thread = new Thread(() =>
            {
                try { action(); }
                catch (Exception ex) { error = ex; }
            });
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            if (!thread.Join(TimeSpan.FromSeconds(90)))
                throw new TimeoutException("dialog did not close");
            if (error != null)
                throw new Exception("UI thread failed", error);
        }

        /// <summary>
        /// Calls act with the first open form of type T once it is visible.
        /// </summary>
        public static void WhenShown<T>(string shot, Action<T> act) where T : Form
        {
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
            timer.Interval = 300;
            int ticks = 0;
            timer.Tick += delegate
            {
                foreach (Form form in Application.OpenForms)
                {
                    T found = form as T;
                    if (found != null && found.Visible && ++ticks > 3)
                    {
                        timer.Stop();
                        Screenshot(shot);
                        act(found);
                        return;
                    }
                }
            };
            timer.Start();
        }

        public static void Screenshot(string name)
        {
            string folder = Environment.GetEnvironmentVariable("LIBRARIAN_SHOTS");
            if (string.IsNullOrEmpty(folder) || name == null)
                return;
            Application.DoEvents();
            using (Process p = Process.Start("import", "-window root " + System.IO.Path.Combine(folder, name + ".png")))
                p.WaitForExit();
        }
    }
}
