/*
 * Describes a Users entity for KeyedDataEntity with just an int UserID key, marked
 * FindMode.FindByKey, and a Name string, both held in DbFields.
 */
using System;

namespace Seagull.BtSystem.DataAccess
{
	public class UsersEntity : KeyedDataEntity
	{
		private DbField<int> m_userID = new DbField<int>("UserID", int.MinValue, FindMode.FindByKey);
		private DbField<string> m_name = new DbField<string>("Name", 0);

		public UsersEntity() : base("Users")
		{
			m_dbFields = new IDbField[] {
				m_userID, m_name };
		}

		public int UserID { get { return m_userID.Val; } set { m_userID.Val = value; } }
		public string Name { get { return m_name.Val; } set { m_name.Val = value; } }
	}
}
