using System;


using Seagull.Framework.Threading;

using Seagull.BtSystem;
using Seagull.BtSystem.Diagnostics;
using Seagull.BtSystem.BtStringResources;
using Seagull.BtSystem.DataAccess;
using Seagull.BtSystem.Support;

namespace Seagull.BtSystem.Server
{
	internal class DbMaintenanceWorker :
		Seagull.Framework.Threading.IThreadWorker
	{
		// The queue of activities
		private Seagull.Framework.Threading.ThreadMessageQueue<DbMaintenancePlan>
			m_messages = new Seagull.Framework.Threading.ThreadMessageQueue<DbMaintenancePlan>();

		/// <summary>
		/// Holds the sentinel while no job is running, so ElapsedRunTime reports zero between jobs.
		/// </summary>
		private DateTime m_startTime = DbMaintenanceInfo.UninitializedTime;
		public TimeSpan ElapsedRunTime
		{
			get
			{
				TimeSpan retVal;
				lock ( m_propLock )
				{
					if ( DbMaintenanceInfo.IsUninitialized( m_startTime ) )
					{
						retVal = TimeSpan.Zero;
					}
					else
					{
						retVal = DateTime.Now - m_startTime;
					}
				}
				return retVal;
			}
		}

		private string m_sError = String.Empty;
		public string ErrorMessage
		{
			get
			{
				string retVal;
				lock ( m_propLock )
				{
					retVal = m_sError;
				}
				return retVal;
			}
			set
			{
				lock ( m_propLock )
				{
					m_sError = value;
				}
			}
		}

		/// <summary>
		/// Guards m_startTime and m_sError, which are written by the worker thread and read from
		/// other threads.
		/// </summary>
		private object m_propLock = new object();

		/// <summary>
		/// This function is used by an external agent to queue work for this thread
		/// </summary>
		/// <param name="plan">A description of the work to be performed</param>
		public void	QueuePlan( DbMaintenancePlan plan )
		{
			// Mark the plan as having been queued
			plan.RunStatus = EPlanRunStatus.Queued;
			m_messages.Send( plan );
		}

		#region	IThreadWorker Members

		public bool NeedsReset
		{
			get
			{
				return false;
			}
		}

		public bool Initialize( Seagull.Framework.Threading.TemplateThread context )
		{
			// The worker is woken whenever a plan is queued.
			context.AddWaitHandle( m_messages.MessageAvailable, false );
			return true;
		}

		public bool Execute( TemplateThread context )
		{
			// A null plan signals shutdown, and no status or timing is touched in that case.
			DbMaintenancePlan plan = m_messages.Receive();

			// Check if we have been shut down
			if ( plan == null )
			{
				return true;
			}

			// Mark the plan as running
			plan.RunStatus = EPlanRunStatus.Running;
			DateTime	dtStart = DateTime.Now;

			lock ( m_propLock )
			{
				m_sError = String.Empty;
				// The error is cleared and the start time set under one lock, so a reader never
				// sees the new job's time alongside the previous job's error.
				m_startTime = dtStart;
			}

			try
			{
				bool bRetVal = true;

				LogStartMessage( dtStart );

				// Do the work for the plan

				// The manual backup types do not fit into our timed mechanism of maintenance, so
				// we do not record an attempt time (which would look as if it failed a scheduled)
				// backup
				if ( !plan.IsOneShot )
				{
					// The attempt time is stored before any work starts, so a job that throws
					// still has its attempt recorded.
					plan.LastAttemptTime = dtStart;
					plan.UpdateLastAttemptTime();
				}


				// First check if we're to do a backup
				if ( plan.IsBackup )
				{
					bRetVal = PerformBackup( plan );
				}

				// Then maybe do the purge
                if ( bRetVal && plan.IsPurge )
				{
					// The purge is skipped when a requested backup failed, so records are never
					// deleted without the archive having been written.
					bRetVal = PerformPurge( plan );
				}

				// Finally, maybe an Restore
				if ( plan.PlanType == EMaintenanceTypes.TYPE_RESTORE )
				{
					// This step does not depend on the earlier results, and its result replaces
					// any earlier value of bRetVal.
					bRetVal = PerformRestore( plan, false );
				}

                // LogCompletedMessage reads Passed, so it must be set before the log call.
                plan.Passed = bRetVal;

				// Now record the result of the run
				if ( !plan.IsOneShot )
				{
					// One-shot plans never touch the attempt or success values, so manual runs
					// leave the scheduled history unchanged.
					plan.UpdateLastSuccessValues( bRetVal );
				}

				// If the backup file was a new, timestamped, file, update the registry
				// so the user has the right reference
				plan.UpdateFileLocation();

				LogCompletedMessage( plan );
			}
			catch ( Exception ex )
			{
				// Errors from a job go to the plan rather than to ErrorMessage, which only
				// OnException and Reset change. Passed is not set on this path, and no completion
				// message is logged.
				plan.ErrorMessage = DataServiceTrace.ExceptionCompositeMessage( ex );
				DataServiceTrace.TraceError( MsgNum.MGS_MAINTENANCETASKFAIL, BtStrings.IDS_MAINTENANCETASKFAIL, ex );

				// Now record a failed run
				if ( !plan.IsOneShot )
				{
					plan.UpdateLastSuccessValues( false );
				}

				// The return value of this second restore is ignored; a failure here only adds its
				// own trace.
				if ( plan.PlanType == EMaintenanceTypes.TYPE_RESTORE )
				{
					// Safety net reset database to multi-user mode. this happens in the front-end BarTender
					// if the connection can be established, otherwise we need to play it safe here.
					PerformRestore( plan, true );
				}

			}
			finally
			{
				if ( plan != null )
				{
					plan.RunStatus = EPlanRunStatus.Completed;
				}

				lock ( m_propLock )
				{
					// Reset even on failure, so ElapsedRunTime never keeps counting from a
					// finished job.
					m_startTime = DbMaintenanceInfo.UninitializedTime;
				}
			}

			return true;
		}

		public bool Reset( TemplateThread context )
		{
			ErrorMessage = String.Empty;

			// Clear out the queue for the reset status
			m_messages.Clear();
			return false;
		}

		public bool Shutdown( TemplateThread context )
		{
			// Clear out the queue for the shutdown status
			m_messages.Clear();
			return false;
		}

		public void OnException( Exception ex )
		{
			// Save the error message describing the exception
			ErrorMessage = DataServiceTrace.ExceptionCompositeMessage( ex );
			DataServiceTrace.TraceError( MsgNum.MGS_MAINTENANCETASKFAIL, BtStrings.IDS_MAINTENANCETASKFAIL, ex );
		}

		#endregion


        /// <summary>
        /// Performs the purge function for a plan
        /// </summary>
        /// <param name="plan">The plan whose purge to perform</param>
        /// <returns>True if the purge succeeded</returns>
        private bool PerformPurge( DbMaintenancePlan plan )
        {
            // A forced purge ignores categories and age, so only the regular purge types copy
            // those limits from the plan.
            DbPurgeCommand cmd = new DbPurgeCommand( plan.PlanType == EMaintenanceTypes.TYPE_FORCE_PURGE );
            if ( plan.PlanType != EMaintenanceTypes.TYPE_FORCE_PURGE )
            {
                cmd.Categories = plan.Categories;
                cmd.OlderThan = plan.StaleCount;
                cmd.OlderThanUnits = plan.StaleUnits;
            }

            bool bRetVal = cmd.Execute();

            // Clear the caches so that no one tries holding old data past now that the task
            // is done
            DataServiceSingleton.ClearAllCaches();

            if ( bRetVal && plan.PlanType == EMaintenanceTypes.TYPE_FORCE_PURGE )
            {   // Notify the BarTender client to reload purged data.
                SDSNotifier notifier = SDSNotifier.Instance;
                // Clients are notified only after a forced purge that succeeded; regular purges
                // send no notice.
                notifier.NotifyClients( 42 );
            }

            return bRetVal;
        }

		/// <summary>
		/// Performs the backup function for a plan
		/// </summary>
		/// <param name="plan">The plan whose backup to perform</param>
		/// <returns>True if the backup succeeded</returns>
		private bool	PerformBackup( DbMaintenancePlan plan )
		{
			// A null or empty backup file name is an unexpected error condition
			if ( String.IsNullOrEmpty( plan.BackupDevice ) )
			{
				DataServiceTrace.TraceError( MsgNum.MGS_MAINTENANCE, "BarTender System Maintenance",
					BtStrings.IDS_NULL_BACKUP_FILE );
				return false;
			}

			DbBackupCommand cmd = new DbBackupCommand();
			DbProviderProperties DbProvider = DbProviderProperties.Instance;

			cmd.AssignConnectionString( plan.ConnectionString );

			if ( String.IsNullOrEmpty( cmd.DatabaseName ) )
			{
				// A database name from the connection string takes precedence. Otherwise the
				// plan's name is used, and only when that is empty does the provider default
				// apply.
				cmd.DatabaseName = ( String.IsNullOrEmpty( plan.DbName ) ?
					DbProvider.DatabaseName : plan.DbName );
			}

			cmd.DeviceName = plan.BackupDevice;
			cmd.IsDifferential = plan.Differential;
			cmd.IsTape = plan.UseTape;
			// Serialized file names apply only to scheduled plans; one-shot backups always write
			// to the given device name.
			cmd.FileSerialized = ( !plan.IsOneShot && plan.FilesSerialized );
			return cmd.Execute();
		}

		/// <summary>
		/// Performs the Restore function for a plan
		/// </summary>
		/// <param name="plan">The plan whose restore to perform</param>
		/// <returns>True if the restore succeeded</returns>
		private bool	PerformRestore( DbMaintenancePlan plan, bool bIsResetMultiUser )
		{
			// A null or empty backup file name is an unexpected error condition
			if ( String.IsNullOrEmpty( plan.BackupDevice ) )
			{
				DataServiceTrace.TraceError( MsgNum.MGS_RESTORE, "BarTender System Maintenance",
					BtStrings.IDS_NULL_BACKUP_FILE );
				return false;
			}

			DbRestoreCommand cmd = new DbRestoreCommand();
			DbProviderProperties DbProvider = DbProviderProperties.Instance;

			// A restore always targets the provider's database and never uses plan.DbName or the
			// plan's connection string.
			cmd.DatabaseName = DbProvider.DatabaseName;
			cmd.DeviceName = plan.BackupDevice;
			cmd.ResetMultiUserMode = bIsResetMultiUser;

			return cmd.Execute();
		}

		/// <summary>
		/// Create a message that indicates maintenance has started
		/// </summary>
		private void LogStartMessage( DateTime dtStart )
		{
			try
			{
				// Logging failures are swallowed, so a formatting or trace error can never turn a
				// finished job into a failure.
				string msg = string.Format( BtStrings.IDS_MAINTENANCE_STARTED, dtStart.ToLongDateString() + " " + dtStart.ToLongTimeString() );
				DataServiceTrace.TraceInformation( MsgNum.MGS_MAINTENANCE_STARTED, "BarTender System Maintenance", msg );
			}
			catch ( Exception )
			{}
		}
		/// <summary>
		/// Creates a message that indicates the Maintenance is completed.
		/// </summary>
		/// <param name="plan">The task that were performed</param>
		private void	LogCompletedMessage( DbMaintenancePlan plan )
		{
			try
			{
				DateTime	dtEnd = DateTime.Now;

				string msg;
				string	description = String.Empty;
				string	summary = String.Empty;

				// If the plan has passed, then create an action that describes which action was
				// performed and how many items were archived or deleted.
				if ( plan.Passed )
				{
					MsgNum	mnEventID = MsgNum.MGS_MAINTENANCE_SUCCESS;
					switch ( plan.PlanType )
					{
						case EMaintenanceTypes.TYPE_BACKUPONLY:
							description = string.Format( BtStrings.IDS_BACKUP_SUCCESS,
								plan.DbName, plan.DbSource, plan.FileLocation );
							mnEventID = MsgNum.MGS_MAINTENANCE_SUCCESS;
							break;
						case EMaintenanceTypes.TYPE_BACKUPPURGE:
							// Backup was performed. Now to Purge.
							string generalString = String.Format( BtStrings.IDS_BACKUP_SUCCESS,
								plan.DbName, plan.DbSource, plan.FileLocation );
					 
							string eol = "\r\n";

							// Assemble the string that describes the purge.
							string extraInfo = String.Format( BtStrings.IDS_DELETE_OLDER_COMPLETE,
								plan.StaleCount, plan.GetStaleUnitsString(), plan.DbName, plan.DbSource );

							// Combine the backup success and the purge success messages into one master info string.
							description = generalString + eol + extraInfo;

							mnEventID = MsgNum.MGS_MAINTENANCE_BACKUP_PURGE_SUCCESS;

							// The summary stays empty for backup-only, forced purge and restore
							// plans, so the completion message carries detail only for plans that
							// purge by age.
							summary = String.Format( BtStrings.IDS_MAINTENANCE_DETAIL_MSG, plan.StaleCount, plan.GetStaleUnitsString(), BtStrings.IDS_ARCHIVED_AND_DELETED );
							break;
						case EMaintenanceTypes.TYPE_PURGEONLY:
							description = string.Format( BtStrings.IDS_DELETE_OLDER_COMPLETE, plan.StaleCount,
								plan.GetStaleUnitsString(), plan.DbName, plan.DbSource );
							mnEventID = MsgNum.MGS_MAINTENANCE_PURGE_SUCCESS;

							summary = String.Format( BtStrings.IDS_MAINTENANCE_DETAIL_MSG, plan.StaleCount, plan.GetStaleUnitsString(), BtStrings.IDS_DELETED );
							break;
						case EMaintenanceTypes.TYPE_FORCE_PURGE:
							description = string.Format( BtStrings.IDS_PURGE_COMPLETE, plan.DbName, plan.DbSource );
							mnEventID = MsgNum.MGS_PURGE_SUCCESS;
							break;
						case EMaintenanceTypes.TYPE_RESTORE:
							description = string.Format( BtStrings.IDS_RESTORE_SUCCESS, plan.DbName, plan.DbSource, plan.FileLocation );
							mnEventID = MsgNum.MGS_MAINTENANCE_RESTORE_SUCCESS;
							break;
					}
					// For a plan type not listed above, description stays empty and the general
					// success event ID is used.
					DataServiceTrace.TraceInformation( mnEventID, "BarTender System Maintenance", description );
				}

				// Now create a message that describes the entire time frame
				msg = string.Format( BtStrings.IDS_MAINTENANCE_COMPLETE,
					dtEnd.ToLongDateString() + " " + dtEnd.ToLongTimeString(), summary );
				DataServiceTrace.TraceInformation( MsgNum.MGS_MAINTENANCE_COMPLETED, "BarTender System Maintenance", msg );
			}
			catch( Exception )  // Not really interested in trapping sql exception here
			{}
		}
	}
}
