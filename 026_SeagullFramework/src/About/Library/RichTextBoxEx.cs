namespace Seagull.Framework.About.Library
{
    using System.Windows.Forms;

    /// <summary>
    /// The rich text box that shows the About and splash text; the forms size it themselves.
    /// </summary>
    public class RichTextBoxEx : RichTextBox
    {
        private bool _autoSize;

        /// <summary>
        /// A multiline box does not size itself to one line of text: the flag is kept and the
        /// size left to the form's layout.
        /// </summary>
        public override bool AutoSize
        {
            get { return _autoSize; }
            set { _autoSize = value; }
        }
    }
}
