using System.Diagnostics;

namespace Seagull.BtSystem.Support
{
    /// <summary>
    /// Debugging helpers.
    /// </summary>
    public static class GenericUtils
    {
        /// <summary>
        /// Stops in an attached debugger (debug builds) after tracing the message.
        /// </summary>
        [Conditional("DEBUG")]
        public static void DebugBreak(string message)
        {
            Trace.WriteLine(message);
            if (Debugger.IsAttached)
                Debugger.Break();
        }
    }
}
