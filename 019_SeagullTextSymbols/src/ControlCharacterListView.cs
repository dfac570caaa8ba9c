using System.Windows.Forms;

namespace Seagull.Text.Symbols
{
    /// <summary>
    /// A customized list view that supports double-buffering. We need this for the character map
    /// control that we use for the symbol form.
    /// </summary>
    public class ControlCharacterListView : ListView
    {
        public ControlCharacterListView()
            : base()
        {
        }

        /// <summary>
        /// SetStyle is protected, so this public method lets the owner turn on double buffering. It
        /// stays off until this is called.
        /// </summary>
        public void EnableDoubleBuffering()
        {
            // Set the value of the double-buffering style bits to true.
            this.SetStyle(
               ControlStyles.OptimizedDoubleBuffer |
               ControlStyles.AllPaintingInWmPaint, true);
        }
    }
}
