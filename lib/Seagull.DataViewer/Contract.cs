using System.Collections.Generic;
using System.Windows.Forms;
using DevExpress.XtraNavBar;
using Seagull.BtSystem.UI;
using Seagull.DataViewer.DataAccess;

namespace Seagull.DataViewer
{
    public delegate void DelegateBool(bool value);
    public delegate bool DelegateViewerPluginBool(IViewerPlugin plugin);
    public delegate Seagull.XpoDataAccess.XpoDatabaseConnection QueryConnections();

    /// <summary>
    /// One view of the history viewer: a group of filter links in the navigation bar, a main grid,
    /// and optional details and preview panes.
    /// </summary>
    public interface IViewerPlugin : ILocalizable
    {
        string Name { get; }
        string RegistryKey { get; }
        int SortPriority { get; }
        int DesiredIndex { get; }
        bool IsDataAvailable { get; }
        bool LoadPlugin();
        void InitializeGroup();
        void Populate();
        void Populate(NavBarItem item);
        void Refresh();
        void Close();
        void LoadState();
        Control MainControl { get; }
        Control DetailControl { get; }
        Control PreviewControl { get; }
        string CurrentFilterName { get; }
        string DetailsMenuName { get; }
        string DetailsName { get; }
        string PreviewMenuName { get; }
        string PreviewName { get; }
        void UpdatePanelNames();
        void ExportView();
        TimeSpans CurrentTimeSpan { get; set; }
        NavBarGroup NavGroup { get; }
        PluginControl MyPluginControl { get; set; }
        event QueryConnections QueryConnections;
        event DelegateViewerPluginBool GetFocus;
        event DelegateBool OnSetTimespanVisible;
    }

    /// <summary>The plug-ins of one plug-in assembly (its class Seagull.DataViewer.ViewerPlugins).</summary>
    public interface IViewerPlugins : IList<IViewerPlugin>
    {
    }

    /// <summary>The viewer program's settings.</summary>
    public static class Viewer
    {
        public static readonly string RegistryPath = @"Software\Seagull Scientific\History Viewer";
    }
}
