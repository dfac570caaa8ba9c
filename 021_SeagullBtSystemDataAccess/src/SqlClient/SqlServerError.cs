/*
 * Sorts integer error numbers into the groups tested by IsNoConnectionError, IsDuplicateError and
 * IsDeadlockError, comparing them with the named constants in the nested SQLWin32ErrorCodes class.
 * Each predicate is a stateless equality test, so calls can come from any thread in any order. A
 * number can fall in more than one group: LK_VICTIM (1205) satisfies both IsNoConnectionError and
 * IsDeadlockError.
 */
namespace Seagull.BtSystem.DataAccess.SqlClient
{
    public static class SQLServerError
    {
        /// <summary>
        /// Returns true only when error equals one of the 24 constants listed; any other value, 0
        /// included, gives false. Because ERROR_BAD_NAME is -1, passing -1 also returns true.
        /// </summary>
        public static bool IsNoConnectionError(int error)
        {
            return
            error == SQLWin32ErrorCodes.ERROR_BAD_NAME ||
            error == SQLWin32ErrorCodes.ERROR_FILE_NOT_FOUND ||
            error == SQLWin32ErrorCodes.ERROR_BAD_NETPATH ||
            error == SQLWin32ErrorCodes.ERROR_NETNAME_DELETED ||
            error == SQLWin32ErrorCodes.WSAECONNREFUSED ||
            error == SQLWin32ErrorCodes.NOALLOCPG ||
            error == SQLWin32ErrorCodes.NO_MORE_SPACE_IN_FG ||
            error == SQLWin32ErrorCodes.LK_NOT ||
            error == SQLWin32ErrorCodes.LK_OUTOF ||
            error == SQLWin32ErrorCodes.LK_VICTIM ||
            error == SQLWin32ErrorCodes.DMPIO_BUFFER_OVERFLOW ||
            error == SQLWin32ErrorCodes.DBCC4_TABLE_LOCK_TIMEOUT_EXCEEDED ||
            error == SQLWin32ErrorCodes.EXCHNGSTART_ERR ||
            error == SQLWin32ErrorCodes.LOG_IS_FULL ||
            error == SQLWin32ErrorCodes.MSSQL_ERROR_10060 ||
            error == SQLWin32ErrorCodes.MSSQL_ERROR_11001 ||
            error == SQLWin32ErrorCodes.MSSQL_ERROR_233 ||
            error == SQLWin32ErrorCodes.NOSYSMEM ||
            error == SQLWin32ErrorCodes.BUF_LONG_IO ||
            error == SQLWin32ErrorCodes.DB_IS_SHUTDOWN ||
            error == SQLWin32ErrorCodes.MSSQL_ERROR_948 ||
            error == SQLWin32ErrorCodes.MSSQL_ERROR_4060 ||
            error == SQLWin32ErrorCodes.MSSQL_ERROR_87 ||
            error == SQLWin32ErrorCodes.MSSQL_ERROR_18456;
        }

        /// <summary>
        /// Only 2627 matches; every other number gives false.
        /// </summary>
        public static bool IsDuplicateError(int error)
        {
            return error == SQLWin32ErrorCodes.MSSQL_ERROR_2627;
        }

        /// <summary>
        /// LK_TIMEOUT (1222) matches here but not in IsNoConnectionError, while LK_VICTIM (1205)
        /// matches in both.
        /// </summary>
        public static bool IsDeadlockError(int error)
        {
            return
            error == SQLWin32ErrorCodes.LK_VICTIM ||
            error == SQLWin32ErrorCodes.LK_TIMEOUT;
        }

        #region class SQLWin32ErrorCodes

        /// <summary>
        /// These are const fields, so their values are copied into any assembly compiled against
        /// them; changing one requires rebuilding those callers.
        /// </summary>
        public static class SQLWin32ErrorCodes
        {
            /// <summary>
            /// The only negative code in the set; every other value is positive.
            /// </summary>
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
