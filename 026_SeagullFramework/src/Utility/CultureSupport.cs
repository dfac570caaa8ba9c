using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.IO;
using Microsoft.Win32;
using System.Threading;

namespace Seagull.Framework.Utility
{
	/// <summary>
	/// Contains helper methods for implementing culture support.
	/// </summary>
	[SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling",
		Justification = "Justifiable in solution with so many subprojects.")]
	public static class CultureSupport
	{
		#region LanguageSelection
		/// <summary>
		/// Contains information about an installed language.
		/// </summary>
		public class LanguageSelection
		{
			/// <summary>
			/// Initializes a new instance of the <see cref="LanguageSelection"/> class. 
			/// </summary>
			/// <param name="name">The name of the specific culture selection.</param>
			/// <param name="cultureSelector">Identifies the specific culture selection.</param>
			public LanguageSelection(string name, string cultureSelector)
			{
				Name = name;
				CultureSelector = cultureSelector;
			}

			/// <summary>
			/// Gets the name of this specific installed language.
			/// </summary>
			public string Name { get; private set; }

			/// <summary>
			/// Gets the value that selects this language that can be used by <see cref="CultureInfo.CreateSpecificCulture"/> and stored in the Registry.
			/// </summary>
			public string CultureSelector { get; private set; }
		}
		#endregion LanguageSelection

		#region Constants
		private static readonly string SeagullCommonPreferenceRegistryArea =
			@"Software\Seagull Scientific\Common\Preferences";
		#endregion Constants

		#region Fields
		/// <summary>
		/// Filled by the first call to GetInstallLanguagesForResourceFile and then returned as is;
		/// the resource file passed to any later call is not checked again.
		/// </summary>
		private static List<LanguageSelection> _languages;
		#endregion Fields

		#region Methods
		/// <summary>
		/// Gets a list of all installed languages for a given resource file name.
		/// </summary>
		/// <param name="resourceFile">The full path and resource file to check against.</param>
		/// <returns>Returns a list of all installed languages for a given resource file name.</returns>
		public static List<LanguageSelection> GetInstallLanguagesForResourceFile(string resourceFile)
		{
			if (_languages == null)
			{
				// The capacity matches the 23 candidates below, whose order is the order of the
				// returned list.
				_languages = new List<LanguageSelection>(23);
				AddLanguage("Česky", "cs-CZ", resourceFile);
				AddLanguage("Dansk", "da-DK", resourceFile);
				AddLanguage("Deutsch", "de-DE", resourceFile);
				AddLanguage("English", "en-US", resourceFile);
				AddLanguage("Español", "es-ES", resourceFile);
				AddLanguage("Français", "fr-FR", resourceFile);
				AddLanguage("Italiano", "it-IT", resourceFile);
				AddLanguage("Magyar", "hu-HU", resourceFile);
				AddLanguage("Nederlands", "nl-NL", resourceFile);
				AddLanguage("Norsk", "nb-NO", resourceFile);
				AddLanguage("Polski", "pl-PL", resourceFile);
				AddLanguage("Português (Brasil)", "pt-BR", resourceFile);
				AddLanguage("Português (Portugal)", "pt-PT", resourceFile);
				AddLanguage("Suomi", "fi-FI", resourceFile);
				AddLanguage("Svenska", "sv-SE", resourceFile);
				AddLanguage("Türkçe", "tr-TR", resourceFile);
				AddLanguage("Ελληνικά", "el-GR", resourceFile);
				AddLanguage("Русский", "ru-RU", resourceFile);
				AddLanguage("ภาษาไทย", "th-TH", resourceFile);
				AddLanguage("한글", "ko-KR", resourceFile);
				AddLanguage("日本語", "ja-JP", resourceFile);
				AddLanguage("简体中文", "zh-CN", resourceFile);
				AddLanguage("繁體中文", "zh-TW", resourceFile);
			}

			return _languages;
		}

		/// <summary>
		/// Adds the language only when its satellite resource file is found (English needs none)
		/// and Windows has an installed culture with the same two-letter language code.
		/// </summary>
		private static void AddLanguage(string languageName, string languageSelector, string resourceFileName)
		{
			// check to see if the language is supported
			bool isSupported = false;
			bool isWindowsSupported = false;

			// extract two letter ISO code from culture selector file
			string twoLetterISOCode = languageSelector.Substring(0, 2);

			// make adjustments for Windows culture names for Chinese, all 3 character culture names are for specific languages
			string windowsLanguage = languageSelector;
			// The first resource folder tried for Chinese is zh-CHS or zh-CHT rather than the
			// selector; the two-letter fallback "zh" would serve both Chinese entries alike.
			if (languageSelector == "zh-CN")
			{
				windowsLanguage = "zh-CHS";
			}
			else if (languageSelector == "zh-TW")
			{
				windowsLanguage = "zh-CHT";
			}

			// make a good faith effort to see if this culture is supported by the Operating System for CLR form support
			// the .Net Framework only directly supports 26 cultures: http://msdn.microsoft.com/en-us/library/ms788717.aspx
			// but you can create custom cultures for other less widely used cultures
			// in our case BarTender translations lead to use seeing the following:
			// * SQL Server® 2008 or SQL Server® 2008 R2, English and the same subset that the .Net Framework supports, and
			//   you can verify that by finding the Browser-Based Reporting (BBR) translations in C:\Program Files\Microsoft SQL Server\MSRS10.MSSQLSERVER\Reporting Services\ReportServer\bin
			// * Windows XP Professional, English and the same subset that the .Net Framework supports, and
			//   you can verify that by expanding it and examining the Language Group of your Keyboards and Languages, select Details, then Add, then select Add Language
			// * Windows 7 Professional, same as XP but also supporting a wider language subset, and
			//   you can verify that by clicking the Start button, Control Panel, Clock, Language and Region, Format select Additional Settings, then select the Location Tab

			CultureInfo[] allWindowsCultures = CultureInfo.GetCultures(CultureTypes.InstalledWin32Cultures);
            // Only the language part is compared, so any installed culture of that language
            // counts; an installed de-AT is enough for "de-DE".
            foreach (CultureInfo cultureInfo in allWindowsCultures)
			{
				if (cultureInfo.TwoLetterISOLanguageName == twoLetterISOCode)
				{
					isWindowsSupported = true;
					break;
				}
			}

			{
				// English is listed without looking for a satellite file, but still only when
				// Windows reports an English culture.
				if (twoLetterISOCode == "en")
				{
					isSupported = true;			// English sources should work correctly

				}
				else
				{

					// BaseDirectory ends in a separator, so this yields the application folder
					// itself, e.g. "C:\App\" gives "C:\App".
					var resourceDirectoryName = Path.GetDirectoryName(AppDomain.CurrentDomain.BaseDirectory);
					var resourceSubDirectoryName = Path.Combine(resourceDirectoryName, windowsLanguage);
					var resourcePath = Path.Combine(resourceSubDirectoryName, resourceFileName);

					// strict checking
					if (File.Exists(resourcePath))
					{
						isSupported = true;
					}
					else
					{
						// ok if we didn't find it, let's be a little nicer, we can look for it in the two letter ISO code subdirectory
						resourceSubDirectoryName = Path.Combine(resourceDirectoryName, twoLetterISOCode);
						resourcePath = Path.Combine(resourceSubDirectoryName, resourceFileName);

						// good if present
						if (File.Exists(resourcePath))
						{
							isSupported = true;
						}
						else
						{
							// ok keep being a little nicer, in the event of a mismatch it will copy it (Norwegian was nb/nn/no, but may just be no/no)
							string alternateTwoLetterCode = null;
							switch (twoLetterISOCode)
							{
								case "nb":
								case "nn":
									alternateTwoLetterCode = "no";
									break;
							}

							if (!string.IsNullOrEmpty(alternateTwoLetterCode))
							{
								resourceSubDirectoryName = Path.Combine(resourceDirectoryName, alternateTwoLetterCode);
								resourcePath = Path.Combine(resourceSubDirectoryName, resourceFileName);

								if (File.Exists(resourcePath))
								{
									isSupported = true;
								}
							}
						}
					}
				}
			}

			if (isSupported)
			{

				// now if the framework or operating system itself supports this culture
				if (isWindowsSupported)
				{
					_languages.Add(new LanguageSelection(languageName, languageSelector));
				}

			}
		}

		/// <summary>
		/// Updates the CurrentUICulture based on the Registry.
		/// </summary>
		public static void UpdateCurrentUICulture()
		{
			// Any failure here, such as a culture name Windows does not know, leaves the thread's
			// UI culture as it was.
			try
			{
				string cultureName = CurrentCultureName;
				if (cultureName != Thread.CurrentThread.CurrentUICulture.Name)
				{
					Thread.CurrentThread.CurrentUICulture = new CultureInfo(cultureName);
				}
			}
			catch (Exception)
			{
				// never allow exception scenarios to crash application
			}
		}

		/// <summary>
		/// The culture name of the current culture saved in the registry
		/// </summary>
		public static string CurrentCultureName
		{
			get
			{
				// Falls back to the formatting culture, not the UI culture, when the key is
				// missing, the value is not a string or reading fails.
				string cultureName = CultureInfo.CurrentCulture.Name;
				try
				{
					using (RegistryKey key = Registry.LocalMachine.OpenSubKey(SeagullCommonPreferenceRegistryArea))
					{
						if (key != null)
						{
							// A value stored with a non-string type, such as a DWORD, is ignored
							// and the fallback kept.
							object value = key.GetValue("Language", "");
							if (value is string)
							{
								cultureName = value as string;
							}
						}
					}
				}
				catch (Exception)
				{
					// ignore
				}

				return cultureName;
			}
		}

		/// <summary>
		/// Returns the current culture as a culture info (instead of string)
		/// </summary>
		public static CultureInfo CurrentCulture
		{
			get
			{
				try
				{
					string cultureName = CurrentCultureName;
					// An empty stored value counts as unset and gives the thread's current
					// culture.
					if (!string.IsNullOrEmpty(cultureName))
					{
						return new CultureInfo(cultureName);
					}
				}
				catch (Exception)
				{
					// ignore
				}

				return CultureInfo.CurrentCulture;
			}
		}

		/// <summary>
		/// Saves the culture to the registry
		/// </summary>
		/// <param name="cultureSelection">The LanguageSelection to save</param>
		/// <returns>True if successful, false if any exception occurs</returns>
		public static bool SetCultureRegistryValue(LanguageSelection cultureSelection)
		{
			try
			{
				// The key sits under HKEY_LOCAL_MACHINE, so one choice applies to every user; a
				// refused write is caught and reported as false.
				using (RegistryKey key = Registry.LocalMachine.CreateSubKey(SeagullCommonPreferenceRegistryArea))
				{
					if (key != null)
					{
						key.SetValue("Language", cultureSelection.CultureSelector);
						return true;
					}
				}
			}
			catch (Exception)
			{
				// ignore
			}

			return false;
		}

		/// <summary>
		/// Saves the culture to the registry
		/// </summary>
		/// <param name="cultureInfo">The culture info to save</param>
		/// <returns>True if successful, false if any exception occurs</returns>
		public static bool SetCultureRegistryValue(CultureInfo cultureInfo)
		{
			try
			{
				using (RegistryKey key = Registry.LocalMachine.CreateSubKey(SeagullCommonPreferenceRegistryArea))
				{
					if (key != null)
					{
						key.SetValue("Language", cultureInfo.Name);
						return true;
					}
				}
			}
			catch (Exception)
			{
				// ignore
			}

			return false;
		}
		#endregion Methods
	}
}
