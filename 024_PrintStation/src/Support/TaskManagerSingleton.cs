using System;
using PrintStation.UI;
using Seagull.Interop;
using Seagull.BarTender.Print;

namespace PrintStation.Support
{
	/// <summary>
	/// Singleton class that maintains the BarTender Task Manager in a one instance environment.
	/// </summary>

	using System.Windows;
	using Seagull.BarTender.PrintServer;

	/// <summary>
	/// Holds one licensed engine for the whole process. Every member is static, so all callers
	/// share the same engine and settings.
	/// </summary>
	internal class TaskManagerSingleton
	{
		private static LicensedTaskManager _licencedTaskManager = null;
		private static EngineSettings _engineSettings = new EngineSettings();
		private static IntPtr _parentWindow = IntPtr.Zero;


		/// <summary>
		/// Contains the minimum version of the printer engine that Print Station can use.
		/// If this engine is an earlier version, Print station will not run
		/// with a message telling the user what the required version is.
		/// </summary>

		private const string RequiredVersion = "9.3";

		/// <summary>
		/// The Window handle of the parent window.
		/// </summary>

		public static IntPtr ParentWindow
		{
			get
			{
				return _parentWindow;
			}
			set
			{
				_parentWindow = value;
				if (_licencedTaskManager != null)
				{
					TaskManager tm = _licencedTaskManager.TaskManager;
					if (tm != null)
					{
						// Only engine 0 is touched, which matches StartInstance starting exactly
						// one task engine.
						tm.TaskEngines[0].ParentWindow = _parentWindow;
					}
				}
			}
		}

		/// <summary>
		/// True when the task engine should have its topmost property be set as windows does.
		/// </summary>
		public static bool TopMost
		{
			get
			{
				if (_licencedTaskManager != null)
				{
					TaskManager tm = _licencedTaskManager.TaskManager;
					//task manager is null in close window speedup case
					if (tm != null)
					{
						// Returns false whenever no engine is running, so the setter is a no-op in
						// that state.
						return (tm.TaskEngines[0].TopMost);
					}
				}
				return (false);
			}
			set
			{
				if (_licencedTaskManager != null)
				{
					TaskManager tm = _licencedTaskManager.TaskManager;
					//task manager is null in close window speedup case
					if (tm != null)
					{
						//When resetting values, remember to reset parent window. bug fix 7469. If not set to zero first, then the user will not see dialogs created with the new value.
						if (value)
							tm.TaskEngines[0].ParentWindow = IntPtr.Zero;

						tm.TaskEngines[0].TopMost = value;

						//return the parent window to its value to retain proper window modality
						if (value)
							tm.TaskEngines[0].ParentWindow = ParentWindow;
					}
				}
			}
		}

		/// <summary>
		/// Starts the printer engine and shows checks for the proper engine version.
		/// Shows error message if failed.
		/// </summary>

		public static TaskManager StartInstance()
		{
			return StartInstance(_engineSettings);
		}

		/// <summary>
		/// These values are written into the shared settings object. A later parameterless
		/// StartInstance reuses them, but they have no effect if an engine is already running.
		/// </summary>
		public static TaskManager StartInstance(int openDocumentLimit, int openDocumentIdleTime, int openDocumentRefreshTime)
		{
			_engineSettings.OpenDocumentLimit = openDocumentLimit;
			_engineSettings.OpenDocumentIdleTime = openDocumentIdleTime;
			_engineSettings.OpenDocumentRefreshTime = openDocumentRefreshTime;
			return StartInstance(_engineSettings);
		}

		public static TaskManager StartInstance(EngineSettings engineSettings)
		{
			// A second start call returns the existing task manager and ignores the settings
			// passed to it.
			if (_licencedTaskManager == null)
			{
				LicensedTaskManager licencedTaskManager;
				try
				{
					licencedTaskManager = new LicensedTaskManager();
					licencedTaskManager.Start(1, engineSettings);
					// Set before the version check so that only interactive dialogs from the
					// engine can appear during startup.
					licencedTaskManager.TaskManager.TaskEngines[0].VisibleWindows = VisibleWindows.InteractiveDialogs;
					if (!licencedTaskManager.IsVersionOrBetter(RequiredVersion))
					{
						string title = Localize.GetString("Control_MainWindowTitle");
						string message = string.Format(Localize.GetString("Message_InvalidBarTenderVersion"),
							licencedTaskManager.TaskManager.EngineVersion, RequiredVersion);
						MessageBox.Show(Application.Current.MainWindow, message, title);
						// Assigned first so that DeleteInstance can terminate and dispose this
						// too-old engine. DeleteInstance then clears it back to null.
						_licencedTaskManager = licencedTaskManager;
						DeleteInstance();
						return null;
					}
					_licencedTaskManager = licencedTaskManager;
				}
				catch (Exception ex)
				{
					//just in case some one uninstalled the printer engine behind our backs
					//after we loaded our cached LicenseKey from app.config

					string message = Localize.GetString("Message_CantStartBarTender");
					string title = Localize.GetString("Control_MainWindowTitle");
					string exceptionMessage = ex.Message;

					if (ex.InnerException != null && !String.IsNullOrEmpty(ex.InnerException.Message))
						exceptionMessage += " " + ex.InnerException.Message;

					// The localized text receives the required version as {0} and the exception
					// text as {1}.
					string messageBoxMessage = String.Format(message, RequiredVersion, exceptionMessage);
					MessageBox.Show(Application.Current.MainWindow, messageBoxMessage, title);
					return null;
				}
			}
			return (_licencedTaskManager.TaskManager);
		}

		/// <summary>
		/// Returns the printer engine task manager singleton or null if the engine has not been started.
		/// </summary>
		/// <returns>Task manager object.</returns>

		public static TaskManager GetInstance()
		{
			if (_licencedTaskManager == null)
			{
				// Unlike the summary above, this starts the engine when none is running instead of
				// returning null. It still returns null if the start fails.
				return StartInstance();
			}
			return _licencedTaskManager.TaskManager;
		}

		/// <summary>
		/// Terminates the engine and deletes the license object.
		/// Call this when the application is exiting but after you have already terminated all open documents.
		/// </summary>

		public static void DeleteInstance()
		{
			try
			{
				if (_licencedTaskManager != null)
				{
					// Terminate runs before Dispose. Any exception is swallowed, and in that case
					// the field may stay non-null.
					_licencedTaskManager.TaskManager.Terminate();
					_licencedTaskManager.TaskManager.Dispose();
					_licencedTaskManager = null;
				}
			}
			catch (Exception)
			{
				//just to be safe, in case bad things happen against all odds
			}
		}
	}
}
