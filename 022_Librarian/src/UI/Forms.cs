/*
 * Builds the program's small WinForms dialogs in code. MessageDialog lays out an icon, a message
 * and a bottom row of buttons. Its subclasses call AddButton in their constructors, which sets the
 * Enter and Esc buttons and, through click handlers, records which OK-returning button was pressed
 * in a property read once the dialog closes. PropertyForm stands apart: it reflects over the enum
 * of item properties and lists each value the item holds in a two-column list.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Seagull.Librarian.Core;

namespace Librarian
{
    /// <summary>
    /// A small dialog with a message and a row of buttons, laid out in code.
    /// </summary>
    internal class MessageDialog : Form
    {
        private readonly Label _message = new Label();
        private readonly FlowLayoutPanel _buttons = new FlowLayoutPanel();
        private readonly PictureBox _icon = new PictureBox();

        public MessageDialog()
        {
            Text = Identity.Product.Name;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = MaximizeBox = ShowInTaskbar = false;
            // Fixed 420×130 client area: the message ends at y=78, above the 40-pixel button row
            // docked from y=90.
            ClientSize = new Size(420, 130);
            _icon.SetBounds(12, 14, 32, 32);
            _message.SetBounds(56, 14, 350, 64);
            // Right-to-left flow puts the first button added at the far right, and each later one
            // to its left.
            _buttons.FlowDirection = FlowDirection.RightToLeft;
            _buttons.Dock = DockStyle.Bottom;
            _buttons.Height = 40;
            _buttons.Padding = new Padding(6);
            Controls.AddRange(new Control[] { _icon, _message, _buttons });
        }

        public string Message
        {
            get { return _message.Text; }
            set { _message.Text = value; }
        }

        public MessageBoxIcon MessageIcon
        {
            set
            {
                // Error, Warning and Question get their system icons; every other value, None
                // included, falls back to the information icon.
                Icon icon = value == MessageBoxIcon.Error ? SystemIcons.Error : value == MessageBoxIcon.Warning ? SystemIcons.Warning
                    : value == MessageBoxIcon.Question ? SystemIcons.Question : SystemIcons.Information;
                _icon.Image = icon.ToBitmap();
            }
        }

        protected Button AddButton(string text, DialogResult result, EventHandler click)
        {
            Button button = new Button { Text = text, DialogResult = result, AutoSize = true, MinimumSize = new Size(80, 26) };
            if (click != null)
                button.Click += click;
            _buttons.Controls.Add(button);
            // The Cancel button becomes the Esc button. The first other button becomes the Enter
            // button, and later buttons leave it alone unless a subclass reassigns AcceptButton.
            if (result == DialogResult.Cancel)
                CancelButton = button;
            else if (AcceptButton == null)
                AcceptButton = button;
            return button;
        }
    }

    /// <summary>
    /// A message with an accept button of a given text and Cancel.
    /// </summary>
    internal class CustomMessageForm : MessageDialog
    {
        private readonly Button _accept;

        public CustomMessageForm()
        {
            // Cancel is added first so it sits rightmost, with OK to its left.
            AddButton(Properties.Resources.cancel, DialogResult.Cancel, null);
            _accept = AddButton(Properties.Resources.ok, DialogResult.OK, null);
            AcceptButton = _accept;
        }

        public string AcceptButtonText
        {
            get { return _accept.Text; }
            set { _accept.Text = value; }
        }
    }

    /// <summary>
    /// Lists every property of a library item with its value.
    /// </summary>
    internal class PropertyForm : Form
    {
        public PropertyForm(VaultItem item)
        {
            // The title gets " - " and the item's name only when the item has a Name property.
            Text = Properties.Resources.properties + (item.ContainsKey(VaultItem.Property.Name) ? " - " + item.Name : string.Empty);
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = MaximizeBox = ShowInTaskbar = false;
            ClientSize = new Size(460, 380);
            ListView list = new ListView { Dock = DockStyle.Fill, View = View.Details, FullRowSelect = true, HeaderStyle = ColumnHeaderStyle.Nonclickable };
            list.Columns.Add(Properties.Resources.property, 150);
            list.Columns.Add(Properties.Resources.value, 280);
            // Names in declaration order, so a property shows under its first name, not an alias.
            foreach (System.Reflection.FieldInfo field in typeof(VaultItem.Property).GetFields(System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Static))
            {
                object value;
                string name = field.Name;
                VaultItem.Property key = (VaultItem.Property)field.GetValue(null);
                // Skips properties the item lacks, binary values and keys already listed; the list
                // item key is the property's numeric value, which aliases share.
                if (!item.TryGetValue(key, out value) || value is byte[] || list.Items.ContainsKey(((int)key).ToString()))
                    continue;
                list.Items.Add(((int)key).ToString(), name, 0).SubItems.Add(Convert.ToString(value));
            }
            Button close = new Button { Text = Properties.Resources.ok, DialogResult = DialogResult.OK, Dock = DockStyle.Bottom };
            // The list is added before the button because docking runs from the last control
            // added: the button takes the bottom strip first, and the list fills what remains.
            Controls.Add(list);
            Controls.Add(close);
            // Enter and Esc both close the form.
            AcceptButton = CancelButton = close;
        }
    }
}

namespace Seagull.Librarian.Core.UI
{
    using MessageDialog = global::Librarian.MessageDialog;
    using Resources = global::Librarian.Properties.Resources;

    /// <summary>
    /// Asks whether to open the latest published revision of a file or its latest revision.
    /// </summary>
    internal class OpenRevisionForm : MessageDialog
    {
        public enum OpenRevisionResult { OpenPublished, OpenLatestRevision }

        public OpenRevisionForm()
        {
            MessageIcon = MessageBoxIcon.Question;
            AddButton(Resources.cancel, DialogResult.Cancel, null);
            // Added before the publish button, this one would be the Enter button; the next line
            // hands that role to Open published. After Cancel, Result keeps its default
            // OpenPublished, so it only means something when the dialog returns OK.
            AddButton(Resources.openLatest, DialogResult.OK, delegate { Result = OpenRevisionResult.OpenLatestRevision; });
            AcceptButton = AddButton(Resources.openPublished, DialogResult.OK, delegate { Result = OpenRevisionResult.OpenPublished; });
        }

        public OpenRevisionResult Result { get; private set; }
    }

    /// <summary>
    /// Asks whether to overwrite a file, with Yes to All for the files that follow.
    /// </summary>
    internal class MultiplyFileConfirmationForm : MessageDialog
    {
        public MultiplyFileConfirmationForm(string message, string title)
        {
            Message = message;
            Text = title;
            MessageIcon = MessageBoxIcon.Question;
            AddButton(Resources.cancel, DialogResult.Cancel, null);
            // Yes and Yes to All both return OK; only YesToAll tells them apart.
            AddButton(Resources.yesToAll, DialogResult.OK, delegate { YesToAll = true; });
            AcceptButton = AddButton(Resources.yes, DialogResult.OK, null);
        }

        public bool YesToAll { get; private set; }
    }
}
