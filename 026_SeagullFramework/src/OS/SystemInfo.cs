/*
 * Builds a readable description of the running Windows version from a caption, an architecture and
 * a service pack. The constructor first fills those three values from the WMI
 * Win32_OperatingSystem class. When WMI gives no caption it falls back to Environment.OSVersion
 * and the registry. It then builds Description from them, so all four values are fixed once the
 * object exists. Instance creates one shared object on first access, but the public constructor
 * can still create others, and each repeats the queries.
 */
using System;
using System.Text.RegularExpressions;
using Microsoft.Win32;
using System.Management;

namespace Seagull.Framework.OS
{
    public class SystemInfo
    {
        private static SystemInfo _instance = null; // Singleton instance.

        private string _osDescription = string.Empty;
        private string _osCaption = string.Empty;
        private string _osServicePack = string.Empty;
        private string _osArchitecture = string.Empty;

        public SystemInfo()
        {
            // GetOSInfo must run first because GetOSDescription only reads Caption, Architecture
            // and ServicePack.
            GetOSInfo();
            this.Description = GetOSDescription();
        }

        public static SystemInfo Instance
        {
            get
            {
                // Created on first read and reused after that, so the WMI query runs once for all
                // Instance callers.
                if (_instance == null)
                    _instance = new SystemInfo();
                return _instance;
            }
        }

        public string Description
        {
            get { return _osDescription; }
            private set { _osDescription = value; }
        }

        public string Caption
        {
            get { return _osCaption; }
            private set { _osCaption = value; }
        }

        public string ServicePack
        {
            get { return _osServicePack; }
            private set { _osServicePack = value; }
        }

        public string Architecture
        {
            get { return _osArchitecture; }
            private set { _osArchitecture = value; }
        }

        private void GetOSInfo()
        {
            ManagementObjectSearcher searcher = new ManagementObjectSearcher("SELECT * FROM  Win32_OperatingSystem");

            try
            {
                // The outer catch swallows every exception in this loop, including WMI failures;
                // an empty Caption afterwards triggers the legacy fallback below.
                foreach (ManagementObject os in searcher.Get()) // Return values from WMI.
                {
                    object objOsCaption = os.GetPropertyValue("Caption");
                    if (objOsCaption != null)
                    {
                        string text = objOsCaption.ToString();
                        // The trademark marks are removed before the regex, which then drops every
                        // character other than letters, digits and spaces; for example "Microsoft®
                        // Windows Server® 2008 Standard" becomes "Microsoft Windows Server 2008
                        // Standard".
                        text = text.Replace("®", "");
                        text = text.Replace("(R)", "");
                        string textClean = Regex.Replace(text, "[^A-Za-z0-9 ]", "");
                        // Substring(9) removes the nine letters of "Microsoft" and Trim drops the
                        // leading space, so the example above gives "Windows Server 2008
                        // Standard".
                        if (textClean.StartsWith("Microsoft"))
                            textClean = textClean.Substring(9);
                        Caption = textClean.Trim();

                        // Only try to get Service Pack and Architecture if we have been able to determine the Microsoft OS Caption.
                        if (!String.IsNullOrEmpty(Caption))
                        { 
                            object objOsServicePack = null;
                            try
                            {
                                objOsServicePack = os.GetPropertyValue("ServicePackMajorVersion");
                                // A major version of "0" means WMI reports no service pack, so the
                                // legacy string is tried instead. It yields empty when
                                // Environment.OSVersion reports none either.
                                if (objOsServicePack != null && objOsServicePack.ToString() != "0")
                                    ServicePack = objOsServicePack.ToString();
                                else
                                    ServicePack = GetOSServicePackLegacy();
                            }
                            catch (Exception)
                            {
                                ServicePack = GetOSServicePackLegacy();
                            }
                        }

                        object objOsArchitecture = null;
                        try
                        {
                            objOsArchitecture = os.GetPropertyValue("OSArchitecture");
                            if (objOsArchitecture != null)
                            {
                                string architecture = objOsArchitecture.ToString();
                                Architecture = architecture;
                                // Text such as "64-bit" is shortened to x86 or x64; any other text
                                // stays as assigned on the line above.
                                if (architecture.Contains("32"))
                                    Architecture = "x86";
                                if (architecture.Contains("64"))
                                    Architecture = "x64";
                            }
                        }
                        catch (Exception)
                        {
                            Architecture = GetOSArchitectureLegacy();
                        }
                    }
                }
            }
            catch (Exception) {}

            // If we couldn't find an OS Caption, use the legacy method instead (pre-Windows Vista).
            if (String.IsNullOrEmpty(Caption))
            {
                // Runs when WMI failed or returned no caption; all three values are replaced so
                // they come from the same legacy sources.
                Caption = GetOSCaptionLegacy();
                ServicePack = GetOSServicePackLegacy();
                Architecture = GetOSArchitectureLegacy();
            }
        }

        /// <summary>
        /// Gets a basic Caption value using the OperatingSystemClass.
        /// </summary>
        /// <returns>Windows Operating System caption value.</returns>
        private string GetOSCaptionLegacy()
        {
            // Maps the NT major and minor version to a name, e.g. 5.1 gives "Windows XP" and 6.1
            // gives "Windows 7". Any other major version, or a non-NT platform, returns just
            // "Windows " with its trailing space.
            OperatingSystem os = Environment.OSVersion;
            Version vs = os.Version;

            string operatingSystem = "Windows ";

            if (os.Platform == PlatformID.Win32NT)
            {
                switch (vs.Major)
                {
                    case 3:
                        operatingSystem += "NT 3.51";
                        break;
                    case 4:
                        operatingSystem += "NT 4.0";
                        break;
                    case 5: // Windows 2000 / XP
                        if (vs.Minor == 0)
                            operatingSystem += "2000";
                        else
                            operatingSystem += "XP";
                        break;
                    case 6: // Vista / 7
                        if (vs.Minor == 0)
                            operatingSystem += "Vista";
                        else
                            operatingSystem += "7";
                        break;
                }
            }
            return operatingSystem;
        }

        /// <summary>
        /// Gets a pretty description of the currently running Operating System.
        /// </summary>
        /// <returns>Windows Operating System description.</returns>
        private string GetOSDescription()
        {
            // For example, Caption "Windows 7 Professional", Architecture "x64" and ServicePack
            // "1" give "Windows 7 Professional [x64], SP1"; empty parts are left out.
            string osDescription = Caption;

            if (!String.IsNullOrEmpty(Architecture))
                osDescription += String.Format(" [{0}]", Architecture);

            if (!String.IsNullOrEmpty(ServicePack))
            {
                osDescription += ", SP";
                osDescription += ServicePack;
            }

            return osDescription;
        }

        /// <summary>
        /// Gets the current service pack value (pre-Windows Vista).
        /// </summary>
        /// <returns>Windows service pack value.</returns>
        private string GetOSServicePackLegacy()
        {
            string osServicePack = Environment.OSVersion.ServicePack;
            // A single space counts as no service pack, like null or empty.
            if (!String.IsNullOrEmpty(osServicePack) && osServicePack.ToString() != " ")
                return osServicePack;
            return String.Empty;
        }

        /// <summary>
        /// Gets the processor architecture of the Windows OS (pre-Windows Vista).
        /// </summary>
        /// <returns>Windows Operating System processor architecture value.</returns>
        private string GetOSArchitectureLegacy()
        {
            RegistryKey environmentKey =
                Registry.LocalMachine.OpenSubKey(@"SYSTEM\CurrentControlSet\Control\Session Manager\Environment");
            string environmentEntry =
                (string)environmentKey.GetValue("PROCESSOR_ARCHITECTURE");
            // "86" is tested first; AMD64 or IA64 then give x64, and anything else gives an empty
            // string.
            if (environmentEntry.Contains("86"))
                return "x86";
            else if (environmentEntry.Contains("64"))
                return "x64";
            return String.Empty;
        }
    }
}
