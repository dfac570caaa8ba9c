/*
 * Hosts the history viewer's plug-ins in one window. LoadPlugins finds the plug-in assemblies in a
 * folder, attaches each plug-in's callbacks to the form and adds its group to the navigation bar,
 * then clicks the first group's first item. Activate swaps the content panel to the plug-in's own
 * control and brings the time span list and search box in line with that plug-in. The toolbar,
 * Enter in the search box and F5 all act only on ActivePlugin, and closing the form closes every
 * loaded plug-in.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DevExpress.XtraNavBar;
using Seagull.BtSystem.UI;
using Seagull.DataViewer.DataAccess;
using Seagull.XpoDataAccess;

namespace Seagull.DataViewer.Host
{
    /// <summary>
    /// The viewer window: the plug-ins' filter groups in the navigation bar on the left, the active
    /// plug-in's panes on the right, the time span and search above them.
    /// </summary>
    public class ViewerForm : Form
    {
        /// <summary>
        /// The Splitter added next to it lets the user resize this bar.
        /// </summary>
        private readonly NavBarControl _navBar = new NavBarControl { Dock = DockStyle.Left, Width = 270 };
        private readonly Panel _content = new Panel { Dock = DockStyle.Fill };
        private readonly ToolStrip _toolStrip = new ToolStrip();
        private readonly ToolStripComboBox _timeSpan = new ToolStripComboBox { DropDownStyle = ComboBoxStyle.DropDownList };
        private readonly ToolStripTextBox _search = new ToolStripTextBox { TextBox = { MinimumSize = new Size(200, 0) } };
        private readonly List<IViewerPlugin> _plugins = new List<IViewerPlugin>();
        /// <summary>
        /// Each plug-in gets one PluginControl, which is created on its first activation and reused
        /// when the user switches back to it.
        /// </summary>
        private readonly Dictionary<IViewerPlugin, PluginControl> _controls = new Dictionary<IViewerPlugin, PluginControl>();

        public ViewerForm()
        {
            Text = "History Viewer";
            Size = new Size(1200, 800);
            foreach (TimeSpans span in Enum.GetValues(typeof(TimeSpans)))
                _timeSpan.Items.Add(span);
            _timeSpan.SelectedItem = TimeSpans.All;
            // Choosing a span pushes it to the active plug-in and repopulates that plug-in; before
            // any plug-in is active the choice does nothing.
            _timeSpan.SelectedIndexChanged += (s, e) => { if (ActivePlugin != null) { ActivePlugin.CurrentTimeSpan = (TimeSpans)_timeSpan.SelectedItem; ActivePlugin.Populate(); } };
            _search.KeyDown += (s, e) => { if (e.KeyCode == Keys.Enter) Search(_search.Text); };
            _toolStrip.Items.Add(new ToolStripLabel("Time span:"));
            _toolStrip.Items.Add(_timeSpan);
            _toolStrip.Items.Add(new ToolStripSeparator());
            _toolStrip.Items.Add(new ToolStripLabel("Search:"));
            _toolStrip.Items.Add(_search);
            _toolStrip.Items.Add(new ToolStripButton("Clear", null, (s, e) => { _search.Text = ""; ClearSearch(); }));
            _toolStrip.Items.Add(new ToolStripSeparator());
            _toolStrip.Items.Add(new ToolStripButton("Refresh", null, (s, e) => RefreshActive()));
            _toolStrip.Items.Add(new ToolStripButton("Export...", null, (s, e) => { if (ActivePlugin != null) ActivePlugin.ExportView(); }));
            // Docking works in reverse of the add order: the tool strip, added last, takes the
            // top, then the nav bar takes the left, the splitter sits beside it, and the content
            // fills the rest.
            Controls.Add(_content);
            Controls.Add(new Splitter { Dock = DockStyle.Left });
            Controls.Add(_navBar);
            Controls.Add(_toolStrip);
            // KeyPreview lets the form see F5 even while a child control has focus.
            KeyPreview = true;
            KeyDown += (s, e) => { if (e.KeyCode == Keys.F5) RefreshActive(); };
        }

        public IList<IViewerPlugin> Plugins { get { return _plugins; } }
        public IViewerPlugin ActivePlugin { get; private set; }
        public NavBarControl NavBar { get { return _navBar; } }

        /// <summary>
        /// Loads the ViewerPlugins of each plug-in assembly in the directory, keeps the plug-ins
        /// whose LoadPlugin is true, in SortPriority order, and sets up their groups and state.
        /// </summary>
        public void LoadPlugins(string directory)
        {
            List<IViewerPlugin> found = new List<IViewerPlugin>();
            foreach (string file in Directory.GetFiles(directory, "Seagull.DataViewer.*.dll"))
            {
                // Each matching assembly is asked for one type by its full name, and files without
                // that type, or with a type that does not implement IViewerPlugins, are skipped. A
                // file that fails to load throws out of this method.
                Type type = Assembly.LoadFrom(file).GetType("Seagull.DataViewer.ViewerPlugins");
                if (type != null && typeof(IViewerPlugins).IsAssignableFrom(type))
                    found.AddRange((IViewerPlugins)Activator.CreateInstance(type));
            }
            // LoadPlugin acts as a filter, so rejected plug-ins get no handlers and are not closed
            // on exit. OrderBy is stable, so plug-ins with equal SortPriority keep their discovery
            // order.
            foreach (IViewerPlugin plugin in found.Where(p => p.LoadPlugin()).OrderBy(p => p.SortPriority))
            {
                // These handlers are attached before InitializeGroup and LoadState run, so any
                // calls those make to them already reach the form.
                plugin.QueryConnections += () => XpoDatabaseConnection.Instance;
                plugin.GetFocus += Activate;
                plugin.OnSetTimespanVisible += visible => _timeSpan.Visible = visible;
                plugin.InitializeGroup();
                plugin.LoadState();
                plugin.Localize(Seagull.BtSystem.UI.GeneralPreferences.CurrentCulture);
                _navBar.Groups.Add(plugin.NavGroup);
                _plugins.Add(plugin);
            }
            _navBar.EndUpdate();
            // This guards against both an empty plug-in list and a first group without items; in
            // either case nothing is activated and ActivePlugin stays null.
            if (_plugins.Count > 0 && _plugins[0].NavGroup.ItemLinks.Count > 0)
                _plugins[0].NavGroup.ItemLinks[0].PerformClick();
        }

        /// <summary>Shows the plug-in's panes (the host's answer to its GetFocus).</summary>
        private bool Activate(IViewerPlugin plugin)
        {
            // Activating the plug-in that is already current changes nothing but still returns
            // true.
            if (ActivePlugin != plugin)
            {
                PluginControl control;
                if (!_controls.TryGetValue(plugin, out control))
                    _controls[plugin] = control = new PluginControl(plugin) { Dock = DockStyle.Fill };
                // Clear only detaches the previous control, which stays in _controls for reuse and
                // is not disposed.
                _content.Controls.Clear();
                _content.Controls.Add(control);
                ActivePlugin = plugin;
                // This runs after ActivePlugin is set, so if the plug-in's span differs from the
                // one shown, the change handler writes the same span back and calls Populate on
                // the newly active plug-in.
                _timeSpan.SelectedItem = plugin.CurrentTimeSpan;
                // Search and ClearSearch check the same interface, so the box is usable only when
                // those calls can reach a searchable plug-in.
                _search.Enabled = plugin is ISupportSearch;
            }
            return true;
        }

        private void RefreshActive()
        {
            if (ActivePlugin != null)
                ActivePlugin.Refresh();
        }

        /// <summary>
        /// Returns false when no plug-in is active, when the active one does not support search, or
        /// when its Search returns false.
        /// </summary>
        public bool Search(string criteria)
        {
            ISupportSearch search = ActivePlugin as ISupportSearch;
            return search != null && search.Search(criteria);
        }

        private void ClearSearch()
        {
            ISupportSearch search = ActivePlugin as ISupportSearch;
            if (search != null)
                search.ClearSearch();
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            // Plug-ins are closed before base.OnFormClosing raises the FormClosing event.
            foreach (IViewerPlugin plugin in _plugins)
                plugin.Close();
            base.OnFormClosing(e);
        }
    }
}
