/*
 * Entry point of the wizard. It parses the command-line switches, sets up the shared
 * WizardConfiguration and WizardEngine and connects to the service. It then either runs the setup
 * silently or shows a LogDBWizard window, and turns the outcome into an exit code: 0, 1, or 2 when
 * the service or settings could not be reached or a SeagullMessageException escaped.
 */
using System;
using System.Configuration;
using System.Diagnostics;
using System.Windows.Forms;
using BtSystem.Wizard.LogDb.Properties;
using Seagull.BtSystem.BtStringResources;
using Seagull.BtSystem.DataAccess;
using Seagull.BtSystem.UI;

namespace Seagull.BtSystem.Wizard.LogDb
{
	internal static class Program
	{
		/// <summary>
		/// Options: /silent (or /s) sets up without windows, /passive stops at the first error,
		/// /upgrade (or /u) only upgrades, /lang:culture, /log:file, /installer:path of the
		/// database server installer. Returns 0 when the setup succeeded (silent mode) or the
		/// window was closed.
		/// </summary>
		[STAThread]
		internal static int Main(string[] args)
		{
			string language = null, logFile = null, installer = null;
			bool silent = false, passive = false, upgradeOnly = false;
			foreach (string arg in args)
			{
				// Strips leading slashes or dashes and splits at the first colon; "-LOG:c:\x.log"
				// gives the key "log" and the value "c:\x.log". Unknown switches are ignored, and
				// a value on a flag such as "/s:x" is dropped.
				string name = arg.TrimStart('/', '-');
				int colon = name.IndexOf(':');
				string value = colon < 0 ? null : name.Substring(colon + 1);
				switch ((colon < 0 ? name : name.Substring(0, colon)).ToLowerInvariant())
				{
					case "s": case "silent": silent = true; break;
					case "p": case "passive": passive = true; break;
					case "u": case "upgrade": upgradeOnly = true; break;
					case "lang": case "language": language = value; break;
					case "log": logFile = value; break;
					case "installer": installer = value; break;
				}
			}

			// The data provider is replaced only when the application settings name one.
			string provider = ConfigurationManager.AppSettings["ProviderName"];
			if (!string.IsNullOrEmpty(provider))
				EntityFactory.ProviderName = provider;

			WizardConfiguration config = WizardConfiguration.Instance;
			WizardEngine engine = WizardEngine.Instance;
			// Initialize runs before the modes are set, so it cannot overwrite them.
			config.Initialize();
			config.SilentMode = silent;
			config.PassiveMode = passive;
			config.UpgradeOnlyMode = upgradeOnly;
			engine.InitializeLanguage(language);
			engine.InitializeLogFileName(logFile);
			config.InitializeSqlServerInstallerPath(installer);
			// Every error entry becomes WizardFactory's LastError, and in silent mode is also
			// written to standard error.
			Logger.Instance.OnWriteEntry += delegate(TraceLevel level, string message)
			{
				if (level == TraceLevel.Error)
				{
					WizardFactory.Instance.LastError = message;
					if (config.SilentMode)
						Console.Error.WriteLine(message);
				}
			};

			try
			{
				// LoadBssSettings runs only if ConnectToBss succeeded.
				bool bReady = engine.ConnectToBss() && engine.LoadBssSettings();
				// When not ready, InitializationError decides whether to go on; false ends the
				// program with 2.
				if (!bReady && !engine.InitializationError(SeagullMessage.MsgNum.IdsGenericMessage,
					string.Format(Resources.IDS_WIZARD_CANT_CONNECT, BtStrings.IDS_DATASERVICE_NAME, config.BssHost.Name)))
					return 2;

				if (config.SilentMode)
				{
					engine.RunInSilentMode();
					return config.SetupSuccess ? 0 : 1;
				}

				Application.EnableVisualStyles();
				// A stored initialization error opens the window on an error step instead of the
				// normal first step.
				IWizardStep first = config.InitializationErrorMsg != null
					? WizardFactory.Instance.CreateErrorStep(SeagullMessage.GetDescription(config.InitializationErrorMsg.Value, config.InitializationErrors))
					: engine.CreateFirstStep();
				Application.Run(new LogDBWizard(first));
				// Returns 1 only when a setup was attempted and failed; closing the window before
				// any attempt returns 0.
				return config.SetupAttempted && !config.SetupSuccess ? 1 : 0;
			}
			catch (SeagullMessageException e)
			{
				Logger.Instance.Error(e.Message);
				return 2;
			}
			finally
			{
				// Shutdown runs on every path, including the early returns and the caught
				// exception.
				engine.Shutdown();
			}
		}
	}
}
