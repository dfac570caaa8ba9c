using System;
using System.Globalization;
using System.Resources;
using System.Windows;
using Microsoft.Win32;
using Seagull.Framework.Localization;
using Seagull.Framework.Utility;

namespace PrintStation.Support
{
	/// <summary>
	/// This is deprecated. Use localization library.
	/// </summary>
	public class Localize
	{
		/// <summary>
		/// Parallel arrays: an index here matches the same index in SeagullCultures and in both
		/// language-name arrays. Adding, removing or reordering an entry in one array without the
		/// others mismatches every later entry. These entries are neutral cultures created from
		/// numeric culture identifiers, and 127 is the invariant culture.
		/// </summary>
		private static readonly CultureInfo[] SeagullBaseCultures = {
                 new CultureInfo(5),         // Czech
                 new CultureInfo(6),         // Danish
                 new CultureInfo(7),         // German
                 new CultureInfo(127),       // Invariant Language (Invariant Country)
                 new CultureInfo(10),        // Spanish
                 new CultureInfo(12),        // French
                 new CultureInfo(16),        // Italian
                 new CultureInfo(14),        // Hungarian
                 new CultureInfo(19),        // Dutch
                 new CultureInfo(20),        // Norwegian
                 new CultureInfo(21),        // Polish
                 new CultureInfo(22),        // Portuguese
                 new CultureInfo(1046),      // Portuguese (Brazil)
                 new CultureInfo(11),        // Finnish(Finland)
                 new CultureInfo(29),        // Swedish
                 new CultureInfo(31),        // Turkish (Turkey)
                 new CultureInfo(8),         // Greek
                 new CultureInfo(25),        // Russian
                 new CultureInfo(30),        // Thai
                 new CultureInfo(18),        // Korean
                 new CultureInfo(4),         // Chinese (Simplified)
                 new CultureInfo(31748),     // Chinese (Traditional)
                 new CultureInfo(17) };      // Japanese

		/// <summary>
		/// Specific cultures for the same positions. Entry 3 is invariant and is paired with the
		/// name English.
		/// </summary>
		private static readonly CultureInfo[] SeagullCultures = {
                 new CultureInfo(1029),      // Czech
                 new CultureInfo(1030),      // Danish
                 new CultureInfo(1031),      // German
                 new CultureInfo(127),       // Invariant Language
                 new CultureInfo(3082),      // Spanish
                 new CultureInfo(1036),      // French
                 new CultureInfo(1040),      // Standard Italian
                 new CultureInfo(1038),      // Hungarian
                 new CultureInfo(1043),      // Dutch
                 new CultureInfo(1044),      // Norwegian
                 new CultureInfo(1045),      // Polish
                 new CultureInfo(2070),      // Standard Portuguese
                 new CultureInfo(1046),      // Brazilian Portuguese
                 new CultureInfo(1035),      // Finnish(Finland)
                 new CultureInfo(1053),      // Swedish
                 new CultureInfo(1055),      // Turkish (Turkey)
                 new CultureInfo(1032),      // Modern Greek
                 new CultureInfo(1049),      // Russian
                 new CultureInfo(1054),      // Thai
                 new CultureInfo(1042),      // Korean
                 new CultureInfo(2052),      // Chinese (Simplified)
                 new CultureInfo(1028),      // Chinese (Traditional)
                 new CultureInfo(1041) };    // Japanese

		// Begin deprecated code
		private static readonly string[] SeagullLegacyLanguageNames = { "Czech", 
			"Danish", 
			"German", 
			"English", 
			"Spanish", 
			"French", 
			"Italian", 
			"Hungarian", 
			"Dutch", 
			"Norwegian", 
			"Polish", 
			"Standard Portuguese", 
			"Portuguese", 
			"Finnish", 
			"Swedish", 
			"Turkish", 
			"Greek", 
			"Russian", 
			"Thai", 
			"Korean", 
			"Chinese Simplified", 
			"Chinese Traditional", 
			"Japan" };
		// End Deprecated code.

		private static readonly string[] SeagullLanguageNames = { "Česky", 
			"Dansk", 
			"Deutsch", 
			"English", 
			"Español", 
			"Français", 
			"Italiano", 
			"Magyar", 
			"Nederlands", 
			"Norsk", 
			"Polski", 
			"Português (Portugal)", 
			"Português (Brasil)", 
			"Suomi", 
			"Svenska", 
			"Türkçe", 
			"Ελληνικά", 
			"Русский", 
			"ภาษาไทย", 
			"한글", 
			"简体中文", 
			"繁體中文", 
			"日本語" };

		/// <summary>
		/// This initializer is replaced by the static constructor, which loads the resources from
		/// the localization dictionary.
		/// </summary>
		private static ResourceManager m_manager = new ResourceManager(typeof(App));

		/// <summary>
		/// Captured once, when the class is first used.
		/// </summary>
		private static System.Globalization.CultureInfo m_defaultCulture = CultureSupport.CurrentCulture;
		private static bool m_usingDefaultCulture = false;
		public static string RegistryLanguagePath
		{
			get
			{
				// Relative registry subkey. The hive it lives under is chosen by the caller.
				return "Software\\Seagull Scientific\\Common\\Preferences";
			}
		}

		public static string RegistryInstallerLanguagePath
		{
			get
			{
				return "Software\\Seagull Scientific\\BarTender\\General";
			}
		}

		public static bool UsingDefaultCulture
		{
			get
			{
				return m_usingDefaultCulture;
			}
		}

		static Localize()
		{
			m_manager = LocalizeDictionary.Instance.GetResourceManager("PrintStation.Resources", "StringTable");
		}

		/// <summary>
		/// 		Gets the specified string using the current culture.
		/// </summary> 
		/// <param name="stringName" type="string">string resource to retrieve</param> 
		/// <returns> Localized string that corresponds to the String resource.
		/// </returns> 
		public static string GetString(string stringName)
		{
			// Looks up the same base name and table as the static constructor, but goes through
			// the localization library rather than m_manager.
			return LocalizedObjectOperation.GetString("PrintStation.Resources", "StringTable", stringName);
		}

	}
}
