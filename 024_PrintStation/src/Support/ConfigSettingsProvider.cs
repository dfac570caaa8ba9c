using System;
using System.Xml;
using System.Configuration;
using System.IO;
using System.Collections.Specialized;

namespace PrintStation.Support
{
	/// <summary>
	/// Keeps application-scoped settings in one XML file shared by all users and user-scoped
	/// settings in a per-user file. Both files have a single Settings root.
	/// </summary>
	class ConfigSettingsProvider : SettingsProvider
	{
		private const string FileName = "Settings.config";
		private const string RootNode = "Settings";

		private XmlDocument _applicationSettings;
		private XmlDocument _userSettings;
		private string _allUsersAppDataPath;
		private string _thisUserAppDataPath;

		public ConfigSettingsProvider()
		{

			//Local File Path
			_allUsersAppDataPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), ApplicationName + @"\" + FileName);
			_thisUserAppDataPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), ApplicationName + @"\" + FileName);

			_applicationSettings = LoadOrCreateSettingsDocument(_allUsersAppDataPath);
			_userSettings = LoadOrCreateSettingsDocument(_thisUserAppDataPath);
		}

		public override void Initialize(string name, NameValueCollection config)
		{
			// The name supplied by the configuration system is replaced with ApplicationName.
			base.Initialize(this.ApplicationName, config);
		}

		private string _applicationName = @"Seagull\Print Station";
		public override string ApplicationName
		{
			get { return _applicationName; }
			set { _applicationName = value; }
		}

		private XmlDocument LoadOrCreateSettingsDocument(string location)
		{
			XmlDocument doc = new XmlDocument();
			// Clearing the resolver stops the loader from fetching external DTDs or entities.
			doc.XmlResolver = null;
			bool loaded = false;

			try
			{
				if (File.Exists(location))
				{
					doc.Load(location);
					loaded = true;
				}
			}
			catch
			{
			}

			if (!loaded)
			{
				try
				{
					string dirName = Path.GetDirectoryName(location);
					if (!Directory.Exists(dirName))
					{
						Directory.CreateDirectory(dirName);
					}

					XmlDeclaration xmlDeclaration = doc.CreateXmlDeclaration("1.0", "utf-8", string.Empty);
					doc.AppendChild(xmlDeclaration);
					XmlNode root = doc.CreateNode(XmlNodeType.Element, RootNode, "");
					doc.AppendChild(root);
					// If directory creation or saving fails, the empty in-memory document is still
					// returned. Settings then fall back to their defaults and later saves are
					// retried.
					doc.Save(location);
				}
				catch
				{
				}
			}

			return doc;
		}
		public override SettingsPropertyValueCollection GetPropertyValues(SettingsContext context, SettingsPropertyCollection settingsCollection)
		{
			//Set up the property value collection that will contain the data to
			//return to the calling method
			SettingsPropertyValueCollection settingValues = new SettingsPropertyValueCollection();

			//Loop through all of the settings included in the passed in SettingsPropertyCollection
			foreach (SettingsProperty setting in settingsCollection)
			{
				//Create a new property value object to contain the returned data
				SettingsPropertyValue value = new SettingsPropertyValue(setting);
				value.IsDirty = false; //Until something is stored in it
				//get the setting value out of the config file.
				XmlNode node = null;

				//Check the scope of the property.
				//If it is a user setting, get the user level setting value. If not, get the
				//application level setting value.
				if (IsUserSetting(setting))
				{
					// The setting name is used as an XPath step, so it must be a valid XML element
					// name.
					node = _userSettings.SelectSingleNode(RootNode + @"/" + setting.Name);
				}
				else
				{
					node = _applicationSettings.SelectSingleNode(RootNode + @"/" + setting.Name);
				}

				//If the value exists, fill it in from the config file
				if (node != null)
				{
					value.SerializedValue = node.InnerText;
				}
				else
				{
					// The stored text wins over the default even when the text is empty.
					value.SerializedValue = setting.DefaultValue;
				}

				//Add the SettingsPropertyValue to the collection
				settingValues.Add(value);
			}

			return settingValues;
		}

		/// <summary>
		/// Verify if the setting is a user setting, by checking the UserScopedSettingAttribute
		/// and the ApplicationScopedSettingAttribute.
		/// </summary>
		/// <param name="setting"></param>
		/// <returns></returns>
		
		private bool IsUserSetting(SettingsProperty setting)
		{
			// Each setting must carry exactly one scope attribute. Having both, or neither, throws
			// ConfigurationErrorsException.
			bool isUserSetting = setting.Attributes[typeof(UserScopedSettingAttribute)] is UserScopedSettingAttribute;
			bool isApplicationSetting = setting.Attributes[typeof(ApplicationScopedSettingAttribute)] is ApplicationScopedSettingAttribute;

			if (isUserSetting)
			{
				if (isApplicationSetting)
				{
					throw new ConfigurationErrorsException("Both Scope Attributes");
				}
			}

			if (!isUserSetting && !isApplicationSetting)
			{
				throw new ConfigurationErrorsException("No Scope Attributes");
			}

			return isUserSetting;
		}

		public override void SetPropertyValues(SettingsContext context, SettingsPropertyValueCollection settingsCollection)
		{
			bool userSettingChanged = false;
			bool applicationSettingChanged = false;

			//The XmlDocument that is looked at is determined by the
			//scope of the setting
			XmlDocument currentXmlSettingsDoc = null;

			//Iterate through the settings to be stored
			//NOTE: You must iterate the through settings collection recieved rather
			//than iterating the ProperValues collection because if you iterate the ProperValues
			//property it causes a bug with the isDirty flag. The IsDirty flag apparently only
			//gets reset the first time it is accessed. If the IsDirty flag is checked more than
			//once for an item and that item has changed, the value will be blank next time.
			foreach (SettingsPropertyValue propertyValue in settingsCollection)
			{
				if (propertyValue.IsDirty)
				{
					XmlNode node = null;

					//Determine if it is an application or user setting to get the
					//Correct location
					if (IsUserSetting(propertyValue.Property))
					{
						currentXmlSettingsDoc = _userSettings;
						userSettingChanged = true;
					}
					else
					{
						currentXmlSettingsDoc = _applicationSettings;
						applicationSettingChanged = true;
					}

					//Get the setting value from the config file.
					node = currentXmlSettingsDoc.SelectSingleNode(RootNode + @"/" + propertyValue.Name);
					if (node == null)
					{
						node = currentXmlSettingsDoc.CreateElement(propertyValue.Name);
						// Assumes the Settings root exists, which LoadOrCreateSettingsDocument
						// ensures for new or reset files.
						currentXmlSettingsDoc.SelectSingleNode(RootNode).AppendChild(node);

					}
					// Throws NullReferenceException if a dirty value serializes to null.
					node.InnerText = propertyValue.SerializedValue.ToString();

				}
			}

			//Save the files if a value was changed
			try
			{
				if (userSettingChanged)
				{
					_userSettings.Save(_thisUserAppDataPath);
				}
			}
			catch
			{
			}

			try
			{
				if (applicationSettingChanged)
				{
					_applicationSettings.Save(_allUsersAppDataPath);
				}
			}
			catch
			{
			}
		}
	}
}
