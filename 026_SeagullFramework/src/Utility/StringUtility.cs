using System;

namespace Seagull.Framework.Utility
{

    /// <summary>
    /// Provides static methods for string interpretation.
    /// </summary>
    public static class StringUtility
    {
        /// <summary>
        /// Checks if two strings are equal, using an ignore case and invariant culture
        /// comparison.
        /// </summary>
        /// <param name="string1">String to verify.</param>
        /// <param name="string2">String to verify.</param>
        /// <returns>True if the two strings are equal, false otherwise.</returns>
        public static bool EqualInvariantCultureIgnoreCase(this string string1, string string2)
        {
            // Null compares equal only to null, so two nulls return true and null against an empty
            // string returns false.
            return String.Compare(string1, string2, StringComparison.InvariantCultureIgnoreCase) == 0;
        }
    }
}
