using System;
using System.Windows.Forms;

namespace Seagull.Framework.Utility
{
    /// <summary>
    /// Utility class used to create an IWin32Window from a hWnd.
    /// </summary>
    /// <example>
    /// Used to create an IWin32Window from a hWnd so that a native UI dialog
    /// can be shown as a child of a CLR Form.
    /// <code>
    /// WindowWrapper wrapper = new WindowWrapper(form.hWnd);
    /// DialogResult dialogResult = MessageBox.Show(wrapper, "Here is your message", "Default Title", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1);
    /// </code>
    /// </example>
    public class WindowWrapper : IWin32Window
    {
        /// <summary>
        /// Kept exactly as passed in and never checked or released here; the window must stay open
        /// while the wrapper is used as an owner.
        /// </summary>
        private IntPtr _hwnd;

        /// <summary>
        /// Initializes new instance of WindowWrapper.
        /// </summary>
        public WindowWrapper(IntPtr handle)
        {
            _hwnd = handle;
        }

        /// <summary>
        /// Get the Win32 window handle held by this instance.
        /// </summary>
        public IntPtr Handle
        {
            get { return _hwnd; }
        }
    }
}
