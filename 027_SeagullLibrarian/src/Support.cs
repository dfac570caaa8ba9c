/*
 * Shows messages to the user in a box titled with the product name. HandleException first writes
 * the whole exception to the trace, while the user sees only its message.
 */
using System;
using System.Diagnostics;
using System.Windows.Forms;
using Seagull.Librarian.Core;

namespace Seagull.Librarian
{
    /// <summary>
    /// Error and message display of the library client.
    /// </summary>
    internal static class Support
    {
        public static void HandleException(Exception ex)
        {
            Trace.WriteLine(ex);
            ShowMessage(ex.Message, MessageBoxIcon.Error);
        }

        public static void ShowMessage(string text, MessageBoxIcon icon)
        {
            MessageBox.Show(text, Identity.Product.Name, MessageBoxButtons.OK, icon);
        }
    }
}
