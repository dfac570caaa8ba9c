/*
 * Checks the current Windows user's application permissions through one lazily created security
 * manager that all static members share, and shows a denial message box when a check fails.
 * Setting ParentWindow stores the window and gives its handle to the manager. Cleanup disposes the
 * manager and drops it, so the next check creates a new one.
 */
using System.Security.Principal;
using System.Windows;
using System.Windows.Interop;
using Seagull.BtSystem.BtStringResources;
using Seagull.Security;
using SecurityManager = Seagull.Security.SecurityManager;

namespace PrintStation.Support
{
	public class SecuritySupport
	{
		private static SecurityManager _manager;
		private static Window _window;

		public static bool HasRunPermission()
		{
			return HasPermission(SecurityPermission.ApplicationRun);
		}

		public static bool HasAdministerPermission()
		{
			return HasPermission(SecurityPermission.ApplicationAdministerSecurity);
		}

		public static bool HasExitFullScreenPermission()
		{
			return HasPermission(SecurityPermission.ApplicationExitFullscreen);
		}

		private static bool HasPermission(SecurityPermission permission)
		{
			// A topmost parent gets up to two tries: the first with InteractiveSession switched
			// off, and the second with the window's Topmost cleared and then restored.
			bool stayOntopWindow = (ParentWindow != null && ParentWindow.Topmost);

			if (stayOntopWindow)
			{
				Manager.InteractiveSession = false;
				bool firstTest = Manager.HasPermission(permission);
				Manager.InteractiveSession = true;
				if (firstTest)
				{
					return true;
				}
				else
				{
					//Set stay on top window to false so we do not give the mechanism that
					//verifies admin rights a reason to be on top.
					ParentWindow.Topmost = false;
					bool secondTest = Manager.HasPermission(permission);
					// stayOntopWindow is always true on this path, so this puts Topmost back on.
					ParentWindow.Topmost = stayOntopWindow;
					if (secondTest)
					{
						return true;
					}
				}
			}
			else
			{
				if (Manager.HasPermission(permission))
				{
					return true;
				}
			}

			// This is reached only after every try has failed; the message names the user, the
			// permission text and the application text.
			string title = Localize.GetString("Control_MainWindowTitle");
			string message = string.Format(BtStrings.IDS_PERMISSION_DENIED_FROM_SECURITY_CENTER,
				WindowsIdentity.GetCurrent().Name,
				SecurityManager.SecurityPermissionText(permission),
				SecurityManager.SecurityApplicationText(permission));

			if (ParentWindow != null)
				MessageBox.Show(ParentWindow, message, title, MessageBoxButton.OK, MessageBoxImage.Hand);
			else
				MessageBox.Show(message, title, MessageBoxButton.OK, MessageBoxImage.Hand);
			
			return false;
		}

		private static SecurityManager Manager
		{
			get
			{
				if (_manager == null)
				{
					_manager = new SecurityManager();
				}

				return _manager;

			}
		}

		public static Window ParentWindow
		{
			get { return _window; }

			set
			{
				_window = value;
				// If the window has not been shown yet, its handle is still zero and the manager
				// gets no owner window.
				Manager.ParentWindow = new WindowInteropHelper(value).Handle;
			}
		}

		public static void Cleanup()
		{
			//It is critical we null out the manager since the manager serializes
			//the permissions when it exits.
			if (_manager != null)
			{
				_manager.Dispose();
				_manager = null;
			}
		}
	}
}
