/*
 * Opens a topic from the compiled help file kept in a Help folder beside the entry executable,
 * addressing the topic as an HTML page under /Application/ inside that file.
 */
using System.Windows.Forms;
using System.IO;
using System.Windows;
using System.Reflection;


using MsgBox = System.Windows.MessageBox;
using Seagull.BarTender.Print;

namespace PrintStation.Support
{
    class HelpUtility
    {
        public static void ShowHelp(string topic) // TOPIC is the html filename from the /Application/ folder of the help file
        {

            Assembly assem = System.Reflection.Assembly.GetEntryAssembly();
            string path = System.IO.Path.GetDirectoryName(assem.Location);
            string chmPath = System.IO.Path.Combine(path, "Help\\PrintStation.chm");
            // The extension is appended here, so callers pass a bare name, e.g. "Printing" becomes
            // /Application/Printing.html.
            string keyword = string.Format(@"/Application/{0}.html", topic);
            System.Windows.Forms.Help.ShowHelp(null, chmPath, keyword);
        }
    }
}
