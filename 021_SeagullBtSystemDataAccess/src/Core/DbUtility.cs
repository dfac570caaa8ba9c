using System;
using System.Diagnostics;

namespace Seagull.BtSystem.DataAccess
{
	/// <summary>
	/// Reporting of database errors.
	/// </summary>
	public static class DbUtility
	{
		public static void DbError(Exception e)
		{
			Trace.TraceError("Database error: {0}", e);
		}
	}
}
