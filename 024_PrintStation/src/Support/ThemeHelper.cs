/*
 * Loads a named theme's resource dictionary from the assembly that defines the given type,
 * following that assembly's ThemeInfo attribute. With no attribute, or with theme dictionaries
 * kept in the source assembly, it reads themes/<themeName>.xaml from that assembly. An external
 * location adds a .<themeName> suffix to the assembly name, and None makes it return null without
 * loading.
 */
using System;
using System.Windows;
using System.Reflection;
using System.Windows.Markup;
using System.Xml.Serialization;

namespace PrintStation.Support
{
    internal class ThemeHelper
    {
        public static ResourceDictionary LoadThemeDictionary(Type t, string themeName)
        {
            Assembly assembly = t.Assembly;
            AssemblyName assemblyName = assembly.GetName();

            object[] attribs = assembly.GetCustomAttributes(typeof(ThemeInfoAttribute), false);
            if (attribs.Length > 0)
            {
                ThemeInfoAttribute themeInfo = (ThemeInfoAttribute)attribs[0];
                if (themeInfo.ThemeDictionaryLocation == ResourceDictionaryLocation.None)
                {
                    //The assembly doesn't use theme dictionaries, so return
                    //null.
                    return null;
                }

                if (themeInfo.ThemeDictionaryLocation == ResourceDictionaryLocation.ExternalAssembly)
                {
                    assemblyName.Name += "." + themeName;
                }
            }

            // FullName also carries version, culture and key token, so e.g. an assembly Foo with
            // theme Luna and an external location resolves to /Foo.Luna,
            // Version=...;component/themes/Luna.xaml; a loaded root that is not a
            // ResourceDictionary makes the method return null.
            string uriString = "/" + assemblyName.FullName + ";component/themes/" + themeName + ".xaml";
            Uri uri = new Uri(uriString, UriKind.Relative);
            return Application.LoadComponent(uri)as ResourceDictionary;
        }
    }
}
