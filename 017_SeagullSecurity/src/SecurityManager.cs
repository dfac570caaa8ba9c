using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Forms;
using Seagull.Framework;
using Seagull.Security.Properties;
using Seagull.BarTender.Security.Interop;
using System.DirectoryServices;

namespace Seagull.Security
{
    /// <summary>
    ///  Security Manager: Checks user permissions against the cached security document,
    ///  handling login override, digital signatures and security event logging.
    /// </summary>
    public class SecurityManager : IDisposable
    {
        /// <summary>
        /// Each instance owns its own permissions manager, and Dispose stops it.
        /// </summary>
        private EffectivePermissionsManager permissionsManager = new EffectivePermissionsManager();
        /// <summary>
        /// Static, so setting InteractiveSession on one instance changes the behaviour of every
        /// SecurityManager in the process.
        /// </summary>
        private static bool _interactiveSession = true;
        private IntPtr _parentWindow = IntPtr.Zero;
        /// <summary>
        /// -1 means "use the default" in ShowDelayMessage.
        /// </summary>
        private int _delayMessageTime = -1;
        /// <summary>
        /// Static and shared across instances. It is set by AllowImpersonation and cleared only by
        /// Revert.
        /// </summary>
        private static bool _retainImpersonation = false;
        /// <summary>
        /// Built lazily from the document's key elements. It is reset to null whenever LoadXmlFile
        /// sees a newer document.
        /// </summary>
        private List<EncryptionKey> _encryptionKeys;
        readonly public static byte[] Salt =  {0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00};

        /// <summary>
        /// Used as a set: only the keys matter and every value is null. It is rebuilt lazily after
        /// a document change.
        /// </summary>
        private Dictionary<SecurityPermission, object> _logged;
        private DateTime _lastUpdateTime;

        #region IDisposable implementation
        /// <summary>
        /// Dispose function to stop the permissions manager.
        /// </summary>
        public void Dispose()
        {
            // The permissions manager is stopped, but cached keys and static impersonation state
            // are left as they are.
            permissionsManager.Stop();
        }
        #endregion

        /// <summary>
        /// Initializes dynamic permission information from the active directory.
        /// </summary>
        public static void InitializeDynamicPermissions()
        {
            // The permission definitions must be loaded before the user's permissions are updated
            // from the cached document.
            SecurityPermissions.InitializeDynamicPermissions();
            DynamicPermissionSupport.UpdateUserPermissions(CachedDoc);

        }

        /// <summary>
        /// Refreshes the dynamic permission information from the active directory.
        /// </summary>
        public static void RefreshDynamicPermissions()
        {
            // The definitions are refreshed first so the user update sees the current set.
            SecurityPermissions.RefreshDynamicPermissions();
            DynamicPermissionSupport.UpdateUserPermissions(CachedDoc);
        }

        internal static SecurityXmlDoc CachedDoc
        {
            get { return SecurityDocCache.CachedDoc; }
        }
         

        /// <summary>
        /// Gets and sets the parent window handle.
        /// </summary>
        public IntPtr ParentWindow
        {
            get { return _parentWindow; }
            set { _parentWindow = value; }
        }

        /// <summary>
        /// Indicates if the override button should be presented in
        /// the login dialog.
        /// </summary>
        /// 
        public bool AllowLoginOverride
        {
            get
            {
                // Reloads the document if its file changed, so the flag reflects the current
                // policy.
                LoadXmlFile();

                return CachedDoc.SecurityOptions.AllowLoginOverride;
            }
        }

        /// <summary>
        /// The delay message time in seconds
        /// </summary>
        public int DelayMessageTime
        {
            get { return _delayMessageTime; }
            set { _delayMessageTime = value; } 
        }
        #region Interface


        /// <summary>
        /// Re-reads the security document only if its file changed. When the cache timestamp moves,
        /// the derived encryption-key list and logged-permission set are cleared so they are
        /// rebuilt from the new document on next use.
        /// </summary>
        private void LoadXmlFile()
        {
            SecurityDocCache.Refresh(RefreshCondition.OnFileChanged);
            
            DateTime t = SecurityDocCache.CachedDocLastUpdateTime;
            // Comparing timestamps, not document references, means a fresh instance (default
            // DateTime) always clears its caches on the first call.
            if (_lastUpdateTime != t)
            {
                _lastUpdateTime = t;
                _encryptionKeys = null;
                _logged = null;
            }
        }

        /// <summary>
        /// Verify that the licensed features enables the config and enforcement feature.
        /// </summary>
        private bool IsLicensed()
        {
            return Licensing.IsFeatureLicensed(Licensing.SecurityFeature.ConfigAndEnforcement);
        }

        /// <summary>
        /// Determine if the user for a given SID has any specified permissions in the given list.
        /// </summary>
        /// <param name="user">The user SID to be checked for.</param>
        /// <param name="bySID">Should a SID be used to search for user.</param>
        /// <param name="permissions">A enumerable collection of permissions to be checked.</param>
        /// <returns>
        /// An enumerable collection of all permissions the user has from the given list.
        /// </returns>
        public IEnumerable<SecurityPermission> UserHasPermissions(string user, bool bySID, IEnumerable<SecurityPermission> permissions)
        {
            // Without the security license, every requested permission is returned unchecked.
            if (!IsLicensed())
            {
                // return list of all
                return permissions;
            }

            LoadXmlFile();

            if (CachedDoc.Security.SecurityEnabled)
            {
                List<SecurityPermission> granted = new List<SecurityPermission>();

                foreach (SecurityPermission permission in permissions)
                {
                    // Determine what application this permission applies to.
                    GetSecurityApplication(permission);
                    if (bySID)
                    {
                        // Choose the manager's SID lookup or its name lookup. The result keeps the
                        // input order and drops permissions that are denied.
                        if (permissionsManager.userHasPermissionBySID(user, permission))
                        {
                            granted.Add(permission);
                        }
                    }
                    else if (permissionsManager.userHasPermission(user, permission))
                    {
                        granted.Add(permission);
                    }
                }

                return granted;
            }

            // With security disabled in the document, the input is returned unchanged, so the
            // caller gets the same enumerable back.
            return permissions;
        }


        /// <summary>
        /// Determine if the user has any specified permissions in the given list.
        /// </summary>
        /// <param name="permissions">A enumerable collection of permissions to be checked.</param>
        /// <returns>
        /// An enumerable collection of all permissions the user has from the given list.
        /// </returns>
        public IEnumerable<SecurityPermission> HasPermissions(IEnumerable<SecurityPermission> permissions)
        {
            bool bInt;
            return HasPermissions(permissions, _parentWindow, false, out bInt);
        }

        /// <summary>
        /// Determine if the user has any specified permissions in the given list.
        /// </summary>
        /// <param name="permissions">A enumerable collection of permissions to be checked.</param>
        /// <param name="parentWindow">The parent window the display the login from.</param>
        /// <param name="suppressLogging">Suppress the logging of this permission display.</param>
        /// <param name="uiDisplayed">An out param parameter to indicate availablilty of user interface. Set to true,
        /// if UI was actually displayed or to false otherwise.</param>
        /// <returns>
        /// An enumerable collection of all permissions the user has from the given list.
        /// </returns>
        public IEnumerable<SecurityPermission> HasPermissions(IEnumerable<SecurityPermission> permissions, IntPtr parentWindow, bool suppressLogging, out bool uiDisplayed)
        {
            uiDisplayed = false;

            if (!IsLicensed())
            {
                // return list of all
                return permissions;
            }
            
            LoadXmlFile();
            IntPtr hOwner;

            // A zero handle falls back to the ParentWindow property for owning the dialogs.
            if (parentWindow != IntPtr.Zero)
            {
                hOwner = parentWindow;
            }
            else
            {
                hOwner = _parentWindow;
            }            

            if (CachedDoc.Security.SecurityEnabled)
            {
                SecurityApplication app;
                bool bOverrideEnabled = CachedDoc.SecurityOptions.AllowLoginOverride;
                bool bDigSigEnabled = Licensing.IsFeatureLicensed(Licensing.SecurityFeature.DigitalSignatures);

                List<SecurityPermission> granted = new List<SecurityPermission>();
                List<SecurityPermission> requiresDigSig = new List<SecurityPermission>();
                List<SecurityPermission> failed = new List<SecurityPermission>();

                // Checks are made against the process's Windows identity, not any user who signed
                // in during an earlier override.
                string user = System.Security.Principal.WindowsIdentity.GetCurrent().Name;

                // Determine if the user already has the permission which do not require digital sig.
                //
                foreach (SecurityPermission permission in permissions)
                {
                    // Determine what application this permission applies to.
                    app = GetSecurityApplication(permission);
                    // A permission needs a signature only when the signature feature is licensed
                    // and its bit is set in the application's signature mask. For example, with
                    // mask 0x6 and a permission bit of 0x2, a signature is required.
                    bool requiresDigSigForThisPerm = bDigSigEnabled && (CachedDoc.DigitalSignatures[app].Actions & EffectivePermissionsManager.GetPermissionBit(permission)) != 0;

                    // First pass with no UI: a permission the user holds goes to granted, or to
                    // requiresDigSig if it needs a signature. Anything the user lacks goes to
                    // failed.
                    if (permissionsManager.userHasPermission(user, permission))
                    {
                        // Determine whether a digital sig is required.
                        if (requiresDigSigForThisPerm)
                        {
                            requiresDigSig.Add(permission);
                        }
                        else
                        {
                            granted.Add(permission);
                        }
                    }
                    else
                    {
                        failed.Add(permission);
                    }
                }

                string userName = null;
                SecurityBase.Credentials status = SecurityBase.Credentials.Validated;

                // In a non-interactive session no dialog is ever shown, so only permissions
                // granted in the first pass are returned.
                if (_interactiveSession)
                {
                    // Loops until a prompt is validated or cancelled. Each branch that validates
                    // or cancels breaks out; any other status falls through to the delay message
                    // and prompts again.
                    while (failed.Count + requiresDigSig.Count > 0)
                    {
                        // Login override: self or other user, requires user login
                        if (failed.Count > 0)
                        {
                            if (bOverrideEnabled)
                            {
                                // Logging Override and Digital Signature 
                                if (requiresDigSig.Count > 0)
                                {
                                    userName = string.Copy(user);
                                    string caption = string.Format(Resources.LoggingOverrideDigitalSig_MultipleActions_Caption, userName);

                                    using (LoginContext login = new LoginContext())
                                    {
                                        status = login.GetCredentials(Resources.LoggingOverrideDigitalSig_Title, caption, ref userName, Resources.Credentials_Error, hOwner);
                                        uiDisplayed = true;
                                        if (status == SecurityBase.Credentials.Validated)
                                        {
                                            // Impersonation is used only when the current user is
                                            // local and the user who signed in is not. While it is
                                            // active the permission checks run under the other
                                            // user's token, and Revert must follow before the
                                            // using block disposes the login context.
                                            bool impersonating = Utility.IsUserLocal(user) && !Utility.IsUserLocal(userName);
                                            if (impersonating)
                                            {
                                                login.ImpersonateUser();
                                            }
                                            foreach (SecurityPermission permission in requiresDigSig)
                                            {
                                                if (permissionsManager.userHasPermission(userName, permission))
                                                {
                                                    granted.Add(permission);
                                                }
                                            }
                                            foreach (SecurityPermission permission in failed)
                                            {
                                                if (permissionsManager.userHasPermission(userName, permission))
                                                {
                                                    granted.Add(permission);
                                                }
                                            }
                                            if (impersonating)
                                            {
                                                login.Revert();
                                            }

                                            break;
                                        }
                                        if (status == SecurityBase.Credentials.Cancelled)
                                        {
                                            //user canceled login over-ride; deny permission
                                            break;
                                        }
                                    }
                                }
                                // Logging Override only
                                else
                                {
                                    userName = string.Copy(user);
                                    string caption = string.Format(Resources.LoggingOverrideDigitalSig_MultipleActions_Caption, userName);

                                    using (LoginContext login = new LoginContext())
                                    {
                                        status = login.GetCredentials(Resources.LoggingOverride_Title, caption, ref userName, Resources.Credentials_Error, hOwner);
                                        uiDisplayed = true;
                                        if (status == SecurityBase.Credentials.Validated)
                                        {
                                            bool impersonating = Utility.IsUserLocal(user) && !Utility.IsUserLocal(userName);
                                            if (impersonating)
                                            {
                                                login.ImpersonateUser();
                                            }
                                            foreach (SecurityPermission permission in failed)
                                            {
                                                if (permissionsManager.userHasPermission(userName, permission))
                                                {
                                                    granted.Add(permission);
                                                }
                                            }
                                            if (impersonating)
                                            {
                                                login.Revert();
                                            }

                                            break;
                                        }
                                        if (status == SecurityBase.Credentials.Cancelled)
                                        {
                                            //user canceled login over-ride; deny permission
                                            break;
                                        }
                                    }
                                }
                            }
                            else
                            {
                                // Override is disabled and nothing needs a signature, so the
                                // failed permissions stay denied without any prompt.
                                if (requiresDigSig.Count == 0)
                                {
                                    break;
                                }

                                //DigitalSignatureReadOnly
                                userName = string.Copy(user);
                                string sDigitalSignatureRequiredCaption = string.Format(Resources.DigitalSignatureRequired_MultipleActions, userName);
                                status = SecurityBase.GetCredentials(Resources.DigitalSignatureReadonly_Title, sDigitalSignatureRequiredCaption, ref userName, Resources.Credentials_Error, hOwner);
                                uiDisplayed = true;
                                if (status == SecurityBase.Credentials.Validated)
                                {
                                    // In signature-only mode the signer must be the current user,
                                    // compared case-insensitively. Another valid account is
                                    // rejected with an error, and the loop prompts again.
                                    if (string.Compare(userName, user, true) == 0)
                                    {
                                        // Permissions in failed are never granted in this branch.
                                        // Only the ones that needed a signature are added.
                                        foreach (SecurityPermission permission in requiresDigSig)
                                        {
                                            granted.Add(permission);
                                        }
                                        break;
                                    }
                                    MessageBox.Show(new WindowsHandle(hOwner), Resources.Validation_error);
                                }
                                else if (status == SecurityBase.Credentials.Cancelled)
                                {
                                    //user canceled digital signature; deny permission
                                    break;
                                }
                            }
                        }
                        // Check digital signature
                        else if (requiresDigSig.Count > 0)
                        {
                            //DigitalSignature
                            if (bOverrideEnabled)
                            {
                                userName = string.Copy(user);
                                string sDigitalSignatureRequiredCaption = string.Format(Resources.LoggingOverrideDigitalSig_MultipleActions_Caption, userName);

                                using (LoginContext login = new LoginContext())
                                {
                                    status = login.GetCredentials(Resources.LoggingOverrideDigitalSig_Title, sDigitalSignatureRequiredCaption, ref userName, Resources.Credentials_Error, hOwner);
                                    uiDisplayed = true;
                                    if (status == SecurityBase.Credentials.Validated)
                                    {
                                        bool impersonating = Utility.IsUserLocal(user) && !Utility.IsUserLocal(userName);
                                        if (impersonating)
                                        {
                                            login.ImpersonateUser();
                                        }
                                        foreach (SecurityPermission permission in requiresDigSig)
                                        {
                                            if (permissionsManager.userHasPermission(userName, permission))
                                            {
                                                granted.Add(permission);
                                            }
                                        }
                                        if (impersonating)
                                        {
                                            login.Revert();
                                        }

                                        break;
                                    }
                                    if (status == SecurityBase.Credentials.Cancelled)
                                    {
                                        //user canceled login over-ride; deny permission
                                        break;
                                    }
                                }
                            }
                            else
                            {
                                //DigitalSignatureReadOnly
                                userName = string.Copy(user);
                                string sDigitalSignatureRequiredCaption = string.Format(Resources.DigitalSignatureRequired_MultipleActions, userName);
                                status = SecurityBase.GetCredentials(Resources.DigitalSignatureReadonly_Title, sDigitalSignatureRequiredCaption, ref userName, Resources.Credentials_Error, hOwner);
                                uiDisplayed = true;
                                if (status == SecurityBase.Credentials.Validated)
                                {
                                    if (string.Compare(userName, user, true) == 0)
                                    {
                                        foreach (SecurityPermission permission in requiresDigSig)
                                        {
                                            granted.Add(permission);
                                        }
                                        break;
                                    }
                                    MessageBox.Show(new WindowsHandle(hOwner), Resources.Validation_error);
                                }
                                else if (status == SecurityBase.Credentials.Cancelled)
                                {
                                    //user canceled digital signature; deny permission
                                    break;
                                }
                            }
                        }

                        // Reached only when a prompt was neither validated nor cancelled, so every
                        // failed attempt is followed by the delay form before the next prompt.
                        ShowDelayMessage(new WindowsHandle(parentWindow));
                    }
                }

                if (!suppressLogging)
                {
                    //write to log
                    foreach (SecurityPermission permission in permissions)
                    {
                        // Only log permissions the user is authorized for.
                        if (Logged.ContainsKey(permission))
                        {
                            // The override flag is true only for permissions the current user
                            // lacked while override was offered interactively. userName and status
                            // come from the last prompt shown, or stay null and Validated when no
                            // prompt appeared.
                            SystemDatabase.LogSecurityEvent(permission, user, bOverrideEnabled && _interactiveSession && failed.Contains(permission), requiresDigSig.Contains(permission), userName, status != SecurityBase.Credentials.Cancelled, granted.Contains(permission));
                        }
                    }
                }

                return granted;
            }
            return permissions;
        }

        /// <summary>
        /// Determine if the user has a given permission.
        /// </summary>
        /// <param name="permission">The permission to be checked.</param>
        /// <returns>
        /// True if the user has the permission, false otherwise.
        /// </returns>
        /// 
        public bool HasPermission(SecurityPermission permission)
        {
            bool bInt;
            return HasPermission(permission, _parentWindow, false, out bInt);
        }

        /// <summary>
        /// Determine if the user has a given permission.
        /// </summary>
        /// <param name="permission">The permission to be checked.</param>
        /// <param name="supressLogging">Tells whether to suppress Logging.</param>
        /// <returns>
        /// True if the user has the permission, false otherwise.
        /// </returns>
        /// 
        public bool HasPermission(SecurityPermission permission, bool supressLogging)
        {
            bool bInt;
            return HasPermission(permission, _parentWindow, supressLogging, out bInt);
        }

        /// <summary>
        /// Determine if the user has a given permission.
        /// </summary>
        /// <param name="permission">The permission to be checked.</param>
        /// <param name="supressLogging">Tells whether to suppress Logging.</param>
        /// <param name="uiDisplayed">An out param parameter to indicate availablilty of user interface. Set to true,
        /// if UI was actually displayed or to false otherwise.</param>
        /// <returns>
        /// True if the user has the permission, false otherwise.
        /// </returns>
        /// 
        public bool HasPermission(SecurityPermission permission, bool supressLogging, out bool uiDisplayed)
        {
            return HasPermission(permission, _parentWindow, supressLogging, out uiDisplayed);
        }

        /// <summary>
        /// Determine if the user has a given permission.
        /// </summary>
        /// <param name="permission">The permission to be checked.</param>
        /// <param name="parentWindow">Local Window Handle.</param>
        /// <param name="suppressLogging">Tells whether to suppress Logging.</param>
        /// <param name="uiDisplayed">An out param parameter to indicate availablilty of user interface. Set to true,
        /// if UI was actually displayed or to false otherwise.</param>
        /// <returns>
        /// True if the user has the permission, false otherwise.
        /// </returns>
        /// 
        public bool HasPermission(SecurityPermission permission, IntPtr parentWindow, bool suppressLogging, out bool uiDisplayed)
        {
            uiDisplayed = false;

            if (!IsLicensed())
            {
                // Without the security license every permission is granted, and nothing is logged
                // or prompted.
                return true;
            }

            LoadXmlFile();

            IntPtr hOwner;
            if (parentWindow != IntPtr.Zero)
            {
                hOwner = parentWindow;
            }
            else
            {
                hOwner = _parentWindow;
            }

            if (CachedDoc.Security.SecurityEnabled)
            {
                SecurityApplication app = GetSecurityApplication(permission);

                bool hasAccess = false;
                bool loggedOver = false;

                bool bDigSigEnabled = Licensing.IsFeatureLicensed(Licensing.SecurityFeature.DigitalSignatures);
                uint permissionBit = EffectivePermissionsManager.GetPermissionBit(permission);

                string user = System.Security.Principal.WindowsIdentity.GetCurrent().Name;

                bool bHasPermission = permissionsManager.userHasPermission(user, permission);

                string dSigUser = null;

                SecurityBase.Credentials dSigStatus = SecurityBase.Credentials.Validated;

                bool bOverrideEnabled = CachedDoc.SecurityOptions.AllowLoginOverride;

                //DigSig Policy for this permission
                bool bNeedsDigSig = bDigSigEnabled && (CachedDoc.DigitalSignatures[app].Actions & permissionBit) != 0;

                // check for override and digital signature
                while (true)
                {
                    // User has the permission already
                    if (bHasPermission)
                    {
                        // However, digital signature might be required.
                        if (bNeedsDigSig)
                        {

                            // We are in an interactive user session, present the user interface.

                            if (_interactiveSession)
                            {
                                // hasAccess is set only when a signature dialog is about to be
                                // shown. It is logged in the position the list overload fills with
                                // whether a signature was required.
                                hasAccess = true;

                                // Digital signature override is enabled, so display over-ride dialog.
                                if (bOverrideEnabled)
                                {
                                    dSigUser = string.Copy(user);
                                    string overrideMessage = string.Format(Resources.DigitalSignature_Caption, SecurityPermissionText(permission), SecurityApplicationText(app), user);
                                    using (LoginContext login = new LoginContext())
                                    {
                                        dSigStatus = login.GetCredentials(Resources.DigitalSignature_Title, overrideMessage, ref dSigUser, Resources.Credentials_Error, hOwner);
                                        uiDisplayed = true;
                                        if (dSigStatus == SecurityBase.Credentials.Validated)
                                        {
                                            bool impersonating = Utility.IsUserLocal(user) && !Utility.IsUserLocal(dSigUser);
                                            if (impersonating)
                                            {
                                                login.ImpersonateUser();
                                            }

                                            // A successful override signature replaces the result
                                            // with the signer's own permission, so a signer who
                                            // lacks it turns the grant into a denial.
                                            bHasPermission = permissionsManager.userHasPermission(dSigUser, permission);

                                            if (impersonating)
                                            {
                                                login.Revert();
                                            }

                                            break;
                                        }
                                        else if (dSigStatus == SecurityBase.Credentials.Cancelled)
                                        {
                                            //user canceled digital signature; deny permission
                                            bHasPermission = false;
                                            break;
                                        }
                                    }
                                }
                                // Digital signature override is disabled, so display dignital signature only dialog.
                                else
                                {
                                    dSigUser = string.Copy(user);
                                    string sDigitalSignatureRequiredCaption = string.Format(Resources.DigitalSignatureReadonly_Caption, SecurityPermissionText(permission), SecurityApplicationText(app), user);
                                    dSigStatus = SecurityBase.GetCredentials(Resources.DigitalSignatureReadonly_Title, sDigitalSignatureRequiredCaption, ref dSigUser, Resources.Credentials_Error, hOwner);
                                    uiDisplayed = true;
                                    if (dSigStatus == SecurityBase.Credentials.Validated)
                                    {
                                        // Signature-only mode accepts only the current user,
                                        // compared case-insensitively. A different account shows
                                        // an error, and the loop repeats after the delay.
                                        if (string.Compare(dSigUser, user, StringComparison.InvariantCultureIgnoreCase) == 0)
                                        {
                                            bHasPermission = permissionsManager.userHasPermission(dSigUser, permission);
                                            break;
                                        }
                                        MessageBox.Show(new WindowsHandle(hOwner), Resources.Validation_error);
                                    }
                                    else if (dSigStatus == SecurityBase.Credentials.Cancelled)
                                    {
                                        //user canceled digital signature; deny permission
                                        bHasPermission = false;
                                        break;
                                    }
                                }
                            }
                            // User is not explicity interacting and digital signature is required, so deny permission.
                            // Break out of the loop.
                            else
                            {
                                // A signature cannot be collected without UI, so a permission that
                                // requires one is denied in non-interactive sessions even though
                                // the user holds it.
                                bHasPermission = false;
                                break;
                            }

                        }
                        else
                        {
                            break;
                        }

                    }
                    // We do not have access, but login over-ride is enabled
                    else
                    {
                        // We are in an interactive user session, present the user interface.

                        if (_interactiveSession)
                        {
                            if (bOverrideEnabled)
                            {
                                // loggedOver is recorded even if the dialog is later cancelled, so
                                // the log shows that an override was attempted.
                                loggedOver = true;

                                // Present override different UI if this requires a digital signature
                                if (bNeedsDigSig)
                                {
                                    hasAccess = true;

                                    dSigUser = string.Copy(user);
                                    string overrideMessage = string.Format(Resources.LoggingOverrideDigitalSig_Caption, user, SecurityPermissionText(permission), SecurityApplicationText(app));
                                    using (LoginContext login = new LoginContext())
                                    {
                                        dSigStatus = login.GetCredentials(Resources.LoggingOverrideDigitalSig_Title, overrideMessage, ref dSigUser, Resources.Credentials_Error, hOwner);
                                        uiDisplayed = true;
                                        if (dSigStatus == SecurityBase.Credentials.Validated)
                                        {
                                            bool impersonating = Utility.IsUserLocal(user) && !Utility.IsUserLocal(dSigUser);
                                            if (impersonating)
                                            {
                                                login.ImpersonateUser();
                                            }

                                            // The result is whatever the user who signed in holds.
                                            // Validation alone does not grant the permission.
                                            bHasPermission = permissionsManager.userHasPermission(dSigUser, permission);

                                            if (impersonating)
                                            {
                                                login.Revert();
                                            }
                                            break;
                                        }
                                        else if (dSigStatus == SecurityBase.Credentials.Cancelled)
                                        {
                                            //user canceled login over-ride; deny permission
                                            bHasPermission = false;
                                            break;
                                        }

                                    }
                                }
                                else
                                {
                                    dSigUser = string.Copy(user);
                                    string overrideMessage = string.Format(Resources.LoggingOverride_Caption, user, SecurityPermissionText(permission), SecurityApplicationText(app));
                                    using (LoginContext login = new LoginContext())
                                    {
                                        dSigStatus = login.GetCredentials(Resources.LoggingOverride_Title, overrideMessage, ref dSigUser, Resources.Credentials_Error, hOwner);
                                        uiDisplayed = true;
                                        if (dSigStatus == SecurityBase.Credentials.Validated)
                                        {
                                            bool impersonating = Utility.IsUserLocal(user) && !Utility.IsUserLocal(dSigUser);
                                            if (impersonating)
                                            {
                                                login.ImpersonateUser();
                                            }

                                            bHasPermission = permissionsManager.userHasPermission(dSigUser, permission);

                                            if (impersonating)
                                            {
                                                login.Revert();
                                            }
                                            break;
                                        }
                                        else if (dSigStatus == SecurityBase.Credentials.Cancelled)
                                        {
                                            //user canceled login over-ride; deny permission
                                            bHasPermission = false;
                                            break;
                                        }
                                    }
                                }
                            }
                        }
                        // User is not explicity interacting or override is disabled.
                        // Break out from the loop.

                        if (!_interactiveSession || !bOverrideEnabled)
                        {
                            break;
                        }
                    }

                    // && binds tighter than ||, so this reads: stop if not interactive, or if
                    // override is disabled and no signature is needed. Otherwise the loop runs
                    // again after the delay message.
                    if (!_interactiveSession || !bOverrideEnabled && !bNeedsDigSig)
                    {
                        break;
                    }
                    // Reached only after a prompt that was neither validated nor cancelled, so
                    // each failed attempt waits through the delay form before the dialog is shown
                    // again.
                    ShowDelayMessage(new WindowsHandle(parentWindow));
                }

                // Logging is not explicitly suppressed and permission is logged.
                if (!suppressLogging && Logged.ContainsKey(permission))
                {
                    // dSigUser stays null and dSigStatus stays Validated when no dialog appeared.
                    // In that case the event logs as not cancelled with no alternate user.
                    SystemDatabase.LogSecurityEvent(permission, user, loggedOver, hasAccess, dSigUser, dSigStatus != SecurityBase.Credentials.Cancelled, bHasPermission);
                }

                return bHasPermission;
            }
            // With security disabled in the document, every permission is granted and nothing is
            // logged.
            return true;    // security is disabled, so permit all
        }

        /// <summary>
        /// Determine if the user will have a the given permission with or without supplying
        /// alternate credentials. This function does not take into account digital signatures.
        /// </summary>
        /// <param name="permission">The permission to be checked.</param>
        /// <returns>
        /// True if the user has the permission, false otherwise.
        /// </returns>
        public bool HasPotentialPermission(SecurityPermission permission)
        {
            return HasPotentialPermission(permission, false);
        }

        /// <summary>
        /// Determine if the user will have a the given permission with or without supplying
        /// alternate credentials. This function does not take into account digital signatures.
        /// </summary>
        /// <param name="permission">The permission to be checked.</param>
        /// <param name="ignoreLoginOverride">If set to true the login override setting is ignored, 
        /// so the function checks only the current user's permission.</param>
        /// <returns>
        /// True if the user has the permission, false otherwise.
        /// </returns>
        public bool HasPotentialPermission(SecurityPermission permission, bool ignoreLoginOverride)
        {
            if (!IsLicensed())
            {
                return true;
            }

            // Document must be current before SecurityEnabled and AllowLoginOverride are read.
            LoadXmlFile();

            if (CachedDoc.Security.SecurityEnabled)
            {
                // With override allowed, any permission is potentially obtainable by another user
                // signing in, so true is returned without checking the current user.
                if (ignoreLoginOverride == false && CachedDoc.SecurityOptions.AllowLoginOverride)
                {
                    return true;
                }

                GetSecurityApplication(permission);

                // check for permission with no override here
                string user = System.Security.Principal.WindowsIdentity.GetCurrent().Name;
                if (permissionsManager.userHasPermission(user, permission))
                {
                    return true;
                }

                return false;
            }
            return true;    // security is disabled, so permit all
        }

        #region Impersonation

        /// <summary>
        /// Allow impersonation in case a user overrides and the application doesn't terminate.
        /// </summary>
        public void AllowImpersonation()
        {
            LoadXmlFile();

            // Retention is switched on only when the document allows login override. Otherwise the
            // call has no effect.
            if (CachedDoc.SecurityOptions.AllowLoginOverride)
            {
                if (!_retainImpersonation)
                {
                    _retainImpersonation = true;
                }
            }

        }

        #endregion

        #region Edition

        /// <summary>
        /// Refreshes the edition information.  This flushes the licensing and security
        /// document caches.
        /// </summary>
        public void RefreshEditionInformation()
        {
            // Licensing is flushed before the document cache, so the refreshed document is read
            // against the new license state.
            Licensing.Refresh();
            // Always reloads, unlike LoadXmlFile, which reloads only on a file change. This
            // instance's key and logging caches are still cleared on its next LoadXmlFile, when
            // the timestamp moves.
            SecurityDocCache.Refresh(RefreshCondition.Always);
        }

        /// <summary>
        /// Reverts the impersonation.
        /// </summary>
        public void Revert()
        {
            // _retainImpersonation is static, so Revert on any instance undoes retention set
            // through any other instance.
            if (_retainImpersonation)
            {
                SecurityBase.Revert();
                _retainImpersonation = false;
            }
        }

        /// <summary>
        /// Shows the delay message.
        /// </summary>
        public void ShowDelayMessage(IWin32Window parent)
        {
            const int DEFAULTDELAYMESSAGETIME = 60;
            int iDelay = DEFAULTDELAYMESSAGETIME;
            // -1 is the sentinel for "not set", giving the default of 60 seconds. Any other value,
            // including 0, is passed to the form as is.
            if (_delayMessageTime != -1)
            {
                iDelay = _delayMessageTime;
            }

            DelayMessageForm delayMessageForm = new DelayMessageForm(iDelay);
            if (WindowsHandle.IsValidWindow(parent))
            {
                delayMessageForm.StartPosition = FormStartPosition.CenterScreen;
            }
            // Modal, so the calling prompt loop blocks until the delay form closes.
            delayMessageForm.ShowDialog(parent);
        }

        /// <summary>
        /// interactive session
        /// </summary>
        public bool InteractiveSession
        {
            get
            {
                return _interactiveSession;
            }
            set
            {
                _interactiveSession = value;
            }
        }

        /// <summary>
        /// Always built from the first key element and never cached, so each read creates a new
        /// EncryptionKey. Returns null when the document has no keys.
        /// </summary>
        public EncryptionKey ActiveFormatEncryptionKey
        {
            get
            {
                EncryptionKey encKey = null;

                LoadXmlFile();

                if (CachedDoc != null && CachedDoc.EncryptionKeys != null && CachedDoc.EncryptionKeys.Count > 0)
                {
                    encKey = CreateEncryptionKeyFromXML(CachedDoc.EncryptionKeys[0]);
                }

                return encKey;
            }
        }

        public bool EncryptLabelFormats
        {
            get
            {
                bool bEncrypt = false;

                LoadXmlFile();

                // Encryption on save is honoured only while security is enabled. Otherwise false
                // is returned regardless of the document setting.
                if (CachedDoc != null && CachedDoc.Security.SecurityEnabled)
                {
                    bEncrypt = CachedDoc.EncryptWhenSaving;
                }

                return bEncrypt;
            }
        }

        public ReadOnlyCollection<EncryptionKey> FormatEncryptionKeys
        {
            get
            {
                ReadOnlyCollection<EncryptionKey> encryptionKeys = null;

                LoadXmlFile();

                // The list is built once per document version. If the document has no keys, null
                // is returned rather than an empty collection.
                if (_encryptionKeys == null && CachedDoc != null && CachedDoc.EncryptionKeys != null && CachedDoc.EncryptionKeys.Count > 0)
                {
                    _encryptionKeys = new List<EncryptionKey>();

                    foreach (EncryptionKeyElement keyElement in CachedDoc.EncryptionKeys)
                    {
                        EncryptionKey encKey = CreateEncryptionKeyFromXML(keyElement);
                        _encryptionKeys.Add(encKey);
                    }
                }

                if (_encryptionKeys != null)
                {
                    // Callers get a read-only view over the cached list, so every reader sees the
                    // same instances until the document changes.
                    encryptionKeys = _encryptionKeys.AsReadOnly();
                }

                return encryptionKeys;
            }
        }
        #endregion

        #region Logged
        private Dictionary<SecurityPermission, object> Logged
        {
            get
            {
                if (_logged == null)
                {
                    _logged = new Dictionary<SecurityPermission, object>();

                    SecurityApplication app;
                    // Walks every known permission, so the set covers all applications, not just
                    // those requested.
                    foreach (SecurityPermission permission in SecurityPermissions.PermissionMap.Keys)
                    {
                        app = GetSecurityApplication(permission);
                        uint permissionBit = EffectivePermissionsManager.GetPermissionBit(permission);
                        // Indexing the logging section by application requires an entry for every
                        // application in the permission map.
                        uint logged = CachedDoc.Logging[app].Actions;
                        if ((logged & permissionBit) != 0)
                        {
                            _logged.Add(permission, null);
                        }
                    }
                }
                return _logged;
            }
        }
        #endregion

        private EncryptionKey CreateEncryptionKeyFromXML(EncryptionKeyElement keyElement)
        {
            EncryptionKey encKey = null;

            // A null element gives a null key, not an empty one.
            if (keyElement != null)
            {
                encKey = new EncryptionKey();
                encKey.Password = keyElement.Password;
                // An unparsable creation date is ignored, leaving CreationDate at its default.
                try
                {
                    encKey.CreationDate = Convert.ToDateTime(keyElement.CreationDate);
                }
                catch { }

                // Invalid Base64 is ignored, leaving Key at its default. The key is still returned
                // with its password and algorithm.
                try
                {
                    encKey.Key = Convert.FromBase64String(keyElement.KeyData);
                }
                catch { }

                Array dsValues = Enum.GetValues(typeof(EncryptionAlgorithm));

                // Method must match an enum name exactly, case included. An unknown or null name
                // leaves Algorithm at its default.
                foreach (EncryptionAlgorithm dsValue in dsValues)
                {
                    if (dsValue.ToString() == keyElement.Method)
                    {
                        encKey.Algorithm = dsValue;
                        break;
                    }
                }
            }
            return encKey;
        }

        /// <summary>
        /// Gets the security application given the permission.
        /// </summary>
        /// <param name="permission">The specified permission.</param>
        /// <returns>
        /// The corresponding security application.
        /// </returns>
        ///         
        public static SecurityApplication GetSecurityApplication(SecurityPermission permission)
        {
            return EffectivePermissionsManager.GetSecurityApplication(permission);
        }
        public static uint GetPermissionBit(SecurityPermission permission)
        {
            return EffectivePermissionsManager.GetPermissionBit(permission);
        }
        public static SecurityPermission GetSecurityPermission(SecurityApplication application, uint id)
        {
            return EffectivePermissionsManager.GetSecurityPermission(application, id);
        }

        /// <summary>
        /// Verifies the cache file.
        /// </summary>         
        public static void VerifyCacheFile()
        {
            StorageManager.VerifyCacheFile();
        }

        public static void ResetCacheFilePermissions()
        {
            StorageManager.ResetCacheFilePermissions();
        }

        /// <summary>
        /// Gets the security permission text associated with the given permission.
        /// </summary>
        /// <param name="permission">The permission.</param>
        /// <returns>
        /// The security permission text, null for unknown enum values.
        /// </returns>
        public static string SecurityPermissionText(SecurityPermission permission)
        {
            string sRet;
            // TryGetValue leaves sRet null for a permission missing from the map, so callers
            // formatting captions may get an empty placeholder.
            SecurityPermissions.PermissionMap.TryGetValue(permission, out sRet);
            return sRet;
        }

        /// <summary>
        /// Gets the security Application text associated with the given application.
        /// </summary>
        /// <param name="application">The security application.</param>
        /// <returns>
        /// The security application text.
        /// </returns>
        public static string SecurityApplicationText(SecurityApplication application)
        {
            // The indexer throws KeyNotFoundException for an application missing from the map,
            // unlike SecurityPermissionText.
            return SecurityPermissions.ApplicationMap[application];
            
        }

        /// <summary>
        /// Gets the security Application text associated with the given permission.
        /// </summary>
        /// <param name="permission">The permission.</param>
        /// <returns>
        /// The security application text.
        /// </returns>
        public static string SecurityApplicationText(SecurityPermission permission)
        {
            return SecurityApplicationText(GetSecurityApplication(permission));
        }

        /// <summary>
        /// Sets the system database connection to use TCP.
        /// </summary>        
        public void ConnectTcp()
        {
            // Static flag, so this affects every caller of SystemDatabase, not just this instance.
            SystemDatabase.ConnectTcp = true;
        }
        #endregion
    }
}
