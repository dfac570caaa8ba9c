/*
 * Describes a Servers entity for KeyedDataEntity: an int ServerID key with Name, Domain and
 * Workgroup strings, each held in a DbField that the properties read and write through.
 */
using System;

namespace Seagull.BtSystem.DataAccess
{
	public class ServersEntity : KeyedDataEntity
	{
		/// <summary>
		/// This is the only field built with FindMode.FindByKey and int.MinValue.
		/// </summary>
		private DbField<int> m_serverID = new DbField<int>("ServerID", int.MinValue, FindMode.FindByKey);
		private DbField<string> m_name = new DbField<string>("Name", 0);
		private DbField<string> m_domain = new DbField<string>("Domain", 0);
		private DbField<string> m_workgroup = new DbField<string>("Workgroup", 0);

		public ServersEntity() : base("Servers")
		{
			m_dbFields = new IDbField[] {
				m_serverID, m_name, m_domain, m_workgroup };
		}

		public int ServerID { get { return m_serverID.Val; } set { m_serverID.Val = value; } }
		public string Name { get { return m_name.Val; } set { m_name.Val = value; } }
		public string Domain { get { return m_domain.Val; } set { m_domain.Val = value; } }
		public string Workgroup { get { return m_workgroup.Val; } set { m_workgroup.Val = value; } }
	}
}
