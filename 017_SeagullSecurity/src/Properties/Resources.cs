/*
 * Gives typed access to the assembly's string resources and to fixed-size bitmaps. Each string
 * property looks up its own name through one lazily created ResourceManager, using the Culture set
 * here. Each bitmap property builds a new Bitmap on every call.
 */
namespace Seagull.Security.Properties
{
    using System.Drawing;
    using System.Globalization;
    using System.Resources;

    /// <summary>
    /// Strings of Resources.resx. The message and button images have no artwork here, so each is
    /// a blank placeholder of its size.
    /// </summary>
    internal class Resources
    {
        /// <summary>
        /// Null until the first lookup.
        /// </summary>
        static ResourceManager resourceMan;

        internal static ResourceManager ResourceManager
        {
            get
            {
                // Created on first use, tied to this assembly's embedded resource named
                // Seagull.Security.Properties.Resources.
                if (resourceMan == null)
                    resourceMan = new ResourceManager("Seagull.Security.Properties.Resources", typeof(Resources).Assembly);
                return resourceMan;
            }
        }

        /// <summary>
        /// Left null, the ResourceManager uses the current UI culture.
        /// </summary>
        internal static CultureInfo Culture { get; set; }

        static string Get(string name)
        {
            // Returns null when no resource has the name, and the caller gets that null.
            return ResourceManager.GetString(name, Culture);
        }

        /// <summary>
        /// A new Bitmap is made on every read, so each caller owns and disposes its own copy.
        /// </summary>
        internal static Bitmap error_hires { get { return new Bitmap(32, 32); } }
        internal static Bitmap Information_hires { get { return new Bitmap(32, 32); } }
        internal static Bitmap Question_hires { get { return new Bitmap(32, 32); } }
        internal static Bitmap Warning_hires { get { return new Bitmap(32, 32); } }
        internal static Bitmap CopyButton { get { return new Bitmap(16, 16); } }
        /// <summary>
        /// Each string property passes its own name as the resource key, so renaming a property
        /// also means renaming the resource.
        /// </summary>
        internal static string Abort_Hotkeyed { get { return Get("Abort_Hotkeyed"); } }
        internal static string Cancel { get { return Get("Cancel"); } }
        internal static string ChangeFileState { get { return Get("ChangeFileState"); } }
        internal static string Credentials_Error { get { return Get("Credentials_Error"); } }
        internal static string DatabaseBssConnectFail { get { return Get("DatabaseBssConnectFail"); } }
        internal static string DatabaseSettingsBadFormat { get { return Get("DatabaseSettingsBadFormat"); } }
        internal static string DatabaseSettingsNotFound { get { return Get("DatabaseSettingsNotFound"); } }
        internal static string Ignore_Hotkeyed { get { return Get("Ignore_Hotkeyed"); } }
        internal static string No_Hotkeyed { get { return Get("No_Hotkeyed"); } }
        internal static string OK { get { return Get("OK"); } }
        internal static string Retry_Hotkeyed { get { return Get("Retry_Hotkeyed"); } }
        internal static string Validation_error { get { return Get("Validation_error"); } }
        internal static string Yes_Hotkeyed { get { return Get("Yes_Hotkeyed"); } }
        internal static string DelayMessage { get { return Get("DelayMessage"); } }
        internal static string DelayTitle { get { return Get("DelayTitle"); } }
        internal static string DigitalSignature_Title { get { return Get("DigitalSignature_Title"); } }
        internal static string DigitalSignature_Caption { get { return Get("DigitalSignature_Caption"); } }
        internal static string DigitalSignatureReadonly_Title { get { return Get("DigitalSignatureReadonly_Title"); } }
        internal static string DigitalSignatureReadonly_Caption { get { return Get("DigitalSignatureReadonly_Caption"); } }
        internal static string DigitalSignatureRequired_MultipleActions { get { return Get("DigitalSignatureRequired_MultipleActions"); } }
        internal static string LoggingOverride_Title { get { return Get("LoggingOverride_Title"); } }
        internal static string LoggingOverride_Caption { get { return Get("LoggingOverride_Caption"); } }
        internal static string LoggingOverrideDigitalSig_Title { get { return Get("LoggingOverrideDigitalSig_Title"); } }
        internal static string LoggingOverrideDigitalSig_Caption { get { return Get("LoggingOverrideDigitalSig_Caption"); } }
        internal static string LoggingOverrideDigitalSig_MultipleActions_Caption { get { return Get("LoggingOverrideDigitalSig_MultipleActions_Caption"); } }
    }
}
