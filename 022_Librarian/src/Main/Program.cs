using System;
using System.Windows.Forms;
using Seagull.Librarian;

namespace Librarian
{
    internal static class Program
    {
        /// <summary>
        /// Opens the main window on the library the program's settings name (registry value
        /// "Connection String" under Root:Database).
        /// </summary>
        [STAThread]
        private static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.ThreadException += delegate(object sender, System.Threading.ThreadExceptionEventArgs e) { Support.HandleException(e.Exception); };
            Application.Run(new VaultManagerForm(new Vault(), new Workflow()));
        }
    }
}
