namespace SupportCollector
{
    using System;
    using System.Windows.Forms;

    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main()
        {
            // Both settings must be applied before the first form is created, or the call throws.
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            var wizard = new SupportCollectorWizardForm();
            Application.Run( wizard );
        }
    }
}
