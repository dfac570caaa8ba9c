namespace BatchMaker
{
    using System;
    using System.Drawing;
    using System.Threading;
    using Seagull.BarTender.Print;
    using Seagull.BarTender.PrintServer.Tasks;

    public class LabelFormatThumbnailEventArgs : EventArgs
    {
        public LabelFormatThumbnailEventArgs(CommandItem commandItem, Image image, string messages)
        {
            CommandItem = commandItem;
            Image = image;
            Messages = messages;
        }

        public CommandItem CommandItem { get; private set; }
        public Image Image { get; private set; }
        public string Messages { get; private set; }
    }

    /// <summary>
    /// Makes label previews in the background: the format is read, the print command's named
    /// substring values are put in, and the engine draws it. Generated or Error is raised on
    /// the worker thread.
    /// </summary>
    public static class LabelFormatThumbnail
    {
        private static readonly Size ThumbnailSize = new Size(300, 200);

        public static event EventHandler<LabelFormatThumbnailEventArgs> Generated;
        public static event EventHandler<LabelFormatThumbnailEventArgs> Error;

        public static void Generate(string fileName, CommandItem item)
        {
            // The call returns at once. Generated or Error is raised on a thread-pool thread, so
            // UI handlers must marshal back to the form's thread.
            ThreadPool.QueueUserWorkItem(delegate { Run(fileName, item); });
        }

        private static void Run(string fileName, CommandItem item)
        {
            Image image = null;
            string messages = null;
            try
            {
                GetLabelFormatTask task = TaskManagerSingleton.GetFormatData(
                    Seagull.Librarian.LibrarianSupport.Instance.GetFileSystemPath(fileName), false, null);
                // An incomplete task raises Error with the task's messages; a null task raises
                // Error with no message.
                if (task == null || !task.IsComplete)
                    messages = task == null ? null : task.Messages.ToString();
                else
                {
                    LabelFormat format = task.LabelFormat;
                    // Values are set only for substrings the format defines; other names in the
                    // command are ignored.
                    if (item.PrintCommand.NamedSubStrings != null)
                        foreach (NamedSubStringType named in item.PrintCommand.NamedSubStrings)
                            if (format.SubStrings[named.Name] != null)
                                format.SubStrings[named.Name].Value = named.Value;
                    // The engine draws the label into 300 by 200 pixels.
                    image = format.ExportImage(ThumbnailSize);
                }
            }
            catch (Exception ex)
            {
                messages = ex.Message;
            }
            // Exactly one event is raised per Generate call, with a null sender. Error is chosen
            // whenever no image was made, including after an exception.
            EventHandler<LabelFormatThumbnailEventArgs> handler = image != null ? Generated : Error;
            if (handler != null)
                handler(null, new LabelFormatThumbnailEventArgs(item, image, messages));
        }
    }
}
