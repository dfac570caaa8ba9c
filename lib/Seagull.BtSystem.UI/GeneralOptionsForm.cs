/*
 * Lists the user interface languages installed for the running program's resource file, preselects
 * the current one and, when the dialog closes with OK on a different language, hands it to
 * GeneralPreferences.ChangeLanguage, which stores it and notifies the open windows.
 */
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Seagull.Framework.Utility;

namespace Seagull.BtSystem.UI
{
    /// <summary>The suite's general options: the user interface language of the installed languages.</summary>
    public class GeneralOptionsForm : Form
    {
        private readonly ComboBox _language = new ComboBox();

        public GeneralOptionsForm()
        {
            Text = "General Options";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(320, 110);
            Label label = new Label { Text = "Language:", Location = new Point(12, 15), AutoSize = true };
            _language.DropDownStyle = ComboBoxStyle.DropDownList;
            _language.SetBounds(100, 12, 205, 21);
            Button ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(149, 72) };
            Button cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(230, 72) };
            Controls.AddRange(new Control[] { label, _language, ok, cancel });
            AcceptButton = ok;
            CancelButton = cancel;

            // GetEntryAssembly can return null when the code is not started from a managed
            // program, so the executing assembly is used in that case.
            Assembly entry = Assembly.GetEntryAssembly() ?? Assembly.GetExecutingAssembly();
            // The resource file name is built from the program's file name, so Viewer.exe looks
            // for Viewer.resources.dll.
            string resourceFile = Path.GetFileNameWithoutExtension(entry.Location) + ".resources.dll";
            string current = GeneralPreferences.CurrentCulture.Name;
            foreach (CultureSupport.LanguageSelection language in CultureSupport.GetInstallLanguagesForResourceFile(resourceFile))
            {
                _language.Items.Add(new ComboBoxItem<CultureSupport.LanguageSelection>(language.Name, language));
                // When no installed language matches the current culture name, nothing is selected
                // and closing with OK changes nothing.
                if (language.CultureSelector == current)
                    _language.SelectedIndex = _language.Items.Count - 1;
            }
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            base.OnFormClosed(e);
            ComboBoxItem<CultureSupport.LanguageSelection> item = _language.SelectedItem as ComboBoxItem<CultureSupport.LanguageSelection>;
            // The language changes only on OK, with an entry selected, and when it differs from
            // the current culture, so OK on the same language raises no change events.
            if (DialogResult == DialogResult.OK && item != null && item.ItemValue.CultureSelector != GeneralPreferences.CurrentCulture.Name)
                GeneralPreferences.ChangeLanguage(new CultureInfo(item.ItemValue.CultureSelector));
        }
    }
}
