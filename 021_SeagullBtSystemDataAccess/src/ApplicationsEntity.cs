/*
 * Holds one Applications entry as DbField wrappers: a key ID, a name, a version string, and the
 * version again as an ID plus major, minor and build numbers. Each is exposed as a typed property
 * over the wrapper's Val.
 */
using System;

namespace Seagull.BtSystem.DataAccess
{
	public class ApplicationsEntity : KeyedDataEntity
	{
		/// <summary>
		/// Only the key is built with int.MinValue and FindMode.FindByKey; every other field passes
		/// 0.
		/// </summary>
		private DbField<int> m_applicationID = new DbField<int>("ApplicationID", int.MinValue, FindMode.FindByKey);
		private DbField<string> m_name = new DbField<string>("Name", 0);
		private DbField<string> m_version = new DbField<string>("Version", 0);
		private DbField<int> m_versionId = new DbField<int>("VersionId", 0);
		private DbField<int> m_versionMajor = new DbField<int>("VersionMajor", 0);
		private DbField<int> m_versionMinor = new DbField<int>("VersionMinor", 0);
		private DbField<int> m_versionBuild = new DbField<int>("VersionBuild", 0);

		public ApplicationsEntity() : base("Applications")
		{
			// Each field must appear in this array, in declaration order, because it is the only
			// list of wrappers given to the KeyedDataEntity base.
			m_dbFields = new IDbField[] {
				m_applicationID, m_name, m_version, m_versionId, m_versionMajor, m_versionMinor, m_versionBuild };
		}

		public int ApplicationID { get { return m_applicationID.Val; } set { m_applicationID.Val = value; } }
		public string Name { get { return m_name.Val; } set { m_name.Val = value; } }
		public string Version { get { return m_version.Val; } set { m_version.Val = value; } }
		public int VersionId { get { return m_versionId.Val; } set { m_versionId.Val = value; } }
		public int VersionMajor { get { return m_versionMajor.Val; } set { m_versionMajor.Val = value; } }
		public int VersionMinor { get { return m_versionMinor.Val; } set { m_versionMinor.Val = value; } }
		public int VersionBuild { get { return m_versionBuild.Val; } set { m_versionBuild.Val = value; } }
	}
}
