using System;
using System.ComponentModel;
using System.Globalization;
using System.Windows.Forms;
using System.IO;
using System.Reflection;
using Seagull.BtSystem.BtStringResources;
using Seagull.BtSystem.Support;
using Seagull.Framework.Utility;

namespace Seagull.BtSystem.UI
{
    public static class UiHelper
    {
        /// <summary>Shows a Tools menu item only when the program it starts is installed.</summary>
        public static void InitializeToolsMenuItem(ToolStripItem item, string programFileName)
        {
            item.Visible = SeagullAppManager.IsInstalled(programFileName);
        }

        public static ComponentResourceManager GetResourceManager(Type type)
        {
            return new ComponentResourceManager(type);
        }

        /// <summary>
        /// Applies the type's resources of the culture to the control (a form takes its "$this"
        /// entries) and to its child controls; with recurse, to their children too.
        /// </summary>
        public static void Localize(Control control, Type type, CultureInfo culture, bool recurse)
        {
            ComponentResourceManager resources = GetResourceManager(type);
            if (control is Form)
                resources.ApplyResources(control, "$this", culture);
            ApplyToChildren(resources, control, culture, recurse);
        }

        private static void ApplyToChildren(ComponentResourceManager resources, Control parent, CultureInfo culture, bool recurse)
        {
            foreach (Control child in parent.Controls)
            {
                if (!string.IsNullOrEmpty(child.Name))
                    resources.ApplyResources(child, child.Name, culture);
                if (recurse)
                    ApplyToChildren(resources, child, culture, true);
            }
        }
    
        /// <summary>
        /// A control whose text is the name of a shared string (IDS_...) shows that string.
        /// </summary>
        public static void ReplaceIDSString(Control control)
        {
            if (control == null || control.Text == null || !control.Text.StartsWith("IDS_"))
                return;
            PropertyInfo property = typeof(BtStrings).GetProperty(control.Text.Trim(), BindingFlags.Public | BindingFlags.Static);
            if (property != null)
                control.Text = (string)property.GetValue(null, null);
        }

        /// <summary>The user interface language kept in the registry.</summary>
        public static CultureInfo ReadRegistryLanguagePath()
        {
            return CultureSupport.CurrentCulture;
        }

        /// <summary>
        /// The file's localized copy (in a folder named after the culture, beside the program),
        /// else the file itself; relative paths are taken from the program's folder.
        /// </summary>
        public static string GetLocalizedFilename(string fileName, CultureInfo culture, bool mustExist)
        {
            string baseDir = AppDomain.CurrentDomain.BaseDirectory;
            string path = Path.Combine(baseDir, fileName);
            for (CultureInfo c = culture; c != null && !string.IsNullOrEmpty(c.Name); c = c.Parent)
            {
                string localized = Path.Combine(Path.Combine(baseDir, c.Name), fileName);
                if (File.Exists(localized))
                    return localized;
            }
            return (mustExist && !File.Exists(path)) ? null : path;
        }

        /// <summary>Opens the help file at the topic; false when the file is missing.</summary>
        public static bool ShowHelpFileWithTopic(Control parent, string helpFile, string topic)
        {
            if (string.IsNullOrEmpty(helpFile) || !File.Exists(helpFile))
                return false;
            Help.ShowHelp(parent, helpFile, HelpNavigator.Topic, topic);
            return true;
        }
    }
}
