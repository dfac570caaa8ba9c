/*
 * Gathers Windows helpers: formatting byte counts for display, reading the current account's names
 * through secur32 with a directory fallback for the display name, opening a file through the
 * shell, and naming and clearing a Librarian folder under the temp path. The name helpers return
 * empty strings rather than throwing when the system call fails.
 */
using System;
using System.DirectoryServices;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using Seagull.Framework.Utility;

namespace Seagull.Librarian.Core
{
	public static class Utility
	{
		[DllImport("secur32.dll", CharSet = CharSet.Auto)]
		static extern int GetUserNameEx(int nameFormat, StringBuilder userName, ref uint userNameSize);

		[DllImport("shell32.dll")]
		static extern IntPtr ShellExecute(IntPtr hwnd, string lpOperation, string lpFile, string lpParameters, string lpDirectory, ShowCommands nShowCmd);

		/// <summary>
		/// The limits are strict, so exactly 1024 bytes falls through to the resource-formatted
		/// byte text, while 1536 bytes divides by 1024 to give "1.50 KB".
		/// </summary>
		public static string ToHumanReadableBytes(long bytes)
		{
			double KB = 1024;
			double MB = 1024 * KB;
			double GB = 1024 * MB;

			if (bytes > GB)
			{
				double size = bytes / GB;
				return size.ToString("0.00 GB");
			}
			if (bytes > MB)
			{
				double size = bytes / MB;
				return size.ToString("0.00 MB");
			}
			if (bytes > KB)
			{
				double size = bytes / KB;
				return size.ToString("0.00 KB");
			}
			
			return string.Format(Properties.Resources.Bytes, bytes.ToString());
		}

		public static string GetDomainUserName()
		{
			// nSize starts as the buffer capacity, and a nonzero result means the name was written
			// into the builder.
			StringBuilder sb = new StringBuilder(1024);
			uint nSize = (uint)sb.Capacity;
			// 2 = NameSamCompatible
			if (0 != GetUserNameEx(2, sb, ref nSize))
			{
				return sb.ToString();
			}
			else
			{
				return string.Empty;
			}
		}

		public static string GetUserName()
		{
			// 2 = NameSamCompatible
			StringBuilder sb = new StringBuilder(1024);
			uint nSize = (uint)sb.Capacity;
			if (0 != GetUserNameEx(2, sb, ref nSize))
			{
				string[] acctName = sb.ToString().Split('\\');
				if (acctName.Length == 2)
				{
					return acctName[1];
				}
				else
				{
					return string.Empty;
				}
			}
			else
			{
				return string.Empty;
			}
		}

		public static string GetDisplayName()
		{
			StringBuilder sb = new StringBuilder(1024);
			uint nSize = (uint)sb.Capacity;
			// 3 = NameDisplay
			if (0 != GetUserNameEx(3, sb, ref nSize))
			{
				return sb.ToString();
			}

			// Workgroup computer... we can still try:
			DirectoryEntry cEntry = new DirectoryEntry("WinNT://" + Environment.MachineName + ",computer");
            
			// This is the fallback when GetUserNameEx fails. It walks the local machine's accounts
			// through the WinNT provider, compares each name to Environment.UserName with
			// StringUtility.EqualInvariantCultureIgnoreCase, and returns the first match's
			// FullName. It returns an empty string if no account matches or if no match has a
			// FullName.
			foreach (DirectoryEntry eEntry in cEntry.Children)
			{
				if (StringUtility.EqualInvariantCultureIgnoreCase(eEntry.Name, Environment.UserName))
				{
					if (eEntry.Properties.Contains("FullName"))
					{
						string displayName = eEntry.Properties["FullName"].Value.ToString();

						return displayName;
					}

				}
			}

			return string.Empty;
		}

		public static string GetUserPrincipalName()
		{
			// 8 = NameUserPrincipal
			StringBuilder sb = new StringBuilder(1024);
			uint nSize = (uint)sb.Capacity;
			if (0 != GetUserNameEx(8, sb, ref nSize))
			{
				return sb.ToString();
			}
			else
			{
				return string.Empty;
			}
		}

		public static bool OpenFile(string filePath, string Parameters)
		{
            bool fileOpened = false;
            System.IntPtr retVal = ShellExecute(System.IntPtr.Zero, "open", filePath, Parameters, string.Empty, ShowCommands.SW_SHOWNORMAL);
			// ShellExecute reports success with a value greater than 32, and smaller values are
			// error codes.
			if (retVal.ToInt32() > 32)
			{
				fileOpened = true;
			}
            return fileOpened;
		}

        private static string TemporaryOpenFilesDirectory
        {
            get
            {
                return Path.GetTempPath() + "Librarian" + Path.DirectorySeparatorChar;
            }
        }

        /// <summary>
        /// For example, "Report.docx" becomes Report_qzka.docx inside the Librarian temp folder.
        /// The folder itself is not created here.
        /// </summary>
        public static string CreateTempOpenFileName(string librarianName)
        {
            string justName = Path.GetFileNameWithoutExtension(librarianName);
            string extension = Path.GetExtension(librarianName);

            return TemporaryOpenFilesDirectory + justName + "_" + RandomString(4, true) + extension;
        }

        /// <summary>
        /// Deletes the whole temp folder recursively, including every file named through
        /// CreateTempOpenFileName.
        /// </summary>
        public static void CleanUpTempOpenFiles()
        {
            if (Directory.Exists(TemporaryOpenFilesDirectory))
            {
                Directory.Delete(TemporaryOpenFilesDirectory, true);
            }
        }
        
        private static string RandomString(int size, bool lowerCase)
        {
            StringBuilder builder = new StringBuilder();
            Random random = new Random();
            char ch;
            for (int i = 0; i < size; i++)
            {
                // 26 * NextDouble() + 65 floors to a value from 65 to 90, the codes for 'A' to
                // 'Z', and lowercase is applied afterwards when requested.
                ch = Convert.ToChar(Convert.ToInt32(Math.Floor(26 * random.NextDouble() + 65)));

                builder.Append(ch);
            }

            if (lowerCase)
                return builder.ToString().ToLowerInvariant();

            return builder.ToString();
        }

        /// <summary>
        /// These are the values passed as ShellExecute's show-command argument, and aliases such as
        /// SW_NORMAL and SW_SHOWNORMAL share a value.
        /// </summary>
        enum ShowCommands
        {
            SW_HIDE = 0,
            SW_SHOWNORMAL = 1,
            SW_NORMAL = 1,
            SW_SHOWMINIMIZED = 2,
            SW_SHOWMAXIMIZED = 3,
            SW_MAXIMIZE = 3,
            SW_SHOWNOACTIVATE = 4,
            SW_SHOW = 5,
            SW_MINIMIZE = 6,
            SW_SHOWMINNOACTIVE = 7,
            SW_SHOWNA = 8,
            SW_RESTORE = 9,
            SW_SHOWDEFAULT = 10,
            SW_FORCEMINIMIZE = 11,
            SW_MAX = 11
        }
	}
}
