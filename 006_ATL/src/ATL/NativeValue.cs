/*
 * A 4-byte struct with native sequential layout whose copy-assignment and destruction hooks just
 * pass their raw pointers on to Module1.jnb and Module1.jna.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Microsoft.VisualC;
namespace ATL
{
    [NativeCppClass]
    [StructLayout(LayoutKind.Sequential, Size = 4)]
    [DebugInfoInPDB]
    [MiscellaneousBits(64)]
    public unsafe struct NativeValue
    {
        [SpecialName]
        public static void CopyAssign(NativeValue* b, NativeValue* e)
        {
            Module1.jnb(b, e);
        }
        [SpecialName]
        public static void Destroy(NativeValue* b)
        {
            Module1.jna(b);
        }
    }
}
