// Stand-in for the Windows logon/ACL interop (sign-in service): rights computed from the ACEs the security XML adds.
using System;
using System.Collections.Generic;

namespace Seagull.BarTender.Security.Interop
{
    /// <summary>
    /// A security descriptor built from allow and deny entries. Entries match an account by its
    /// name (with or without a domain prefix) or by its SID; Everyone (by name or SID) matches all.
    /// </summary>
    public class SecurityBase : IDisposable
    {
        public enum Credentials
        {
            Validated,
            Cancelled,
            Invalid
        }

        const string EveryoneSid = "S-1-1-0";
        const string EveryoneName = "Everyone";

        class Ace
        {
            public string Account;
            public bool BySid;
            public uint Mask;
        }

        readonly List<Ace> _allow = new List<Ace>();
        readonly List<Ace> _deny = new List<Ace>();

        public void AddAccessAceByName(string name, uint mask)
        {
            _allow.Add(new Ace { Account = name, Mask = mask });
        }

        public void AddAccessAceBySID(string sid, uint mask)
        {
            _allow.Add(new Ace { Account = sid, BySid = true, Mask = mask });
        }

        public void AddDenyAceByName(string name, uint mask)
        {
            _deny.Add(new Ace { Account = name, Mask = mask });
        }

        public void AddDenyAceBySID(string sid, uint mask)
        {
            _deny.Add(new Ace { Account = sid, BySid = true, Mask = mask });
        }

        public uint GetEffectiveRightsForUserName(string userName)
        {
            return Rights(userName, false);
        }

        public uint GetEffectiveRightsForUserSID(string userSid)
        {
            return Rights(userSid, true);
        }

        uint Rights(string account, bool bySid)
        {
            uint allow = 0, deny = 0;

            foreach (Ace ace in _allow)
                if (Matches(ace, account, bySid))
                    allow |= ace.Mask;

            foreach (Ace ace in _deny)
                if (Matches(ace, account, bySid))
                    deny |= ace.Mask;

            return allow & ~deny;
        }

        static bool Matches(Ace ace, string account, bool bySid)
        {
            if (ace.BySid ? ace.Account == EveryoneSid : string.Equals(ace.Account, EveryoneName, StringComparison.OrdinalIgnoreCase))
                return true;

            if (ace.BySid != bySid || account == null)
                return false;

            if (bySid)
                return string.Equals(ace.Account, account, StringComparison.OrdinalIgnoreCase);

            return string.Equals(ShortName(ace.Account), ShortName(account), StringComparison.OrdinalIgnoreCase);
        }

        static string ShortName(string account)
        {
            int slash = account.LastIndexOf('\\');
            return slash < 0 ? account : account.Substring(slash + 1);
        }

        /// <summary>
        /// Asks for an account name and password in a dialog owned by the given window.
        /// </summary>
        public static Credentials GetCredentials(string title, string caption, ref string userName, string errorText, IntPtr owner)
        {
            using (CredentialsForm form = new CredentialsForm(title, caption, userName, errorText))
            {
                if (form.ShowDialog(owner == IntPtr.Zero ? null : new WindowsHandle(owner)) != System.Windows.Forms.DialogResult.OK)
                    return Credentials.Cancelled;

                userName = form.UserName;
                return Credentials.Validated;
            }
        }

        /// <summary>
        /// Ends an impersonation kept after a login override; nothing is impersonated here.
        /// </summary>
        public static void Revert()
        {
        }

        public void Dispose()
        {
            _allow.Clear();
            _deny.Clear();
        }
    }
}
