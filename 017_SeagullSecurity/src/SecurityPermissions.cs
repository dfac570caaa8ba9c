using System;
using System.Collections.Generic;
using System.Text;

namespace Seagull.Security
{
    /// <summary>
    /// Display texts of every permission and application, the permission map including the
    /// dynamic (file state) permissions read from the system database.
    /// </summary>
    public static class SecurityPermissions
    {
        static readonly SecurityApplication[] Applications =
        {
            SecurityApplication.ActivationWizard, SecurityApplication.BarTender, SecurityApplication.Commander,
            SecurityApplication.HistoryExplorer, SecurityApplication.LicenseServer, SecurityApplication.PrinterMaestro,
            SecurityApplication.ReprintConsole, SecurityApplication.SystemDatabaseSetup, SecurityApplication.BatchMaker,
            SecurityApplication.Librarian, SecurityApplication.Librarian_FileStates, SecurityApplication.PrintStation
        };

        static readonly Dictionary<SecurityApplication, string> _applicationMap = new Dictionary<SecurityApplication, string>();
        static readonly Dictionary<SecurityPermission, string> _permissionMap = new Dictionary<SecurityPermission, string>();

        static SecurityPermissions()
        {
            foreach (SecurityApplication application in Applications)
                _applicationMap[application] = Words(Enum.GetName(typeof(SecurityApplication), application).Replace('_', ' '));

            // Each fixed permission is named Application_Action; the names without an
            // underscore are the other spellings of the same permissions.
            foreach (string name in Enum.GetNames(typeof(SecurityPermission)))
            {
                int underscore = name.IndexOf('_');
                if (underscore > 0)
                    _permissionMap[(SecurityPermission)Enum.Parse(typeof(SecurityPermission), name)] = Words(name.Substring(underscore + 1));
            }
        }

        /// <summary>
        /// "ExitFullScreen" gives "Exit Full Screen".
        /// </summary>
        static string Words(string name)
        {
            StringBuilder sb = new StringBuilder();

            for (int i = 0; i < name.Length; i++)
            {
                if (i > 0 && char.IsUpper(name[i]) && char.IsLower(name[i - 1]))
                    sb.Append(' ');
                sb.Append(name[i]);
            }

            return sb.ToString();
        }

        public static Dictionary<SecurityApplication, string> ApplicationMap
        {
            get { return _applicationMap; }
        }

        public static Dictionary<SecurityPermission, string> PermissionMap
        {
            get { return _permissionMap; }
        }

        public static void InitializeDynamicPermissions()
        {
            DynamicPermissionSupport.InitializeDynamicPermissions(_permissionMap);
        }

        public static void RefreshDynamicPermissions()
        {
            // Permissions of the old file states leave the map before it is filled again.
            foreach (SecurityPermission permission in DynamicPermissionSupport.DynamicPermissions)
                _permissionMap.Remove(permission);

            DynamicPermissionSupport.RefreshDynamicPermissions(_permissionMap);
        }
    }
}
