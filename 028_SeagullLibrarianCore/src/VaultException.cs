/*
 * Carries a message, an optional inner exception and a Code that callers read through
 * ExceptionCode to tell kinds of error apart.
 */
using System;

namespace Seagull.Librarian.Core
{
    /// <summary>
    /// Error raised by the library; Code tells callers which kind.
    /// </summary>
    [Serializable]
    public class VaultException : Exception
    {
        /// <summary>
        /// Unknown is listed first, so it is also the value a Code field holds by default.
        /// </summary>
        public enum Code
        {
            Unknown,
            InvalidPath,
            InvalidPropertyValue,
            NotFound,
            AlreadyExists,
            LockedByAnotherUser,
            NotLocked,
            InvalidOperation,
            WorkingFileNotFound,
            DatabaseError
        }

        private Code _code;

        /// <summary>
        /// An error raised without a code is reported as Code.Unknown.
        /// </summary>
        public VaultException(string message) : this(message, Code.Unknown) { }

        public VaultException(string message, Code code) : base(message)
        {
            _code = code;
        }

        public VaultException(string message, Code code, Exception inner) : base(message, inner)
        {
            _code = code;
        }

        public Code ExceptionCode
        {
            get { return _code; }
        }
    }
}
