// Stand-in for the Windows account interop: an account is local when it has no domain or this machine's.
using System;
using System.Security.Principal;

namespace Seagull.BarTender.Security.Interop
{
    public static class Utility
    {
        public static bool IsUserLocal(string userName)
        {
            if (string.IsNullOrEmpty(userName))
                return false;

            int slash = userName.IndexOf('\\');
            return slash < 0 || string.Equals(userName.Substring(0, slash), Environment.MachineName, StringComparison.OrdinalIgnoreCase);
        }

        public static bool IsUserLocal(SecurityIdentifier sid)
        {
            if (sid == null)
                return false;

            SecurityIdentifier domain = sid.AccountDomainSid;
            return domain == null || domain.Equals(MachineSid);
        }

        /// <summary>
        /// The machine account domain SID; not available outside Windows, so null.
        /// </summary>
        public static SecurityIdentifier MachineSid
        {
            get { return null; }
        }
    }
}
