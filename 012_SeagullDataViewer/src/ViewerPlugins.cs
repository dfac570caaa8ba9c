using System.Collections.Generic;
using Seagull.DataViewer.PrinterEvents;
using Seagull.BtSystem.IluminatusCommon;

namespace Seagull.DataViewer
{
    /// <summary>
    /// This class represents all the plugins that we use to build the viewer.  This is what instances each one and loads
    /// it up into a list that can be iterated through.
    /// </summary>
    public class ViewerPlugins : List<IViewerPlugin>, IViewerPlugins
    {
        #region Constructor

        public ViewerPlugins()
            : base (3)
        {
            if (!GeneralPreferences.RunAsReprintConsole)
            {
                base.Add(new MaestroJobs.MaestroJobsPlugin());
                base.Add(new PrinterEventsPlugin());
                base.Add(new InventoryEvents.InventoryEventsPlugin());
            }
        }

        #endregion 
    }
}
