using System;
using Seagull.Librarian.Core;

namespace Seagull.BtSystem.Server
{
	/// <summary>
	/// Remote access to the service's options document (database, settings, maintenance).
	/// </summary>
	public class ServerProperties : MarshalByRefObject, IServerProperties
	{
		public string GetSettings()
		{
			return Serialize(Properties.DataServiceOptions);
		}

		public string GetServiceProperties(bool reserved, int version, object data)
		{
			return GetSettings();
		}

		/// <summary>
		/// Replaces the options, saves them, switches to their database and reloads the
		/// maintenance plans.
		/// </summary>
		public void SetSettings(string xml)
		{
			Properties.DataServiceOptions = XmlDataService.Deserialize(xml);
			Properties.SaveDataServiceOptions();
			// The service works on the database the options name from now on.
			if (Properties.DataServiceOptions.Database != null && Properties.DataServiceOptions.Database.ConnectionString != null
				&& !string.IsNullOrEmpty(Properties.DataServiceOptions.Database.ConnectionString.Value))
				Seagull.BtSystem.DataAccess.DbProviderProperties.Instance.ConnectionString = Properties.DataServiceOptions.Database.ConnectionString.Value;
			DbMaintenanceManager.Instance.RefreshPlans();
		}

		public bool IsRunning
		{
			get { return ServerState.State == ServerState.States.Running; }
		}

		private static string Serialize(XmlDataService options)
		{
			using (System.IO.StringWriter writer = new System.IO.StringWriter())
			{
				new System.Xml.Serialization.XmlSerializer(typeof(XmlDataService)).Serialize(writer, options);
				return writer.ToString();
			}
		}
	}
}
