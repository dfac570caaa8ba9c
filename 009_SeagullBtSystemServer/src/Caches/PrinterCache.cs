/*
 * Maps a printer's name, model, host, port, comment and server id to the id of its Printers row
 * through the IdCache lookup. On a miss, it saves a unique row on the caller's connection.
 */
using Seagull.BtSystem.DataAccess;

namespace Seagull.BtSystem.Server
{
	/// <summary>
	/// Ids of the Printers rows (printer on a server).
	/// </summary>
	public class PrinterCache : IdCache
	{
		private static readonly PrinterCache m_instance = new PrinterCache();

		public static PrinterCache Instance
		{
			get { return m_instance; }
		}

		public int FindId(string name, string model, string host, string port, string comment, int serverId, EntityConnection connection)
		{
			// The server id is part of the key, so the same printer name on two servers caches two
			// ids.
			return FindId(Key(name, model, host, port, comment, serverId), () =>
			{
				PrintersEntity entity = EntityFactory.CreateEntity<PrintersEntity>(connection);
				entity.Name = name ?? string.Empty;
				entity.Model = model ?? string.Empty;
				entity.Host = host ?? string.Empty;
				entity.Port = port ?? string.Empty;
				entity.Comment = comment ?? string.Empty;
				entity.ServerID = serverId;
				bool bExisted;
				return entity.SaveUnique(out bExisted);
			});
		}
	}
}
