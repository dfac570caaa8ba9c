/*
 * Checks for and runs the upgrade script against an existing database. Initialize should come
 * first: it logs the script's full path and returns false when the file is absent. Upgrade runs
 * the script with the caller's Replacements plus a schema-only token.
 */
using System.Collections.Generic;
using System.IO;
using Seagull.BtSystem.BtStringResources;

namespace Seagull.BtSystem.Wizard.LogDb
{
	/// <summary>
	/// Upgrades an existing system database from one schema version to the next by running the
	/// upgrade script (Database\UpgradeDB.sql) into it, without the database creation block.
	/// </summary>
	internal class UpgradeHelper
	{
		private readonly int m_fromVersion;
		private readonly int m_toVersion;

		public UpgradeHelper(int fromVersion, int toVersion)
		{
			m_fromVersion = fromVersion;
			m_toVersion = toVersion;
		}

		public Dictionary<string, string> Replacements { get; set; }
		public string ConnectionString { get; set; }

		public bool Initialize()
		{
			if (!File.Exists(WizardConfiguration.UpgradeDBSqlFile))
			{
				Logger.Instance.Error(BtStrings.IDS_FILEMISSING, Path.GetFullPath(WizardConfiguration.UpgradeDBSqlFile));
				return false;
			}
			Logger.Instance.Verbose(string.Format(LogStrings.IDS_WIZARD_VERSION_IS_NEWER, m_toVersion, m_fromVersion));
			return true;
		}

		public bool Upgrade()
		{
			// The copy keeps the added token out of the caller's dictionary. A null Replacements
			// throws here.
			Dictionary<string, string> tokens = new Dictionary<string, string>(Replacements);
			tokens["$(schemaOnly)"] = "true";

			SQLScriptExecutor executor = new SQLScriptExecutor();
			executor.Replacements = tokens;
			executor.ConnectionString = ConnectionString;
			executor.SchemaOnly = true;
			// The script is scanned for its blocks on the same executor before RunScript runs it.
			executor.CountScriptBlocks(WizardConfiguration.UpgradeDBSqlFile);
			return executor.RunScript(WizardConfiguration.UpgradeDBSqlFile, false, true, true);
		}
	}
}
