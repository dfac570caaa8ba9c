using System;
using System.Configuration;
using System.IO;
using System.Xml.Serialization;
using Seagull.Librarian.Core;

namespace Seagull.BtSystem.Server
{
	/// <summary>
	/// The data service's settings: tuning values from the host's appSettings and the options
	/// document (database, settings, maintenance) kept as XML beside the host.
	/// </summary>
	public static class Properties
	{
		private static XmlDataService m_options;
		private static readonly object m_lock = new object();

		/// <summary>
		/// Path of the options document; "DataServiceOptionsFile" in appSettings, else
		/// DataService.xml beside the host.
		/// </summary>
		public static string OptionsFile
		{
			get
			{
				string file = ConfigurationManager.AppSettings["DataServiceOptionsFile"];
				return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, string.IsNullOrEmpty(file) ? "DataService.xml" : file);
			}
		}

		/// <summary>
		/// The options document, read from OptionsFile on first use (empty when there is none).
		/// </summary>
		public static XmlDataService DataServiceOptions
		{
			get
			{
				lock (m_lock)
				{
					if (m_options == null)
					{
						if (File.Exists(OptionsFile))
						{
							using (FileStream fs = File.OpenRead(OptionsFile))
								m_options = (XmlDataService)new XmlSerializer(typeof(XmlDataService)).Deserialize(fs);
						}
						else
						{
							m_options = new XmlDataService();
						}
						if (m_options.Settings == null)
							m_options.Settings = new Seagull.Librarian.Core.DataServiceSettings();
						if (m_options.Database == null)
							m_options.Database = new DataServiceDatabase();
					}
					return m_options;
				}
			}
			set
			{
				lock (m_lock)
					m_options = value;
			}
		}

		/// <summary>
		/// Writes the options document back to OptionsFile.
		/// </summary>
		public static void SaveDataServiceOptions()
		{
			lock (m_lock)
			{
				using (FileStream fs = File.Create(OptionsFile))
					new XmlSerializer(typeof(XmlDataService)).Serialize(fs, DataServiceOptions);
			}
		}

		/// <summary>
		/// Tuning settings of the service, from the host's appSettings.
		/// </summary>
		public static class DataServiceSettings
		{
			public static int MessageThreadsNumber { get { return Int("MessageThreadsNumber", 1); } }
			public static int BtThreadsNumber { get { return Int("BtThreadsNumber", 2); } }
			public static int PlThreadsNumber { get { return Int("PlThreadsNumber", 1); } }
			public static int SecurityThreadsNumber { get { return Int("SecurityThreadsNumber", 1); } }
			public static bool AllowReprintRequests { get { return Bool("AllowReprintRequests", true); } }
			public static bool EnforceReprintValidation { get { return Bool("EnforceReprintValidation", true); } }
			public static bool PerformancePublish { get { return Bool("PerformancePublish", false); } }
			public static string AutoPreviewType { get { return Str("AutoPreviewType", "png"); } }
			public static string AutoPreviewColors { get { return Str("AutoPreviewColors", "24"); } }
			public static string AutoPreviewDpi { get { return Str("AutoPreviewDpi", "96"); } }
			public static int AutoPreviewBackgroundColor { get { return Int("AutoPreviewBackgroundColor", 0xFFFFFF); } }
			public static string XmlRequestDirectory { get { return Str("XmlRequestDirectory", Path.Combine(Path.GetTempPath(), "DataServiceRequests")); } }

			private static string Str(string key, string defaultValue)
			{
				string value = ConfigurationManager.AppSettings[key];
				return string.IsNullOrEmpty(value) ? defaultValue : value;
			}

			private static int Int(string key, int defaultValue)
			{
				int value;
				return int.TryParse(ConfigurationManager.AppSettings[key], out value) ? value : defaultValue;
			}

			private static bool Bool(string key, bool defaultValue)
			{
				bool value;
				return bool.TryParse(ConfigurationManager.AppSettings[key], out value) ? value : defaultValue;
			}
		}
	}
}
