using System;
using System.ComponentModel;
using System.Configuration;
using System.IO;
using System.Reflection;
using PrintStation.Support;

namespace Seagull.Tests.PrintStation
{
    /// <summary>
    /// The program's AppData with its own settings provider, less the three settings whose types
    /// live in WPF's PresentationFramework (window state, setup tab, browser view), which Mono
    /// lacks; ApplicationSettingsBase would otherwise fail to list the settings.
    /// </summary>
    internal class MonoAppData : AppData
    {
        private SettingsPropertyCollection _properties;
        private SettingsProviderCollection _providers;

        public override SettingsProviderCollection Providers
        {
            get
            {
                if (_providers == null)
                {
                    SettingsProvider provider = new ConfigSettingsProvider();
                    provider.Initialize(null, null);
                    _providers = new SettingsProviderCollection();
                    _providers.Add(provider);
                }
                return _providers;
            }
        }

        public override SettingsPropertyCollection Properties
        {
            get
            {
                if (_properties == null)
                {
                    _properties = new SettingsPropertyCollection();
                    foreach (PropertyInfo info in typeof(AppData).GetProperties(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly))
                    {
                        Type type;
                        try { type = info.PropertyType; }
                        catch (FileNotFoundException) { continue; }
                        SettingsProperty property = new SettingsProperty(info.Name) { PropertyType = type, Provider = Providers["Seagull\\Print Station"] };
                        property.SerializeAs = TypeDescriptor.GetConverter(type).CanConvertFrom(typeof(string)) ? SettingsSerializeAs.String : SettingsSerializeAs.Xml;
                        foreach (Attribute attribute in info.GetCustomAttributes(false))
                        {
                            property.Attributes.Add(attribute.GetType(), attribute);
                            if (attribute is DefaultSettingValueAttribute)
                                property.DefaultValue = ((DefaultSettingValueAttribute)attribute).Value;
                        }
                        _properties.Add(property);
                    }
                }
                return _properties;
            }
        }

        /// <summary>The all-users and this-user settings files, as ConfigSettingsProvider names them.</summary>
        public static string[] SettingsFiles
        {
            get
            {
                return new[]
                {
                    Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), @"Seagull\Print Station\Settings.config"),
                    Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), @"Seagull\Print Station\Settings.config")
                };
            }
        }
    }
}
