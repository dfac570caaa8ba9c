/*
 * Lays out one plug-in's controls: a bold title label across the top, and below it a horizontal
 * split. The upper panel holds the main control, and the lower panel holds a second split with the
 * details and preview panes, each in a captioned group box. A pane the plug-in does not supply has
 * its panel collapsed, and without either pane the whole lower half collapses. UpdatePanelNames
 * copies the plug-in's name, filter name and pane names into the title and captions.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Seagull.DataViewer
{
    /// <summary>
    /// The host's panes for one plug-in: its title (the current filter), the main control on top,
    /// and the details and preview panes below it, each under its caption.
    /// </summary>
    public class PluginControl : UserControl
    {
        private readonly IViewerPlugin _plugin;
        private readonly Label _title = new Label { Dock = DockStyle.Top, Height = 26, Font = new Font(FontFamily.GenericSansSerif, 11, FontStyle.Bold), TextAlign = ContentAlignment.MiddleLeft };
        private readonly SplitContainer _split = new SplitContainer { Dock = DockStyle.Fill, Orientation = Orientation.Horizontal };
        private readonly SplitContainer _lower = new SplitContainer { Dock = DockStyle.Fill };
        private readonly GroupBox _details = new GroupBox { Dock = DockStyle.Fill };
        private readonly GroupBox _preview = new GroupBox { Dock = DockStyle.Fill };

        public PluginControl(IViewerPlugin plugin)
        {
            _plugin = plugin;
            // Registering this control on the plug-in lets the plug-in refresh these captions
            // later through its own UpdatePanelNames.
            plugin.MyPluginControl = this;
            _split.Panel1.Controls.Add(plugin.MainControl);
            plugin.MainControl.Dock = DockStyle.Fill;
            if (plugin.DetailControl != null)
            {
                _details.Controls.Add(plugin.DetailControl);
                plugin.DetailControl.Dock = DockStyle.Fill;
                _lower.Panel1.Controls.Add(_details);
            }
            else
                _lower.Panel1Collapsed = true;
            if (plugin.PreviewControl != null)
            {
                _preview.Controls.Add(plugin.PreviewControl);
                plugin.PreviewControl.Dock = DockStyle.Fill;
                _lower.Panel2.Controls.Add(_preview);
            }
            else
                _lower.Panel2Collapsed = true;
            _split.Panel2.Controls.Add(_lower);
            if (plugin.DetailControl == null && plugin.PreviewControl == null)
                _split.Panel2Collapsed = true;
            Controls.Add(_split);
            // The title is added after the split because later-added controls dock first, so the
            // title takes the top strip before the split fills the rest.
            Controls.Add(_title);
            UpdatePanelNames();
        }

        public IViewerPlugin Plugin { get { return _plugin; } }
        public string Title { get { return _title.Text; } }

        public void UpdatePanelNames()
        {
            _title.Text = _plugin.Name + " - " + _plugin.CurrentFilterName;
            _details.Text = _plugin.DetailsName;
            _preview.Text = _plugin.PreviewName;
        }

        public void PreviewMinSizeChanged()
        {
            if (_plugin.PreviewControl != null && !_split.Panel2Collapsed)
                _lower.Panel2MinSize = System.Math.Min(_plugin.PreviewControl.MinimumSize.Width, System.Math.Max(0, _lower.Width - 50));
        }
    }
}
