/*
 * Starts the history viewer: it reads the reprint switch from the command line, connects the
 * shared database connection, then loads the plug-ins into the viewer window and runs it.
 */
using System;
using System.Windows.Forms;
using Seagull.XpoDataAccess;

namespace Seagull.DataViewer.Host
{
    static class Program
    {
        /// <summary>
        /// Starts the viewer on the system database of the .config; /reprint runs it as the reprint console.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            // Either switch, in any letter case, turns on reprint mode before the form and its
            // plug-ins are created.
            foreach (string arg in args)
                if (arg.Equals("/reprint", StringComparison.OrdinalIgnoreCase) || arg.Equals("--reprint", StringComparison.OrdinalIgnoreCase))
                    GeneralPreferences.RunAsReprintConsole = true;
            Application.EnableVisualStyles();
            try
            {
                // A failed connection only shows a warning and the viewer still opens, so plug-ins
                // must cope with an unconnected instance.
                XpoDatabaseConnection.Instance.ConnectFromConfig();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "History Viewer", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            using (ViewerForm form = new ViewerForm())
            {
                form.LoadPlugins(AppDomain.CurrentDomain.BaseDirectory);
                Application.Run(form);
            }
        }
    }
}
