using System;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;

namespace Seagull.Tests.Native
{
    /// <summary>
    /// Does the native program's part: loads nativehost.c (built with gcc) into the global symbol scope,
    /// where the modules' "__Internal" imports resolve, and lays out native strings.
    /// </summary>
    internal static class NativeHost
    {
        [DllImport("libdl.so.2")]
        static extern IntPtr dlopen(string file, int mode);

        static bool loaded;

        public static void Load()
        {
            if (loaded)
                return;
            string so = Path.Combine(Path.GetTempPath(), "nativehost-" + Guid.NewGuid().ToString("N") + ".so");
            string source = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "native", "nativehost.c");
            using (Process gcc = Process.Start(new ProcessStartInfo("gcc", "-shared -fPIC -o \"" + so + "\" \"" + source + "\"") { UseShellExecute = false }))
                gcc.WaitForExit();
            Assert(dlopen(so, 2 | 0x100) != IntPtr.Zero, "dlopen " + so);
            loaded = true;
        }

        static void Assert(bool ok, string what)
        {
            if (!ok) throw new InvalidOperationException(what);
        }

        /// <summary>
        /// A native string: a pointer to its null-terminated UTF-16 text.
        /// </summary>
        public static IntPtr String(string text)
        {
            IntPtr holder = Marshal.AllocHGlobal(IntPtr.Size);
            Marshal.WriteIntPtr(holder, Marshal.StringToHGlobalUni(text));
            return holder;
        }

        public static IntPtr Alloc(int size)
        {
            IntPtr p = Marshal.AllocHGlobal(size);
            for (int i = 0; i < size; i++) Marshal.WriteByte(p, i, 0);
            return p;
        }
    }
}
