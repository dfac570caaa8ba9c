/*
 * Saves a form's normal bounds under a per-name subkey of the current user's registry hive and
 * restores them on a later load. Loading changes nothing when the subkey is missing or when the
 * saved rectangle falls outside the working area of the screens.
 */
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Win32;

namespace Seagull.Controls
{
    /// <summary>
    /// Keeps a form's position and size per user in the registry, under the given name.
    /// </summary>
    public static class WindowUtility
    {
        private const string PositionsKey = @"Software\Seagull Scientific\Common\Window Positions\";

        public static void LoadPosition(Form form, string name)
        {
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(PositionsKey + name))
            {
                if (key == null)
                    return;
                // Any value that is missing falls back to the form's current value. The casts
                // expect the DWORDs that SavePosition writes.
                Rectangle bounds = new Rectangle((int)key.GetValue("Left", form.Left), (int)key.GetValue("Top", form.Top),
                    (int)key.GetValue("Width", form.Width), (int)key.GetValue("Height", form.Height));
                // A position saved on a screen that is gone is not used.
                if (Screen.AllScreens.Length > 0 && !Screen.GetWorkingArea(bounds).IntersectsWith(bounds))
                    return;
                // Without Manual start, the form's start position would replace these bounds when
                // the form is shown.
                form.StartPosition = FormStartPosition.Manual;
                form.Bounds = bounds;
            }
        }

        public static void SavePosition(Form form, string name)
        {
            // A minimized or maximized form stores its restore bounds, so the next load opens at
            // the normal size.
            Rectangle bounds = form.WindowState == FormWindowState.Normal ? form.Bounds : form.RestoreBounds;
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(PositionsKey + name))
            {
                key.SetValue("Left", bounds.Left);
                key.SetValue("Top", bounds.Top);
                key.SetValue("Width", bounds.Width);
                key.SetValue("Height", bounds.Height);
            }
        }
    }
}
