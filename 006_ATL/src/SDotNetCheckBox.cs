/*
 * A 152-byte native check box struct with a nested managed proxy that forwards CheckedChanged
 * events to native code through a raw pointer to the struct. Module1.GetCheckBoxProxy creates and
 * caches the proxy. detach clears the pointer, after which a forwarded event throws
 * ArgumentNullException instead of calling Module1.jjw.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Microsoft.VisualC;

[NativeCppClass]
[UnsafeValueType]
[StructLayout(LayoutKind.Sequential, Size = 152)]
[DebugInfoInPDB]
[MiscellaneousBits(64)]
internal unsafe struct SDotNetCheckBox
{
    public class delegate_proxy_type
    {
        unsafe private SDotNetCheckBox* m_p_native_target;
        public unsafe delegate_proxy_type(SDotNetCheckBox* pNativeTarget)
        {
            m_p_native_target = pNativeTarget;
        }
        public unsafe void detach()
        {
            m_p_native_target = null;
        }
        unsafe public void CheckedChangedEvent(Object arg0, EventArgs arg1)
        {
            SDotNetCheckBox* p_target = m_p_native_target;
            if (p_target == null)
            {
                throw new ArgumentNullException("Delegate call failed: Native sink was not attached or has already detached from the managed proxy (m_p_native_target == NULL). Hint: see if native sink was destructed or not constructed properly");
            }
            Module1.jjw(p_target, arg0, arg1);
        }
    }
}
