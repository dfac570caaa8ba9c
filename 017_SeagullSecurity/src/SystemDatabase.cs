/*
 * Reads and writes the security settings, stored under one name as UTF-16 XML bytes, through a
 * data service on a single cached connection to the local host. Data-service lookups go through
 * GetISystemData, which throws when no service is available. Most public members catch that
 * exception and return false, null, a minimum date or an error message instead. ConnectTcp must be
 * set before the connection is first used. Configured is cached until Refresh clears it.
 */
using System;
using System.Data;
using System.Text;
using System.Windows.Forms;
using Seagull.BtSystem;
using Seagull.BtSystem.Client;
using Seagull.BtSystem.Support;
using Seagull.BtSystem.Network;
using Seagull.Security.Properties;

namespace Seagull.Security
{
	public static class SystemDatabase
	{
		const string SecuritySettingsName = "Security";
		const string LocalHost = "localhost";
		static bool _connectTcp = false;
		static ServerStatelessConnection _bssConnection;
		/// <summary>
		/// Null means not checked yet, and Refresh resets it to null.
		/// </summary>
		static bool? _configured;

		public static bool Configured
		{
			get
			{
				if (!_configured.HasValue)
				{
					try
					{
						// The call fills _configured through the out argument. An exception is
						// swallowed, so Configured reports false instead of throwing.
						BssConnection.GetConnectionString(out _configured);
					}
					catch
					{
					}
				}

				// This is true only when a value is present and true; null reads as false.
				return _configured.GetValueOrDefault() && _configured.HasValue;
			}
		}

		public static bool HasSettings
		{
			get
			{
				bool hasSettings = false;

				try
				{
					hasSettings = (GetSecurityXmlBytes() != null);
				}
				catch
				{
				}

				return hasSettings;
			}
		}

		static ServerStatelessConnection BssConnection
		{
			get
			{
				if (_bssConnection == null)
				{
					// ConnectTcp is read only here, when the connection is first created, so
					// changing it later does not affect the cached connection.
					ServerStatelessConnection connection = new ServerStatelessConnection(new Peer(LocalHost));

					if (_connectTcp)
						connection.Connect();
					else
						connection.ConnectLocal();

					_bssConnection = connection;
				}

				return _bssConnection;
			}
		}

		public static bool ConnectTcp
		{
			get { return _connectTcp; }
			set { _connectTcp = value; }
		}

		public static SecurityXmlDoc GetSecurityXmlDocument(ref string errMsg)
		{
			SecurityXmlDoc doc = null;

			try
			{
				byte[] bytes = GetSecurityXmlBytes();

				if (bytes != null)
				{
					SecurityXmlDoc tmpDoc = null;
					bool loaded = false;

					try
					{
						tmpDoc = new SecurityXmlDoc();
						// The bytes are decoded as UTF-16, matching SaveSecurityXml. A false
						// result from Load and an exception during Load both produce the
						// bad-format message.
						loaded = tmpDoc.Load(Encoding.Unicode.GetString(bytes));
					}
					catch
					{
					}

					if (loaded)
						doc = tmpDoc;
					else
						errMsg = Resources.DatabaseSettingsBadFormat;
				}
				else
					errMsg = Resources.DatabaseSettingsNotFound;
			}
			catch (Exception exception)
			{
				// A connection failure raised by GetISystemData lands here, and its message
				// becomes errMsg.
				errMsg = exception.Message;
			}
			return doc;
		}

		public static void SaveSecurityXml(string xml)
		{
			ISystemData systemData = GetISystemData();

			if (systemData != null)
			{
				byte[] bytes = Encoding.Unicode.GetBytes(xml);
				systemData.SaveData(SecuritySettingsName, bytes, null);
			}
		}

		public static bool CanConnect(ref string errMsg)
		{
			bool canConnect = false;

			try
			{
				ISystemData systemData = GetISystemData();
				canConnect = systemData.CanConnect(ref errMsg, null);
			}
			catch (Exception exception)
			{
				errMsg = exception.Message;
			}

			return canConnect;
		}

		public static DateTime GetLastWriteTime()
		{
			// A zero-tick DateTime is returned when the service cannot be reached or the read
			// fails.
			DateTime dt = new DateTime(0);

			try
			{
				ISystemData systemData = GetISystemData();

				if (systemData != null)
					dt = systemData.GetLastWriteTime(SecuritySettingsName);
			}
			catch
			{
			}

			return dt;
		}

		public static void Refresh()
		{
			_configured = null;
		}

		public static void LogSecurityEvent(SecurityPermission action, string user, bool overridePrompt, bool signaturePrompt, string promptUser, bool promptResult, bool allowed)
		{
			// Events are sent only when the logging feature is licensed, and any failure is
			// ignored, so logging never interrupts the caller.
			if (Licensing.IsFeatureLicensed(Licensing.SecurityFeature.Logging))
			{
				try
				{
					ISecurityLog logger = BssConnection.GetDataService<ISecurityLog>();
					// The application code is derived from the action by SecurityManager, and both
					// values are sent as integers.
					logger.LogSecurityEvent((int)action, (int)SecurityManager.GetSecurityApplication(action), user, overridePrompt, signaturePrompt, promptUser, promptResult, allowed, null);
				}
				catch
				{
				}
			}
		}

		public static void RunDatabaseSetup(IntPtr parentHandle, string langCode)
		{
			try
			{
				string[] args = { langCode };
				SeagullAppManager.LaunchDatabaseSetup(args);
				// Clearing the cache makes the next read of Configured query the connection again
				// after setup.
				Refresh();
			}
			catch (Exception)
			{
			}
		}
		
		public static void FillTables(ref DataSet dataSet)
		{
			IQuery query = BssConnection.GetDataService<IQuery>();
			query.FillTables(ref dataSet, null); ;
		}

		static byte[] GetSecurityXmlBytes()
		{
			byte[] bytes = null;
			ISystemData systemData = GetISystemData();

			if (systemData != null)
				bytes = systemData.GetData(SecuritySettingsName, null);

			return bytes;
		}

		static ISystemData GetISystemData()
		{
			ISystemData systemData = null;

			try
			{
				systemData = BssConnection.GetDataService<ISystemData>();
			}
			catch
			{
			}

			// Throwing here instead of returning null means that callers without their own catch
			// get the connect-failure message as an exception.
			if (systemData == null)
			{
				//  If Security is configured then we should have
				//  been able to connect.  This may be a temporary
				//  connection failure.
				throw new Exception(Resources.DatabaseBssConnectFail);
			}

			return systemData;
		}
	}
}
