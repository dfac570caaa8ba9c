namespace Seagull.Librarian.Core.UI.Selection
{
    /// <summary>
    /// The items cut or copied in the file list, waiting to be pasted into a folder.
    /// </summary>
    internal static class CopyPasteTracker
    {
        public enum OperationType { None, Move, Copy }

        public static OperationType Operation { get; set; }
        public static object Object { get; set; }

        public static bool CanPaste
        {
            get { return Operation != OperationType.None && Object != null; }
        }
    }

    /// <summary>
    /// The items of a drag in progress and the pane it started in (None for drags from outside).
    /// </summary>
    internal static class DragTracker
    {
        public enum SourceType { None = 0, FilesPane, DirectoryPane }

        public static SourceType Source { get; set; }
        public static object Object { get; set; }
    }
}

namespace Seagull.Librarian.Core.UI.Modeless
{
    using System.Windows.Forms;

    /// <summary>
    /// While enabled, keeps mouse and keyboard input away from the program's windows (while it
    /// waits for a program it started), so nothing is changed under that program.
    /// </summary>
    internal class AppMessageFilter : IMessageFilter
    {
        private static AppMessageFilter _filter;

        public static bool Enabled
        {
            get { return _filter != null; }
            set
            {
                if (value == Enabled)
                    return;
                if (value)
                    Application.AddMessageFilter(_filter = new AppMessageFilter());
                else
                {
                    Application.RemoveMessageFilter(_filter);
                    _filter = null;
                }
            }
        }

        public bool PreFilterMessage(ref Message m)
        {
            // Mouse (0x200-0x20E) and keyboard (0x100-0x109) messages are dropped.
            return (m.Msg >= 0x100 && m.Msg <= 0x109) || (m.Msg >= 0x200 && m.Msg <= 0x20E);
        }
    }
}
