/*
 * Exposes a native window pointer, stored at construction, as an IWin32Window whose Handle
 * converts that pointer to an IntPtr on every read.
 */
using System;
using System.Windows.Forms;
namespace Microsoft.VisualC.MFC
{
    public class CWin32Window : IWin32Window
    {
        unsafe private HWND__* m_hWnd;
        public unsafe CWin32Window(HWND__* hWnd)
        {
            m_hWnd = hWnd;
        }
        public virtual unsafe IntPtr Handle
        {
            get
            {
                return (IntPtr)(void*)m_hWnd;
            }
        }
    }
}
