/*
 * Executes one SQL text command with a single @device value on its own connection. A failure goes
 * to DbUtility.DbError and makes Run return false instead of throwing.
 */
using System;
using System.Data;
using System.Data.Common;

namespace Seagull.BtSystem.DataAccess
{
	/// <summary>
	/// Runs one maintenance statement with its @device parameter, without time limit.
	/// </summary>
	internal static class MaintenanceStatement
	{
		public static bool Run(string connectionString, string sql, string device)
		{
			try
			{
				using (EntityConnection connection = EntityFactory.CreateConnection(connectionString, false))
				{
					DbCommand cmd = connection.PrepareCommand(sql, CommandType.Text);
					// Zero lets the statement run for as long as it needs.
					cmd.CommandTimeout = 0;
					DbParameter p = cmd.CreateParameter();
					p.ParameterName = "@device";
					p.Value = device;
					cmd.Parameters.Add(p);
					cmd.ExecuteNonQuery();
				}
				// The using block has disposed the connection before true is returned.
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
