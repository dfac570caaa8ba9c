namespace Seagull.Security
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Security.Principal;
    using System.Threading;
    using Seagull.BarTender.Security.Interop;

    //--------------------------------------------------------------------//

    /// <summary>
    /// Monitors active directory accounts and updates effective permissions
    /// </summary>
    class EffectivePermissionsManager
    {
        /// <summary>
        /// Cached effective rights for one user of one application. The background poller refreshes
        /// or expires an entry, and request threads read it.
        /// </summary>
        private class CachedPermission
        {
            /// <summary>
            /// Static, so one lock is shared by every cached entry. It only guards single reads and
            /// writes, not a read followed by a write.
            /// </summary>
            private static object objectLock = new object();
            private DateTime _time;
            private uint _effectiveRights;
            private bool _SIDuser;
            /// <summary>
            /// An expired entry is skipped by the poller and reported as absent by
            /// ContainsCachedPermission. The next request therefore rebuilds it through
            /// AddCachedPermission.
            /// </summary>
            private bool _expired;

            public CachedPermission(DateTime lastUpdated, uint effectiveRights, bool SIDuser)
            {
                _time = lastUpdated;
                _effectiveRights = effectiveRights;
                _SIDuser = SIDuser;
            }

            public bool SIDUser
            {
                get { return this._SIDuser; }
            }

            public DateTime LastUpdatedTime
            {
                get { lock (objectLock) { return this._time; } }
                set { lock (objectLock) { this._time = value; } }
            }

            public bool Expired
            {
                get { lock (objectLock) { return this._expired; } }
                set { lock (objectLock) { this._expired = value; } }
            }

            public uint EffectiveRights
            {
                get { lock (objectLock) { return this._effectiveRights; } }
                set { lock (objectLock) { this._effectiveRights = value; } }
            }
        }

        // The thread that polls active directory changes.
        Thread _pollingThread;

        //Cached security descriptors obtained from configserver and applications associated with them.
        Dictionary<SecurityApplication, SecurityBase> _cacheSD = new Dictionary<SecurityApplication, SecurityBase>();

        //Cached applications and user permissions obtained from active directory
        Hashtable _applicationPermissions = new Hashtable();

        //Cached security descriptors obtained from configserver and applications associated with them, that contain only membership which is locally accessible.
        Dictionary<SecurityApplication, SecurityBase> _localSD = new Dictionary<SecurityApplication, SecurityBase>();

        /// <summary>
        /// Checked once per loop pass, so the poller can take up to about six seconds to exit after
        /// Stop.
        /// </summary>
        bool _running = true;

        // Timestamp for security document
        DateTime _cacheFileLastUpdate = new DateTime(0);

        /// <summary>
        /// Creates an instance of this class.
        /// </summary>
        public EffectivePermissionsManager()
        {
            // Kick off the polling thread to watch for changes to active directory.
            _pollingThread = new Thread(new ThreadStart(UpdatePermissions));
            // Background, so the poller never keeps the process alive if Stop is not called.
            _pollingThread.IsBackground = true;
            _pollingThread.Name = "Security EPM Poller";
            _pollingThread.Start();
        }

        public void Stop()
        {
            _running = false;
            // Disposes both descriptor caches while the poller may still be mid-pass. Any later
            // call to GetCachedSecurityDescriptor rebuilds them from the cached document.
            clearCachedSD();
        }

        //---------------------------------------------------------------------
        private void UpdatePermissions()
        {
            // Set when the security document changed. It forces every non-expired user to be
            // refreshed on this pass, regardless of age.
            bool initialUpdate = false;
            while (_running)
            {
                // Only reloads when the source file changed. The timestamp comparison below then
                // detects that a reload happened.
                SecurityDocCache.Refresh(RefreshCondition.OnFileChanged);

                // Retrieve cached security doc.
                if (SecurityDocCache.CachedDocLastUpdateTime > _cacheFileLastUpdate)
                {
                    // Try to clear cached security descriptors
                    clearCachedSD();
                    // The descriptors were just discarded, so all cached rights may now be stale.
                    initialUpdate = true;
                    _cacheFileLastUpdate = SecurityDocCache.CachedDocLastUpdateTime;
                }

                // Get information from active directory only if there are users present in the cache 
                // and check if the user is expired.
                ArrayList apps;
                lock (_applicationPermissions)
                {
                    apps = new ArrayList(_applicationPermissions.Keys);
                }
                foreach (SecurityApplication app in apps)
                {
                    // Each value is a per-user table keyed by the user's SID string or name.
                    Hashtable userHash = _applicationPermissions[app] as Hashtable;

                    ArrayList userIDs;
                    lock (_applicationPermissions)
                    {
                        userIDs = new ArrayList(userHash.Keys);
                    }
                    foreach (string userID in userIDs)
                    {
                        CachedPermission cp = userHash[userID] as CachedPermission;

                        if (!cp.Expired)
                        {
                            // Minimize wasted CPU cycles, only refresh permissions for users that were last updated 
                            // more than four minutes ago. This will guarantee that each user is updated at least
                            // once every five minutes.
                            DateTime currentTime = DateTime.Now;
                            TimeSpan diff = currentTime - cp.LastUpdatedTime;

                            if (diff.TotalMinutes > 4 || initialUpdate)
                            {
                                // Check if the cached user is not a local user
                                bool accessibleLocally = cp.SIDUser ?
                                    !Utility.IsUserLocal(new SecurityIdentifier(userID)) :
                                    !Utility.IsUserLocal(userID);

                                // Check if the current user is not a local user
                                bool accessingUserLocally = !Utility.IsUserLocal(WindowsIdentity.GetCurrent().User);

                                // Cached user is not local while the current user is local
                                if (accessibleLocally && !accessingUserLocally)
                                {
                                    // Can't update user information, mark it as expired
                                    cp.Expired = true;
                                    // The entry is left with its old rights but marked expired, so
                                    // the next request for this user recomputes them.
                                    continue;
                                }

                                // Get security descriptor
                                SecurityBase sd = GetCachedSecurityDescriptor(app, !accessibleLocally);

                                // Check if userID is SID or has domain\username format.
                                uint access = 0;
                                if (cp.SIDUser)
                                {
                                    // A SID lookup for keys added through userHasPermissionBySID.
                                    access = sd.GetEffectiveRightsForUserSID(userID);
                                }
                                else
                                {
                                    access = sd.GetEffectiveRightsForUserName(userID);
                                }

                                cp.EffectiveRights = access;
                                // The time is taken before the lookup, so a slow lookup does not
                                // push the next refresh further out.
                                cp.LastUpdatedTime = currentTime;
                            }
                        }
                    }
                }

                // The forced refresh applies to one pass only.
                if (initialUpdate)
                {
                    initialUpdate = false;
                }

                // The poller wakes every six seconds. Together with the age check this sets how
                // quickly policy changes reach cached users.
                Thread.Sleep(6000);
            }
        }

        /// <summary>
        /// Returns whether the named user holds the permission's bit for its application. On a
        /// cache miss it computes the rights once and caches them, keyed by name.
        /// </summary>
        public bool userHasPermission(string user, SecurityPermission permission)
        {
            bool hasPermission = false;
            uint permissionBits = 0;

            SecurityApplication securityApplication = GetSecurityApplication(permission);
            uint securityBit = GetPermissionBit(permission);

            // Check if cached data for the specified user exists
            if (ContainsCachedPermission(securityApplication, user))
            {
                // Bits for all permissions of the application, tested against the single bit
                // below.
                permissionBits = GetCachedPermission(securityApplication, user);
                hasPermission = ((permissionBits & securityBit) != 0);
            }
            else
            {
                bool accessibleLocally = Utility.IsUserLocal(user);
                // Local users are resolved against a descriptor that leaves out groups needing
                // Active Directory.
                Dictionary<SecurityApplication, SecurityBase> sdCollection = accessibleLocally ? _localSD : _cacheSD;

                // This lock is re-entered inside GetCachedSecurityDescriptor on the same thread,
                // which Monitor allows.
                lock (sdCollection)
                {
                    // Get security descriptor
                    SecurityBase sd = GetCachedSecurityDescriptor(securityApplication, accessibleLocally);

                    // Cache the permission
                    permissionBits = sd.GetEffectiveRightsForUserName(user);

                    // The cache key is the name string as given, so different spellings of the
                    // same account become separate entries.
                    AddCachedPermission(securityApplication, user, permissionBits, false);
                }

                hasPermission = ((permissionBits & securityBit) != 0);
            }

            return hasPermission;
        }

        /// <summary>
        /// The same as userHasPermission, but the user is given as a SID string and cached with the
        /// SID flag set. An invalid SID string throws from the SecurityIdentifier constructor.
        /// </summary>
        public bool userHasPermissionBySID(string userSID, SecurityPermission permission)
        {
            bool hasPermission = false;
            uint permissionBits = 0;

            SecurityApplication securityApplication = GetSecurityApplication(permission);
            uint securityBit = GetPermissionBit(permission);

            // Check if cached data for the specified user exists
            if (ContainsCachedPermission(securityApplication, userSID))
            {
                permissionBits = GetCachedPermission(securityApplication, userSID);
                hasPermission = ((permissionBits & securityBit) != 0);
            }
            else
            {
                bool accessibleLocally = Utility.IsUserLocal(new SecurityIdentifier(userSID));
                Dictionary<SecurityApplication, SecurityBase> sdCollection = accessibleLocally ? _localSD : _cacheSD;

                lock (sdCollection)
                {
                    // Get security descriptor
                    SecurityBase sd = GetCachedSecurityDescriptor(securityApplication, accessibleLocally);

                    // Cache the permission
                    permissionBits = sd.GetEffectiveRightsForUserSID(userSID);

                    AddCachedPermission(securityApplication, userSID, permissionBits, true);
                }

                hasPermission = ((permissionBits & securityBit) != 0);
            }

            return hasPermission;
        }

        //--------------------------------------------------------------
        internal static SecurityApplication GetSecurityApplication(SecurityPermission permission)
        {
            // The application number is held in bits 16 and up. For example, BarTender_Run =
            // 131081 = 0x20009 gives (0x20009 & mask) >> 16 = 2, which is BarTender.
            UInt32 application = (((uint)permission & SecurityMask.Application) >> 16);
            return (SecurityApplication)application;
        }

        //--------------------------------------------------------------
        internal static uint GetPermissionId(SecurityPermission permission)
        {
            // The low bits give the permission's index within its application. For example,
            // 0x20009 gives 9.
            return ((uint)permission & SecurityMask.Permission);
        }

        //--------------------------------------------------------------
        internal static uint GetPermissionBit(SecurityPermission permission)
        {
            // Index 9 gives bit 0x200. The shift only works for indices 0–31 inside a uint.
            int shift = (int)GetPermissionId(permission);
            return (uint)(1 << shift);
        }

        //--------------------------------------------------------------
        internal static SecurityPermission GetSecurityPermission(SecurityApplication application, uint id)
        {
            // The inverse of the two methods above. For example, BarTender (2) with id 9 gives 2
            // << 16 + 9 = 131081.
            int security = ((int)application << 16) + (int)id;
            return (SecurityPermission)security;
        }

        //--------------------------------------------------------
        internal SecurityBase GetCachedSecurityDescriptor(SecurityApplication application, bool getLocallyAccessible)
        {
            Dictionary<SecurityApplication, SecurityBase> sdCollection = getLocallyAccessible ? _localSD : _cacheSD;

            lock (sdCollection)
            {
                if (!sdCollection.ContainsKey(application))
                {
                    //===============================================================
                    SecurityXmlDoc doc = SecurityManager.CachedDoc;

                    SecurityBase sd = new SecurityBase();

                    //--------------Process UserRights Allows---------------
                    foreach (UserRightElement role in doc.UserRights.Values)
                    {
                        try
                        {
                            // For the local descriptor, domain groups are left out because they
                            // cannot be resolved here.
                            if (getLocallyAccessible && RequiresActiveDirectoryAccess(role))
                            {
                                // This needs to be accessed locally and it cannot be resolved, skip
                                continue;
                            }

                            // Accounts without a domain are resolved by name, and the rest are
                            // resolved by SID.
                            if (string.IsNullOrEmpty(role.Domain))
                            {
                                sd.AddAccessAceByName(role.Name, role.Application[application].Allow);
                            }
                            else
                            {
                                sd.AddAccessAceBySID(role.SID, role.Application[application].Allow);
                            }
                        }
                        catch (Exception)
                        {
                            // Fail silently
                            // We want the security descriptor to be accurate as possible. If security descriptor cannot be
                            // built correctly, configserver service will just return an empty security descriptor so that it returns
                            // whole Access denied to all.
                            
                            // ignore Win32Exception It's extremely unlikely that this exception will be thrown
                            // Argument Exception will not be thrown since checks are made
                        }
                    }

                    //--------------Process UserRights Denies---------------
                    foreach (UserRightElement role in doc.UserRights.Values)
                    {
                        try
                        {
                            if (getLocallyAccessible && RequiresActiveDirectoryAccess(role))
                            {
                                // This needs to be accessed locally and it cannot be resolved, skip
                                continue;
                            }

                            if (string.IsNullOrEmpty(role.Domain))
                            {
                                sd.AddDenyAceByName(role.Name, role.Application[application].Deny);
                            }
                            else
                            {
                                sd.AddDenyAceBySID(role.SID, role.Application[application].Deny);
                            }
                        }
                        catch (Win32Exception)
                        {
                            // Fail silently, acr 21905 User can't find own applications
                            // When a user is a member of a deny ACE (does not actually have the right to run a 
                            // particular application) they should not be able to find that application in Explorer. The Expander only
                            // expands the ACEs that are allowed so a user who is a member of allow BarTender_Run and deny BarTender_Run 
                            // will have the deny by the BarTender_Run bit set, because the expander does not expand deny ACEs. COnsequently
                            // we don't have an ACE in the security descriptor so our code will skip it, and will thro  and win32 exception.

                            // We should silently ignore it and continue creation of the Sid. Malevolence is not an issue because a clever individual would 
                            // be more likely to use a different tool to provide a malevolent Sid than use COnfigStudio/COnfigManager
                        }
                        catch (Exception)
                        {
                            // Fail silently
                            // We want the security descriptor to be accurate as possible. If security descriptor cannot be
                            // built correctly, configserver service will just return an empty security descriptor so that it returns
                            // whole Access denied to all.
                        }
                    }

                    // Whatever was built, even if partial or empty, is cached until the next
                    // clear.
                    sdCollection.Add(application, sd);
                }

                return sdCollection[application];
            }
        }

        //-----------------------------------------------------------------
        private static bool RequiresActiveDirectoryAccess(UserRightElement account)
        {
            // Only groups are checked against the machine domain
            if (account.AccountType != AccountType.Group)
            {
                return false;
            }

            SecurityIdentifier domainSid = null, accSid;

            try
            {
                accSid = new SecurityIdentifier(account.SID);
                // AccountDomainSid is null for SIDs that have no account domain, such as
                // well-known ones.
                domainSid = accSid.AccountDomainSid;
            }
            catch { }

            // Not a valid SID, nothing to do here
            if (domainSid == null)
            {
                return false;
            }

            // Get machine's SID
            SecurityIdentifier machineSid = Utility.MachineSid;

            // Not a valid SID, nothing to do here
            if (machineSid == null)
            {
                return false;
            }
            else
            {
                // Check if account sid belongs to machine domain. If not user is obtained by active directory, thus return true
                if (domainSid.CompareTo(machineSid) == 0)
                {
                    return false;
                }
            }

            return true;
        }

        //--------------------------------------------------------
        private void clearCachedSD()
        {
            // Each collection is disposed and cleared under its own lock, so no reader sees
            // disposed descriptors still in the map.
            lock (_cacheSD)
            {
                foreach (SecurityBase sd in _cacheSD.Values)
                {
                    sd.Dispose();
                }

                _cacheSD.Clear();
            }
            lock (_localSD)
            {
                foreach (SecurityBase sd in _localSD.Values)
                {
                    sd.Dispose();
                }

                _localSD.Clear();
            }
        }

        //--------------------------------------------------------
        private void AddCachedPermission(SecurityApplication app, string userID, UInt32 permission, bool SIDuser)
        {
            lock (_applicationPermissions)
            {
                // Create new entry for application if it does not exist
                if (!_applicationPermissions.ContainsKey(app))
                {
                    Hashtable newList = new Hashtable();
                    _applicationPermissions.Add(app, newList);
                }

                DateTime now = DateTime.Now;
                Hashtable users;
                users = _applicationPermissions[app] as Hashtable;

                if (users == null)
                {
                    return;
                }

                //Add permissions to cahce if not present
                if (!users.ContainsKey(userID))
                {
                    CachedPermission perm = new CachedPermission(now, permission, SIDuser);
                    users.Add(userID, perm);
                }
                else
                {
                    //Cache already contains permission, check if they are supposed to be refreshed
                    CachedPermission perm = users[userID] as CachedPermission;

                    // An entry that is present and not expired is left unchanged, so a caller's fresh
                    // bits are dropped in that case.
                    if (perm != null && perm.Expired)
                    {
                        perm.LastUpdatedTime = now;
                        perm.EffectiveRights = permission;
                        perm.Expired = false;
                    }
                }
            }
        }

        //--------------------------------------------------------
        private bool ContainsCachedPermission(SecurityApplication app, string userID)
        {
            bool result = false;

            //Check if application exists in the cache
            if (_applicationPermissions.ContainsKey(app))
            {
                //Check if permissions for specified user exists
                Hashtable users = _applicationPermissions[app] as Hashtable;

                if (users != null && users.ContainsKey(userID))
                {
                    CachedPermission perm = users[userID] as CachedPermission;
                    // Expired entries count as missing, which forces a recompute by the caller.
                    result = perm != null && !perm.Expired;
                }
            }

            return result;
        }

        //--------------------------------------------------------
        private UInt32 GetCachedPermission(SecurityApplication app, string userID)
        {
            // An unknown application or user gives 0, meaning no rights.
            UInt32 result = 0;

            if (_applicationPermissions.ContainsKey(app))
            {
                if ((_applicationPermissions[app] as Hashtable).ContainsKey(userID))
                {
                    result = ((_applicationPermissions[app] as Hashtable)[userID] as CachedPermission).EffectiveRights;
                }
            }

            return result;
        }
    }
}
