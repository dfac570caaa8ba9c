using System;
using System.Globalization;

namespace Seagull.BtSystem.Support
{
    /// <summary>
    /// Small helpers shared by the system programs.
    /// </summary>
    public static class Utils
    {
        public static string LocalMachineName
        {
            get { return Environment.MachineName; }
        }

        /// <summary>
        /// The folder for archives and backups (created when missing), with a trailing separator.
        /// </summary>
        public static void GetArchivePath(out string path)
        {
            path = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "Seagull", "System", "Archives");
            System.IO.Directory.CreateDirectory(path);
            path += System.IO.Path.DirectorySeparatorChar;
        }

        /// <summary>
        /// Database ids are positive; int.MinValue and 0 mean "none".
        /// </summary>
        public static bool IsValidID(int id)
        {
            return id > 0;
        }

        public static bool EqualInvariantCulture(string a, string b, bool bIgnoreCase)
        {
            return string.Compare(a, b, bIgnoreCase, CultureInfo.InvariantCulture) == 0;
        }

        /// <summary>
        /// The plan name shown for a maintenance plan type.
        /// </summary>
        public static string NameFromPlanType(EMaintenanceTypes type)
        {
            switch (type)
            {
                case EMaintenanceTypes.TYPE_BACKUPONLY: return "Backup";
                case EMaintenanceTypes.TYPE_BACKUPPURGE: return "Backup and Purge";
                case EMaintenanceTypes.TYPE_PURGEONLY: return "Purge";
                case EMaintenanceTypes.TYPE_FORCE_PURGE: return "Purge All";
                case EMaintenanceTypes.TYPE_RESTORE: return "Restore";
                default: return string.Empty;
            }
        }

        /// <summary>
        /// The NetBIOS form of a DNS domain name (its first label, upper case); empty stays empty.
        /// </summary>
        public static string ResolveDomainAlias(string domain)
        {
            if (string.IsNullOrEmpty(domain))
                return string.Empty;
            int dot = domain.IndexOf('.');
            return (dot > 0 ? domain.Substring(0, dot) : domain).ToUpperInvariant();
        }

        /// <summary>This computer's DNS domain, and whether it is part of one (else the domain is empty).</summary>
        public static void GetDomain(out string domain, out bool partOfDomain)
        {
            try
            {
                domain = ResolveDomainAlias(System.Net.NetworkInformation.IPGlobalProperties.GetIPGlobalProperties().DomainName) ?? string.Empty;
            }
            catch (System.Net.NetworkInformation.NetworkInformationException)
            {
                domain = string.Empty;
            }
            partOfDomain = domain.Length != 0;
        }

        /// <summary>Writes a stored document to the file, unpacking it when it is GZip compressed.</summary>
        public static void DecompressBlobToFile(byte[] blob, string fileName)
        {
            if (blob.Length > 2 && blob[0] == 0x1F && blob[1] == 0x8B)
            {
                using (System.IO.Stream input = new System.IO.Compression.GZipStream(new System.IO.MemoryStream(blob), System.IO.Compression.CompressionMode.Decompress))
                using (System.IO.FileStream output = System.IO.File.Create(fileName))
                    input.CopyTo(output);
            }
            else
                System.IO.File.WriteAllBytes(fileName, blob);
        }
    }
}
