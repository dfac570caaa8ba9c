namespace Seagull.DataViewer
{
    /// <summary>The product names that the viewer's plug-ins show in their group captions.</summary>
    public static class Support
    {
        public const string ProductNameBarTender = "Label Designer";
        public const string ProductNamePrinterMaestro = "Printer Monitor";
        public const string ProductNameSecurityCenter = "Security Center";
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
        public static bool RunAsReprintConsole
        {
            get { return Seagull.BtSystem.UI.GeneralPreferences.RunAsReprintConsole; }
            set { Seagull.BtSystem.UI.GeneralPreferences.RunAsReprintConsole = value; }
        }
    }
}
