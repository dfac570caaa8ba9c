/*
 * Builds the plugin list with room for one entry: the print job ViewerPlugin normally, or the
 * ReprintPlugin when running as the reprint console.
 */
using Seagull.BtSystem.UI;
using System.Collections.Generic;
using DevExpress.Utils;
using DevExpress.XtraBars;

namespace Seagull.DataViewer
{
    public class ViewerPlugins : List<IViewerPlugin>, IViewerPlugins
    { 
        public ViewerPlugins()
            : base(1)
        {
            if (!GeneralPreferences.RunAsReprintConsole)
            {
                Add(new ViewerPlugin());
            }

            if (GeneralPreferences.RunAsReprintConsole)
            {
                Add(new BarTender.Reprint.ReprintPlugin());
            }
        }
    }
}
