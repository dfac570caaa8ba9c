using System;
using System.ComponentModel;
using System.Globalization;
using System.Windows.Forms;
using Seagull.BtSystem.Support;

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
    }
}
