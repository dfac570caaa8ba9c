namespace Seagull.DataViewer
{
    /// <summary>The product names that the viewer's plug-ins show in their group captions.</summary>
    public static class Support
    {
        public const string ProductNameBarTender = "Label Designer";
        public const string ProductNamePrinterMaestro = "Printer Monitor";
        public const string ProductNameSecurityCenter = "Security Center";

        /// <summary>Gives a tooltip's items their common look (a left indent under the title).</summary>
        public static void CustomizeSuperTip(DevExpress.Utils.SuperToolTip tip)
        {
            if (tip == null)
                return;
            foreach (DevExpress.Utils.BaseToolTipItem item in tip.Items)
            {
                DevExpress.Utils.ToolTipItem text = item as DevExpress.Utils.ToolTipItem;
                if (text != null)
                    text.LeftIndent = 6;
            }
        }

        /// <summary>Opens the help topic of the viewer.</summary>
        public static void ShowNamedHelpTopic(System.Windows.Forms.Form owner, string topicName)
        {
            System.Windows.Forms.Help.ShowHelp(owner, "HistoryViewer.chm", System.Windows.Forms.HelpNavigator.KeywordIndex, topicName);
        }
    }
}

namespace Seagull.BarTender.Update
{
    /// <summary>The suite's product name.</summary>
    public static class Support
    {
        public const string ProductNameBarTenderSuite = "Label Suite";
    }
}

namespace Seagull.DataViewer.Core { internal static class Namespace { } }
namespace Seagull.UIViewerLib { internal static class Namespace { } }


namespace Seagull.BtSystem.IluminatusCommon { internal static class Namespace { } }

namespace Seagull.DataViewer
{
    /// <summary>The viewer's view of the suite's shared preferences (Seagull.BtSystem.UI.GeneralPreferences).</summary>
    public static class GeneralPreferences
    {
        public static event Seagull.BtSystem.UI.DelegateCulture LanguageChanging
        {
            add { Seagull.BtSystem.UI.GeneralPreferences.LanguageChanging += value; }
            remove { Seagull.BtSystem.UI.GeneralPreferences.LanguageChanging -= value; }
        }

        public static bool RunAsReprintConsole
        {
            get { return Seagull.BtSystem.UI.GeneralPreferences.RunAsReprintConsole; }
            set { Seagull.BtSystem.UI.GeneralPreferences.RunAsReprintConsole = value; }
        }
    }
}
