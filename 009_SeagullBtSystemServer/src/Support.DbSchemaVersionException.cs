using System;

namespace Seagull.BtSystem.Server
{
	internal partial class Support
	{
		/// <summary>
		/// The system database's schema version does not match the service's.
		/// </summary>
		[Serializable]
		internal class DbSchemaVersionException : Exception
		{
			public DbSchemaVersionException(string message) : base(message)
			{
			}
		}
	}
}
