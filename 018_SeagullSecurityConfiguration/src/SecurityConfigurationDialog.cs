/*
 * Shows the security configuration UI, but only after the licensed-feature check and the
 * administrator check both pass. If security is off, the storage-security form runs first. Only
 * when that form returns OK is its edited document saved and the cache file permissions reset. The
 * security center form then opens only if security is enabled at that point. Show returns true
 * only when the security center closes with OK.
 */
using System;
using System.Windows.Forms;
using Seagull.Security.Configuration.Properties;
using XtremeReportControl;
using System.DirectoryServices;
using Seagull.Framework.Utility;
using Seagull.BtSystem.Support;
using Microsoft.Win32;
using System.Security.Principal;
using System.Security.Permissions;
using System.Security.AccessControl;
using Seagull.Framework;
using Seagull.Security;

namespace Seagull.Security.Configuration
{
	/// <summary>
	/// Represents an instance of the Security Configuration Dialog.
	/// </summary>
	public class SecurityConfigurationDialog
	{
		/// <summary>
		/// Set only by Show, and null until Show passes the license and administrator checks.
		/// </summary>
		internal SecurityXmlDoc		_xmlDoc;
		private BtEdition			_edition;

		/// <summary>
		/// Create an instance of the SecurityConfigurationDialog class.
		/// </summary>
		public SecurityConfigurationDialog(BtEdition edition)
		{
			_edition = edition;
		}

		/// <summary>
		/// Display this dialog.
		/// </summary>
		public bool Show(IntPtr parent)
		{
			// Wraps the raw window handle so that both overloads share one path.
			return Show(new WindowWrapper(parent));
		}

		/// <summary>
		/// Display this dialog.
		/// </summary>
		public bool Show(IWin32Window parent)
		{
			// Any exception thrown in this flow is caught below and ends in a false return, with
			// no message shown.
			try
			{
				if (Licensing.IsFeatureLicensed(Licensing.SecurityFeature.SecurityCenter) == false)
				{
					if (Licensing.ExpiredTrial == true)
					{
						MessageBox.Show(string.Format(Resources.ExpiredTrial, 30), Resources.SecurityCenterName);
					}
					else
					{
						MessageBox.Show(Resources.RequiresAutomationLicense, Resources.SecurityCenterName);
					}
					return false;
				}

				// The culture is updated before the administrator warning and the forms appear,
				// but after the license messages.
				CultureSupport.UpdateCurrentUICulture();

				RegisterCodejock();

				if (IsAdministrator() == false)
				{
					MessageBox.Show(parent, Resources.DenySecurityCenter, Resources.SecurityCenterName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
					return false;
				}

				_xmlDoc = StorageManager.GetSecurityXmlDocument();

				bool bSecurityEnabled = _xmlDoc.Security.SecurityEnabled;
				if (bSecurityEnabled == false)
				{
					ModifyStorageSecurityForm wndModifyStorageSecurity;

					wndModifyStorageSecurity = new ModifyStorageSecurityForm(true, _edition);
					wndModifyStorageSecurity.DataIn(null, _xmlDoc);
					// With no owner window, the form is centered on the screen.
					if (parent == null)
					{
						wndModifyStorageSecurity.StartPosition = FormStartPosition.CenterScreen;
					}

					if (wndModifyStorageSecurity.ShowDialog(parent) == DialogResult.OK)
					{
						_xmlDoc = wndModifyStorageSecurity.XmlDoc;

						try
						{
							StorageManager.Save(_xmlDoc);
							StorageManager.ResetCacheFilePermissions();
						}
						catch (Exception ex)
						{
							// A failed save is reported here, yet the flag below is still read
							// from the edited document, so the security center can open with
							// unsaved changes.
							SecurityMessage.Show(SecurityMessage.MsgNum.E1004_MethodThrewException, new String[] { ex.Message });
						}

						// Re-reading the flag lets a user who enables security in the first form
						// go straight on to the security center. After a cancel the flag stays
						// false and Show returns false.
						bSecurityEnabled = _xmlDoc.Security.SecurityEnabled;
					}
				}

				bool bRetOk = false;
				if (bSecurityEnabled == true)
				{
					SecurityCenterForm wndSecurityCenter;

					// Permissions are initialized and then applied from the current document
					// before the security center is built from it.
					SecurityPermissions.InitializeDynamicPermissions();
					DynamicPermissionSupport.UpdateUserPermissions(_xmlDoc);

					wndSecurityCenter = new SecurityCenterForm(_xmlDoc, _edition);
					if (wndSecurityCenter.ShowDialog(parent) == DialogResult.OK)
					{
						bRetOk = true;
					}
				}

				return bRetOk;
			}
			catch(Exception)
			{
			}
			return false;
		}

		public static void RegisterCodejock()
		{
			// Called inside Show's try block, so a failure to create this object ends with Show
			// returning false.
			ReportControlGlobalSettings settings = new ReportControlGlobalSettingsClass();
			settings.License = "Report Control Copyright (c) 2003-2008 Codejock Software\r\nPRODUCT-ID: Codejock.ReportControl.ActiveX.v12.1\r\nVALIDATE-CODE: <VALIDATE-CODE>\r\n";
		}

		/// <summary>
		/// Indicates if the user running the application has adnminstrative rights
		/// </summary>
		/// <returns>True if the user has administrative rights.  False otherwise</returns>
		public static bool IsAdministrator()
		{
			WindowsIdentity identity = WindowsIdentity.GetCurrent();
			WindowsPrincipal pricipal = new WindowsPrincipal(identity);
			// In a non-elevated process under User Account Control, the Administrators group is
			// deny-only, so this returns false.
			return pricipal.IsInRole(WindowsBuiltInRole.Administrator);
		}

		private static string GetRegistryString(RegistryKey key, string name, string defaultValue)
		{
			if (key != null)
			{
				object val = key.GetValue(name, defaultValue);
				if (val != null)
				{
					// Handle if it's a string.
					if (val is string)
					{
						return (string)val;
					}
				}
			}

			return defaultValue;
		}
	}
}
