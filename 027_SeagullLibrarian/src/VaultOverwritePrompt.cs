/*
 * Builds a fixed-size modal dialog in code: a message naming the path and three buttons laid out
 * in one row. Each button closes the dialog and records which choice was made. Callers show it
 * with ShowDialog and then read Result, because the form's DialogResult only tells OK from Cancel.
 */
using System.Drawing;
using System.Windows.Forms;
using Seagull.Librarian.Properties;

namespace Seagull.Librarian
{
    /// <summary>
    /// Asked when a Save As names a file that is already in the library: check it out and save
    /// into it, or save over it and check it in at once.
    /// </summary>
    public class VaultOverwritePrompt : Form
    {
        public enum VaultDialogResults
        {
            FileSystem,
            CheckoutToSave,
            OverwriteAndCheckin,
            Cancel
        }

        /// <summary>
        /// Starts as Cancel, so closing the dialog without pressing a button reports Cancel.
        /// </summary>
        private VaultDialogResults _result = VaultDialogResults.Cancel;

        public VaultOverwritePrompt(string path)
        {
            Text = Resources.fileExistsError;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(420, 110);

            Label label = new Label();
            label.Text = string.Format(Resources.vaultOverwrite, path);
            label.SetBounds(12, 12, 396, 48);
            Controls.Add(label);
            // The buttons are 124 wide and start at x = 12, 148 and 284, leaving 12 pixels between
            // them. The last button ends at 408, which leaves a 12-pixel margin in the 420-wide
            // client area.
            AddButton("Check &Out", VaultDialogResults.CheckoutToSave, 12);
            AddButton("Save and Check &In", VaultDialogResults.OverwriteAndCheckin, 148);
            CancelButton = AddButton(Resources.cancel, VaultDialogResults.Cancel, 284);
        }

        public VaultDialogResults Result
        {
            get { return _result; }
        }

        private Button AddButton(string text, VaultDialogResults result, int x)
        {
            Button button = new Button();
            button.Text = text;
            button.SetBounds(x, 72, 124, 25);
            // Any button except Cancel gives OK, so both library choices share one DialogResult
            // and only the click handler tells them apart.
            button.DialogResult = result == VaultDialogResults.Cancel ? DialogResult.Cancel : DialogResult.OK;
            button.Click += delegate { _result = result; };
            Controls.Add(button);
            return button;
        }
    }
}
