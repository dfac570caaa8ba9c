using System;

namespace Seagull.BtSystem.DataAccess
{
	/// <summary>
	/// Raised by the data-access layer.
	/// </summary>
	[Serializable]
	public class EntityException : Exception
	{
		private bool m_bTraceToDb;

		public EntityException(string message) : base(message) { }

		public EntityException(string message, Exception inner) : base(message, inner) { }

		public EntityException(bool bTraceToDb, string message, Exception inner)
			: base(message, inner)
		{
			m_bTraceToDb = bTraceToDb;
		}

		/// <summary>
		/// True when the thrower asks for the error to be traced to the database.
		/// </summary>
		public bool TraceToDb
		{
			get { return m_bTraceToDb; }
		}

		protected EntityException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
			: base(info, context) { }
	}
}
