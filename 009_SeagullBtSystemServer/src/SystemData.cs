/*
 * Lets remote callers read and write named byte blobs in the SystemData table and check the
 * database connection. Each call opens its own connection. Lookups go through Find, which matches
 * a row by Name and returns null when no row matches.
 */
using System;
using Seagull.BtSystem.DataAccess;

namespace Seagull.BtSystem.Server
{
	/// <summary>
	/// Remote access to the named settings blobs kept in the SystemData table.
	/// </summary>
	public class SystemData : MarshalByRefObject, ISystemData
	{
		public byte[] GetData(string name, object data)
		{
			using (EntityConnection connection = EntityFactory.CreateConnection(true))
			{
				SystemDataEntity entity = Find(connection, name);
				// A name with no row returns null rather than throwing.
				return entity == null ? null : entity.Data;
			}
		}

		public void SaveData(string name, byte[] bytes, object data)
		{
			using (EntityConnection connection = EntityFactory.CreateConnection(true))
			{
				// The lookup and the insert or update share one transaction, so the existence
				// check and the write commit together.
				connection.BeginTransaction();
				SystemDataEntity entity = Find(connection, name);
				// When no row has this name a new one is inserted; otherwise the existing row's
				// Data and LastWriteTime are updated in place.
				if (entity == null)
				{
					entity = EntityFactory.CreateEntity<SystemDataEntity>(connection);
					entity.Name = name;
					entity.Data = bytes;
					entity.LastWriteTime = DateTime.Now;
					entity.Save();
				}
				else
				{
					entity.Data = bytes;
					entity.LastWriteTime = DateTime.Now;
					entity.Update(true, true);
				}
				connection.CommitTransaction();
			}
		}

		public bool CanConnect(ref string errMsg, object data)
		{
			try
			{
				// Unlike the other calls this passes false; any exception becomes errMsg and a
				// false result instead of propagating.
				using (EntityConnection connection = EntityFactory.CreateConnection(false))
					connection.Open();
				return true;
			}
			catch (Exception ex)
			{
				errMsg = ex.Message;
				return false;
			}
		}

		public DateTime GetLastWriteTime(string name)
		{
			using (EntityConnection connection = EntityFactory.CreateConnection(true))
			{
				SystemDataEntity entity = Find(connection, name);
				// DateTime.MinValue is returned for a name with no row.
				return entity == null ? DateTime.MinValue : entity.LastWriteTime;
			}
		}

		public string GetConnectionString(out bool configured)
		{
			// configured reports the options document's SystemDbIsSetup flag, not whether the
			// connection string works.
			configured = Properties.DataServiceOptions.Settings.SystemDbIsSetup;
			return EntityFactory.ConnectionString;
		}

		private static SystemDataEntity Find(EntityConnection connection, string name)
		{
			SystemDataEntity entity = EntityFactory.CreateEntity<SystemDataEntity>(connection);
			entity.Name = name;
			return entity.Find() > 0 ? entity : null;
		}
	}
}
