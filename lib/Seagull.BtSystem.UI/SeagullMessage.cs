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
        }

        private class Entry
        {
            public string Text;
            public MessageBoxButtons Buttons;
            public MessageBoxIcon Icon;
            public Entry(string text, MessageBoxButtons buttons, MessageBoxIcon icon) { Text = text; Buttons = buttons; Icon = icon; }
        }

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
            { MsgNum.StaleQueryPrompts, new Entry("These query prompts are no longer in the label format and were removed: {0}", MessageBoxButtons.OK, MessageBoxIcon.Information) },
        };

        /// <summary>The message's text with the arguments filled in.</summary>
        public static string GetText(MsgNum msgNum, params string[] args)
        {
            return string.Format(Entries[msgNum].Text, args);
        }

        public static DialogResult Show(IWin32Window owner, MsgNum msgNum, params string[] args)
        {
            Entry entry = Entries[msgNum];
            Form form = owner as Form;
            string caption = form != null ? form.Text : Application.ProductName;
            return MessageBox.Show(owner, GetText(msgNum, args), caption, entry.Buttons, entry.Icon);
        }
    }
}
