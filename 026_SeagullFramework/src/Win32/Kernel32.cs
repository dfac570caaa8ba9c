/*
 * Declares kernel32 and ntdll entry points for handles, file mappings and process termination, and
 * builds a process-tree kill on top of them. TerminateProcessTree takes one snapshot of all
 * processes and finds each child of the target by reading its parent id with
 * NtQueryInformationProcess. It kills that child's own descendants recursively, then terminates
 * the target itself with exit code -1.
 */
using System;
using System.Runtime.InteropServices;
using System.Security;

namespace Seagull.Framework.Win32
{
    /// <summary>
    /// Kernel32 Native module wrapper.
    /// </summary>
    [SuppressUnmanagedCodeSecurity]
    public sealed class Kernel32
    {
        // Public Constants.
        public const int INVALID_HANDLE_VALUE = -1;

        // Public Enums.
        public enum FileProtection : uint
        {
            PAGE_EXECUTE_READ = 0x20,
            PAGE_EXECUTE_READWRITE = 0x40,
            PAGE_EXECUTE_WRITECOPY = 0x80,
            PAGE_READONLY = 0x02,
            PAGE_READWRITE = 0x04,
            PAGE_WRITECOPY = 0x08,
            SEC_COMMIT = 0x8000000,
            SEC_IMAGE = 0x1000000,
            SEC_IMAGE_NO_EXECUTE = 0x11000000,
            SEC_LARGE_PAGES = 0x80000000,
            SEC_NOCACHE = 0x10000000,
            SEC_RESERVE = 0x4000000,
            SEC_WRITECOMBINE = 0x40000000
        }

        public enum FileMappingRights : uint
        {
            STANDARD_RIGHTS_REQUIRED = 0xF0000,
            SECTION_QUERY = 0x0001,
            SECTION_MAP_WRITE = 0x0002,
            SECTION_MAP_READ = 0x0004,
            SECTION_MAP_EXECUTE = 0x0008,
            SECTION_EXTEND_SIZE = 0x0010,
            SECTION_MAP_EXECUTE_EXPLICIT = 0x20,
            /// <summary>
            /// Evaluates to 0xF001F: the standard rights 0xF0000 plus the five section bits 0x1,
            /// 0x2, 0x4, 0x8 and 0x10. The FILE_MAP_ names below are aliases for these bits.
            /// </summary>
            SECTION_ALL_ACCESS = STANDARD_RIGHTS_REQUIRED | SECTION_QUERY | SECTION_MAP_WRITE | SECTION_MAP_READ | SECTION_MAP_EXECUTE | SECTION_EXTEND_SIZE,
            FILE_MAP_COPY = SECTION_QUERY,
            FILE_MAP_WRITE = SECTION_MAP_WRITE,
            FILE_MAP_READ = SECTION_MAP_READ,
            FILE_MAP_EXECUTE = SECTION_MAP_EXECUTE_EXPLICIT,
            FILE_MAP_ALL_ACCESS = SECTION_ALL_ACCESS
        }
        
        // Methods.
		
		[DllImport("ntdll.dll", SetLastError = false)]
		private static extern int NtQueryInformationProcess(
			IntPtr hProcess, 
			int processInformationClass, 
			ref PROCESS_BASIC_INFORMATION processBasicInformation,
			uint processInformationLength,
			out uint returnLength);
		
        [DllImport("kernel32.dll", SetLastError = true)]
        public static extern uint GetLastError();

        [DllImport("kernel32.dll", SetLastError = true)]
        public static extern bool CloseHandle(
            IntPtr hHandle);

        [DllImport("kernel32.dll", SetLastError = true)]
        public static extern IntPtr CreateFileMapping(
            IntPtr hFile,
            IntPtr lpAttributes,
            FileProtection flProtect,
            uint dwMaximumSizeHigh,
            uint dwMaximumSizeLow,
            string lpName
            );

        [DllImport("kernel32.dll", SetLastError = true)]
        public static extern IntPtr OpenFileMapping(
            FileMappingRights dwDesiredAccess,
            bool bInheritHandle,
            string lpName
            );

        [DllImport("kernel32.dll", SetLastError = true)]
        public static extern IntPtr MapViewOfFile(
            IntPtr hFileMappingObject,
            FileMappingRights dwDesiredAccess,
            uint dwFileOffsetHigh,
            uint dwFileOffsetLow,
            uint dwNumberOfBytesToMap
            );

        [DllImport("Kernel32.dll")]
        public static extern bool UnmapViewOfFile(
            IntPtr lpBaseAddress
            );
		
		[DllImport("kernel32.dll")]
		private static extern bool TerminateProcess(uint hProcess, int exitCode);

        public static void TerminateProcessTree(IntPtr hProcess, uint processId)
		{
			// A zero handle or a process id of 0 makes the call do nothing.
			if (hProcess != IntPtr.Zero && processId != 0)
			{
				// The whole recursion shares this one snapshot, so processes started after this
				// point are not visited.
				System.Diagnostics.Process[] processes = System.Diagnostics.Process.GetProcesses();
				
				TerminateProcessTree(hProcess, processId, processes, -1);				
			}            
		}
		
		private static void TerminateProcessTree(IntPtr hProcess, uint processId, System.Diagnostics.Process[] processes, int exitCode)
		{		
			PROCESS_BASIC_INFORMATION pbi;
			uint dummy;

			foreach (System.Diagnostics.Process p in processes)
			{
				// Reset for each process so that a failed query leaves zeros rather than the
				// previous process's parent id.
				pbi = new PROCESS_BASIC_INFORMATION();
				
				try
				{
					// Information class 0 fills PROCESS_BASIC_INFORMATION, whose
					// InheritedFromUniqueProcessId holds the parent's process id. Reading p.Handle
					// can throw, for example when access is denied, and the empty catch then skips
					// that process.
					NtQueryInformationProcess(p.Handle, 0, ref pbi, (uint)Marshal.SizeOf(pbi), out dummy);

					if (pbi.InheritedFromUniqueProcessId.ToUInt64() == processId)
					{					
						TerminateProcessTree(p.Handle, (uint)pbi.UniqueProcessId.ToUInt64(), processes, exitCode);
					}
				}
				catch
				{					
				}
			}
			
			// Runs after the loop, so descendants are terminated before their parent, starting at
			// the deepest level.
			TerminateProcess((uint)(int)hProcess, exitCode);
		}
		
		/// <summary>
		/// Sequential layout with pointer-sized IntPtr and UIntPtr fields matches the native
		/// structure in both 32-bit and 64-bit processes.
		/// </summary>
		[StructLayout(LayoutKind.Sequential)]
		private struct PROCESS_BASIC_INFORMATION
		{
			public int ExitStatus; 
			public IntPtr PebBaseAddress; 
			public UIntPtr AffinityMask; 
			public int BasePriority; 
			public UIntPtr UniqueProcessId; 
			public UIntPtr InheritedFromUniqueProcessId; 
		}
    }
}
