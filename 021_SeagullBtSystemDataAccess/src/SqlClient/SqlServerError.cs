namespace Seagull.BtSystem.DataAccess.SqlClient
{
    /// <summary>
    /// Sorts SQL Server and network error numbers into groups callers react to differently.
    /// </summary>
    public static class SQLServerError
    {
        /// <summary>
        /// Lock, memory, log-full and login failures count here as lost connections along with
        /// network errors.
        /// </summary>
        public static bool IsNoConnectionError(int error)
        {
            return
            // SqlError.ERROR_BAD_NAME
            error == -1 ||
            // SqlError.ERROR_FILE_NOT_FOUND
            error == 2 ||
            // SqlError.ERROR_BAD_NETPATH
            error == 53 ||
            // SqlError.ERROR_NETNAME_DELETED
            error == 64 ||
            // SqlError.WSAECONNREFUSED
            error == 10061 ||
            // SqlError.NOALLOCPG
            error == 1101 ||
            // SqlError.NO_MORE_SPACE_IN_FG
            error == 1105 ||
            // SqlError.LK_NOT
            error == 1203 ||
            // SqlError.LK_OUTOF
            error == 1204 ||
            // SqlError.LK_VICTIM
            error == 1205 ||
            // SqlError.DMPIO_BUFFER_OVERFLOW
            error == 3260 ||
            // SqlError.DBCC4_TABLE_LOCK_TIMEOUT_EXCEEDED
            error == 5245 ||
            // SqlError.EXCHNGSTART_ERR
            error == 8642 ||
            // SqlError.LOG_IS_FULL
            error == 9002 ||
            // SqlError.MSSQL_ERROR_10060
            error == 10060 ||
            // SqlError.MSSQL_ERROR_11001
            error == 11001 ||
            // SqlError.MSSQL_ERROR_233
            error == 233 ||
            // SqlError.NOSYSMEM
            error == 701 ||
            // SqlError.BUF_LONG_IO
            error == 833 ||
            // SqlError.DB_IS_SHUTDOWN
            error == 945 ||
            // SqlError.MSSQL_ERROR_948
            error == 948 ||
            // SqlError.MSSQL_ERROR_4060
            error == 4060 ||
            // SqlError.MSSQL_ERROR_87
            error == 87 ||
            // SqlError.MSSQL_ERROR_18456
            error == 18456;
        }

        /// <summary>
        /// Only 2627 counts as duplicate; other unique-index errors return false.
        /// </summary>
        public static bool IsDuplicateError(int error)
        {
            // SqlError.MSSQL_ERROR_2627
            return error == 2627;
        }

        public static bool IsDeadlockError(int error)
        {
            return
             // SqlError.LK_VICTIM
            error == 1205 ||
             // SqlError.LK_TIMEOUT
            error == 1222;
        }

        #region class SQLWin32ErrorCodes

        /// <summary>
        /// Some constants here, such as 8651, 8621, 8649 and 802, appear in none of the tests
        /// above.
        /// </summary>
        public static class SQLWin32ErrorCodes
        {
            public const int ERROR_BAD_NAME = -1;
            public const int ERROR_FILE_NOT_FOUND = 2;
            public const int ERROR_BAD_NETPATH = 53;
            public const int ERROR_NETNAME_DELETED = 64;
            public const int WSAECONNREFUSED = 10061;
            public const int NOALLOCPG = 1101;
            public const int NO_MORE_SPACE_IN_FG = 1105;
            public const int LK_NOT = 1203;
            public const int LK_OUTOF = 1204;
            public const int LK_VICTIM = 1205;
            public const int LK_TIMEOUT = 1222;		// lock requested timed out waiting to be acquired.
            public const int DMPIO_BUFFER_OVERFLOW = 3260;
            public const int DBCC4_TABLE_LOCK_TIMEOUT_EXCEEDED = 5245;
            public const int MEMGRANT_ERR = 8651;
            public const int OPTIMIZER_STACK_OVERFLOW_ERR = 8621;
            public const int EXCHNGSTART_ERR = 8642;
            public const int COST_TOO_HIGH = 8649;
            public const int LOG_IS_FULL = 9002;
            public const int MSSQL_ERROR_10060 = 10060;
            public const int MSSQL_ERROR_11001 = 11001;
            public const int MSSQL_ERROR_233 = 233;
            public const int NOSYSMEM = 701;
            public const int NO_BUFS = 802;
            public const int BUF_LONG_IO = 833;
            public const int DB_IS_SHUTDOWN = 945;
            public const int MSSQL_ERROR_948 = 948;
            public const int MSSQL_ERROR_4060 = 4060;
            public const int MSSQL_ERROR_87 = 87;
            public const int MSSQL_ERROR_18456 = 18456;
            public const int MSSQL_ERROR_2627 = 2627;
        }

        #endregion
    }
}
