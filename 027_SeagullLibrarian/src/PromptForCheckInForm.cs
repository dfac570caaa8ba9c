/*
 * Builds a fixed-size modal question with Yes and No buttons and a "don't ask again" check box.
 * The answer comes back as the DialogResult of ShowDialog, and the check box state through
 * DontAskAgain.
 */
using System.Drawing;
using System.Windows.Forms;
using Seagull.Librarian.Properties;

namespace Seagull.Librarian
{
    /// <summary>
    /// Asks whether a saved library file is checked in as a new revision (Yes) or kept as a
    /// draft (No).
    /// </summary>
    public class PromptForCheckInForm : Form
    {
        private CheckBox _dontAskAgain;

        public PromptForCheckInForm()
        {
            Text = Resources.checkInTitle;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(380, 130);

            Label label = new Label();
            label.Text = Resources.checkInPrompt;
            label.SetBounds(12, 12, 356, 40);
            _dontAskAgain = new CheckBox();
            _dontAskAgain.Text = Resources.dontAskAgain;
            _dontAskAgain.SetBounds(12, 60, 250, 24);
            Button yes = new Button();
            yes.Text = "&Yes";
            yes.DialogResult = DialogResult.Yes;
            yes.SetBounds(212, 94, 75, 25);
            Button no = new Button();
            no.Text = "&No";
            no.DialogResult = DialogResult.No;
            no.SetBounds(293, 94, 75, 25);
            Controls.AddRange(new Control[] { label, _dontAskAgain, yes, no });
            // Enter answers Yes and Escape answers No; closing the window with the title bar
            // button gives Cancel instead.
            AcceptButton = yes;
            CancelButton = no;
        }

        public bool DontAskAgain
        {
            // Read after ShowDialog returns; the form itself stores no setting.
            get { return _dontAskAgain.Checked; }
        }
    }
}
