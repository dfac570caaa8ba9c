using System;
using System.Collections.Generic;
using System.Data;

namespace Seagull.Security
{
    /// <summary>
    /// Utility to help support derived, application-defined security permissions.
    /// </summary>
    public class DynamicPermissionSupport
    {
        /// <summary>
        /// The table name must match the one SystemDatabase.FillTables fills.
        /// </summary>
        private const string TableFileStates = "LibFileStates";
        private const string ColumnEnumeration = "Enumeration";
        private const string ColumnName = "Name";

        #region Static durable state
        /// <summary>
        /// Static cache shared by all callers; null means "not loaded yet".
        /// RefreshDynamicPermissions resets it.
        /// </summary>
        static DataTable _fileStates = null;
        static bool _initialized = false;

        private static readonly SecurityApplication[] DynamicApplications =
        {
            SecurityApplication.Librarian_FileStates
        };

        private static List<SecurityPermission> _dynamicPermissions = new List<SecurityPermission>();
        #endregion

        /// <summary>
        /// Get the list of dynamic permissions.
        /// </summary>
        public static List<SecurityPermission> DynamicPermissions
        {
            get
            {
                return _dynamicPermissions;
            }
        }

        /// <summary>
        /// Get the list of files states from the system database
        /// </summary>
        private static void FillWorkflowTables()
        {
            // Without a configured system database, an empty table is used, so no file-state
            // permissions are defined.
            if (SystemDatabase.Configured)
            {
                DataSet temp = new DataSet();
                temp.Tables.Add(TableFileStates);
                SystemDatabase.FillTables(ref temp);
                _fileStates = temp.Tables[TableFileStates];
            }
            else
            {
                _fileStates = new DataTable(TableFileStates);
            }
        }

        private static DataTable FileStates
        {
            get
            {
                // A load failure is passed to the caller and nothing is cached, so the next call
                // asks the database again.
                if (_fileStates == null)
                {
                    FillWorkflowTables();
                }
                return _fileStates;
            }
        }

        /// <summary>
        /// Called after System Database configuration change, for example.
        /// The idea is to clear these data s.t. the next call to InitializeDynamicPermissions will re-populate
        /// them using data from the new database.
        /// </summary>
        public static void RefreshDynamicPermissions(Dictionary<SecurityPermission, string> permissionMap)
        {
            _dynamicPermissions.Clear();
            _fileStates = null;
            _initialized = false;

            DynamicPermissionSupport.InitializeDynamicPermissions(permissionMap);
        }


        /// <summary>
        /// This (lazy) initializer will be called, e.g., when displaying the list of security permissions
        /// to the user in the SecurityCenter dialog.
        /// 
        /// First time, causes source-data population of dynamic permissions. Afterward, it's a no-op.
        /// </summary>
        public static void InitializeDynamicPermissions(Dictionary<SecurityPermission, string> permissionMap)
        {
            // Set after the table loads but before building the list, so a failure partway
            // through is not retried until RefreshDynamicPermissions.
            if (_initialized)
            {
                return;
            }

            DataTable fileStates;
            try
            {
                fileStates = FileStates;
            }
            catch
            {
                // Left uninitialized, so UpdateUserPermissions keeps the users' file-state rights
                // and the next call asks the database again.
                return;
            }
            _initialized = true;

            // Borrow definitional information from the data if it's available.
            foreach (DataRow csr in fileStates.Rows)
            {
                int enumeration = (int)csr[ColumnEnumeration];
                // Rows with enumeration -1 get no permission.
                if (enumeration == -1)
                {
                    continue;
                }

                SecurityPermission permission = EffectivePermissionsManager.GetSecurityPermission(SecurityApplication.Librarian_FileStates, (uint)enumeration);
                _dynamicPermissions.Add(permission);
            }

            // Only at this point will DynamicPermissions be fully populated. Now we can fill
            // out our definitional data.
            foreach (SecurityPermission permission in DynamicPermissions)
            {
                // Overwrites any existing display text for the same permission, so a refresh picks
                // up renamed states.
                permissionMap[permission] = GetPermissionText(permission);
            }
        }

        /// <summary>
        /// Update the definition of user accounts to merge in user-provided (but otherwise not-yet-defined) permissions.
        /// 
        /// This function has no effect if not called after InitializeDynamicPermissions.
        /// </summary>
        /// <param name="doc">SecurityXmlDoc to merge in changes</param>
        public static void UpdateUserPermissions(SecurityXmlDoc doc)
        {

            // If dynamic permissions aren't initialized, it wouldn't make any sense to update this
            // definitional information -- it can't have been defined by the user since we don't know
            // about it yet.
            if(!_initialized)
            {
                return;
            }

            // We'll need to know which ones are used.
            Dictionary<SecurityApplication, uint> permissionsMap = new Dictionary<SecurityApplication, uint>();
            foreach(SecurityApplication application in DynamicApplications)
            {
                permissionsMap[application] = 0;
            }


            // Set all bits in our permissions map.
            SecurityApplication application2;
            foreach(SecurityPermission permission in DynamicPermissions)
            {
                application2 = EffectivePermissionsManager.GetSecurityApplication(permission);
                if(permissionsMap.ContainsKey(application2))
                {
                    permissionsMap[application2] |= EffectivePermissionsManager.GetPermissionBit(permission);
                }
            }

            // Load security document settings (for administrative accounts)
            Dictionary<SecurityApplication, uint> existingUserBits = new Dictionary<SecurityApplication, uint>();
            ApplicationElement app;
            foreach(SecurityApplication application in DynamicApplications)
            {
                doc.Applications.TryGetValue(application, out app);
                if(null == app)
                {
                    app = new ApplicationElement(application);
                    doc.Applications.Add(application, app);
                }
                // The previous UserDefinedPermissions value marks which bits already existed
                // before this update; it is replaced by the current set.
                existingUserBits[application] = app.UserDefinedPermissions;
                app.UserDefinedPermissions = permissionsMap[application];
            }

            // Load user account definitional settings.
            ApplicationRightElement appRight;
            uint mappedBits;
            uint existingBits;
            uint userBits;
            foreach(UserRightElement userRight in doc.UserRights.Values)
            {
                foreach(SecurityApplication application in DynamicApplications)
                {
                    appRight = userRight.Application[application];
                    mappedBits = permissionsMap[application];
                    existingBits = existingUserBits[application];

                    userBits = appRight.Allow;
                    // Example: mapped 0110, existing 0011 and Allow 0000 give kept bits 0010 (user
                    // choice: off) and new bits 0100 (on), so Allow becomes 0100.
                    appRight.Allow = (userBits & (mappedBits & existingBits)) | (~(mappedBits & existingBits) & mappedBits); // keep what the user set if it was a now-existing bit, enable nothing else
                    // Only bits that still exist stay denied; new bits start with no deny.
                    appRight.Deny = appRight.Deny & mappedBits; // remove any disabled bits
                }
            }
        }

        /// <summary>
        /// OR of the bits of every dynamic permission for the application; 0 when there are none or
        /// before initialization.
        /// </summary>
        public static uint GetAllPermissions(SecurityApplication application)
        {
            uint ret = 0;
            foreach(SecurityPermission permission in DynamicPermissions)
            {
                if(EffectivePermissionsManager.GetSecurityApplication(permission) != application)
                {
                    continue;
                }
                ret |= EffectivePermissionsManager.GetPermissionBit(permission);
            }
            return ret;
        }

        private static string GetPermissionText(SecurityPermission permission)
        {
            SecurityApplication application = EffectivePermissionsManager.GetSecurityApplication(permission);
            uint permissionId = EffectivePermissionsManager.GetPermissionId(permission);
            string permissionName = GetPermissionName(application, permissionId);
            switch(application)
            {
                case SecurityApplication.Librarian_FileStates:
                    permissionName = String.Format(Properties.Resources.ChangeFileState, permissionName);
                    break;
            }
            return permissionName;
        }

        private static string GetPermissionName(SecurityApplication application, uint permissionId)
        {
            string ret = string.Empty;
            switch(application)
            {
                case SecurityApplication.Librarian_FileStates:
                    foreach(DataRow csr in FileStates.Rows)
                    {
                        // If no row matches, the name stays empty.
                        if((int)permissionId == (int)csr[ColumnEnumeration])
                        {
                            ret = csr[ColumnName] as string;
                            break;
                        }
                    }
                    break;
                default:
                    break;
            }

            return ret;
        }
    }

}
