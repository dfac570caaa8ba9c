/*
 * Describes a StringResources entity for KeyedDataEntity: an int StringID key, int CategoryID and
 * Enumeration values and the String text, each held in a DbField that its property forwards to.
 */
using System;

namespace Seagull.BtSystem.DataAccess
{
	public class StringResourcesEntity : KeyedDataEntity
	{
		/// <summary>
		/// The key field is marked by FindMode.FindByKey and an int.MinValue second argument.
		/// </summary>
		private DbField<int> m_stringID = new DbField<int>("StringID", int.MinValue, FindMode.FindByKey);
		private DbField<int> m_categoryID = new DbField<int>("CategoryID", 0);
		private DbField<int> m_enumeration = new DbField<int>("Enumeration", 0);
		private DbField<string> m_string = new DbField<string>("String", 0);

		public StringResourcesEntity() : base("StringResources")
		{
			m_dbFields = new IDbField[] {
				m_stringID, m_categoryID, m_enumeration, m_string };
		}

		public int StringID { get { return m_stringID.Val; } set { m_stringID.Val = value; } }
		public int CategoryID { get { return m_categoryID.Val; } set { m_categoryID.Val = value; } }
		public int Enumeration { get { return m_enumeration.Val; } set { m_enumeration.Val = value; } }
		public string String { get { return m_string.Val; } set { m_string.Val = value; } }
	}
}
