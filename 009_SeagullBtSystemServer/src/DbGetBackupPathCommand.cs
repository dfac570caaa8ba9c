/*
 * Looks up the SQL Server default backup directory and exposes it through BackupPath, along with
 * an integer Result. Execute first tries the stored procedure named in the constructor, binding
 * the path as the first output parameter and a return code as the second. When that procedure does
 * not exist, it reuses the same DbStoredProcedure object to run xp_instance_regread as a text
 * command instead. ConnectionString must be set before Execute, and the outputs are read back by
 * parameter position, so the order in which parameters are added matters.
 */
namespace Seagull.BtSystem.Server {
    using System;
    using System.Data;
    using System.Data.Common;
    using Seagull.BtSystem.DataAccess;

    /// <summary>
    /// this class is intended to be internal and created by EntityFactory
    /// </summary>
    internal class DbGetBackupPathCommand : BaseDbCommand {
        //fist param, but always place in named param 
        private static readonly string cnsPathParam = "@BackupPath";
        /// <summary>
        /// Output parameter for the stored procedure's status code; Execute returns true only when
        /// this value is above zero.
        /// </summary>
        private static readonly string cnsResultParam = "@returncode";
        //xp_instance_regread is an undocumented SQL Server extended stored procedure.
        private static readonly string cnsSqlDirect = "EXEC master.dbo.xp_instance_regread N'"
                                                    + "hkey_local_machine',N'"
                                                    + "software\\microsoft\\mssqlserver\\mssqlserver',N'"
                                                    + "backupdirectory', "
                                                    + cnsPathParam
                                                    + " OUTPUT, 'no_output'";
        private string m_sConnectionStr = string.Empty; //must set
        private string m_sBackupPath = string.Empty; //returned
        /// <summary>
        /// Stays at -1 unless the stored procedure returns a code, so the direct registry path
        /// never changes it.
        /// </summary>
        private int m_result = -1;

        public string ConnectionString {
            get { return m_sConnectionStr; }
            set { m_sConnectionStr = value; }
        }
        public string BackupPath {
            get { return m_sBackupPath; }
        }
        public int Result {
            get { return m_result; }
        }
        /// <summary>
        /// initializes storage procedure name
        /// </summary>
        public DbGetBackupPathCommand() : base("[dbo].[SpGetBackupPath]") {
        }
        /// <summary>
        /// execute the command
        /// </summary>
        /// <returns></returns>
        public override bool Execute() {
            using (var proc = new DbStoredProcedure(m_sConnectionStr, false, false)) {
                InitializeProcedure(proc);
                // When the procedure is absent, the fallback decides the return value and Result
                // keeps its initial -1.
                if (proc.Exists() == false) {
                    // have to try to to get value another way
                    return GetPathDirect(proc);
                }
                // The path must be added before the return code because the results below are read
                // back as Parameters[0] and Parameters[1].
                AddPathParam(proc);
                DbParameter paramResult = proc.CreateParameter(cnsResultParam, ParameterDirection.Output);
                paramResult.DbType = DbType.Int32;
                proc.Parameters.Add(paramResult);
                proc.Execute();
                //Process returned column(s).
                if (proc.Parameters.Count > 0 && proc.Parameters[0].Value != null && proc.Parameters[0].Value != DBNull.Value)
                    m_sBackupPath = proc.Parameters[0].Value.ToString();
                if (proc.Parameters.Count > 1 && proc.Parameters[1].Value != null && proc.Parameters[1].Value != DBNull.Value)
                    m_result = int.Parse(proc.Parameters[1].Value.ToString());
            }
            // Example: a return code of 1 gives true, while a code of 0, or a null or DBNull code
            // that leaves Result at -1, gives false.
            return m_result > 0;
        }

        private bool GetPathDirect(DbStoredProcedure proc) {
            // The registry query is SQL Server syntax, so for any other provider the method
            // returns false and BackupPath stays empty.
            if (EntityFactory.IsSQLServerProvider == false)
                return false;
            // Switches the same object from stored procedure to raw text, so Name now holds the
            // whole EXEC statement and the path binds to its OUTPUT placeholder.
            proc.SqlCommandType = CommandType.Text;
            proc.Name = cnsSqlDirect;
            AddPathParam(proc);
            proc.Execute();
            if (proc.Parameters.Count > 0 && proc.Parameters[0].Value != null && proc.Parameters[0].Value != DBNull.Value)
                m_sBackupPath = proc.Parameters[0].Value.ToString();
            // Returns true once the statement has run, whether or not a path came back.
            return true;
        }
        private void AddPathParam(DbStoredProcedure proc) {
            DbParameter paramPath = proc.CreateParameter(cnsPathParam, ParameterDirection.Output);
            paramPath.DbType = DbType.String;
            // Caps the output buffer for the path at 300 characters.
            paramPath.Size = 300;
            proc.Parameters.Add(paramPath);
        }
    }
}
