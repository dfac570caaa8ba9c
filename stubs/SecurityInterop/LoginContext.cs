// Stand-in for the Windows logon interop (sign-in service): prompts for an account, impersonation is only recorded.
using System;

namespace Seagull.BarTender.Security.Interop
{
    /// <summary>
    /// One sign-in by another account, used for a login override.
    /// </summary>
    public class LoginContext : IDisposable
    {
        string _userName;
        bool _impersonating;

        public SecurityBase.Credentials GetCredentials(string title, string caption, ref string userName, string errorText, IntPtr owner)
        {
            SecurityBase.Credentials status = SecurityBase.GetCredentials(title, caption, ref userName, errorText, owner);

            if (status == SecurityBase.Credentials.Validated)
                _userName = userName;

            return status;
        }

        public bool Impersonating
        {
            get { return _impersonating; }
        }

        public void ImpersonateUser()
        {
            _impersonating = _userName != null;
        }

        public void Revert()
        {
            _impersonating = false;
        }

        public void Dispose()
        {
            Revert();
        }
    }
}
