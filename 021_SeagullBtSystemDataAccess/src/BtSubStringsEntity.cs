/*
 * Holds one sub-string entry made entirely of integer IDs: a SubStringID key, an object ID with
 * its name, type and share-name IDs, the StringNumber, the SubStringValueID of its value and a
 * TypeStringID. Each is a DbField<int> exposed as an int property.
 */
using System;

namespace Seagull.BtSystem.DataAccess
{
	public class BtSubStringsEntity : KeyedDataEntity
	{
		/// <summary>
		/// The key is the only wrapper built with int.MinValue and FindMode.FindByKey.
		/// </summary>
		private DbField<int> m_subStringID = new DbField<int>("SubStringID", int.MinValue, FindMode.FindByKey);
		private DbField<int> m_objectID = new DbField<int>("ObjectID", 0);
		private DbField<int> m_objectNameID = new DbField<int>("ObjectNameID", 0);
		private DbField<int> m_objectTypeStringID = new DbField<int>("ObjectTypeStringID", 0);
		private DbField<int> m_shareNameID = new DbField<int>("ShareNameID", 0);
		private DbField<int> m_stringNumber = new DbField<int>("StringNumber", 0);
		/// <summary>
		/// SubStringValueID has the same name as BtSubStringValuesEntity's key, but this class only
		/// stores the number.
		/// </summary>
		private DbField<int> m_subStringValueID = new DbField<int>("SubStringValueID", 0);
		private DbField<int> m_typeStringID = new DbField<int>("TypeStringID", 0);

		public BtSubStringsEntity() : base("BtSubStrings")
		{
			// All eight wrappers must be listed here, in declaration order, for m_dbFields to
			// cover them.
			m_dbFields = new IDbField[] {
				m_subStringID, m_objectID, m_objectNameID, m_objectTypeStringID, m_shareNameID, m_stringNumber, m_subStringValueID, m_typeStringID };
		}

		public int SubStringID { get { return m_subStringID.Val; } set { m_subStringID.Val = value; } }
		public int ObjectID { get { return m_objectID.Val; } set { m_objectID.Val = value; } }
		public int ObjectNameID { get { return m_objectNameID.Val; } set { m_objectNameID.Val = value; } }
		public int ObjectTypeStringID { get { return m_objectTypeStringID.Val; } set { m_objectTypeStringID.Val = value; } }
		public int ShareNameID { get { return m_shareNameID.Val; } set { m_shareNameID.Val = value; } }
		public int StringNumber { get { return m_stringNumber.Val; } set { m_stringNumber.Val = value; } }
		public int SubStringValueID { get { return m_subStringValueID.Val; } set { m_subStringValueID.Val = value; } }
		public int TypeStringID { get { return m_typeStringID.Val; } set { m_typeStringID.Val = value; } }
	}
}
