/*
 * Lets the user pick the program's language from the languages installed for the resources
 * assembly. The choice is stored through CultureSupport only when it differs from the culture in
 * use. The AppData setter fills the list and must run before LanguageChanged or WriteSettings give
 * a meaningful result.
 */
using System.Windows;
using System.Windows.Controls;
using PrintStation.Support;
using Seagull.Framework.Utility;

namespace PrintStation.UI.Windows
{
    /// <summary>The Regional tab of the setup window: the language of the program (used after a restart).</summary>
    public class RegionalSettingsPanel : UserControl
    {
        /// <summary>
        /// Items show their Name, while the selection is matched and stored by CultureSelector.
        /// </summary>
        private readonly ComboBox _language = new ComboBox { MinWidth = 200, DisplayMemberPath = "Name" };
        private string _currentCulture;

        public RegionalSettingsPanel()
        {
            StackPanel row = new StackPanel { Orientation = Orientation.Horizontal, Margin = new Thickness(8) };
            row.Children.Add(new Label { Content = "Language:", MinWidth = 110 });
            row.Children.Add(_language);
            Content = row;
        }

        /// <summary>Lists the installed languages and selects the stored one.</summary>
        public AppData AppData
        {
            set
            {
                // Captured here so LanguageChanged compares against the culture in use when the
                // list was filled.
                _currentCulture = CultureSupport.CurrentCultureName;
                _language.ItemsSource = CultureSupport.GetInstallLanguagesForResourceFile("PrintStation.resources.dll");
                // When no item matches the current culture, nothing is selected and
                // LanguageChanged stays false until the user picks one.
                foreach (CultureSupport.LanguageSelection language in _language.Items)
                    if (language.CultureSelector == _currentCulture)
                        _language.SelectedItem = language;
            }
        }

        /// <summary>True when another language than the stored one is selected.</summary>
        public bool LanguageChanged
        {
            get
            {
                CultureSupport.LanguageSelection language = _language.SelectedItem as CultureSupport.LanguageSelection;
                // Picking the current language again counts as no change.
                return language != null && language.CultureSelector != _currentCulture;
            }
        }

        public void SetFocusFirstItem() { _language.Focus(); }

        public void WriteSettings()
        {
            // Without a change, the registry is not touched.
            if (LanguageChanged)
                CultureSupport.SetCultureRegistryValue((CultureSupport.LanguageSelection)_language.SelectedItem);
        }
    }
}
