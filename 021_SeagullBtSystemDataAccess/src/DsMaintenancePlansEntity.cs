/*
 * Holds a maintenance plan: a PlanID key, a Categories string, a DeviceName, DoBackup and DoPurge
 * flags as DbBit wrappers, and an age limit split into an OlderThan count and an OlderThanUnits
 * code.
 */
using System;

namespace Seagull.BtSystem.DataAccess
{
	public class DsMaintenancePlansEntity : KeyedDataEntity
	{
		/// <summary>
		/// Only the key passes int.MinValue and FindMode.FindByKey.
		/// </summary>
		private DbField<int> m_planID = new DbField<int>("PlanID", int.MinValue, FindMode.FindByKey);
		private DbField<string> m_categories = new DbField<string>("Categories", 0);
		private DbField<string> m_deviceName = new DbField<string>("DeviceName", 0);
		private DbBit m_doBackup = new DbBit("DoBackup", 0);
		private DbBit m_doPurge = new DbBit("DoPurge", 0);
		/// <summary>
		/// OlderThan and OlderThanUnits are two plain ints that only make sense read together, and
		/// nothing here validates either.
		/// </summary>
		private DbField<int> m_olderThan = new DbField<int>("OlderThan", 0);
		private DbField<int> m_olderThanUnits = new DbField<int>("OlderThanUnits", 0);

		public DsMaintenancePlansEntity() : base("DsMaintenancePlans")
		{
			m_dbFields = new IDbField[] {
				m_planID, m_categories, m_deviceName, m_doBackup, m_doPurge, m_olderThan, m_olderThanUnits };
		}

		public int PlanID { get { return m_planID.Val; } set { m_planID.Val = value; } }
		public string Categories { get { return m_categories.Val; } set { m_categories.Val = value; } }
		public string DeviceName { get { return m_deviceName.Val; } set { m_deviceName.Val = value; } }
		public bool DoBackup { get { return m_doBackup.Val; } set { m_doBackup.Val = value; } }
		public bool DoPurge { get { return m_doPurge.Val; } set { m_doPurge.Val = value; } }
		public int OlderThan { get { return m_olderThan.Val; } set { m_olderThan.Val = value; } }
		public int OlderThanUnits { get { return m_olderThanUnits.Val; } set { m_olderThanUnits.Val = value; } }
	}
}
