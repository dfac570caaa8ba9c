using System;
using System.Collections.Generic;
using System.DirectoryServices;
using Microsoft.Win32;
using Seagull.BtSystem.Support;

namespace Seagull.Security
{
    /// <summary>
    /// Class used to create and remove the BarTender Security user
    /// who runs the SecurityRunner.exe.
    /// </summary>
    public static class ProtectedUserAccount
    {
        #region Private fields
        /// <summary>
        /// Registry path whose SpecialAccounts\UserList values control which accounts the Windows
        /// logon screen shows.
        /// </summary>
        private const string keyNameWinlogon = @"SOFTWARE\Microsoft\Windows NT\CurrentVersion\Winlogon";
        #endregion
        
        #region Witch Doctor

        internal static string Name
        {
            get
            {
                return "$BarTender_Security$";
            }
        }


        internal static string FullName
        {
            get
            {
                return "BarTender Security User";
            }
        }


        internal static string Description
        {
            get
            {
                return "BarTender Security Center standard user account.";
            }
        }

        // unique GUID for BarTender security accounts.
        internal static string GUID
        {
            get
            {
                return "<ACCOUNT_PASSWORD_PLACEHOLDER>";
            }
        }
        #endregion

        /// <summary>
        /// Creates the local account, adds it to Users and hides it from the logon screen. Any
        /// failure, including an account that already exists, ends the method silently and skips
        /// the remaining steps.
        /// </summary>
        public static void AddAccount()
        {
            DirectoryEntry computer = null;
            DirectoryEntry user = null;
            bool committed = false;
            try
            {
                computer = new DirectoryEntry("WinNT://" + Environment.MachineName + ",computer");
                user = computer.Children.Add(Name, "user");

                // Add some properties to the user account.  Need to do here:
                // passwords has to be part of the Users group otherwise the password does not
                // get set properly
                user.Properties["FullName"].Add(FullName);
                user.Properties["Description"].Add(Description);
                // The two flags add up to 0x10040: the password never expires and the user cannot
                // change it.
                user.Properties["UserFlags"].Add(0x10000 + 0x40); // 0x10000 - DONT_EXPIRE_PASSWD ,0x0040 - PASSWD_CANT_CHANGE
                user.Invoke("SetPassword", new object[] { GUID }); // The password is the account GUID.
                // The account must be committed before it can be added to a group by its path.
                user.CommitChanges();
                committed = true;

                // add user to the Users group since this is our default user account
                DirectoryEntry group;
                group = computer.Children.Find("Users", "group");
                group.Invoke("Add", new object[] { user.Path.ToString() });

                // hide the user on the Winlogon screen
                string keyName = keyNameWinlogon+@"\SpecialAccounts\UserList";
                // A DWORD of 0 under UserList hides the named account from the logon screen.
                Registry64.SetValue(keyName, Name, (UInt32)0, RegistryValueKind.DWord);
            }
            catch (Exception)
            {
                // if the account already exists an exception is thrown; it is ignored.
                // An account created here but not fully set up is removed so a later call can create it again.
                if (committed)
                {
                    try
                    {
                        computer.Children.Remove(user);
                    }
                    catch (Exception)
                    {
                    }
                }
            }
        }

        /// <summary>
        /// Each step is tried separately, so a missing account does not stop removal of the
        /// logon-screen entry.
        /// </summary>
        public static void RemoveAccount()
        {
            try
            {
                DirectoryEntry computer = new DirectoryEntry("WinNT://" + Environment.MachineName + ",computer");
                DirectoryEntry oldUser = computer.Children.Find(Name, "user");
                computer.Children.Remove(oldUser);
            }
            catch(Exception)
            {
                // if the account does not exist an exception is thrown; it is ignored.
            }
            // even if above fails, still try to remove it from the winlogon screen
            try 
            {
                // remove a value from the HKLM hive for this user.
                string keyName = keyNameWinlogon + @"\SpecialAccounts";
                string listKeyName = "UserList";
                Registry64.DeleteValue(keyName, listKeyName, Name);
            }
            catch (Exception)
            {
                // same problem as above
            }
        }

    }
}
