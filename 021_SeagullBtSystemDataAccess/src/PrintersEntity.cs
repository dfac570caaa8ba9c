/*
 * Describes a Printers entity for KeyedDataEntity: an int PrinterID key, six strings (name, model,
 * host, port, comment, location) and an int ServerID, each held in a DbField that the properties
 * forward to.
 */
using System;

namespace Seagull.BtSystem.DataAccess
{
	public class PrintersEntity : KeyedDataEntity
	{
		/// <summary>
		/// Only the key uses FindMode.FindByKey and an int.MinValue second argument.
		/// </summary>
		private DbField<int> m_printerID = new DbField<int>("PrinterID", int.MinValue, FindMode.FindByKey);
		private DbField<string> m_name = new DbField<string>("Name", 0);
		private DbField<string> m_model = new DbField<string>("Model", 0);
		private DbField<string> m_host = new DbField<string>("Host", 0);
		/// <summary>
		/// Port is held as a string, not a number, so values are stored as given without parsing.
		/// </summary>
		private DbField<string> m_port = new DbField<string>("Port", 0);
		private DbField<string> m_comment = new DbField<string>("Comment", 0);
		private DbField<string> m_location = new DbField<string>("Location", 0);
		private DbField<int> m_serverID = new DbField<int>("ServerID", 0);

		public PrintersEntity() : base("Printers")
		{
			// Every field must be listed here to be part of m_dbFields.
			m_dbFields = new IDbField[] {
				m_printerID, m_name, m_model, m_host, m_port, m_comment, m_location, m_serverID };
		}

		public int PrinterID { get { return m_printerID.Val; } set { m_printerID.Val = value; } }
		public string Name { get { return m_name.Val; } set { m_name.Val = value; } }
		public string Model { get { return m_model.Val; } set { m_model.Val = value; } }
		public string Host { get { return m_host.Val; } set { m_host.Val = value; } }
		public string Port { get { return m_port.Val; } set { m_port.Val = value; } }
		public string Comment { get { return m_comment.Val; } set { m_comment.Val = value; } }
		public string Location { get { return m_location.Val; } set { m_location.Val = value; } }
		public int ServerID { get { return m_serverID.Val; } set { m_serverID.Val = value; } }
	}
}
