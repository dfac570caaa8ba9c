/*
 * Each instance creates a fresh library database on the local server by running the mysql client
 * as root. It grants a fixed user access and builds the library schema through Vault.Create.
 * Dispose drops the database and removes the registry setting, so tests wrap it in using blocks.
 */
using System;
using System.Diagnostics;
using System.Text;
using Seagull.Librarian;
using Seagull.Librarian.Core;

namespace Seagull.Tests.Librarian
{
    /// <summary>
    /// A fresh library database on the local MariaDB, made through root on the socket.
    /// </summary>
    public sealed class LibraryDatabase : IDisposable
    {
        /// <summary>
        /// Counts instances in this process. Together with the process id it makes each database
        /// name distinct, such as librarian_test_4120_3 for the third instance in process 4120.
        /// </summary>
        private static int _count;
        private readonly string _name;

        public LibraryDatabase()
        {
            _name = "librarian_test_" + Process.GetCurrentProcess().Id + "_" + (++_count);
            Mysql("DROP DATABASE IF EXISTS " + _name + "; CREATE DATABASE " + _name + " CHARACTER SET utf8mb4;" +
                  " CREATE USER IF NOT EXISTS 'librarian'@'localhost' IDENTIFIED BY 'librarian';" +
                  " CREATE USER IF NOT EXISTS 'librarian'@'127.0.0.1' IDENTIFIED BY 'librarian';" +
                  " GRANT ALL ON " + _name + ".* TO 'librarian'@'localhost';" +
                  " GRANT ALL ON " + _name + ".* TO 'librarian'@'127.0.0.1';");
            ConnectionString = "Server=127.0.0.1;Database=" + _name + ";User ID=librarian;Password=librarian;Allow User Variables=true";
            // Builds the library's tables in the new database.
            Vault.Create(ConnectionString);
        }

        public string ConnectionString { get; private set; }

        /// <summary>
        /// Names this library in the program's setting, the registry value that new Vault() reads;
        /// Dispose removes it.
        /// </summary>
        public void UseAsSetting()
        {
            using (Microsoft.Win32.RegistryKey key = RegistryUtility.CreateKey(Vault.RegKeyDatabase))
                RegistryUtility.SaveString(key, Vault.RegValueConnectionString, ConnectionString);
        }

        /// <summary>A revision holding the text.</summary>
        public static VaultItem Data(string text)
        {
            VaultItem item = new VaultItem();
            item.FileData = Encoding.UTF8.GetBytes(text);
            return item;
        }

        public static void Mysql(string sql)
        {
            // The SQL goes through the client's -e option, wrapped in double quotes.
            ProcessStartInfo info = new ProcessStartInfo("mysql", "-uroot -e \"" + sql + "\"");
            info.UseShellExecute = false;
            info.RedirectStandardError = true;
            using (Process p = Process.Start(info))
            {
                // Standard error is read to the end before WaitForExit so the child cannot block
                // on a full pipe.
                string error = p.StandardError.ReadToEnd();
                p.WaitForExit();
                // A non-zero exit becomes an exception carrying the client's error text.
                if (p.ExitCode != 0)
                    throw new InvalidOperationException("mysql: " + error);
            }
        }

        public void Dispose()
        {
            Mysql("DROP DATABASE IF EXISTS " + _name + ";");
            // DeleteValue with false ignores a missing value, so Dispose works whether or not
            // UseAsSetting was called.
            using (Microsoft.Win32.RegistryKey key = Seagull.Librarian.Core.RegistryUtility.CreateKey(Vault.RegKeyDatabase)) key.DeleteValue(Vault.RegValueConnectionString, false);
        }
    }
}
