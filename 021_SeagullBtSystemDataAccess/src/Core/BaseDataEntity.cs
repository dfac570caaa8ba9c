using System;
using System.Collections.Generic;
using Seagull.BtSystem.Interfaces;
using System.Data;
using System.Data.Common;
using System.Linq;

namespace Seagull.BtSystem.DataAccess
{
	/// <summary>
	/// A row of one table. Field flag 1 marks the key, 2 the secondary (sub) key, 3 the fields that
	/// were set, 4 the fields of a WHERE clause; statements use the fields so marked.
	/// </summary>
	public abstract class BaseDataEntity : IDataEntity
	{
		private const int cnSubKeyFlag = FindMode.FindBySecondaryKey;
		private const int cnSelectedFlag = FindMode.FindBySelected;
		private const int cnWhereFlag = FindMode.FindByWhere;

		protected IDbField[] m_dbFields;
		private string m_tableName;
		private ISqlAssistant m_sqlAssistant;
		private EntityConnection m_connection;

		protected BaseDataEntity(string tableName)
		{
			m_tableName = tableName;
		}

		public string TableName
		{
			get { return m_tableName; }
		}

		public IDbField[] Fields
		{
			get { return m_dbFields; }
		}

		public ISqlAssistant SqlAssistant
		{
			get { return m_sqlAssistant ?? EntityFactory.SqlAssistant; }
			set { m_sqlAssistant = value; }
		}

		public EntityConnection Connection
		{
			get { return m_connection; }
			set { m_connection = value; }
		}

		public abstract void SaveEntity();
		public abstract void SaveEntityUnique(int keyFlag, out bool bExisted);

		#region Flags

		public void ToggleAllSelected(bool bOnOff)
		{
			foreach (IDbField f in m_dbFields.Where(f => !f.Key))
			{
				f.Selected = bOnOff;
				if (!bOnOff)
				{
					f.Toggle(cnSubKeyFlag, false);
					f.Toggle(cnWhereFlag, false);
				}
			}
		}

		/// <summary>
		/// The fields set so far form the secondary key.
		/// </summary>
		public void FlagSelectedForSubKey(bool bOnOff)
		{
			FlagSelected(cnSubKeyFlag, bOnOff);
		}

		/// <summary>
		/// The fields set so far form the WHERE clause of the next Update or Delete not by key.
		/// </summary>
		public void FlagSelectedForWhere(bool bOnOff)
		{
			FlagSelected(cnWhereFlag, bOnOff);
		}

		private void FlagSelected(int flag, bool bOnOff)
		{
			foreach (IDbField f in m_dbFields.Where(f => !f.Key && f.Selected))
				f.Toggle(flag, bOnOff);
		}

		#endregion

		#region Statements

		/// <summary>
		/// Loads the row found by the key, or by the fields set when the key is not valid.
		/// Returns the row's key, 0 when none is found or there is nothing to look for.
		/// </summary>
		public int Find(bool bTransactional = false, bool bUseLock = false, ETableLockType lockType = ETableLockType.Undefined)
		{
			IList<IDbField> where = KeyValue > 0 ? new[] { KeyField } : Flagged(cnSelectedFlag);
			if (where.Count == 0)
				return 0;
			return Load(where, bUseLock) ? KeyValue : 0;
		}

		/// <summary>
		/// Looks up the key of the row matching the fields set; int.MinValue when none matches.
		/// With bLoad the row's other columns are loaded too.
		/// </summary>
		public int FindKey(bool bTransactional, bool bUseLock, bool bLoad)
		{
			return FindKeyBy(Flagged(cnSelectedFlag), bUseLock, bLoad);
		}

		protected int Insert(bool bTransactional)
		{
			List<IDbField> columns = Flagged(cnSelectedFlag);
			DbCommand cmd = Prepare(SqlAssistant.Insert(m_tableName, Names(columns)), columns);
			return Convert.ToInt32(cmd.ExecuteScalar());
		}

		/// <summary>
		/// Inserts the fields set without reading back a new key; returns the rows inserted.
		/// </summary>
		public int InsertNoKey(bool bTransactional)
		{
			List<IDbField> columns = Flagged(cnSelectedFlag);
			string sql = SqlAssistant.Insert(m_tableName, Names(columns));
			return Prepare(sql.Substring(0, sql.IndexOf(';')), columns).ExecuteNonQuery();
		}

		/// <summary>
		/// All rows matching the fields set, each loaded into a new entity on this connection.
		/// </summary>
		public List<T> LoadCollection<T>(bool bTransactional, bool bUseLock) where T : BaseDataEntity, new()
		{
			List<IDbField> where = Flagged(cnSelectedFlag);
			DbCommand cmd = Prepare(SqlAssistant.Select(m_tableName, Names(m_dbFields), Names(where), bUseLock), where);
			List<T> list = new List<T>();
			using (DbDataReader reader = cmd.ExecuteReader())
			{
				while (reader.Read())
				{
					T entity = new T();
					entity.SqlAssistant = m_sqlAssistant;
					entity.Connection = m_connection;
					entity.ReadRow(reader);
					list.Add(entity);
				}
			}
			return list;
		}

		/// <summary>
		/// Returns the key of the row matching the fields flagged with keyFlag, inserting the row
		/// when there is none.
		/// </summary>
		protected int InsertIfNotFound(bool bTransactional, int keyFlag, out bool bExisted)
		{
			List<IDbField> where = Flagged(keyFlag);
			int id = where.Count == 0 ? int.MinValue : FindKeyBy(where, true, false);
			bExisted = id != int.MinValue;
			return bExisted ? id : Insert(bTransactional);
		}

		/// <summary>
		/// Writes the fields set to the row with this key (bByKey) or to the rows matching the
		/// WHERE fields. Returns the number of rows changed.
		/// </summary>
		public int Update(bool bTransactional, bool bByKey)
		{
			List<IDbField> where = bByKey ? new List<IDbField> { KeyField } : Flagged(cnWhereFlag);
			List<IDbField> columns = Flagged(cnSelectedFlag).Except(where).ToList();
			if (columns.Count == 0)
				return 0;
			DbCommand cmd = Prepare(SqlAssistant.Update(m_tableName, Names(columns), Names(where)), columns.Concat(where));
			return cmd.ExecuteNonQuery();
		}

		public int Delete(bool bTransactional, bool bByKey)
		{
			List<IDbField> where = bByKey ? new List<IDbField> { KeyField } : Flagged(cnWhereFlag);
			return Prepare(SqlAssistant.Delete(m_tableName, Names(where)), where).ExecuteNonQuery();
		}

		#endregion

		#region Helpers

		protected IDbField KeyField
		{
			get { return m_dbFields.First(f => f.Key); }
		}

		private int KeyValue
		{
			get { return Convert.ToInt32(ValueOf(KeyField)); }
		}

		private List<IDbField> Flagged(int flag)
		{
			if (flag == FindMode.FindByKey)
				return new List<IDbField> { KeyField };
			return m_dbFields.Where(f => !f.Key && f.Test(flag)).ToList();
		}

		private static List<string> Names(IEnumerable<IDbField> fields)
		{
			return fields.Select(f => f.ColumnName).ToList();
		}

		private static object ValueOf(IDbField field)
		{
			return field.GetType().GetProperty("Val").GetValue(field, null);
		}

		private DbCommand Prepare(string sql, IEnumerable<IDbField> fields)
		{
			if (m_connection == null)
				throw new EntityException("No connection for " + m_tableName);
			DbCommand cmd = m_connection.PrepareCommand(sql, CommandType.Text);
			foreach (IDbField f in fields)
			{
				DbParameter p = cmd.CreateParameter();
				p.ParameterName = SqlAssistant.ParameterName(f.ColumnName);
				p.Value = ValueOf(f) ?? DBNull.Value;
				cmd.Parameters.Add(p);
			}
			return cmd;
		}

		private int FindKeyBy(IList<IDbField> where, bool bUseLock, bool bLoad)
		{
			if (bLoad)
				return Load(where, bUseLock) ? KeyValue : int.MinValue;
			DbCommand cmd = Prepare(SqlAssistant.Select(m_tableName, new[] { KeyField.ColumnName }, Names(where), bUseLock), where);
			object id = cmd.ExecuteScalar();
			return id == null || id == DBNull.Value ? int.MinValue : Convert.ToInt32(id);
		}

		/// <summary>
		/// Reads the first matching row into the fields; afterwards no field counts as set.
		/// </summary>
		private bool Load(IList<IDbField> where, bool bUseLock)
		{
			DbCommand cmd = Prepare(SqlAssistant.Select(m_tableName, Names(m_dbFields), Names(where), bUseLock), where);
			bool bFound = false;
			using (DbDataReader reader = cmd.ExecuteReader())
			{
				if (reader.Read())
				{
					bFound = true;
					ReadRow(reader);
				}
			}
			ToggleAllSelected(false);
			return bFound;
		}

		private void ReadRow(DbDataReader reader)
		{
			for (int i = 0; i < m_dbFields.Length; i++)
			{
				IDbField f = m_dbFields[i];
				Type t = f.GetType().GetProperty("Val").PropertyType;
				object v = reader.IsDBNull(i) ? null : reader.GetValue(i);
				if (v != null && !t.IsInstanceOfType(v))
					v = t == typeof(Guid) ? new Guid(v.ToString()) : Convert.ChangeType(v, t);
				f.SetValue(v ?? (t.IsValueType ? Activator.CreateInstance(t) : null));
			}
			ToggleAllSelected(false);
		}

		#endregion
	}
}
