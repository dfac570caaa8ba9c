// Stand-in for the Windows credential prompt: asks for an account name and password.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Seagull.BarTender.Security.Interop
{
    class CredentialsForm : Form
    {
        readonly TextBox _user = new TextBox();
        readonly TextBox _password = new TextBox();
        readonly Label _error = new Label();
        readonly string _errorText;

        public CredentialsForm(string title, string caption, string userName, string errorText)
        {
            _errorText = errorText;
            Text = title;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(380, 200);

            Label captionLabel = new Label { Text = caption, Location = new Point(12, 12), Size = new Size(356, 40) };
            Label userLabel = new Label { Text = "User name:", Location = new Point(12, 62), Size = new Size(90, 20) };
            Label passwordLabel = new Label { Text = "Password:", Location = new Point(12, 94), Size = new Size(90, 20) };
            _user.Location = new Point(110, 60);
            _user.Size = new Size(258, 20);
            _user.Text = userName;
            _password.Location = new Point(110, 92);
            _password.Size = new Size(258, 20);
            _password.UseSystemPasswordChar = true;
            _error.Location = new Point(12, 124);
            _error.Size = new Size(356, 20);
            _error.ForeColor = Color.Red;

            Button ok = new Button { Text = "OK", Location = new Point(212, 160), Size = new Size(75, 25) };
            Button cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(293, 160), Size = new Size(75, 25) };
            ok.Click += Ok_Click;
            AcceptButton = ok;
            CancelButton = cancel;

            Controls.AddRange(new Control[] { captionLabel, userLabel, _user, passwordLabel, _password, _error, ok, cancel });
        }

        public string UserName
        {
            get { return _user.Text.Trim(); }
        }

        void Ok_Click(object sender, EventArgs e)
        {
            // An account needs a name and a password; otherwise the prompt stays open.
            if (UserName.Length == 0 || _password.Text.Length == 0)
            {
                _error.Text = _errorText;
                return;
            }

            DialogResult = DialogResult.OK;
        }
    }
}
