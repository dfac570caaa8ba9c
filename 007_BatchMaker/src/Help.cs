namespace BatchMaker
{
    using System.IO;
    using System.Windows.Forms;

    /// <summary>Opens the program's help file (BatchMaker.chm beside the program), when it is installed.</summary>
    internal static class Help
    {
        public static void ShowHelp(Control parent)
        {
            string helpFile = Path.Combine(Application.StartupPath, "BatchMaker.chm");
            if (File.Exists(helpFile))
                System.Windows.Forms.Help.ShowHelp(parent, helpFile);
        }
    }
}
