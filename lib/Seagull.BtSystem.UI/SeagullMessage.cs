/*
 * Maps each MsgNum member to a fixed text, buttons and icon, fills the text's numbered places with
 * the caller's arguments and shows it in a message box captioned with the owner form's title.
 * GetText does the formatting, and GetDescription and Show go through it. A number with no table
 * entry gets a plain Message n text and an error-style OK box instead of an exception.
 */
using System.Collections.Generic;
using System.Windows.Forms;

namespace Seagull.BtSystem.UI
{
    /// <summary>
    /// The suite's numbered message boxes: each message number has its text (with {0}, {1}
    /// places for the arguments), buttons and icon.
    /// </summary>
    public static class SeagullMessage
    {
        /// <summary>
        /// Members have no explicit values, so each takes its place in this list counting from 0;
        /// the fallback text of GetText shows that number, and reordering changes it.
        /// </summary>
        public enum MsgNum
        {
            n1109,
            BtMlConvertingScriptFileWarning,
            BtMlLoadingFileException,
            BtMlSavingFileException,
            IdsErrorOpeningFile,
            IdsGenericMessage,
            IdsIAmUnableToLaunchRealProgram,
            IdsSubstringsWereDeleted,
            StaleQueryPrompts,
            DB_MAINTENANCE_BACKUP_INVALID_PATH,
            DB_MAINTENANCE_LOG_BACKUP_FAILED,
            HELP_COMPILED_TOPIC_LAUNCH_FAILURE_2,
            IDS_WIZARD_MISSING_FILE,
            LOGDBWIZ_REMOTE_MAINT_NOT_SUPPORTED_ON_SERVER,
            LOGDBWIZ_UNABLE_TO_CONNECT_TO_SRV,
            MSG1033,
            MSG1060,
            MSG1063,
            FILTER_INVALID,
            BTW_WITHOUT_PRINT_JOB,
            FILTER_DIDNT_MATCH_TREE,
            INF_NO_SEARCH_RESULTS,
            ERR_DATABASE_VIOLATION,
            ERR_EMPTY_SEARCH_CRITERIA,
        }

        /// <summary>
        /// One table row: the text with its {0}, {1} places and the box's buttons and icon.
        /// </summary>
        private class Entry
        {
            public string Text;
            public MessageBoxButtons Buttons;
            public MessageBoxIcon Icon;
            public Entry(string text, MessageBoxButtons buttons, MessageBoxIcon icon) { Text = text; Buttons = buttons; Icon = icon; }
        }

        /// <summary>
        /// Every MsgNum member has an entry here, so the fallbacks in GetText and Show are reached
        /// only by an integer cast to MsgNum that names no member; FILTER_DIDNT_MATCH_TREE and
        /// INF_NO_SEARCH_RESULTS show the same text.
        /// </summary>
        private static readonly Dictionary<MsgNum, Entry> Entries = new Dictionary<MsgNum, Entry>
        {
            { MsgNum.n1109, new Entry("Do you want to save the changes to {0}?", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Warning) },
            { MsgNum.BtMlConvertingScriptFileWarning, new Entry("{0} holds script elements that this program does not support. They were removed.", MessageBoxButtons.OK, MessageBoxIcon.Warning) },
            { MsgNum.BtMlLoadingFileException, new Entry("The file {0} could not be opened.\n{1}", MessageBoxButtons.OK, MessageBoxIcon.Error) },
            { MsgNum.BtMlSavingFileException, new Entry("The file {0} could not be saved.\n{1}", MessageBoxButtons.OK, MessageBoxIcon.Error) },
            { MsgNum.IdsErrorOpeningFile, new Entry("Error opening the file {0}.\n{1}", MessageBoxButtons.OK, MessageBoxIcon.Error) },
            { MsgNum.IdsGenericMessage, new Entry("{0}", MessageBoxButtons.OK, MessageBoxIcon.Error) },
            { MsgNum.IdsIAmUnableToLaunchRealProgram, new Entry("Unable to open {0}.\n{1}", MessageBoxButtons.OK, MessageBoxIcon.Error) },
            { MsgNum.IdsSubstringsWereDeleted, new Entry("These named substrings are no longer in the label format and were removed: {0}", MessageBoxButtons.OK, MessageBoxIcon.Information) },
            { MsgNum.DB_MAINTENANCE_BACKUP_INVALID_PATH, new Entry("The backup folder {0} does not exist. The default archive folder is used.", MessageBoxButtons.OK, MessageBoxIcon.Warning) },
            { MsgNum.DB_MAINTENANCE_LOG_BACKUP_FAILED, new Entry("The database cannot be backed up while a maintenance plan is running.", MessageBoxButtons.OK, MessageBoxIcon.Error) },
            { MsgNum.HELP_COMPILED_TOPIC_LAUNCH_FAILURE_2, new Entry("The help file {0} could not be opened.", MessageBoxButtons.OK, MessageBoxIcon.Error) },
            { MsgNum.IDS_WIZARD_MISSING_FILE, new Entry("The file {0} was not found. Download it to this path and try again.", MessageBoxButtons.OK, MessageBoxIcon.Error) },
            { MsgNum.LOGDBWIZ_REMOTE_MAINT_NOT_SUPPORTED_ON_SERVER, new Entry("A database on another computer needs the {0} edition.", MessageBoxButtons.OK, MessageBoxIcon.Information) },
            { MsgNum.LOGDBWIZ_UNABLE_TO_CONNECT_TO_SRV, new Entry("Unable to connect to the database server {0}. Check the server name and the login.", MessageBoxButtons.OK, MessageBoxIcon.Error) },
            { MsgNum.MSG1033, new Entry("The {0} installer for instance {1} was not found at {2}.", MessageBoxButtons.OK, MessageBoxIcon.Error) },
            { MsgNum.MSG1060, new Entry("{0} is not a valid database name for the {1}.", MessageBoxButtons.OK, MessageBoxIcon.Error) },
            { MsgNum.FILTER_INVALID, new Entry("The search text is not valid.", MessageBoxButtons.OK, MessageBoxIcon.Warning) },
            { MsgNum.BTW_WITHOUT_PRINT_JOB, new Entry("No print job was logged with this label format.", MessageBoxButtons.OK, MessageBoxIcon.Information) },
            { MsgNum.FILTER_DIDNT_MATCH_TREE, new Entry("No printed label matches the search.", MessageBoxButtons.OK, MessageBoxIcon.Information) },
            { MsgNum.INF_NO_SEARCH_RESULTS, new Entry("No printed label matches the search.", MessageBoxButtons.OK, MessageBoxIcon.Information) },
            { MsgNum.ERR_DATABASE_VIOLATION, new Entry("The system database could not be read.", MessageBoxButtons.OK, MessageBoxIcon.Error) },
            { MsgNum.ERR_EMPTY_SEARCH_CRITERIA, new Entry("Type the text to search for.", MessageBoxButtons.OK, MessageBoxIcon.Information) },
            { MsgNum.MSG1063, new Entry("This operating system ({0}) cannot run the database server that {1} installs.", MessageBoxButtons.OK, MessageBoxIcon.Error) },
            { MsgNum.StaleQueryPrompts, new Entry("These query prompts are no longer in the label format and were removed: {0}", MessageBoxButtons.OK, MessageBoxIcon.Information) },
        };

        /// <summary>The message's text with the arguments filled in.</summary>
        public static string GetText(MsgNum msgNum, params string[] args)
        {
            Entry entry;
            // A number without an entry gives Message and its number, with any arguments joined by
            // spaces: (MsgNum)99 with a and b gives Message 99: a b.
            if (!Entries.TryGetValue(msgNum, out entry))
                return "Message " + (int)msgNum + (args == null || args.Length == 0 ? string.Empty : ": " + string.Join(" ", args));
            // string.Format fills the places in order: BtMlLoadingFileException with a.btw and
            // Access denied gives The file a.btw could not be opened, a line break, then Access
            // denied; fewer arguments than places throw a FormatException, and extra ones are
            // ignored.
            return string.Format(entry.Text, args);
        }

        /// <summary>The message's text with the arguments filled in.</summary>
        public static string GetDescription(MsgNum msgNum, params string[] args)
        {
            return GetText(msgNum, args);
        }

        public static DialogResult Show(MsgNum msgNum, params string[] args)
        {
            // With no owner the caption falls back to the product name.
            return Show(null, msgNum, args);
        }

        public static DialogResult Show(IWin32Window owner, MsgNum msgNum, params string[] args)
        {
            Entry entry;
            // For a number without an entry an OK button and error icon are used; the null text is
            // not read, since the box text comes from GetText, which has its own fallback.
            if (!Entries.TryGetValue(msgNum, out entry))
                entry = new Entry(null, MessageBoxButtons.OK, MessageBoxIcon.Error);
            Form form = owner as Form;
            // Only a Form owner lends its title; any other IWin32Window, or none, gets
            // Application.ProductName as the caption.
            string caption = form != null ? form.Text : Application.ProductName;
            // The returned DialogResult tells which button was pressed, such as Yes, No or Cancel
            // for the save prompt of n1109.
            return MessageBox.Show(owner, GetText(msgNum, args), caption, entry.Buttons, entry.Icon);
        }
    }
}
