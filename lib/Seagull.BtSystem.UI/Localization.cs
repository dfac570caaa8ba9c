using System.Globalization;
using Seagull.Framework.Utility;

namespace Seagull.BtSystem.UI
{
    public delegate void DelegateCulture(CultureInfo culture);

    /// <summary>A window or control that can change its language while open.</summary>
    public interface ILocalizable
    {
        void Localize(CultureInfo culture);
    }

    /// <summary>
    /// The suite's shared user preferences: the user interface language (kept in the registry by
    /// CultureSupport) and the events that tell open windows of a language change.
    /// </summary>
    public static class GeneralPreferences
    {
        public static event DelegateCulture BeforeLanguageChanging;
        public static event DelegateCulture LanguageChanging;
        public static event DelegateCulture LanguageChanged;

        /// <summary>True when the history viewer runs as the reprint console.</summary>
        public static bool RunAsReprintConsole { get; set; }

        public static CultureInfo CurrentCulture
        {
            get { return CultureSupport.CurrentCulture; }
        }

        /// <summary>Stores the language and has every listener localize itself to it.</summary>
        public static void ChangeLanguage(CultureInfo culture)
        {
            CultureSupport.SetCultureRegistryValue(culture);
            System.Threading.Thread.CurrentThread.CurrentUICulture = culture;
            if (BeforeLanguageChanging != null) BeforeLanguageChanging(culture);
            if (LanguageChanging != null) LanguageChanging(culture);
            if (LanguageChanged != null) LanguageChanged(culture);
        }
    }
}
