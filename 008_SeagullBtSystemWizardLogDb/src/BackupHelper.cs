using System;
using System.IO;
using System.Data.SqlClient;
using System.Windows.Forms;
using Seagull.BtSystem.BtStringResources;
using Seagull.BtSystem.UI;
using Seagull.BtSystem.Support;
using Seagull.BtSystem.Client;
using Seagull.BtSystem.DataAccess.SqlClient;

namespace Seagull.BtSystem.Wizard.LogDb
{
	/// <summary>
	/// Provides a file based backup of the database through the data service.
	/// </summary>
	public class BackupHelper
	{
		/// <summary>
		/// Base name of the backup file. InitializeBackupPath inserts a "yyyy.MM.dd.HH.mm.ss" stamp
		/// before the extension, so each run writes "Upgrade&lt;stamp&gt;.bak".
		/// </summary>
		private const string cnsBackupFile = "Upgrade.bak";

		/// <summary>Used to interface with various components that expose that interface.</summary>
        private ServiceClientHelper m_helper;
        /// <summary>Status information of the queued backup plan.</summary>
        private DbMaintenanceInfo m_info = null;
        /// <summary>Exception that occurred during the operation, if any.</summary>
        private Exception m_exception = null;
        /// <summary>Set when completed.</summary>
        private bool m_bComplete = false;
        /// <summary>The string to use when accessing the database.</summary>
        private string m_sConnectionStr = string.Empty;
        /// <summary>The UNC path to our backup.</summary>
        private string m_sBackupPath = string.Empty;
        /// <summary>Identifier of the queued backup plan; int.MaxValue if none was queued.</summary>
        private int m_planID = int.MaxValue;

		//=================================
		//Public properties of the object
		//=================================
		public Exception OperationException { get { return m_exception; } }
		/// <summary>
		/// If successful or not.  Needs to be used after completion, else won't be meaningful.
		/// </summary>
		public bool Passed
		{
			get
			{
				// Stays false until IsComplete has fetched a status. Before that, or when nothing
				// was queued, this reports failure.
				if( null != m_info && true == m_info.Passed )
					return true;
				return false;
			}
		}
		public string ConnectionString { get { return m_sConnectionStr; } set { m_sConnectionStr = value; } }

		/// <summary>Location where the backup went.</summary>
		public string BackupFile
		{
			get
			{
				//See if the file name is set.
				if( null != m_info && null != m_info.File && 0 < m_info.File.Length )
					return m_info.File;
				//Local to use unless the object provides it.
				return m_sBackupPath;
			}
		}
		/// <summary>
		/// Error on from backup failure.  Something useful to log.
		/// </summary>
		public string ErrorMessage
		{
			get
			{
				//The normal source of error message info.
				if( null != m_info )
					if( null != m_info.ErrorMessage && 0 < m_info.ErrorMessage.Length )
						return m_info.ErrorMessage;
				//Come up with a less desirable name.
				if( null != m_exception )
					return m_exception.Message;
				// Empty when neither the plan status nor an exception gives a message.
				return String.Empty;
			}
		}

		//================================================
		//The communicating with the nice helper function.
		//================================================
		public BackupHelper(ServiceClientHelper helper)
		{
			m_helper = helper;
		}


        /// <summary>
        /// Queue the backup on the data service.
        /// </summary>
        /// <returns>True if the backup was queued, else false.</returns>
        public bool Execute()
        {
            // Must run before Backup, because Backup is handed m_sBackupPath.
            InitializeBackupPath();

            ServerStatelessConnection connection
                = m_helper.DataServiceConnection;
            if (null == connection)
                return false;

            // No second job is queued while maintenance is already running. The user has already
            // seen the given message when this returns true.
            if (TestMaintenanceRunning(
				connection, 
				SeagullMessage.MsgNum.DB_MAINTENANCE_LOG_BACKUP_FAILED))
                return false;

            // Any exception from the call goes into m_exception and later feeds ErrorMessage.
            m_planID = connection.Backup(
                m_sConnectionStr,
                m_sBackupPath,
                false,
                ref m_exception);			

            // int.MaxValue from Backup means nothing was queued. IsComplete treats the same value
            // as finished.
            return (int.MaxValue != m_planID);
        }

		/// <summary>
		/// Clears only the job state. The connection string and backup path are kept for the next
		/// Execute.
		/// </summary>
		public void Reset()
		{
			m_bComplete = false;
			m_planID = int.MaxValue;
			m_exception = null;
			m_info = null;
		}


        /// <summary>
        /// See if it is finished.
        /// </summary>
        /// <returns>False if still running, true if complete.</returns>
        public bool IsComplete()
        {
            // With no plan queued there is nothing to poll, so a waiting loop ends at once and
            // Passed stays false.
            if (int.MaxValue == m_planID)
                return true;

            if (m_bComplete)
                return true;

            //No server or connection to the server.  Must not have been able
            //to submit.  Fail the call.
            if (null == m_helper || null == m_helper.DataServiceConnection)
                return true;

            ServerStatelessConnection connection
                = m_helper.DataServiceConnection;
            if (null == connection)
                return false;

            // Each poll replaces m_info and m_exception. Only the latest status is kept.
            m_info = connection.GetQueuedPlanInfo(m_planID, ref m_exception);
            if (null != m_info)
            {
                // This depends on the enum order. Statuses before Complete count as still running,
                // and Complete, InfoRequested or Aborted ends polling.
                int intValue = (int)m_info.RunStatus;
                int nLimitVal = (int)DbMaintenanceInfo.RunningStatus.Complete;
                m_bComplete = (intValue >= nLimitVal);
            }
            // Once set, m_bComplete short-circuits later calls until Reset.
            return m_bComplete;
        }

        private void InitializeBackupPath()
        {
            WizardConfiguration wizardConfig = WizardConfiguration.Instance;

            //Get the original path out of the database server.  Hopefully this will be present.
            if (false == DataSourceNameHelper.IsLocalSQLServer(wizardConfig.ExistingDataSourceServerName))
            {
                ServerStatelessConnection connection
                    = m_helper.DataServiceConnection;

                if (null != connection)
                {
                    m_sBackupPath = connection.GetBackupPath(m_sConnectionStr, ref m_exception);

                    //Put the file name on it.
                    if (false == m_sBackupPath.EndsWith(Path.DirectorySeparatorChar.ToString()))
                        m_sBackupPath = m_sBackupPath + Path.DirectorySeparatorChar;

                    m_sBackupPath += cnsBackupFile;
                }
            }
            else
            {
                // For a local server an empty path falls back to the archive path. A preset path
                // is kept only if its folder exists.
                if (string.IsNullOrEmpty(m_sBackupPath))
                {
                    Utils.GetArchivePath(out m_sBackupPath);
                    m_sBackupPath += cnsBackupFile;
                }
                else
                {
                    //Make sure the directory already exists.  If not, move on. 
                    string sDir = Path.GetDirectoryName(m_sBackupPath);
                    if (false == Directory.Exists(sDir))
                    {
                        // The user is told which folder is missing before the archive path is used
                        // instead.
                        SeagullMessage.Show(SeagullMessage.MsgNum.DB_MAINTENANCE_BACKUP_INVALID_PATH, sDir);
                        Utils.GetArchivePath(out m_sBackupPath);
                        m_sBackupPath += cnsBackupFile;
                    }
                }
            }

            //Add a custom date component onto the file name.
            if (string.IsNullOrEmpty(m_sBackupPath))
                return;
            string path = Path.GetDirectoryName(m_sBackupPath);
            string name = Path.GetFileNameWithoutExtension(m_sBackupPath);
            string ext = Path.GetExtension(m_sBackupPath);
            // The invariant culture keeps the digits and dots fixed whatever the user's locale.
            // The stamp has one-second resolution, so two runs within the same second produce the
            // same name.
            name += System.DateTime.Now.ToString("yyyy.MM.dd.HH.mm.ss", System.Globalization.DateTimeFormatInfo.InvariantInfo);
            m_sBackupPath = path + Path.DirectorySeparatorChar + name + ext;
        }

		//================================
		//Private communication functions.
		//================================
		private bool TestMaintenanceRunning(ServerStatelessConnection connection, SeagullMessage.MsgNum msgNum)
		{
			// Any exception from the check is stored in m_exception, which ErrorMessage can
			// report.
			if(true == connection.IsMaintenanceRunning(ref m_exception))
			{
				SeagullMessage.Show(msgNum);
				return true;
			}
			return false;
		}
	}
}
