/*
 * Defines print-job filter kinds, with zero meaning None, and a plugin interface that adds a
 * settable current filter to viewer, localization and search contracts.
 */
namespace Seagull.DataViewer
{
    public enum FilterTypes
    {
        None = 0,
        All,
        Cancelled,
        WithError,
        ByPrinter,
        ByComputer,
        ByLabelFormat,
        ThisComputer,
        Custom
    }

    public interface IPrintJobPlugin : IViewerPlugin, Seagull.BtSystem.UI.ILocalizable, Seagull.BtSystem.UI.ISupportSearch
    {
         FilterTypes CurrentFilterType { get; set;}
    }
}
