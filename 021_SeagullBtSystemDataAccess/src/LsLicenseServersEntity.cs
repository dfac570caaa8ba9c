/*
 * Holds a license server entry: a LicenseServerID key, an Address string and a Port.
 */
using System;

namespace Seagull.BtSystem.DataAccess
{
	public class LsLicenseServersEntity : KeyedDataEntity
	{
		private DbField<int> m_licenseServerID = new DbField<int>("LicenseServerID", int.MinValue, FindMode.FindByKey);
		private DbField<string> m_address = new DbField<string>("Address", 0);
		/// <summary>
		/// Port uses a string wrapper, so nothing here checks that it is numeric or in range.
		/// </summary>
		private DbField<string> m_port = new DbField<string>("Port", 0);

		public LsLicenseServersEntity() : base("LsLicenseServers")
		{
			// All three wrappers are listed, with the key first.
			m_dbFields = new IDbField[] {
				m_licenseServerID, m_address, m_port };
		}

		public int LicenseServerID { get { return m_licenseServerID.Val; } set { m_licenseServerID.Val = value; } }
		public string Address { get { return m_address.Val; } set { m_address.Val = value; } }
		public string Port { get { return m_port.Val; } set { m_port.Val = value; } }
	}
}
