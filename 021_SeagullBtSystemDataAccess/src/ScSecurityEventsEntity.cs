/*
 * Describes an ScSecurityEvents entity for KeyedDataEntity: an int SecurityEventID key, seven int
 * values and two event times kept as long. The int values are for application, permission, user,
 * login override, digital signature, event type and server. Each is a DbField member collected
 * into m_dbFields by the constructor, with properties passing straight through to Val.
 */
using System;

namespace Seagull.BtSystem.DataAccess
{
	public class ScSecurityEventsEntity : KeyedDataEntity
	{
		/// <summary>
		/// The key field is the only one created with FindMode.FindByKey and int.MinValue.
		/// </summary>
		private DbField<int> m_securityEventID = new DbField<int>("SecurityEventID", int.MinValue, FindMode.FindByKey);
		/// <summary>
		/// Application and Permission are stored as ints, not strings or enums, and take any value
		/// without a check.
		/// </summary>
		private DbField<int> m_application = new DbField<int>("Application", 0);
		private DbField<int> m_permission = new DbField<int>("Permission", 0);
		private DbField<int> m_userID = new DbField<int>("UserID", 0);
		private DbField<int> m_loginOverrideID = new DbField<int>("LoginOverrideID", 0);
		private DbField<int> m_digitalSignatureID = new DbField<int>("DigitalSignatureID", 0);
		private DbField<int> m_eventTypeID = new DbField<int>("EventTypeID", 0);
		private DbField<int> m_serverID = new DbField<int>("ServerID", 0);
		/// <summary>
		/// Event times use long rather than DateTime; no conversion happens in this class.
		/// </summary>
		private DbField<long> m_eventDateTime = new DbField<long>("EventDateTime", 0);
		private DbField<long> m_eventUTC = new DbField<long>("EventUTC", 0);

		public ScSecurityEventsEntity() : base("ScSecurityEvents")
		{
			m_dbFields = new IDbField[] {
				m_securityEventID, m_application, m_permission, m_userID, m_loginOverrideID, m_digitalSignatureID, m_eventTypeID, m_serverID, m_eventDateTime, m_eventUTC };
		}

		public int SecurityEventID { get { return m_securityEventID.Val; } set { m_securityEventID.Val = value; } }
		public int Application { get { return m_application.Val; } set { m_application.Val = value; } }
		public int Permission { get { return m_permission.Val; } set { m_permission.Val = value; } }
		public int UserID { get { return m_userID.Val; } set { m_userID.Val = value; } }
		public int LoginOverrideID { get { return m_loginOverrideID.Val; } set { m_loginOverrideID.Val = value; } }
		public int DigitalSignatureID { get { return m_digitalSignatureID.Val; } set { m_digitalSignatureID.Val = value; } }
		public int EventTypeID { get { return m_eventTypeID.Val; } set { m_eventTypeID.Val = value; } }
		public int ServerID { get { return m_serverID.Val; } set { m_serverID.Val = value; } }
		public long EventDateTime { get { return m_eventDateTime.Val; } set { m_eventDateTime.Val = value; } }
		public long EventUTC { get { return m_eventUTC.Val; } set { m_eventUTC.Val = value; } }
	}
}
