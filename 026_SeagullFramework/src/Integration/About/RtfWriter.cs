namespace Seagull.Framework.Integration.About
{
    using System;
    using System.Collections.Specialized;
    using System.Drawing;
    using System.Windows.Forms;

    /// <summary>
    /// Appends formatted text to the end of a rich text box.
    /// </summary>
    public class RtfWriter
    {
        private readonly RichTextBox _control;

        public RtfWriter(RichTextBox control)
        {
            _control = control;
        }

        /// <summary>
        /// Appends String.Format(format, value) in the font and colour, indented from the left
        /// by indent pixels.
        /// </summary>
        public void Write(string format, string value, Font font, Color color, int indent)
        {
            Append(String.Format(format, value), font, color, indent, null);
        }

        /// <summary>
        /// Appends one "name value" line per entry; with alignValues the values start in one
        /// column, past the widest name.
        /// </summary>
        public void WriteTable(NameValueCollection table, Font font, Color color, int indent, bool alignValues)
        {
            int[] tabs = null;
            if (alignValues && table.Count > 0)
            {
                int width = 0;
                foreach (string name in table.AllKeys)
                {
                    width = Math.Max(width, TextRenderer.MeasureText(name, font).Width);
                }
                tabs = new int[] { width + (2 * indent) };
            }
            foreach (string name in table.AllKeys)
            {
                Append(name + (alignValues ? "\t" : " ") + table[name] + "\r\n", font, color, indent, tabs);
            }
        }

        private void Append(string text, Font font, Color color, int indent, int[] tabs)
        {
            _control.Select(_control.TextLength, 0);
            _control.SelectionFont = font;
            _control.SelectionColor = color;
            _control.SelectionIndent = indent;
            if (tabs != null)
            {
                _control.SelectionTabs = tabs;
            }
            _control.SelectedText = text.Replace("\r\n", "\n");
        }
    }
}
