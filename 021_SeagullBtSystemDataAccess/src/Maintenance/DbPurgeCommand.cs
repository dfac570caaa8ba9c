/*
 * Deletes aged print-job, message and event rows category by category inside one transaction.
 * Execute walks the category table in order and runs each statement of every selected category
 * with the same @cutoff ticks value. It commits only if every statement succeeds. Any exception is
 * traced and returned as false, and disposing the connection rolls back the partial work.
 */
using System;
using System.Data;
using System.Data.Common;
using Seagull.BtSystem.Support;

namespace Seagull.BtSystem.DataAccess
{
	/// <summary>
	/// Deletes the logged rows older than a period from the selected categories (codes separated
	/// by ';', ALLR for all); a forced purge deletes every logged row.
	/// </summary>
	public class DbPurgeCommand : BaseDbCommand
	{
		/// <summary>
		/// The nested subqueries reach labels and objects through their print jobs. The category
		/// array therefore deletes children first: if BTPJ ran before BTLD, the label rows could no
		/// longer be found through any job.
		/// </summary>
		private const string OldJobs = "SELECT PrintJobID FROM BtPrintJobs WHERE CreatedUTC < @cutoff";
		private const string OldLabels = "SELECT PrintedLabelID FROM BtPrintedLabels WHERE PrintJobID IN (" + OldJobs + ")";
		private const string OldObjects = "SELECT ObjectID FROM BtObjects WHERE PrintedLabelID IN (" + OldLabels + ")";
		/// <summary>
		/// These are formats still referenced by any remaining job, of any age. Because BTFM runs
		/// after BTPJ, formats of jobs purged in the same run count as unused.
		/// </summary>
		private const string UsedFormats = "SELECT FormatID FROM BtPrintJobs WHERE FormatID IS NOT NULL";

		/// <summary>
		/// Each category with its statements, children before parents.
		/// </summary>
		private static readonly string[][] m_statements =
		{
			new[] { "BTLI", "DELETE FROM BtPrintedLabelImages WHERE PrintedLabelID IN (" + OldLabels + ")" },
			new[] { "BTLD", "DELETE FROM BtSubStrings WHERE ObjectID IN (" + OldObjects + ")",
				"DELETE FROM BtObjectProperties WHERE ObjectID IN (" + OldObjects + ")",
				"DELETE FROM BtObjects WHERE PrintedLabelID IN (" + OldLabels + ")",
				"DELETE FROM BtPrintedLabelImages WHERE PrintedLabelID IN (" + OldLabels + ")",
				"DELETE FROM BtPrintedLabels WHERE PrintJobID IN (" + OldJobs + ")" },
			new[] { "BTMS", "DELETE FROM MessageLog WHERE MessageEventID IN (SELECT MessageEventID FROM BtPrintJobMessages WHERE PrintJobID IN (" + OldJobs + "))",
				"DELETE FROM BtPrintJobMessages WHERE PrintJobID IN (" + OldJobs + ")" },
			new[] { "BTPJ", "DELETE FROM BtJobStatus WHERE PrintJobID IN (" + OldJobs + ")",
				"DELETE FROM BtPrintJobOptions WHERE PrintJobID IN (" + OldJobs + ")",
				"DELETE FROM BtLicenseServerCheck WHERE PrintJobID IN (" + OldJobs + ")",
				"DELETE FROM BtPrintJobs WHERE CreatedUTC < @cutoff" },
			new[] { "BTFB", "UPDATE BtFormats SET FormatBlob = NULL WHERE FormatID NOT IN (SELECT FormatID FROM BtPrintJobs WHERE CreatedUTC >= @cutoff AND FormatID IS NOT NULL)" },
			new[] { "BTFM", "DELETE FROM BtObjectChecksums WHERE FormatID NOT IN (" + UsedFormats + ")",
				"DELETE FROM BtFormats WHERE FormatID NOT IN (" + UsedFormats + ")" },
			new[] { "APMS", "DELETE FROM MessageLog WHERE UTC < @cutoff" },
			new[] { "PMPR", "DELETE FROM PmPrinterEvents WHERE UTC < @cutoff", "DELETE FROM PmPrintJob WHERE CreatedUTC < @cutoff" },
			new[] { "PMIN", "DELETE FROM PmInvEventAttributes WHERE EventId IN (SELECT Id FROM PmInvEvents WHERE UTC < @cutoff)",
				"DELETE FROM PmInvEvents WHERE UTC < @cutoff" },
			new[] { "SCEV", "DELETE FROM ScSecurityEvents WHERE EventUTC < @cutoff" },
		};

		private readonly bool m_bForce;

		public DbPurgeCommand(bool bForce)
			: base(string.Empty)
		{
			m_bForce = bForce;
			Categories = "ALLR";
			OlderThan = 1;
			OlderThanUnits = EMaintenancePeriods.Day;
		}

		public string Categories { get; set; }
		public int OlderThan { get; set; }
		public EMaintenancePeriods OlderThanUnits { get; set; }

		/// <summary>
		/// Rows stamped (UTC ticks) before this are purged.
		/// </summary>
		public long Cutoff
		{
			get
			{
				// A forced purge uses long.MaxValue, so every stamped row falls before the cutoff.
				if (m_bForce)
					return long.MaxValue;
				DateTime now = DateTime.UtcNow;
				switch (OlderThanUnits)
				{
					// For example, OlderThan 2 with Week gives now minus 14 days. Month uses
					// calendar months, so one month before 31 March lands on the last day of
					// February. Day and any other unit fall to the default branch.
					case EMaintenancePeriods.Week: return now.AddDays(-7 * OlderThan).Ticks;
					case EMaintenancePeriods.Month: return now.AddMonths(-OlderThan).Ticks;
					default: return now.AddDays(-OlderThan).Ticks;
				}
			}
		}

		private bool IsSelected(string code)
		{
			// Wrapping the text in ';' makes a code match only as a whole entry; for example,
			// "btpj;apms" becomes ";BTPJ;APMS;". Selecting BTPJ also pulls in every other BT
			// category except BTFM and BTFB.
			string categories = ";" + (Categories ?? string.Empty).ToUpperInvariant() + ";";
			return m_bForce || categories.Contains(";ALLR;") || categories.Contains(";" + code + ";")
				|| (code != "BTPJ" && code != "BTFM" && code != "BTFB" && code.StartsWith("BT") && categories.Contains(";BTPJ;"));
		}

		public override bool Execute()
		{
			try
			{
				long cutoff = Cutoff;
				using (EntityConnection connection = EntityFactory.CreateConnection(CommandConnectionString, false))
				{
					connection.BeginTransaction();
					foreach (string[] category in m_statements)
					{
						if (!IsSelected(category[0]))
							continue;
						for (int i = 1; i < category.Length; i++)
						{
							// PrepareCommand clears the parameters, so @cutoff has to be added
							// again for each statement.
							DbCommand cmd = connection.PrepareCommand(category[i], CommandType.Text);
							DbParameter p = cmd.CreateParameter();
							p.ParameterName = "@cutoff";
							p.Value = cutoff;
							cmd.Parameters.Add(p);
							cmd.ExecuteNonQuery();
						}
					}
					connection.CommitTransaction();
				}
				return true;
			}
			catch (Exception e)
			{
				DbUtility.DbError(e);
				return false;
			}
		}
	}
}
