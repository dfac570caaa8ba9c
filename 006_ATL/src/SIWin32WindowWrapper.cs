/*
 * Wraps a native window as an IWin32Window, taking the handle directly or from byte offset 32 of a
 * CWnd; a null CWnd gives IntPtr.Zero.
 */
using System;
using System.Windows.Forms;

public class SIWin32WindowWrapper : IWin32Window
{
    unsafe public SIWin32WindowWrapper(HWND__* hWnd)
    {
        m_hwnd = new IntPtr(hWnd);
    }
    unsafe public SIWin32WindowWrapper(CWnd* pWnd)
    {
        m_hwnd = new IntPtr(pWnd != null ? (void*)(*((int*)((byte*)pWnd + 32))) : null);
    }
    public virtual IntPtr Handle
    {
        get
        {
            return m_hwnd;
        }
    }
    IntPtr m_hwnd;
}
