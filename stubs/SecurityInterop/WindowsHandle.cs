// Stand-in for the window-handle interop: wraps a native handle as an owner window.
using System;
using System.Windows.Forms;

namespace Seagull.BarTender.Security.Interop
{
    public class WindowsHandle : IWin32Window
    {
        readonly IntPtr _handle;

        public WindowsHandle(IntPtr handle)
        {
            _handle = handle;
        }

        public IntPtr Handle
        {
            get { return _handle; }
        }

        public static bool IsValidWindow(IWin32Window window)
        {
            return window != null && window.Handle != IntPtr.Zero && Control.FromHandle(window.Handle) != null;
        }
    }
}
