/*
 * Shows a script's source in a read-only, scrollable, monospace text box that fills a dialog
 * centred on its owner; callers set SourceText before showing it.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Seagull.BtSystem.UI
{
    /// <summary>Shows a script's source text, read-only.</summary>
    public class ViewSourceForm : Form
    {
        private readonly TextBox _source = new TextBox();

        public ViewSourceForm()
        {
            Text = "View Source";
            Size = new Size(640, 480);
            StartPosition = FormStartPosition.CenterParent;
            _source.Multiline = true;
            _source.ReadOnly = true;
            _source.ScrollBars = ScrollBars.Both;
            // With wrapping off each source line stays on one row, so long lines are reached with
            // the horizontal bar that ScrollBars.Both provides.
            _source.WordWrap = false;
            _source.Font = new Font(FontFamily.GenericMonospace, 9f);
            _source.Dock = DockStyle.Fill;
            Controls.Add(_source);
        }

        public string SourceText
        {
            get { return _source.Text; }
            set { _source.Text = value; }
        }
    }
}
