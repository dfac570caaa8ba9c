using System;
using System.Data;
using System.Data.Common;
using System.Text.RegularExpressions;
using Seagull.BtSystem.DataAccess;

namespace Seagull.BtSystem.Server
{
	/// <summary>
	/// Remote queries: fills each table of the data set with the database table of its name.
	/// </summary>
	public class Query : MarshalByRefObject, IQuery
	{
		public void FillTables(ref DataSet dataSet, object data)
		{
			using (EntityConnection connection = EntityFactory.CreateConnection(true))
			{
				connection.Open();
				foreach (DataTable table in dataSet.Tables)
				{
					if (!Regex.IsMatch(table.TableName, "^[A-Za-z_][A-Za-z0-9_]*$"))
						throw new ArgumentException("Not a table name: " + table.TableName);
					DbDataAdapter adapter = EntityFactory.DbFactory.CreateDataAdapter();
					adapter.SelectCommand = connection.PrepareCommand("SELECT * FROM " + table.TableName, CommandType.Text);
					adapter.Fill(table);
				}
			}
		}
	}
}
