using System;

namespace Seagull.BtSystem.DataAccess
{
	public class LsLicenseServersEntity : BaseDataEntity
	{
		private DbField<int> m_licenseServerID = new DbField<int>("LicenseServerID", -2147483648, 1);
		private DbField<string> m_address = new DbField<string>("Address", 0);
		private DbField<string> m_port = new DbField<string>("Port", 0);

		public LsLicenseServersEntity() : base("LsLicenseServers")
		{
			m_dbFields = new IDbField[] {
				m_licenseServerID, m_address, m_port };
		}

		public int LicenseServerID { get { return m_licenseServerID.Val; } set { m_licenseServerID.Val = value; } }
		public string Address { get { return m_address.Val; } set { m_address.Val = value; } }
		public string Port { get { return m_port.Val; } set { m_port.Val = value; } }

		public int LookupKey(bool bTransactional, bool bUseLock)
		{
			m_licenseServerID.Val = FindKey(bTransactional, bUseLock, false);
			return m_licenseServerID.Val;
		}

		public int Save()
		{
			m_licenseServerID.Val = Insert(true);
			return m_licenseServerID.Val;
		}

		public int SaveUnique(out bool bExisted)
		{
			m_licenseServerID.Val = InsertIfNotFound(true, 3, out bExisted);
			return m_licenseServerID.Val;
		}

		public override void SaveEntity()
		{
			m_licenseServerID.Val = Insert(true);
		}

		public override void SaveEntityUnique(int keyFlag, out bool bExisted)
		{
			m_licenseServerID.Val = InsertIfNotFound(true, keyFlag, out bExisted);
		}
	}
}
