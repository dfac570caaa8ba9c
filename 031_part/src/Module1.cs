/*
 * Connects a native Windows application layer to managed code. It declares native entry points as
 * Unmanaged externs, covering string objects, windows and dialogs, archives, licensing, the
 * registry, services and messaging, and adds small helpers that read or write native objects at
 * fixed byte offsets using 32-bit pointer casts. BstrConstruct, BstrFree and BstrDataRelease build
 * and release a reference-counted block behind a BSTR wrapper. Window-message handlers for
 * LicenseServerApp forward to zw and aal, and the about, splash, location and data-service helpers
 * reach managed objects through singletons or through GCHandle values stored inside native
 * objects. Module start-up and shutdown share the counter tn and the Uninitialized flag:
 * Initialize increments tn, DomainUnload or Cleanup decrement it, and afo runs when it reaches
 * zero.
 */
using System;
using System.Diagnostics;
using System.Globalization;
using System.Runtime.CompilerServices;
using System.Runtime.ConstrainedExecution;
using System.Runtime.InteropServices;
using System.Security;
using System.Threading;
using ATL;
using c;
using Microsoft.Win32;
using Seagull.BtSystem;
using Seagull.Framework.About;
using Seagull.Librarian.LocationSetup;
using XmlDataService = Seagull.Librarian.Core.XmlDataService;

internal partial class Module1
{
	/// <summary>
	/// FixedAddressValueType pins this field, and every field below, at a fixed address.
	/// DomainUnload uses Interlocked.Exchange on this value as a once-only flag: only the first
	/// caller that swaps 0 for 1 runs the unload work. ResetUninitialized puts it back to 0.
	/// </summary>
	[FixedAddressValueType]
	internal static int Uninitialized;
	/// <summary>
	/// ResetInitializedVtables sets this back to Progress.State.None.
	/// </summary>
	[FixedAddressValueType]
	internal static Progress.State InitializedVtables;
	/// <summary>
	/// ResetIsDefaultDomain clears this to false.
	/// </summary>
	[FixedAddressValueType]
	internal static bool IsDefaultDomain;
	/// <summary>
	/// ResetInitializedNative returns this to Progress.State.None.
	/// </summary>
	[FixedAddressValueType]
	internal static Progress.State InitializedNative;
	/// <summary>
	/// DomainUnload does nothing while this is 0, whatever the state of Uninitialized. ResetEntered
	/// sets it back to 0.
	/// </summary>
	[FixedAddressValueType]
	internal static int Entered;
	/// <summary>
	/// ResetInitializedPerProcess returns this to Progress.State.None.
	/// </summary>
	[FixedAddressValueType]
	internal static Progress.State InitializedPerProcess;
	/// <summary>
	/// ResetInitializedPerAppDomain returns this to Progress.State.None.
	/// </summary>
	[FixedAddressValueType]
	internal static Progress.State InitializedPerAppDomain;
	/// <summary>
	/// _initatexit_app_domain sets this to 32. The 128-byte block it allocates holds 32 function
	/// pointers of 4 bytes each, the pointer width this file assumes wherever it casts pointers to
	/// int.
	/// </summary>
	[FixedAddressValueType]
	internal static uint __exit_list_size_app_domain;
	/// <summary>
	/// Encoded pointer, produced by _encode_pointer, to the start of the per-domain exit table. It
	/// has to pass through _decode_pointer before it can be dereferenced.
	/// </summary>
	[FixedAddressValueType]
	internal static unsafe delegate*<void>* __onexitbegin_app_domain;
	/// <summary>
	/// Starts equal to __onexitbegin_app_domain, so a freshly set-up table has begin equal to end
	/// and holds no entries.
	/// </summary>
	[FixedAddressValueType]
	internal static unsafe delegate*<void>* __onexitend_app_domain;
	/// <summary>
	/// Raw GCHandle value for the lock object. GetLock turns it back into a GCHandle and returns
	/// null while it is null. AddLockRef nulls it before handing a new object to aga.
	/// </summary>
	[FixedAddressValueType]
	internal static unsafe void* LockHandle;
	/// <summary>
	/// Counts AddLockRef calls not yet matched by RemoveLockRef. AddLockRef restarts it at 0
	/// whenever it has to create a new lock object, and RemoveLockRef calls agc when it drops to 0.
	/// </summary>
	[FixedAddressValueType]
	internal static int LockRefCount;

		/// <summary>
		/// MethodImplOptions.Unmanaged means the body of this declaration, and of every later one
		/// with that flag, is native code in this image rather than IL. STAThread gives a thread
		/// entering here a single-threaded COM apartment.
		/// </summary>
		[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
		[STAThread]
		public static extern uint _wWinMainCRTStartup();

		/// <summary>
		/// Declarations with CallingConvention.ThisCall pass their first pointer as the native
		/// object the member runs on. SetLastError = true makes the runtime save the Win32
		/// last-error value after each call, where Marshal.GetLastWin32Error can read it.
		/// </summary>
		[MethodImpl(MethodImplOptions.Unmanaged), DllImport("__Internal", SetLastError = true, CallingConvention = CallingConvention.ThisCall), SuppressUnmanagedCodeSecurity]
		unsafe public static extern char* SimpleStringGetString(at* p0);

		[MethodImpl(MethodImplOptions.Unmanaged), DllImport("__Internal", SetLastError = true, CallingConvention = CallingConvention.ThisCall), SuppressUnmanagedCodeSecurity]
		unsafe public static extern int SimpleStringGetLength(at* p0);

		/// <summary>
		/// UnmanagedType.U1 marshals the return as a single byte, so any nonzero byte comes back as
		/// true.
		/// </summary>
		[MethodImpl(MethodImplOptions.Unmanaged), DllImport("__Internal", SetLastError = true, CallingConvention = CallingConvention.ThisCall), SuppressUnmanagedCodeSecurity]
		[return: MarshalAs(UnmanagedType.U1)]
		unsafe public static extern bool SimpleStringIsEmpty(at* p0);

		/// <summary>
		/// Each StringConstruct overload takes the storage to construct as p0 and returns that same
		/// pointer, so a construction can be nested as an argument. Every aj constructed this way
		/// must later reach StringDestruct.
		/// </summary>
		[MethodImpl(MethodImplOptions.Unmanaged), DllImport("__Internal", SetLastError = true, CallingConvention = CallingConvention.ThisCall), SuppressUnmanagedCodeSecurity]
		unsafe public static extern aj* StringConstruct(aj* p0);

		[MethodImpl(MethodImplOptions.Unmanaged), DllImport("__Internal", SetLastError = true, CallingConvention = CallingConvention.ThisCall), SuppressUnmanagedCodeSecurity]
		unsafe public static extern aj* StringConstruct(aj* p0, aj* p1);

		[MethodImpl(MethodImplOptions.Unmanaged), DllImport("__Internal", SetLastError = true, CallingConvention = CallingConvention.ThisCall), SuppressUnmanagedCodeSecurity]
		unsafe public static extern aj* StringConstruct(aj* p0, char* p1);

		/// <summary>
		/// Destructor matching the StringConstruct overloads. StringWDestruct reuses it for an
		/// SStringW by casting the pointer to aj.
		/// </summary>
		[MethodImpl(MethodImplOptions.Unmanaged), DllImport("__Internal", SetLastError = true, CallingConvention = CallingConvention.ThisCall), SuppressUnmanagedCodeSecurity]
		unsafe public static extern void StringDestruct(aj* p0);

		/// <summary>
		/// Returns p0 so assignments can be chained. AboutSetTitle and AboutSetSubTitle use the
		/// char* overload declared further down.
		/// </summary>
		[MethodImpl(MethodImplOptions.Unmanaged), DllImport("__Internal", SetLastError = true, CallingConvention = CallingConvention.ThisCall), SuppressUnmanagedCodeSecurity]
		unsafe public static extern aj* StringAssign(aj* p0, aj* p1);

		[MethodImpl(MethodImplOptions.Unmanaged), DllImport("__Internal", SetLastError = true, CallingConvention = CallingConvention.ThisCall), SuppressUnmanagedCodeSecurity]
		unsafe public static extern int StringCompare(aj* p0, char* p1);

		[MethodImpl(MethodImplOptions.Unmanaged), DllImport("__Internal", SetLastError = true, CallingConvention = CallingConvention.ThisCall), SuppressUnmanagedCodeSecurity]
		unsafe public static extern int StringCompareNoCase(aj* p0, char* p1);

		[MethodImpl(MethodImplOptions.Unmanaged), DllImport("__Internal", SetLastError = true, CallingConvention = CallingConvention.ThisCall), SuppressUnmanagedCodeSecurity]
		unsafe public static extern aj* StringTrim(aj* p0);

		/// <summary>
		/// Cdecl has the caller pop the arguments, as C runtime functions expect. The Win32 imports
		/// in this list use StdCall instead, where the callee pops them.
		/// </summary>
		[MethodImpl(MethodImplOptions.Unmanaged), DllImport("__Internal", SetLastError = true, CallingConvention = CallingConvention.Cdecl), SuppressUnmanagedCodeSecurity]
		unsafe public static extern int StringLength(char* p0);

		[MethodImpl(MethodImplOptions.Unmanaged), DllImport("__Internal", SetLastError = true, CallingConvention = CallingConvention.Cdecl), SuppressUnmanagedCodeSecurity]
		unsafe public static extern void SimpleStringConcatenate(at* p0, char* p1, int p2, char* p3, int p4);

		[MethodImpl(MethodImplOptions.Unmanaged), DllImport("__Internal", SetLastError = true, CallingConvention = CallingConvention.ThisCall), SuppressUnmanagedCodeSecurity]
		unsafe public static extern aj* StringConstruct(aj* p0, IAtlStringMgr* p1);

		[MethodImpl(MethodImplOptions.Unmanaged), DllImport("__Internal", SetLastError = true, CallingConvention = CallingConvention.ThisCall), SuppressUnmanagedCodeSecurity]
		unsafe public static extern IAtlStringMgr* StringGetManager(aj* p0);

		[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
		unsafe public static extern uint WaitWithMessageLoop(void** p0, int p1, uint p2);

		[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
		unsafe public static extern CRuntimeClass* GetViewRuntimeClass();

		/// <summary>
		/// The @ prefix is required because new is a C# keyword. p0 is a byte count; BstrConstruct
		/// requests 12 bytes, three 4-byte slots.
		/// </summary>
		[MethodImpl(MethodImplOptions.Unmanaged), DllImport("__Internal", SetLastError = true, CallingConvention = CallingConvention.Cdecl), SuppressUnmanagedCodeSecurity]
		unsafe public static extern void* @new(uint p0);

		[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
		unsafe public static extern aj* GetAppName(aj* p0);

		/// <summary>
		/// A bool parameter or return marked U1 in these declarations crosses the boundary as one
		/// byte instead of the four-byte default for bool.
		/// </summary>
		[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
		[return: MarshalAs(UnmanagedType.U1)]
		unsafe public static extern bool IsWindowsVersionAtLeast(uint p0);

		[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
		[return: MarshalAs(UnmanagedType.U1)]
		unsafe public static extern bool WinVerIsAtLeast(SWinVer* p0);

		[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
		unsafe public static extern SWinVer* WinVerConstruct(SWinVer* p0);

		[MethodImpl(MethodImplOptions.Unmanaged), DllImport("__Internal", SetLastError = true, CallingConvention = CallingConvention.StdCall), SuppressUnmanagedCodeSecurity]
		unsafe public static extern void* LocalFree(void* p0);

		[MethodImpl(MethodImplOptions.Unmanaged), DllImport("__Internal", SetLastError = true, CallingConvention = CallingConvention.ThisCall), SuppressUnmanagedCodeSecurity]
		unsafe public static extern uint ArchiveRead(CArchive* p0, void* p1, uint p2);

		[MethodImpl(MethodImplOptions.Unmanaged), DllImport("__Internal", SetLastError = true, CallingConvention = CallingConvention.ThisCall), SuppressUnmanagedCodeSecurity]
		unsafe public static extern void ArchiveWrite(CArchive* p0, void* p1, uint p2);

		[MethodImpl(MethodImplOptions.Unmanaged), DllImport("__Internal", SetLastError = true, CallingConvention = CallingConvention.ThisCall), SuppressUnmanagedCodeSecurity]
		unsafe public static extern uint ArchiveReadCount(CArchive* p0);

		[MethodImpl(MethodImplOptions.Unmanaged), DllImport("__Internal", SetLastError = true, CallingConvention = CallingConvention.ThisCall), SuppressUnmanagedCodeSecurity]
		unsafe public static extern void ArchiveWriteCount(CArchive* p0, uint p1);

		[MethodImpl(MethodImplOptions.Unmanaged), DllImport("__Internal", SetLastError = true, CallingConvention = CallingConvention.Cdecl), SuppressUnmanagedCodeSecurity]
		unsafe public static extern char* _wcsdup(char* p0);

		[MethodImpl(MethodImplOptions.Unmanaged), DllImport("__Internal", SetLastError = true, CallingConvention = CallingConvention.Cdecl), SuppressUnmanagedCodeSecurity]
		unsafe public static extern int __CxxQueryExceptionSize();

		[MethodImpl(MethodImplOptions.Unmanaged), DllImport("__Internal", SetLastError = true, CallingConvention = CallingConvention.Cdecl), SuppressUnmanagedCodeSecurity]
		unsafe public static extern long _time64(long* p0);

		[MethodImpl(MethodImplOptions.Unmanaged), DllImport("__Internal", SetLastError = true, CallingConvention = CallingConvention.Cdecl), SuppressUnmanagedCodeSecurity]
		unsafe public static extern int __CxxDetectRethrow(void* p0);

		/// <summary>
		/// MFC's AfxThrow functions raise an exception instead of returning. In ThrowHResult, this
		/// means the out-of-memory branch does not fall through to AfxThrowOleException.
		/// </summary>
		[MethodImpl(MethodImplOptions.Unmanaged), DllImport("__Internal", SetLastError = true, CallingConvention = CallingConvention.StdCall), SuppressUnmanagedCodeSecurity]
		unsafe public static extern void AfxThrowInvalidArgException();

		[MethodImpl(MethodImplOptions.Unmanaged), DllImport("__Internal", SetLastError = true, CallingConvention = CallingConvention.StdCall), SuppressUnmanagedCodeSecurity]
		unsafe public static extern int CloseHandle(void* p0);

		[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
		unsafe public static extern LicenseServerManager* GetLicenseServerManager();

		[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
		[return: MarshalAs(UnmanagedType.U1)]
		unsafe public static extern bool IsLicenseServerManagerAvailable();

		[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
		unsafe public static extern int LicenseServerManagerConnect(LicenseServerManager* p0);

		[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
		unsafe public static extern void LicenseServerManagerDisconnect(LicenseServerManager* p0);

		/// <summary>
		/// Maps an HWND to its CWnd. GetSafeHwnd and ToHwnd go the other way by reading the handle
		/// stored in the CWnd.
		/// </summary>
		[MethodImpl(MethodImplOptions.Unmanaged), DllImport("__Internal", SetLastError = true, CallingConvention = CallingConvention.StdCall), SuppressUnmanagedCodeSecurity]
		unsafe public static extern CWnd* WindowFromHandle(HWND__* p0);

		[MethodImpl(MethodImplOptions.Unmanaged), DllImport("__Internal", SetLastError = true, CallingConvention = CallingConvention.StdCall), SuppressUnmanagedCodeSecurity]
		unsafe public static extern CWnd* GetSafeOwner(CWnd* p0, HWND__** p1);

		[MethodImpl(MethodImplOptions.Unmanaged), DllImport("__Internal", SetLastError = true, CallingConvention = CallingConvention.ThisCall), SuppressUnmanagedCodeSecurity]
		unsafe public static extern int WindowShow(CWnd* p0, int p1);

		[MethodImpl(MethodImplOptions.Unmanaged), DllImport("__Internal", SetLastError = true, CallingConvention = CallingConvention.ThisCall), SuppressUnmanagedCodeSecurity]
		unsafe public static extern int WindowEnable(CWnd* p0, int p1);

		[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
		unsafe public static extern aj* CreateConnectionString(aj* p0, aj* p1, int p2);

		[MethodImpl(MethodImplOptions.Unmanaged), DllImport("__Internal", SetLastError = true, CallingConvention = CallingConvention.StdCall), SuppressUnmanagedCodeSecurity]
		unsafe public static extern int ReleaseMutex(void* p0);

		[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
		unsafe public static extern char* GetCompanyName();

		[MethodImpl(MethodImplOptions.Unmanaged), DllImport("__Internal", SetLastError = true, CallingConvention = CallingConvention.StdCall), SuppressUnmanagedCodeSecurity]
		unsafe public static extern uint GetShortPathNameW(char* p0, char* p1, uint p2);

		[MethodImpl(MethodImplOptions.Unmanaged), DllImport("__Internal", SetLastError = true, CallingConvention = CallingConvention.StdCall), SuppressUnmanagedCodeSecurity]
		unsafe public static extern void DeleteCriticalSection(_RTL_CRITICAL_SECTION* p0);

		[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
		unsafe public static extern LSVersion* VersionConstruct(LSVersion* p0);

		[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
		unsafe public static extern SReg* RegConstruct(SReg* p0, aj* p1, HKEY__* p2);

		[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
		unsafe public static extern int RegReadString(SReg* p0, char* p1, aj* p2);

		[MethodImpl(MethodImplOptions.Unmanaged), DllImport("__Internal", SetLastError = true, CallingConvention = CallingConvention.StdCall), SuppressUnmanagedCodeSecurity]
		unsafe public static extern uint RegisterWindowMessageW(char* p0);

		[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
		unsafe public static extern void InitializeServerLibrary();

		[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
		unsafe public static extern void LibLS_DeleteInstance();

		[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
		[return: MarshalAs(UnmanagedType.U1)]
		unsafe public static extern bool HasAdministerPermission();

		[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
		unsafe public static extern CRuntimeClass* GetMainFrameRuntimeClass();

		/// <summary>
		/// p1 and p2 are each marshalled as a single byte.
		/// </summary>
		[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
		unsafe public static extern void MainFrameUpdateState(MainFrame* p0, [MarshalAs(UnmanagedType.U1)] bool p1, [MarshalAs(UnmanagedType.U1)] bool p2);

		[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
		unsafe public static extern void MainFrameSetConnected(MainFrame* p0, [MarshalAs(UnmanagedType.U1)] bool p1);

		[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
		unsafe public static extern void MainFrameSetRunning(MainFrame* p0, [MarshalAs(UnmanagedType.U1)] bool p1);

		[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
		unsafe public static extern void MainFrameRefresh(MainFrame* p0);

		[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
		unsafe public static extern void MainFrameUpdateTitle(MainFrame* p0);

		[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
		unsafe public static extern void MainFrameShowStatus(MainFrame* p0, [MarshalAs(UnmanagedType.U1)] bool p1);

		/// <summary>
		/// BstrDataRelease calls this on the text slot of a BSTR block once the block's count
		/// reaches 0.
		/// </summary>
		[MethodImpl(MethodImplOptions.Unmanaged), DllImport("__Internal", SetLastError = true, CallingConvention = CallingConvention.StdCall), SuppressUnmanagedCodeSecurity]
		unsafe public static extern void SysFreeString(char* p0);

		[MethodImpl(MethodImplOptions.Unmanaged), DllImport("__Internal", SetLastError = true, CallingConvention = CallingConvention.StdCall), SuppressUnmanagedCodeSecurity]
		unsafe public static extern int PostMessageW(HWND__* p0, uint p1, uint p2, int p3);

		[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
		[return: MarshalAs(UnmanagedType.U1)]
		unsafe public static extern bool InitWinsock();

		/// <summary>
		/// ThrowHResult passes every HRESULT except E_OUTOFMEMORY to this function.
		/// </summary>
		[MethodImpl(MethodImplOptions.Unmanaged), DllImport("__Internal", SetLastError = true, CallingConvention = CallingConvention.StdCall), SuppressUnmanagedCodeSecurity]
		unsafe public static extern void AfxThrowOleException(int p0);

		[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
		unsafe public static extern int SMakeSurePathExists(aj* p0);

		[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
		unsafe public static extern ActivationWizardDialog* ActivationWizardConstruct(ActivationWizardDialog* p0, CWnd* p1);

		[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
		unsafe public static extern void ActivationWizardDestruct(ActivationWizardDialog* p0);

		[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
		unsafe public static extern void ActivationWizardInitialize(ActivationWizardDialog* p0);

		[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
		unsafe public static extern void ActivationWizardSetMode(ActivationWizardDialog* p0, int p1);

		[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
		[return: MarshalAs(UnmanagedType.U1)]
		unsafe public static extern bool ActivationWizardSetLanguage(ActivationWizardDialog* p0, SLanguageManager.LangID p1);

		[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
		unsafe public static extern void ActivationWizardSetPage(ActivationWizardDialog* p0, int p1);

		[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
		[return: MarshalAs(UnmanagedType.U1)]
		unsafe public static extern bool ActivationWizardIsActivated(ActivationWizardDialog* p0);

		[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
		unsafe public static extern int ActivationWizardDoModal(ActivationWizardDialog* p0);

		[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
		public static extern int ValidateLicense();

		[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
		unsafe public static extern SLanguageManager* LanguageManagerCopy(SLanguageManager* p0, SLanguageManager* p1);

		[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
		[return: MarshalAs(UnmanagedType.U1)]
		unsafe public static extern bool LanguageManagerIsValid(SLanguageManager* p0);

		[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
		unsafe public static extern aj* GetLanguageName(aj* p0, SLanguageManager.LangID p1);

		[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
		unsafe public static extern aj* GetLanguageFilePath(aj* p0, SLanguageManager.FileTypes p1, SLanguageManager.LangID p2);

		[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
		unsafe public static extern aj* GetLanguageFileName(aj* p0, SLanguageManager.FileTypes p1, SLanguageManager.LangID p2);

		[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
		unsafe public static extern void SetLanguageResourcePath(char* p0);

		[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
		unsafe public static extern void SetLanguageHelpPath(char* p0);

		[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
		unsafe public static extern SLanguageManager.LangID LanguageManagerGetLanguage(SLanguageManager* p0);

		[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
		unsafe public static extern SLanguageManager.LangID LanguageManagerGetDefaultLanguage(SLanguageManager* p0);

		[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
		unsafe public static extern SLanguageManager.FileTypes LanguageManagerGetFileType(SLanguageManager* p0);

		[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
		[return: MarshalAs(UnmanagedType.U1)]
		unsafe public static extern bool LanguageManagerLoad(SLanguageManager* p0, SLanguageManager.LangID p1, int p2);

		[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
		unsafe public static extern CommandLineInfo* CommandLineInfoConstruct(CommandLineInfo* p0);

		[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
		unsafe public static extern void CommandLineInfoDestruct(CommandLineInfo* p0);

		[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
		[return: MarshalAs(UnmanagedType.U1)]
		unsafe public static extern bool CommandLineInfoHasOption(CommandLineInfo* p0);

		[MethodImpl(MethodImplOptions.Unmanaged), DllImport("__Internal", SetLastError = true, CallingConvention = CallingConvention.StdCall), SuppressUnmanagedCodeSecurity]
		unsafe public static extern CWinThread* AfxGetThread();

		[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
		unsafe public static extern int SeagullMessage(uint p0, CWnd* p1, char* p2, char* p3, char* p4, char* p5, char* p6);

		[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
		unsafe public static extern TextFileLogSetupData* TextFileLogSetupConstruct(TextFileLogSetupData* p0);

		[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
		unsafe public static extern void TextFileLogSetupLoad(TextFileLogSetupData* p0);

		[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
		unsafe public static extern void TextFileLogSetupDestruct(TextFileLogSetupData* p0);

		[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
		unsafe public static extern void CrashDumpDestruct(SCrashDump* p0);

		[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
		unsafe public static extern SCrashDump* CrashDumpConstruct(SCrashDump* p0);

		[MethodImpl(MethodImplOptions.Unmanaged), DllImport("__Internal", SetLastError = true, CallingConvention = CallingConvention.StdCall), SuppressUnmanagedCodeSecurity]
		unsafe public static extern AFX_MODULE_STATE* AfxGetModuleState();

		[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
		unsafe public static extern GeneralOptionsDialog* GeneralOptionsDialogConstruct(GeneralOptionsDialog* p0, CWnd* p1);

		[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
		unsafe public static extern void GeneralOptionsDialogDestruct(GeneralOptionsDialog* p0);

		[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
		unsafe public static extern void GeneralOptionsDialogSetData(GeneralOptionsDialog* p0, GeneralOptionsData* p1, LanguageMgr* p2);

		[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
		unsafe public static extern void GeneralOptionsDialogGetData(GeneralOptionsDialog* p0, GeneralOptionsData* p1, LanguageMgr* p2);

		/// <summary>
		/// EnterCriticalSection must be matched by LeaveCriticalSection on the same thread. A
		/// section must go through InitializeCriticalSection before use and through
		/// DeleteCriticalSection only after no thread holds it.
		/// </summary>
		[MethodImpl(MethodImplOptions.Unmanaged), DllImport("__Internal", SetLastError = true, CallingConvention = CallingConvention.StdCall), SuppressUnmanagedCodeSecurity]
		unsafe public static extern void EnterCriticalSection(_RTL_CRITICAL_SECTION* p0);

		/// <summary>
		/// BstrConstruct calls this with E_OUTOFMEMORY. In the COM support library it raises a
		/// _com_error instead of returning, which is what lets BstrConstruct's finally block see an
		/// incomplete construction.
		/// </summary>
		[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
		public static extern void _com_issue_error(int p0);

		[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
		unsafe public static extern int GetLSCommonAppDataDir(aj* p0);

		[MethodImpl(MethodImplOptions.Unmanaged), DllImport("__Internal", SetLastError = true, CallingConvention = CallingConvention.Cdecl), SuppressUnmanagedCodeSecurity]
		unsafe public static extern void __CxxUnregisterExceptionObject(void* p0, int p1);

		/// <summary>
		/// Called by DeletePointer, by BstrConstruct when construction did not complete, and by
		/// BstrDataRelease for the 12-byte block itself.
		/// </summary>
		[MethodImpl(MethodImplOptions.Unmanaged), DllImport("__Internal", SetLastError = true, CallingConvention = CallingConvention.Cdecl), SuppressUnmanagedCodeSecurity]
		unsafe public static extern void delete(void* p0);

		[MethodImpl(MethodImplOptions.Unmanaged), DllImport("__Internal", SetLastError = true, CallingConvention = CallingConvention.StdCall), SuppressUnmanagedCodeSecurity]
		unsafe public static extern CPlex* PlexCreate(CPlex** p0, uint p1, uint p2);

		[MethodImpl(MethodImplOptions.Unmanaged), DllImport("__Internal", SetLastError = true, CallingConvention = CallingConvention.ThisCall), SuppressUnmanagedCodeSecurity]
		unsafe public static extern void PlexFreeDataChain(CPlex* p0);

		[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
		unsafe public static extern LSKey* GetLSKey();

		[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
		unsafe public static extern void KeyGetProductKeyData(LSKey* p0, ProductKeyCodeData* p1);

		[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
		unsafe public static extern aj* KeyGetKeyCode(LSKey* p0, aj* p1);

		[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
		unsafe public static extern int KeyGetStatus(LSKey* p0);

		[MethodImpl(MethodImplOptions.Unmanaged), DllImport("__Internal", SetLastError = true, CallingConvention = CallingConvention.ThisCall), SuppressUnmanagedCodeSecurity]
		unsafe public static extern int DialogCreate(CDialog* p0, char* p1, CWnd* p2);

		[MethodImpl(MethodImplOptions.Unmanaged), DllImport("__Internal", SetLastError = true, CallingConvention = CallingConvention.ThisCall), SuppressUnmanagedCodeSecurity]
		unsafe public static extern int DialogDoModal(CDialog* p0);

		[MethodImpl(MethodImplOptions.Unmanaged), DllImport("__Internal", SetLastError = true, CallingConvention = CallingConvention.ThisCall), SuppressUnmanagedCodeSecurity]
		unsafe public static extern void DialogDestruct(CDialog* p0);

		[MethodImpl(MethodImplOptions.Unmanaged), DllImport("__Internal", SetLastError = true, CallingConvention = CallingConvention.StdCall), SuppressUnmanagedCodeSecurity]
		unsafe public static extern uint GetLastError();

		/// <summary>
		/// Seeds the C runtime's rand sequence; the same seed always yields the same sequence.
		/// </summary>
		[MethodImpl(MethodImplOptions.Unmanaged), DllImport("__Internal", SetLastError = true, CallingConvention = CallingConvention.Cdecl), SuppressUnmanagedCodeSecurity]
		unsafe public static extern void srand(uint p0);

		[MethodImpl(MethodImplOptions.Unmanaged), DllImport("__Internal", SetLastError = true, CallingConvention = CallingConvention.StdCall), SuppressUnmanagedCodeSecurity]
		unsafe public static extern void* OpenMutexW(uint p0, int p1, char* p2);

		[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
		unsafe public static extern SingleDocTemplate* SingleDocTemplateConstruct(SingleDocTemplate* p0, uint p1, CRuntimeClass* p2, CRuntimeClass* p3, CRuntimeClass* p4);

		[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
		unsafe public static extern LicenseServerDoc* GetCurrentDoc();

		[MethodImpl(MethodImplOptions.Unmanaged), DllImport("__Internal", SetLastError = true, CallingConvention = CallingConvention.Cdecl), SuppressUnmanagedCodeSecurity]
		unsafe public static extern int __CxxExceptionFilter(void* p0, void* p1, int p2, void* p3);

		[MethodImpl(MethodImplOptions.Unmanaged), DllImport("__Internal", SetLastError = true, CallingConvention = CallingConvention.Cdecl), SuppressUnmanagedCodeSecurity]
		unsafe public static extern void AfxEnableControlContainer(COccManager* p0);

		[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
		unsafe public static extern SRegistry* RegistryConstruct(SRegistry* p0, HKEY__* p1);

		[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
		unsafe public static extern void RegistryDestruct(SRegistry* p0);

		[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
		unsafe public static extern int RegistryReadValue(SRegistry* p0, char* p1, uint* p2, uint* p3);

		/// <summary>
		/// BstrDataRelease frees the offset-4 slot of a BSTR block with this array form, and frees
		/// the block itself with delete.
		/// </summary>
		[MethodImpl(MethodImplOptions.Unmanaged), DllImport("__Internal", SetLastError = true, CallingConvention = CallingConvention.Cdecl), SuppressUnmanagedCodeSecurity]
		unsafe public static extern void DeleteArray(void* p0);

		[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
		unsafe public static extern SServiceAdminDlg* ServiceAdminDialogConstruct(SServiceAdminDlg* p0, uint p1, CWnd* p2);

		[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
		unsafe public static extern void ServiceAdminDialogDestruct(SServiceAdminDlg* p0);

		[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
		unsafe public static extern void ServiceAdminDialogSetService(SServiceAdminDlg* p0, aj* p1, [MarshalAs(UnmanagedType.U1)] bool p2, uint p3);

		/// <summary>
		/// p1 is a raw bool*, so the native side writes one byte straight into the caller's bool
		/// with no marshalling step.
		/// </summary>
		[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
		unsafe public static extern void ServiceAdminDialogGetResult(SServiceAdminDlg* p0, bool* p1, uint* p2);

		[MethodImpl(MethodImplOptions.Unmanaged), DllImport("__Internal", SetLastError = true, CallingConvention = CallingConvention.StdCall), SuppressUnmanagedCodeSecurity]
		unsafe public static extern int CoInitialize(void* p0);

		[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
		unsafe public static extern void MessageHandlerInitialize(LSMessageHandler* p0);

		[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
		unsafe public static extern LSMessageHandler* GetMessageHandler();

		[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
		public static extern void ReleaseMessageHandler();

		/// <summary>
		/// Mixes bools marshalled as U1 with a raw bool* in p4 that the native code can write
		/// through.
		/// </summary>
		[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
		[return: MarshalAs(UnmanagedType.U1)]
		unsafe public static extern bool PermissionsCheck(SPermissionsManager* p0, SSecurityCenterSupport.SecurityPermission p1, SSecurityCenterSupport.InteractiveType p2, [MarshalAs(UnmanagedType.U1)] bool p3, bool* p4, [MarshalAs(UnmanagedType.U1)] bool p5);

		[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
		unsafe public static extern void PermissionsBegin(SPermissionsManager* p0, SSecurityCenterSupport.SecurityPermission p1);

		[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
		unsafe public static extern void PermissionsEnd(SPermissionsManager* p0, SSecurityCenterSupport.SecurityPermission p1);

		[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
		unsafe public static extern SPermissionsManager* PermissionsManagerConstruct(SPermissionsManager* p0);

		[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
		unsafe public static extern SPermissionsManager.PermissionContext* PermissionContextConstruct(SPermissionsManager.PermissionContext* p0);

		[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
		unsafe public static extern SPermissionsManager.PermissionContext* PermissionContextConstruct(SPermissionsManager.PermissionContext* p0, SSecurityCenterSupport.SecurityPermission p1);

		[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
		unsafe public static extern void PermissionContextDestruct(SPermissionsManager.PermissionContext* p0);

		[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
		unsafe public static extern void PermissionContextDemand(SPermissionsManager.PermissionContext* p0, SSecurityCenterSupport.SecurityPermission p1);

		[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
		unsafe public static extern LogSetupDialog* LogSetupDialogConstruct(LogSetupDialog* p0, CWnd* p1, uint p2);

		[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
		unsafe public static extern void LogSetupDialogDestruct(LogSetupDialog* p0);

		[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
		unsafe public static extern void LogSetupDialogSetData(LogSetupDialog* p0, DatabaseLogSetupData* p1, TextFileLogSetupData* p2, SMsgTargetDataServices* p3);

		[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
		unsafe public static extern void LogSetupDialogGetData(LogSetupDialog* p0, DatabaseLogSetupData* p1, TextFileLogSetupData* p2, SMsgTargetDataServices* p3);

		[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
		unsafe public static extern int CoCreateInstanceAsAdmin(HWND__* p0, _GUID* p1, _GUID* p2, void** p3);

		[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
		public static extern void ShowHelpTopic(uint p0);

		[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
		public static extern void FreeWinsock();

		[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
		unsafe public static extern char* OemStringGetText(OemStringData* p0);

		[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
		unsafe public static extern OemStringData* GetOemStringData(OemStringData.AppID p0);

		[MethodImpl(MethodImplOptions.Unmanaged), DllImport("__Internal", SetLastError = true, CallingConvention = CallingConvention.StdCall), SuppressUnmanagedCodeSecurity]
		unsafe public static extern int AfxInitRichEdit2();

		[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
		unsafe public static extern DatabaseLogSetupData* DatabaseLogSetupConstruct(DatabaseLogSetupData* p0);

		[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
		unsafe public static extern void DatabaseLogSetupLoad(DatabaseLogSetupData* p0);

		[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
		unsafe public static extern void DatabaseLogSetupSave(DatabaseLogSetupData* p0);

		[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
		unsafe public static extern void DatabaseLogSetupDestruct(DatabaseLogSetupData* p0);

		[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
		unsafe public static extern HWND__* HtmlHelpW(HWND__* p0, char* p1, uint p2, uint p3);

		[MethodImpl(MethodImplOptions.Unmanaged), DllImport("__Internal", SetLastError = true, CallingConvention = CallingConvention.StdCall), SuppressUnmanagedCodeSecurity]
		unsafe public static extern void LeaveCriticalSection(_RTL_CRITICAL_SECTION* p0);

		[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
		unsafe public static extern MRecipient* RecipientCopy(MRecipient* p0, MRecipient* p1);

		[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
		unsafe public static extern void RecipientDestruct(MRecipient* p0);

		[MethodImpl(MethodImplOptions.Unmanaged), DllImport("__Internal", SetLastError = true, CallingConvention = CallingConvention.StdCall), SuppressUnmanagedCodeSecurity]
		unsafe public static extern uint FormatMessageW(uint p0, void* p1, uint p2, uint p3, char* p4, uint p5, sbyte** p6);

		[MethodImpl(MethodImplOptions.Unmanaged), DllImport("__Internal", SetLastError = true, CallingConvention = CallingConvention.StdCall), SuppressUnmanagedCodeSecurity]
		unsafe public static extern int ShellExecuteExW(_SHELLEXECUTEINFOW* p0);

		[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
		public static extern void InitializeSupportLibrary();

		[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
		[return: MarshalAs(UnmanagedType.U1)]
		unsafe public static extern bool RegistryKeyExists(HKEY__* p0, char* p1);

		[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
		unsafe public static extern aj* GetSingletonName(aj* p0, SAppSingleton.Name p1);

		[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
		[return: MarshalAs(UnmanagedType.U1)]
		public static extern bool IsSingletonRunning(SAppSingleton.Name p0);

		[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
		[return: MarshalAs(UnmanagedType.U1)]
		unsafe public static extern bool ActivateSingleton(SAppSingleton.Name p0, HWND__* p1, char* p2, char* p3, int p4, [MarshalAs(UnmanagedType.U1)] bool p5, int* p6);

		[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
		[return: MarshalAs(UnmanagedType.U1)]
		unsafe public static extern bool LaunchSingleton(SAppSingleton.Name p0, HWND__* p1, char* p2, int p3, [MarshalAs(UnmanagedType.U1)] bool p4, int* p5);

		[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
		unsafe public static extern void AppSingletonCreate(SAppSingleton* p0, SAppSingleton.Name p1, uint p2);

		[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
		unsafe public static extern SAppSingleton* AppSingletonConstruct(SAppSingleton* p0);

		[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
		[return: MarshalAs(UnmanagedType.U1)]
		public static extern bool NetworkProtocolsExist();

		[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
		unsafe public static extern SAlertingSetupDialog* AlertingSetupDialogConstruct(SAlertingSetupDialog* p0, CWnd* p1, MsgData* p2);

		[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
		unsafe public static extern void AlertingSetupDialogDestruct(SAlertingSetupDialog* p0);

		[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
		unsafe public static extern void AlertingSetupDialogSetData(SAlertingSetupDialog* p0, MessageHandler* p1);

		[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
		unsafe public static extern int AlertingSetupDialogDoModal(SAlertingSetupDialog* p0, MessageHandler* p1);

		[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
		public static extern void InitializeMessaging();

		[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
		unsafe public static extern int LicenseServerDataLoad(LicenseServerData* p0);

		[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
		[return: MarshalAs(UnmanagedType.U1)]
		unsafe public static extern bool FileExists(char* p0);

		[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
		unsafe public static extern aj* GetAppRegKey(aj* p0);

		/// <summary>
		/// Converts a SYSTEMTIME into an OLE automation date, a double counting days.
		/// VariantTimeToSystemTime below does the reverse.
		/// </summary>
		[MethodImpl(MethodImplOptions.Unmanaged), DllImport("__Internal", SetLastError = true, CallingConvention = CallingConvention.StdCall), SuppressUnmanagedCodeSecurity]
		unsafe public static extern int SystemTimeToVariantTime(_SYSTEMTIME* p0, double* p1);

		/// <summary>
		/// Returns the address of the calling thread's errno, so reads through it see only that
		/// thread's value.
		/// </summary>
		[MethodImpl(MethodImplOptions.Unmanaged), DllImport("__Internal", SetLastError = true, CallingConvention = CallingConvention.Cdecl), SuppressUnmanagedCodeSecurity]
		unsafe public static extern int* _errno();

		[MethodImpl(MethodImplOptions.Unmanaged), DllImport("__Internal", SetLastError = true, CallingConvention = CallingConvention.StdCall), SuppressUnmanagedCodeSecurity]
		unsafe public static extern void AfxThrowMemoryException();

		[MethodImpl(MethodImplOptions.Unmanaged), DllImport("__Internal", SetLastError = true, CallingConvention = CallingConvention.StdCall), SuppressUnmanagedCodeSecurity]
		unsafe public static extern void InitializeCriticalSection(_RTL_CRITICAL_SECTION* p0);

		[MethodImpl(MethodImplOptions.Unmanaged), DllImport("__Internal", SetLastError = true, CallingConvention = CallingConvention.StdCall), SuppressUnmanagedCodeSecurity]
		unsafe public static extern int AfxMessageBox(char* p0, uint p1, uint p2);

		[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
		unsafe public static extern SStringW* StringWConstruct(SStringW* p0, char* p1);

		[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
		unsafe public static extern int StringWReplace(SStringW* p0, char* p1, char* p2, int p3);

		[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
		public static extern void LibSDeleteInstance();

		[MethodImpl(MethodImplOptions.Unmanaged), DllImport("__Internal", SetLastError = true, CallingConvention = CallingConvention.Cdecl), SuppressUnmanagedCodeSecurity]
		unsafe public static extern int __CxxRegisterExceptionObject(void* p0, void* p1);

		[MethodImpl(MethodImplOptions.Unmanaged), DllImport("__Internal", SetLastError = true, CallingConvention = CallingConvention.StdCall), SuppressUnmanagedCodeSecurity]
		unsafe public static extern void AfxThrowArchiveException(int p0, char* p1);

		[MethodImpl(MethodImplOptions.Unmanaged), DllImport("__Internal", SetLastError = true, CallingConvention = CallingConvention.Cdecl), SuppressUnmanagedCodeSecurity]
		unsafe public static extern void* __RTDynamicCast(void* p0, int p1, void* p2, void* p3, int p4);

		[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
		public static extern void LibMail_Initialize();

		[MethodImpl(MethodImplOptions.Unmanaged), DllImport("__Internal", SetLastError = true, CallingConvention = CallingConvention.ThisCall), SuppressUnmanagedCodeSecurity]
		unsafe public static extern CWinApp* WinAppConstruct(CWinApp* p0, char* p1);

		[MethodImpl(MethodImplOptions.Unmanaged), DllImport("__Internal", SetLastError = true, CallingConvention = CallingConvention.ThisCall), SuppressUnmanagedCodeSecurity]
		unsafe public static extern void WinAppLoadStdProfileSettings(CWinApp* p0, uint p1);

		[MethodImpl(MethodImplOptions.Unmanaged), DllImport("__Internal", SetLastError = true, CallingConvention = CallingConvention.ThisCall), SuppressUnmanagedCodeSecurity]
		unsafe public static extern void WinAppSetRegistryKey(CWinApp* p0, char* p1);

		[MethodImpl(MethodImplOptions.Unmanaged), DllImport("__Internal", SetLastError = true, CallingConvention = CallingConvention.ThisCall), SuppressUnmanagedCodeSecurity]
		unsafe public static extern void WinAppAddDocTemplate(CWinApp* p0, CDocTemplate* p1);

		[MethodImpl(MethodImplOptions.Unmanaged), DllImport("__Internal", SetLastError = true, CallingConvention = CallingConvention.ThisCall), SuppressUnmanagedCodeSecurity]
		unsafe public static extern __POSITION* WinAppGetFirstDocTemplatePosition(CWinApp* p0);

		[MethodImpl(MethodImplOptions.Unmanaged), DllImport("__Internal", SetLastError = true, CallingConvention = CallingConvention.ThisCall), SuppressUnmanagedCodeSecurity]
		unsafe public static extern CDocTemplate* WinAppGetNextDocTemplate(CWinApp* p0, __POSITION** p1);

		[MethodImpl(MethodImplOptions.Unmanaged), DllImport("__Internal", SetLastError = true, CallingConvention = CallingConvention.ThisCall), SuppressUnmanagedCodeSecurity]
		unsafe public static extern void WinAppParseCommandLine(CWinApp* p0, CCommandLineInfo* p1);

		[MethodImpl(MethodImplOptions.Unmanaged), DllImport("__Internal", SetLastError = true, CallingConvention = CallingConvention.ThisCall), SuppressUnmanagedCodeSecurity]
		unsafe public static extern int WinAppDoMessageBox(CWinApp* p0, char* p1, uint p2, uint p3);

		[MethodImpl(MethodImplOptions.Unmanaged), DllImport("__Internal", SetLastError = true, CallingConvention = CallingConvention.ThisCall), SuppressUnmanagedCodeSecurity]
		unsafe public static extern void WinAppEnableShellOpen(CWinApp* p0);

		[MethodImpl(MethodImplOptions.Unmanaged), DllImport("__Internal", SetLastError = true, CallingConvention = CallingConvention.ThisCall), SuppressUnmanagedCodeSecurity]
		unsafe public static extern int WinAppExitInstance(CWinApp* p0);

		[MethodImpl(MethodImplOptions.Unmanaged), DllImport("__Internal", SetLastError = true, CallingConvention = CallingConvention.ThisCall), SuppressUnmanagedCodeSecurity]
		unsafe public static extern void WinAppOnAppExit(CWinApp* p0);

		[MethodImpl(MethodImplOptions.Unmanaged), DllImport("__Internal", SetLastError = true, CallingConvention = CallingConvention.ThisCall), SuppressUnmanagedCodeSecurity]
		unsafe public static extern void WinAppDestruct(CWinApp* p0);

		[MethodImpl(MethodImplOptions.Unmanaged), DllImport("__Internal", SetLastError = true, CallingConvention = CallingConvention.StdCall), SuppressUnmanagedCodeSecurity]
		unsafe public static extern HWND__* GetActiveWindow();

		[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
		unsafe public static extern aj* GetExeDirectory(aj* p0);

		[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
		unsafe public static extern void SDialogDestruct(SDialog* p0);

		[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
		unsafe public static extern aj* GetCompanyRegKey(aj* p0);

		[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
		public static extern void ShowMainWnd();

		[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
		unsafe public static extern RemoteConnectionData* RemoteConnectionConstruct(RemoteConnectionData* p0);

		[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
		unsafe public static extern void RemoteConnectionDestruct(RemoteConnectionData* p0);

		[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
		unsafe public static extern void RemoteConnectionSetServer(RemoteConnectionData* p0, aj* p1);

		[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
		unsafe public static extern void RemoteConnectionSetRemote(RemoteConnectionData* p0, [MarshalAs(UnmanagedType.U1)] bool p1);

		[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
		unsafe public static extern void RemoteConnectionSetPort(RemoteConnectionData* p0, int p1);

		[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
		unsafe public static extern aj* RemoteConnectionGetServer(RemoteConnectionData* p0, aj* p1);

		[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
		unsafe public static extern void RemoteConnectionLoad(RemoteConnectionData* p0);

		[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
		unsafe public static extern void RemoteConnectionSave(RemoteConnectionData* p0);

		[MethodImpl(MethodImplOptions.Unmanaged), DllImport("__Internal", SetLastError = true, CallingConvention = CallingConvention.StdCall), SuppressUnmanagedCodeSecurity]
		unsafe public static extern int VariantTimeToSystemTime(double p0, _SYSTEMTIME* p1);

		[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
		public static extern int StartServer([MarshalAs(UnmanagedType.U1)] bool p0);

		[MethodImpl(MethodImplOptions.Unmanaged), DllImport("__Internal", SetLastError = true, CallingConvention = CallingConvention.Cdecl), SuppressUnmanagedCodeSecurity]
		unsafe public static extern void free(void* p0);

		/// <summary>
		/// Returns the value after the atomic decrement. BstrDataRelease frees its block only when
		/// this returns 0.
		/// </summary>
		[MethodImpl(MethodImplOptions.Unmanaged), DllImport("__Internal", SetLastError = true, CallingConvention = CallingConvention.StdCall), SuppressUnmanagedCodeSecurity]
		unsafe public static extern int InterlockedDecrement(int* p0);

		[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
		[return: MarshalAs(UnmanagedType.U1)]
		public static extern bool GetSLSStartupFromRegistry();

		[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
		unsafe public static extern aj* GetString(uint p0);

		[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
		unsafe public static extern LanguageMgr* LanguageMgrConstruct(LanguageMgr* p0);

		[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
		unsafe public static extern void LanguageMgrDestruct(LanguageMgr* p0);

		[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
		unsafe public static extern void LanguageMgrLoad(LanguageMgr* p0);

		[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
		unsafe public static extern void LanguageMgrSave(LanguageMgr* p0);

		[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
		unsafe public static extern GeneralOptionsData* GeneralOptionsDataCopy(GeneralOptionsData* p0, GeneralOptionsData* p1);

		[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
		unsafe public static extern void GeneralOptionsDataDestruct(GeneralOptionsData* p0);

		[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
		unsafe public static extern GeneralOptionsData* GetGeneralOptionsData();

		[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
		unsafe public static extern void GeneralOptionsDataSetValue(GeneralOptionsData* p0, int p1);

		[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
		unsafe public static extern int GeneralOptionsDataLoad(GeneralOptionsData* p0);

		[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
		unsafe public static extern int GeneralOptionsDataSave(GeneralOptionsData* p0);

		[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
		unsafe public static extern ax* MessageHandlerGetTargets(MessageHandler* p0);

		[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
		unsafe public static extern SMsgTarget* MessageHandlerGetTarget(MessageHandler* p0, uint p1);

		[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
		unsafe public static extern void MessageHandlerEnable(MessageHandler* p0, int p1);

		[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
		unsafe public static extern void ShowErrorMessage(char* p0, char* p1);

		/// <summary>
		/// The managed SendMessage wrapper forwards here. The call returns only after the target
		/// window has handled the message, unlike PostMessageW, which just queues it.
		/// </summary>
		[MethodImpl(MethodImplOptions.Unmanaged), DllImport("__Internal", SetLastError = true, CallingConvention = CallingConvention.StdCall), SuppressUnmanagedCodeSecurity]
		unsafe public static extern int SendMessageW(HWND__* p0, uint p1, uint p2, int p3);

		/// <summary>
		/// Memory from NewArray is released with DeleteArray, not with delete.
		/// </summary>
		[MethodImpl(MethodImplOptions.Unmanaged), DllImport("__Internal", SetLastError = true, CallingConvention = CallingConvention.Cdecl), SuppressUnmanagedCodeSecurity]
		unsafe public static extern void* NewArray(uint p0);

		[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
		unsafe public static extern ConnectToRemoteLicenseServerDialog* ConnectDialogConstruct(ConnectToRemoteLicenseServerDialog* p0, CWnd* p1);

		[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
		unsafe public static extern void ConnectDialogDestruct(ConnectToRemoteLicenseServerDialog* p0);

		[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
		unsafe public static extern void ConnectDialogSetData(ConnectToRemoteLicenseServerDialog* p0, RemoteConnectionData* p1);

		[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
		unsafe public static extern void ConnectDialogGetData(ConnectToRemoteLicenseServerDialog* p0, RemoteConnectionData* p1);

		[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
		unsafe public static extern CRuntimeClass* GetDocRuntimeClass();

		[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
		unsafe public static extern void DocRefresh(LicenseServerDoc* p0);

		[MethodImpl(MethodImplOptions.Unmanaged), DllImport("__Internal", SetLastError = true, CallingConvention = CallingConvention.ThisCall), SuppressUnmanagedCodeSecurity]
		unsafe public static extern void CmdTargetBeginWaitCursor(CCmdTarget* p0);

		[MethodImpl(MethodImplOptions.Unmanaged), DllImport("__Internal", SetLastError = true, CallingConvention = CallingConvention.ThisCall), SuppressUnmanagedCodeSecurity]
		unsafe public static extern void CmdTargetEndWaitCursor(CCmdTarget* p0);

		[MethodImpl(MethodImplOptions.Unmanaged), DllImport("__Internal", SetLastError = true, CallingConvention = CallingConvention.ThisCall), SuppressUnmanagedCodeSecurity]
		unsafe public static extern uint CmdTargetInternalRelease(CCmdTarget* p0);

		[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
		public static extern void RefreshViews();

		[MethodImpl(MethodImplOptions.Unmanaged), DllImport("__Internal", SetLastError = true, CallingConvention = CallingConvention.StdCall), SuppressUnmanagedCodeSecurity]
		unsafe public static extern int CoCreateInstance(_GUID* p0, IUnknown* p1, uint p2, _GUID* p3, void** p4);

		[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
		[return: MarshalAs(UnmanagedType.U1)]
		unsafe public static extern bool ProductKeyIsValid(ProductKeyCodeData* p0);

		[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
		[return: MarshalAs(UnmanagedType.U1)]
		unsafe public static extern bool ProductKeyIsExpired(ProductKeyCodeData* p0);

		[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
		[return: MarshalAs(UnmanagedType.U1)]
		public static extern bool IsServiceInstalled();

		[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
		unsafe public static extern License* LicenseConstruct(License* p0);

		[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
		unsafe public static extern void LicenseDestruct(License* p0);

		[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
		unsafe public static extern void LicenseSetKey(License* p0, aj* p1);

		[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
		unsafe public static extern int LicenseValidate(License* p0, int p1, aj* p2, ProductKeyCodeData* p3, uint* p4);

		[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
		public static extern void LibMail_Uninitialize();

		[MethodImpl(MethodImplOptions.Unmanaged), DllImport("__Internal", SetLastError = true, CallingConvention = CallingConvention.ThisCall), SuppressUnmanagedCodeSecurity]
		unsafe public static extern std.exception* ExceptionCopy(std.exception* p0, std.exception* p1);

		[MethodImpl(MethodImplOptions.Unmanaged), DllImport("__Internal", SetLastError = true, CallingConvention = CallingConvention.ThisCall), SuppressUnmanagedCodeSecurity]
		unsafe public static extern void ExceptionDestruct(std.exception* p0);

		[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
		unsafe public static extern LSDocManager* DocManagerConstruct(LSDocManager* p0);

		[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
		unsafe public static extern aj* GetServerFromString(aj* p0, char* p1);

		/// <summary>
		/// A handle from CreateMutexW or OpenMutexW is closed with CloseHandle, and ReleaseMutex
		/// succeeds only on the thread that owns the mutex.
		/// </summary>
		[MethodImpl(MethodImplOptions.Unmanaged), DllImport("__Internal", SetLastError = true, CallingConvention = CallingConvention.StdCall), SuppressUnmanagedCodeSecurity]
		unsafe public static extern void* CreateMutexW(_SECURITY_ATTRIBUTES* p0, int p1, char* p2);

		[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
		unsafe public static extern SService* ServiceConstruct(SService* p0, char* p1, uint p2);

		[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
		unsafe public static extern SService* ServiceConstruct(SService* p0, uint p1);

		[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
		unsafe public static extern void ServiceDestruct(SService* p0);

		[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
		unsafe public static extern uint ServiceControl(SService* p0, char* p1, uint p2);

		[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
		unsafe public static extern void ServiceClose(SService* p0);

		[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
		unsafe public static extern int ServiceStart(SService* p0, [MarshalAs(UnmanagedType.U1)] bool p1);

		[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
		public static extern void NotifyAppState(int p0, int p1);

		[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
		unsafe public static extern int GetPortFromString(char* p0);

		[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
		unsafe public static extern void TraceMessage(sbyte* p0);

		[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
		unsafe public static extern void SuiteVersionConstruct(LibLicense.SuiteVersion* p0);

		[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
		unsafe public static extern SMessageSetupDialog* MessageSetupDialogConstruct(SMessageSetupDialog* p0, CWnd* p1, MsgData* p2, uint p3, uint p4);

		[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
		unsafe public static extern void MessageSetupDialogDestruct(SMessageSetupDialog* p0);

		[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
		unsafe public static extern int MessageSetupDialogSetData(SMessageSetupDialog* p0, MessageHandler* p1, ax* p2, aj* p3, aj* p4, aj* p5, aj* p6, aj* p7, [MarshalAs(UnmanagedType.U1)] bool p8, [MarshalAs(UnmanagedType.U1)] bool p9, [MarshalAs(UnmanagedType.U1)] bool p10, [MarshalAs(UnmanagedType.U1)] bool p11, int p12);

		[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
		unsafe public static extern int MessageSetupDialogGetData(SMessageSetupDialog* p0, MessageHandler* p1, int* p2);

		[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
		unsafe public static extern char* GetHelpFilePath();

		/// <summary>
		/// BstrConstruct treats a null result for a non-null input as out of memory. SysFreeString
		/// releases what this allocates.
		/// </summary>
		[MethodImpl(MethodImplOptions.Unmanaged), DllImport("__Internal", SetLastError = true, CallingConvention = CallingConvention.StdCall), SuppressUnmanagedCodeSecurity]
		unsafe public static extern char* SysAllocString(char* p0);

		[MethodImpl(MethodImplOptions.Unmanaged), DllImport("__Internal", SetLastError = true, CallingConvention = CallingConvention.ThisCall), SuppressUnmanagedCodeSecurity]
		unsafe public static extern aj* StringAssign(aj* p0, char* p1);

		[MethodImpl(MethodImplOptions.Unmanaged), DllImport("__Internal", SetLastError = true, CallingConvention = CallingConvention.ThisCall), SuppressUnmanagedCodeSecurity]
		unsafe public static extern at* SimpleStringConstruct(at* p0, IAtlStringMgr* p1);

		[MethodImpl(MethodImplOptions.Unmanaged), DllImport("__Internal", SetLastError = true, CallingConvention = CallingConvention.ThisCall), SuppressUnmanagedCodeSecurity]
		unsafe public static extern void SimpleStringDestruct(at* p0);

		[MethodImpl(MethodImplOptions.Unmanaged), DllImport("__Internal", SetLastError = true, CallingConvention = CallingConvention.ThisCall), SuppressUnmanagedCodeSecurity]
		unsafe public static extern aj* StringConstruct(aj* p0, sbyte* p1, IAtlStringMgr* p2);

		[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
		unsafe public static extern int StringToInt(aj* p0);

		[MethodImpl(MethodImplOptions.Unmanaged), DllImport("__Internal", SetLastError = true, CallingConvention = CallingConvention.StdCall), SuppressUnmanagedCodeSecurity]
		unsafe public static extern int GetClientRect(HWND__* p0, tagRECT* p1);

		[MethodImpl(MethodImplOptions.Unmanaged), DllImport("__Internal", SetLastError = true, CallingConvention = CallingConvention.StdCall), SuppressUnmanagedCodeSecurity]
		unsafe public static extern IAtlStringMgr* AfxGetStringManager();

		[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
		unsafe public static extern void SplitVersionNumber(int p0, int p1, int* p2, int* p3);

		[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
		unsafe public static extern void AppendBackslash(aj* p0);

		[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
		unsafe public static extern uint MessageDataGetId(MessageData* p0);

		[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
		[return: MarshalAs(UnmanagedType.U1)]
		unsafe public static extern bool MessageDataHasFlag(MessageData* p0, uint p1);

		[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
		unsafe public static extern aj* XmlStringGetValue(SXmlString* p0, aj* p1, char* p2);

		[MethodImpl(MethodImplOptions.Unmanaged), DllImport("__Internal", SetLastError = true, CallingConvention = CallingConvention.ThisCall), SuppressUnmanagedCodeSecurity]
		unsafe public static extern aj* StringAppend(aj* p0, at* p1);

		[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
		unsafe public static extern void XmlStringAppend(SXmlString* p0, SXmlString* p1);

		[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
		unsafe public static extern aj* MsgInfoGetText(SMsgInfo* p0, aj* p1);

		[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
		unsafe public static extern SXmlString* XmlStringConstruct(SXmlString* p0, char* p1, aj* p2);

		[MethodImpl(MethodImplOptions.Unmanaged), DllImport("__Internal", SetLastError = true, CallingConvention = CallingConvention.StdCall), SuppressUnmanagedCodeSecurity]
		unsafe public static extern uint GetCurrentProcessId();

		[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
		unsafe public static extern void XmlStringAddValue(SXmlString* p0, char* p1, int p2);

		[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
		unsafe public static extern aj* GeneralValuesGetValue(SGeneralValues* p0, aj* p1);

		/// <summary>
		/// Writes the braced text form of the GUID into p1, whose capacity is p2 characters. It
		/// returns the number of characters written including the terminator, or 0 when the buffer
		/// is too small.
		/// </summary>
		[MethodImpl(MethodImplOptions.Unmanaged), DllImport("__Internal", SetLastError = true, CallingConvention = CallingConvention.StdCall), SuppressUnmanagedCodeSecurity]
		unsafe public static extern int StringFromGUID2(_GUID* p0, char* p1, int p2);

		[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
		unsafe public static extern aj* MsgInfoGetTitle(SMsgInfo* p0, aj* p1);

		[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
		unsafe public static extern void XmlStringAddValue(SXmlString* p0, char* p1, aj* p2);

		[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
		unsafe public static extern void XmlStringAddValue(SXmlString* p0, char* p1, char* p2);

		[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
		unsafe public static extern void XmlStringDestruct(SXmlString* p0);

		[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
		unsafe public static extern SXmlString* XmlStringConstruct(SXmlString* p0, char* p1);

		/// <summary>
		/// Fills p0 with a new GUID. IsEqualGUID below compares two such values byte by byte.
		/// </summary>
		[MethodImpl(MethodImplOptions.Unmanaged), DllImport("__Internal", SetLastError = true, CallingConvention = CallingConvention.StdCall), SuppressUnmanagedCodeSecurity]
		unsafe public static extern int CoCreateGuid(_GUID* p0);

		[MethodImpl(MethodImplOptions.Unmanaged), DllImport("__Internal", SetLastError = true, CallingConvention = CallingConvention.ThisCall), SuppressUnmanagedCodeSecurity]
		unsafe public static extern void ArchiveWriteUInt(CArchive* p0, uint p1);

		[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
		unsafe public static extern void ArchiveReadUInt(SArchive* p0, uint* p1);

		[MethodImpl(MethodImplOptions.Unmanaged), DllImport("__Internal", SetLastError = true, CallingConvention = CallingConvention.ThisCall), SuppressUnmanagedCodeSecurity]
		unsafe public static extern void ArchiveClose(CArchive* p0);

		[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
		unsafe public static extern void MsgTargetSerialize(SMsgTarget* p0, SArchive* p1);

		[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
		unsafe public static extern void MsgTargetDestruct(SMsgTarget* p0);

		[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
		unsafe public static extern SObject* ObjectAssign(SObject* p0, SObject* p1);

		[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
		unsafe public static extern void MsgTargetReset(SMsgTarget* p0);

		[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
		unsafe public static extern SMsgTarget* MsgTargetConstruct(SMsgTarget* p0);

		[MethodImpl(MethodImplOptions.Unmanaged), DllImport("__Internal", SetLastError = true, CallingConvention = CallingConvention.ThisCall), SuppressUnmanagedCodeSecurity]
		unsafe public static extern CObject* ArchiveReadObject(CArchive* p0, CRuntimeClass* p1);

		[MethodImpl(MethodImplOptions.Unmanaged), DllImport("__Internal", SetLastError = true, CallingConvention = CallingConvention.StdCall), SuppressUnmanagedCodeSecurity]
		unsafe public static extern void AfxClassInit(CRuntimeClass* p0);

		[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
		unsafe public static extern CRuntimeClass* GetMsgTargetRuntimeClass();

		[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
		[return: MarshalAs(UnmanagedType.U1)]
		unsafe public static extern bool MessageDataIsEnabled(MessageData* p0, uint p1);

		[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
		unsafe public static extern MessageSetupFileHandler* MessageSetupFileConstruct(MessageSetupFileHandler* p0);

		[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
		unsafe public static extern void MessageSetupFileDestruct(MessageSetupFileHandler* p0);

		[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
		unsafe public static extern void MessageSetupFileLoad(MessageSetupFileHandler* p0, MessageHandler* p1);

		[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
		unsafe public static extern void* _getFiberPtrId();

		[MethodImpl(MethodImplOptions.Unmanaged), DllImport("__Internal", SetLastError = true, CallingConvention = CallingConvention.Cdecl), SuppressUnmanagedCodeSecurity]
		unsafe public static extern void _amsg_exit(int p0);

		[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
		public static extern void __security_init_cookie();

		[MethodImpl(MethodImplOptions.Unmanaged), DllImport("__Internal", SetLastError = true, CallingConvention = CallingConvention.StdCall), SuppressUnmanagedCodeSecurity]
		unsafe public static extern void Sleep(uint p0);

		/// <summary>
		/// Initialize passes the message held in its LanguageSupport root, together with the caught
		/// exception, to this string-and-Exception overload.
		/// </summary>
		[MethodImpl(MethodImplOptions.Unmanaged), DllImport("__Internal", SetLastError = true, CallingConvention = CallingConvention.Cdecl), SuppressUnmanagedCodeSecurity]
		unsafe public static extern void ThrowModuleLoadException(string p0, Exception p1);

		[MethodImpl(MethodImplOptions.Unmanaged), DllImport("__Internal", SetLastError = true, CallingConvention = CallingConvention.Cdecl), SuppressUnmanagedCodeSecurity]
		unsafe public static extern void ThrowModuleLoadException(string p0);

		[MethodImpl(MethodImplOptions.Unmanaged), DllImport("__Internal", SetLastError = true, CallingConvention = CallingConvention.Cdecl), SuppressUnmanagedCodeSecurity]
		unsafe public static extern void ModuleLoadFailed();

		/// <summary>
		/// Cleanup uses this to report a failure during its own work together with the exception
		/// that sent control to Cleanup.
		/// </summary>
		[MethodImpl(MethodImplOptions.Unmanaged), DllImport("__Internal", SetLastError = true, CallingConvention = CallingConvention.Cdecl), SuppressUnmanagedCodeSecurity]
		unsafe public static extern void ThrowNestedModuleLoadException(Exception p0, Exception p1);

		/// <summary>
		/// InitializeUninitializer hands DomainUnload to this as an EventHandler.
		/// </summary>
		[MethodImpl(MethodImplOptions.Unmanaged), DllImport("__Internal", SetLastError = true, CallingConvention = CallingConvention.Cdecl), SuppressUnmanagedCodeSecurity]
		unsafe public static extern void RegisterModuleUninitializer(EventHandler p0);

		/// <summary>
		/// UninitializeDefaultDomainCallback calls _cexit only while tq is set, and resets the
		/// native start-up state right after.
		/// </summary>
		[MethodImpl(MethodImplOptions.Unmanaged), DllImport("__Internal", SetLastError = true, CallingConvention = CallingConvention.Cdecl), SuppressUnmanagedCodeSecurity]
		unsafe public static extern void _cexit();

		[MethodImpl(MethodImplOptions.Unmanaged), DllImport("__Internal", SetLastError = true, CallingConvention = CallingConvention.Cdecl), SuppressUnmanagedCodeSecurity]
		unsafe public static extern int __FrameUnwindFilter(_EXCEPTION_POINTERS* p0);

		[MethodImpl(MethodImplOptions.Unmanaged), DllImport("__Internal", SetLastError = true, CallingConvention = CallingConvention.Cdecl), SuppressUnmanagedCodeSecurity]
		unsafe public static extern void terminate();

		/// <summary>
		/// A value from _encode_pointer must go through _decode_pointer before use. _initatexit_m
		/// and _initatexit_app_domain store their tables only in encoded form.
		/// </summary>
		[MethodImpl(MethodImplOptions.Unmanaged), DllImport("__Internal", SetLastError = true, CallingConvention = CallingConvention.Cdecl), SuppressUnmanagedCodeSecurity]
		unsafe public static extern void* _encode_pointer(void* p0);

		[MethodImpl(MethodImplOptions.Unmanaged), DllImport("__Internal", SetLastError = true, CallingConvention = CallingConvention.Cdecl), SuppressUnmanagedCodeSecurity]
		unsafe public static extern void* _decode_pointer(void* p0);

		[MethodImpl(MethodImplOptions.Unmanaged), DllImport("__Internal", SetLastError = true, CallingConvention = CallingConvention.Cdecl), SuppressUnmanagedCodeSecurity]
		unsafe public static extern void* _encoded_null();

		[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
		unsafe public static extern void StringRelease(aj* p0);

		[MethodImpl(MethodImplOptions.Unmanaged), DllImport("__Internal", SetLastError = true, CallingConvention = CallingConvention.ThisCall), SuppressUnmanagedCodeSecurity]
		unsafe public static extern void StdObjectDestruct(std.ao* p0);


	/// <summary>
	/// Forwards to the SendMessageW import with the same four arguments and returns its result
	/// unchanged.
	/// </summary>
	internal static unsafe int SendMessage(HWND__* hWnd, uint Msg, uint wParam, int lParam)
	{
		return SendMessageW(hWnd, Msg, wParam, lParam);
	}


	/// <summary>
	/// Converts a failing HRESULT into an MFC exception. E_OUTOFMEMORY (0x8007000E, -2147024882 as
	/// a signed int) becomes a memory exception; any other value, including a success code, goes to
	/// AfxThrowOleException.
	/// </summary>
	internal static void ThrowHResult(int hr)
	{
		if (hr == -2147024882)
		{
			AfxThrowMemoryException();
		}
		AfxThrowOleException(hr);
	}


	/// <summary>
	/// Releases p through the native delete import.
	/// </summary>
	internal static unsafe void DeletePointer(void* p)
	{
		delete(p);
	}


	/// <summary>
	/// Reads the 32-bit value at byte offset 4 of the structure returned by AfxGetModuleState and
	/// returns it as the CWinApp pointer. No null check is made on the module state.
	/// </summary>
	internal static unsafe CWinApp* AfxGetApp()
	{
		return (CWinApp*)(*(int*)((nint)AfxGetModuleState() + 4));
	}


	/// <summary>
	/// Returns a null HWND for a null CWnd. Otherwise it returns the 32-bit value at byte offset 32
	/// of the CWnd.
	/// </summary>
	internal static unsafe HWND__* GetSafeHwnd(CWnd* b)
	{
		int result;
		if (b == null)
		{
			result = 0;
		}
		else
		{
			result = *(int*)((nint)b + 32);
		}
		return (HWND__*)result;
	}


	/// <summary>
	/// Same logic as GetSafeHwnd: null maps to null, otherwise the 32-bit value at offset 32 is
	/// returned as the handle.
	/// </summary>
	internal static unsafe HWND__* ToHwnd(CWnd* b)
	{
		int result;
		if (b == null)
		{
			result = 0;
		}
		else
		{
			result = *(int*)((nint)b + 32);
		}
		return (HWND__*)result;
	}


	/// <summary>
	/// Builds a 12-byte block with the text pointer at offset 0, a second pointer at offset 4
	/// starting at 0, and a reference count at offset 8 starting at 1. It then stores the block's
	/// address in the first four bytes of b and returns b.
	/// </summary>
	internal static unsafe _bstr_t* BstrConstruct(_bstr_t* b, char* s)
	{
		// If this allocation returns null, result stays null and the check after the finally block
		// raises E_OUTOFMEMORY.
		_bstr_t.Data_t* data = (_bstr_t.Data_t*)@new(12u);
		// Stays false if _com_issue_error throws inside the try, so the finally block deletes the
		// half-built block instead of leaving it allocated.
		bool completed = false;
		_bstr_t.Data_t* result;
		try
		{
			// These two writes set offset 4 to null and the count at offset 8 to 1, the value
			// BstrDataRelease decrements.
			if (data != null)
			{
				*(int*)((nint)data + 4) = 0;
				*(int*)((nint)data + 8) = 1;
				// A null s produces a block with a null text pointer and no error. Only a null
				// result for a non-null s counts as a failure.
				char* text = SysAllocString(s);
				*(int*)data = (int)text;
				if (text == null && s != null)
				{
					_com_issue_error(-2147024882);
				}
				result = data;
			}
			else
			{
				result = null;
			}
			completed = true;
		}
		finally
		{
			// Runs only when an exception left the try early; a successful pass sets completed
			// before reaching here.
			if (!completed)
			{
				delete(data);
			}
		}
		*(int*)b = (int)result;
		// Reached with null only when the 12-byte allocation itself failed. The null has already
		// been written into b, so b holds no block if the error throws.
		if (result == null)
		{
			_com_issue_error(-2147024882);
		}
		return b;
	}


	/// <summary>
	/// Reads the block pointer from b and, if there is one, drops one reference. It then zeroes the
	/// slot, so a second BstrFree on the same b does nothing.
	/// </summary>
	internal static unsafe void BstrFree(_bstr_t* b)
	{
		_bstr_t.Data_t* data = (_bstr_t.Data_t*)(*(int*)b);
		if (data != null)
		{
			BstrDataRelease(data);
			*(int*)b = 0;
		}
	}


	/// <summary>
	/// Atomically decrements the count at offset 8 and returns the new value. Example: with a count
	/// of 2 it returns 1 and frees nothing; with a count of 1 it returns 0 after freeing the text,
	/// the offset-4 array and the block.
	/// </summary>
	internal static unsafe uint BstrDataRelease(_bstr_t.Data_t* b)
	{
		uint result = (uint)InterlockedDecrement((int*)((nint)b + 8));
		if (result == 0u && b != null)
		{
			// The text at offset 0 is released with SysFreeString because SysAllocString produced
			// it in BstrConstruct.
			char* text = (char*)(*(int*)b);
			if (text != null)
			{
				SysFreeString(text);
			}
			void* copy = (void*)(*(int*)((nint)b + 4));
			if (copy != null)
			{
				DeleteArray(copy);
			}
			// The block is deleted last, after both of its slots have been read and released.
			delete(b);
		}
		return result;
	}


	/// <summary>
	/// Stores in fl the message id that RegisterWindowMessageW returns for jo. The system returns
	/// the same id for the same string in every process, or 0 on failure.
	/// </summary>
	internal static unsafe void RegisterAppMessage()
	{
		fl = RegisterWindowMessageW(jo);
	}


	/// <summary>
	/// Passes the address of xc to _atexit_m.
	/// </summary>
	internal static unsafe void RegisterExitHandler()
	{
		_atexit_m((delegate*<void>)(&xc));
	}


	/// <summary>
	/// Returns the result of xl().
	/// </summary>
	internal static unsafe AFX_MSGMAP* GetAppMessageMap(LicenseServerApp* b)
	{
		return xl();
	}


	/// <summary>
	/// An SStringW is released by treating its storage as an aj and running StringDestruct on it.
	/// </summary>
	internal static unsafe void StringWDestruct(SStringW* b)
	{
		StringDestruct((aj*)b);
	}


	/// <summary>
	/// True when the byte at offset 288 of the application object is nonzero.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool IsAppFlagSet(LicenseServerApp* b)
	{
		return *(byte*)((nint)b + 288) != 0;
	}


	/// <summary>
	/// Calls zw with -1 and force set to false. OnStatusMessage reaches the same call when a
	/// message carries wParam 0xFFFFFFFF and lParam 0.
	/// </summary>
	internal static unsafe void OnRefreshStatus(LicenseServerApp* b)
	{
		zw(b, -1, false);
	}


	/// <summary>
	/// Each OnLaunch handler calls aal with its own SAppSingleton.Name and the arguments 0 and 1.
	/// Only OnLaunchProcessMonitor passes 0 as the last argument.
	/// </summary>
	internal static unsafe void OnLaunchHistoryExplorer(LicenseServerApp* b)
	{
		aal(b, SAppSingleton.Name.HistoryExplorer, 0, 1);
	}


	internal static unsafe void OnLaunchLibrarian(LicenseServerApp* b)
	{
		aal(b, SAppSingleton.Name.Librarian, 0, 1);
	}


	internal static unsafe void OnLaunchPrintStation(LicenseServerApp* b)
	{
		aal(b, SAppSingleton.Name.PrintStation, 0, 1);
	}


	internal static unsafe void OnLaunchReprintConsole(LicenseServerApp* b)
	{
		aal(b, SAppSingleton.Name.ReprintConsole, 0, 1);
	}


	internal static unsafe void OnLaunchSecurityCenter(LicenseServerApp* b)
	{
		aal(b, SAppSingleton.Name.SecurityCenter, 0, 1);
	}


	internal static unsafe void OnLaunchBarTender(LicenseServerApp* b)
	{
		aal(b, SAppSingleton.Name.BarTender, 0, 1);
	}


	internal static unsafe void OnLaunchPrinterMaintenance(LicenseServerApp* b)
	{
		aal(b, SAppSingleton.Name.PrinterMaintenance, 0, 1);
	}


	/// <summary>
	/// Differs from the other OnLaunch handlers only in passing 0 instead of 1 as the last argument
	/// to aal.
	/// </summary>
	internal static unsafe void OnLaunchProcessMonitor(LicenseServerApp* b)
	{
		aal(b, SAppSingleton.Name.ProcessMonitor, 0, 0);
	}


	internal static unsafe void OnLaunchIntegrationBuilder(LicenseServerApp* b)
	{
		aal(b, SAppSingleton.Name.IntegrationBuilder, 0, 1);
	}


	/// <summary>
	/// Message handler: any nonzero lParam becomes force = true, and wParam is reinterpreted as a
	/// signed int, so 0xFFFFFFFF arrives at zw as -1. It returns 0 for every message.
	/// </summary>
	internal static unsafe int OnStatusMessage(LicenseServerApp* b, uint wParam, int lParam)
	{
		bool force = lParam != 0;
		zw(b, (int)wParam, force);
		return 0;
	}


	/// <summary>
	/// Destroys the two embedded log-setup members, at offsets 304 and 316, and then calls aaj on
	/// the whole object. The members go first because they live inside b.
	/// </summary>
	internal static unsafe void AppDestruct(LicenseServerApp* b)
	{
		DatabaseLogSetupDestruct((DatabaseLogSetupData*)((nint)b + 304));
		TextFileLogSetupDestruct((TextFileLogSetupData*)((nint)b + 316));
		aaj(b);
	}


	/// <summary>
	/// Assigns sTitle to the string object at offset 4 of the about dialog.
	/// </summary>
	internal static unsafe void AboutSetTitle(SAboutDialog* b, char* sTitle)
	{
		StringAssign((aj*)((nint)b + 4), sTitle);
	}


	/// <summary>
	/// Assigns sSubTitle to the string object at offset 8 of the about dialog.
	/// </summary>
	internal static unsafe void AboutSetSubTitle(SAboutDialog* b, char* sSubTitle)
	{
		StringAssign((aj*)((nint)b + 8), sSubTitle);
	}


	/// <summary>
	/// Writes 1 into the byte at offset 12 of the about dialog.
	/// </summary>
	internal static unsafe void AboutSetCloseOnDeactivate(SAboutDialog* b)
	{
		*(sbyte*)((nint)b + 12) = 1;
	}


	/// <summary>
	/// Sets the current thread's UI culture from the Language value under a preferences key in
	/// HKEY_LOCAL_MACHINE. A missing key, a missing value or an empty string leaves the culture
	/// unchanged.
	/// </summary>
	internal static unsafe void AboutApplyLanguage(SAboutDialog* b)
	{
		Microsoft.Win32.RegistryKey registryKey = null;
		try
		{
			registryKey = Registry.LocalMachine.OpenSubKey("Software\\Seagull Scientific\\Common\\Preferences");
			string defaultValue = "";
			string language = defaultValue;
			string value;
			// The cast to string throws InvalidCastException when the stored value is not a
			// string. The finally block still closes the key before the exception leaves the
			// method.
			if (registryKey != null && (value = (string)registryKey.GetValue("Language", defaultValue)) != null)
			{
				language = value;
			}
			if (!string.IsNullOrEmpty(language))
			{
				// An unrecognized culture name makes the CultureInfo constructor throw, and that
				// exception is not caught here. Only the current thread is affected.
				Thread.CurrentThread.CurrentUICulture = new CultureInfo(language);
			}
		}
		finally
		{
			if (registryKey != null)
			{
				registryKey.Close();
			}
		}
	}


	/// <summary>
	/// Works on the process-wide Splash.Instance, not on the SSplash pointer. It does nothing when
	/// no instance exists. new string copies the native text up to its terminator, and a null
	/// pointer yields an empty string.
	/// </summary>
	internal static unsafe void SplashSetTitle(SSplash* b, char* sTitle)
	{
		Splash instance = Splash.Instance;
		if (instance != null)
		{
			instance.Title = new string(sTitle);
		}
	}


	/// <summary>
	/// Same pattern as SplashSetTitle, applied to the SubTitle property.
	/// </summary>
	internal static unsafe void SplashSetSubTitle(SSplash* b, char* sSubTitle)
	{
		Splash instance = Splash.Instance;
		if (instance != null)
		{
			instance.SubTitle = new string(sSubTitle);
		}
	}


	/// <summary>
	/// Shows the splash instance in a fixed order: it enables close-on-deactivate, centers the
	/// window, collects its data and only then calls Show. It does nothing when there is no
	/// instance.
	/// </summary>
	internal static unsafe void SplashShow(SSplash* b)
	{
		Splash instance = Splash.Instance;
		if (instance != null)
		{
			instance.CloseOnDeactivate = true;
			instance.CenterOnScreen();
			instance.CollectData();
			instance.Show();
		}
	}


	/// <summary>
	/// Forwards to SSecurityManagerWrapper.RefreshEditionInformation.
	/// </summary>
	internal static void RefreshEditionInformation()
	{
		SSecurityManagerWrapper.RefreshEditionInformation();
	}


	/// <summary>
	/// Reports availability as true for every data-services target.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool DataServicesIsAvailable(SMsgTargetDataServices* b)
	{
		return true;
	}


	/// <summary>
	/// Returns the runtime class of the general message target for this target type as well.
	/// </summary>
	internal static unsafe CRuntimeClass* DataServicesGetRuntimeClass()
	{
		return GetMsgTargetRuntimeClass();
	}


	/// <summary>
	/// Copies rhObj into b through ObjectAssign, skipping the copy when both pointers refer to the
	/// same object. It returns b so assignments can be chained.
	/// </summary>
	internal static unsafe SMsgTargetDataServices* DataServicesAssign(SMsgTargetDataServices* b, SMsgTargetDataServices* rhObj)
	{
		if (b != rhObj)
		{
			ObjectAssign((SObject*)b, (SObject*)rhObj);
		}
		return b;
	}


	/// <summary>
	/// Every data-services target reports the fixed type value 32.
	/// </summary>
	internal static unsafe uint DataServicesGetType(SMsgTargetDataServices* b)
	{
		return 32u;
	}


	/// <summary>
	/// Returns null for every data-services target, so callers must cope with there being no
	/// settings page.
	/// </summary>
	internal static unsafe SMsgTargetPage* DataServicesGetPage(SMsgTargetDataServices* b)
	{
		return null;
	}


	/// <summary>
	/// Returns false when the server properties are null or when any exception is thrown while
	/// reading them. Otherwise it returns the SystemDbIsSetup setting.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool IsSystemDatabaseSetup()
	{
		bool result;
		try
		{
			XmlDataService properties = SMsgDataServices.GetServerProperties();
			if (null == properties)
			{
				result = false;
			}
			else
			{
				result = properties.Settings.SystemDbIsSetup;
			}
		}
		catch (Exception)
		{
			result = false;
		}
		return result;
	}


	/// <summary>
	/// Compares the two GUIDs as 16 raw bytes and returns 1 when they match and 0 at the first
	/// differing byte. Example: GUIDs that differ only in the last byte pass 15 checks and return 0
	/// at index 15.
	/// </summary>
	internal static unsafe int IsEqualGUID(_GUID* rguid1, _GUID* rguid2)
	{
		byte* first = (byte*)rguid1;
		byte* second = (byte*)rguid2;
		for (int index = 0; index < 16; index++)
		{
			if (first[index] != second[index])
			{
				return 0;
			}
		}
		return 1;
	}


	/// <summary>
	/// Stores in qm the message id registered for qw.
	/// </summary>
	internal static unsafe void RegisterMessageFirst()
	{
		qm = RegisterWindowMessageW(qw);
	}


	/// <summary>
	/// Stores in qz the message id registered for rl.
	/// </summary>
	internal static unsafe void RegisterMessageSecond()
	{
		qz = RegisterWindowMessageW(rl);
	}


	/// <summary>
	/// Stores in rr the message id registered for sq.
	/// </summary>
	internal static unsafe void RegisterMessageThird()
	{
		rr = RegisterWindowMessageW(sq);
	}


	internal static unsafe void LocationManagerOnSettingChanged(SLocationManager* b, int settingId)
	{
	}


	/// <summary>
	/// Returns the address at byte offset 24 of b for every settingId, so all settings share one
	/// handler object.
	/// </summary>
	internal static unsafe SLocationHandler* GetLocationHandler(LSLocationManager* b, int settingId)
	{
		return (SLocationHandler*)((nint)b + 24);
	}


	/// <summary>
	/// Writes the language id as a 32-bit value at offset 32 of the location manager.
	/// </summary>
	internal static unsafe void SetLocationLanguage(LSLocationManager* b, SLanguageManager.LangID langId)
	{
		*(int*)((nint)b + 32) = (int)langId;
	}


	/// <summary>
	/// Returns b as it is; construction leaves the helper's memory untouched.
	/// </summary>
	internal static unsafe SDbUpgradeAdvisorHelper* UpgradeAdvisorConstruct(SDbUpgradeAdvisorHelper* b)
	{
		return b;
	}


	internal static unsafe void UpgradeAdvisorDestruct(SDbUpgradeAdvisorHelper* b)
	{
	}


	/// <summary>
	/// Asks SDbUpgradeAdvisor.IsUpgradeRequired and returns its answer; the helper instance does
	/// not enter into the result.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool IsUpgradeRequired(SDbUpgradeAdvisorHelper* b)
	{
		return SDbUpgradeAdvisor.IsUpgradeRequired();
	}



	/// <summary>
	/// Returns false only when __native_vcclrit_reason is uint.MaxValue and __native_dllmain_reason
	/// is 0 or 1, the DllMain detach and attach codes. Example: with a dllmain reason of 1 and the
	/// other reason at uint.MaxValue, none of the early returns apply and the final test yields
	/// false.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool IsManagedInitializationSafe()
	{
		if (__native_dllmain_reason == uint.MaxValue)
		{
			return true;
		}
		if (__native_vcclrit_reason != uint.MaxValue)
		{
			return true;
		}
		return __native_dllmain_reason != 1u && __native_dllmain_reason != 0u;
	}


	/// <summary>
	/// Boxes int.MaxValue for GC.KeepAlive and returns 0 for every cookie.
	/// </summary>
	internal static unsafe int KeepAliveCallback(void* cookie)
	{
		GC.KeepAlive(int.MaxValue);
		return 0;
	}


	/// <summary>
	/// True when aeu() holds and tk is false, or when aev() holds, tm is false and the native
	/// start-up state is still __uninitialized. UninitializeDefaultDomainCallback clears tk and tm
	/// and can reset that state, which makes this true again.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool NeedsModuleInitialization()
	{
		return (aeu() && !tk) || (aev() && !tm && __native_startup_state == __enative_startup_state.__uninitialized);
	}


	/// <summary>
	/// Sets Entered back to 0, which turns DomainUnload into a no-op.
	/// </summary>
	internal static void ResetEntered()
	{
		Entered = 0;
	}


	/// <summary>
	/// Sets Uninitialized back to 0, which lets the next DomainUnload claim the once-only flag
	/// again.
	/// </summary>
	internal static void ResetUninitialized()
	{
		Uninitialized = 0;
	}


	/// <summary>
	/// Clears IsDefaultDomain to false.
	/// </summary>
	internal static void ResetIsDefaultDomain()
	{
		IsDefaultDomain = false;
	}


	/// <summary>
	/// Returns InitializedPerProcess to Progress.State.None.
	/// </summary>
	internal static void ResetInitializedPerProcess()
	{
		InitializedPerProcess = Progress.State.None;
	}


	/// <summary>
	/// Returns InitializedNative to Progress.State.None.
	/// </summary>
	internal static void ResetInitializedNative()
	{
		InitializedNative = Progress.State.None;
	}


	/// <summary>
	/// Returns InitializedPerAppDomain to Progress.State.None.
	/// </summary>
	internal static void ResetInitializedPerAppDomain()
	{
		InitializedPerAppDomain = Progress.State.None;
	}


	/// <summary>
	/// Returns InitializedVtables to Progress.State.None.
	/// </summary>
	internal static void ResetInitializedVtables()
	{
		InitializedVtables = Progress.State.None;
	}


	/// <summary>
	/// Stores a failure message in b's GC root before calling aex. If the same b reaches
	/// Initialize's catch block, that handler reports whichever message GcRootAssign stored last.
	/// </summary>
	internal static unsafe void InitializeDefaultAppDomain(LanguageSupport* b)
	{
		GcRootAssign((StringHandle*)b, "The C++ module failed to load while attempting to initialize the default appdomain.\n");
		aex();
	}


	/// <summary>
	/// Stores its failure message in b, then registers DomainUnload with
	/// RegisterModuleUninitializer. The message is set first so that a failure during registration
	/// is reported with this text.
	/// </summary>
	[DebuggerStepThrough]
	internal unsafe static void InitializeUninitializer(LanguageSupport* b)
	{
		GcRootAssign((StringHandle*)b, "The C++ module failed to load during registration for the unload events.\n");
		RegisterModuleUninitializer(new EventHandler(DomainUnload));
	}


	/// <summary>
	/// Runs _app_exit_callback; Cleanup calls it after decrementing tn.
	/// </summary>
	internal static void CallAppExitCallback()
	{
		_app_exit_callback();
	}


	/// <summary>
	/// Runs _exit_callback and clears tk. If tq is set, it also calls _cexit, resets the native
	/// start-up state to __uninitialized and clears tq. It always clears tm and returns 0.
	/// </summary>
	internal static unsafe int UninitializeDefaultDomainCallback(void* cookie)
	{
		_exit_callback();
		tk = false;
		if (tq)
		{
			_cexit();
			// Resetting the state together with tm makes the second clause of
			// NeedsModuleInitialization true again.
			__native_startup_state = __enative_startup_state.__uninitialized;
			tq = false;
		}
		tm = false;
		return 0;
	}


	/// <summary>
	/// Does its work at most once per cycle of Uninitialized, and only after Entered is nonzero. It
	/// decrements tn, runs _app_exit_callback, and calls afo only if this decrement brought tn to
	/// zero. Example: with tn at 2 the decrement leaves 1 and afo is skipped; with tn at 1 it
	/// leaves 0 and afo runs.
	/// </summary>
	[PrePrepareMethod]
	[ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
	internal static void DomainUnload(object source, EventArgs arguments)
	{
		if (Entered != 0 && Interlocked.Exchange(ref Uninitialized, 1) == 0)
		{
			// The result of the decrement is captured before the exit callback runs, so the afo
			// decision is based on tn as this call left it.
			bool lastDomain = Interlocked.Decrement(ref tn) == 0;
			_app_exit_callback();
			if (lastDomain)
			{
				afo();
			}
		}
	}


	/// <summary>
	/// Undoes the tn increment made by Initialize and runs the exit callback, calling afo when tn
	/// reaches zero. Any failure is rethrown as a nested module-load exception that carries both
	/// innerException and the new error, or null when the thrown object is not an Exception.
	/// </summary>
	[ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
	[DebuggerStepThrough]
	internal unsafe static void Cleanup(LanguageSupport* b, Exception innerException)
	{
		try
		{
			bool lastDomain = Interlocked.Decrement(ref tn) == 0;
			CallAppExitCallback();
			if (lastDomain)
			{
				afo();
			}
		}
		catch (Exception ex)
		{
			ThrowNestedModuleLoadException(innerException, ex);
		}
		catch
		{
			ThrowNestedModuleLoadException(innerException, null);
		}
	}


	/// <summary>
	/// Increments tn and runs afl(b). On failure it calls Cleanup when the increment happened, then
	/// throws a module-load exception carrying the message last stored in b.
	/// </summary>
	[DebuggerStepThrough]
	[ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
	internal unsafe static void Initialize(LanguageSupport* b)
	{
		bool entered = false;
		RuntimeHelpers.PrepareConstrainedRegions();
		try
		{
			// The generic message is stored first, so it is the text reported when afl(b) fails
			// without storing a more specific one.
			GcRootAssign((StringHandle*)b, "The C++ module failed to load.\n");
			RuntimeHelpers.PrepareConstrainedRegions();
			// The empty try with work in its finally block, inside a constrained region, keeps the
			// increment of tn and the setting of entered together: a thread abort cannot land
			// between them.
			try
			{
			}
			finally
			{
				Interlocked.Increment(ref tn);
				entered = true;
			}
			afl(b);
		}
		catch (Exception ex)
		{
			// entered is false only if the failure happened before the increment, and then Cleanup
			// must not decrement tn.
			if (entered)
			{
				Cleanup(b, ex);
			}
			ThrowModuleLoadException(GcRootGetTarget((StringHandle*)b), ex);
		}
		catch
		{
			if (entered)
			{
				Cleanup(b, null);
			}
			ThrowModuleLoadException(GcRootGetTarget((StringHandle*)b), (Exception)null);
		}
	}


	/// <summary>
	/// Gives the LanguageSupport a fresh GC root for its message string and returns b.
	/// </summary>
	internal static unsafe LanguageSupport* LanguageSupportConstruct(LanguageSupport* b)
	{
		GcRootConstruct((StringHandle*)b);
		return b;
	}


	/// <summary>
	/// Frees the GC root created by LanguageSupportConstruct.
	/// </summary>
	internal static unsafe void LanguageSupportDestruct(LanguageSupport* b)
	{
		GcRootDestruct((StringHandle*)b);
	}


	/// <summary>
	/// Allocates a normal GCHandle with no target and stores its value as a 32-bit int in the first
	/// four bytes of b. It must run before GcRootAssign, GcRootGetTarget or GcRootDestruct touch
	/// the same b.
	/// </summary>
	[DebuggerStepThrough]
	internal unsafe static StringHandle* GcRootConstruct(StringHandle* b)
	{
		IntPtr handle = (IntPtr)GCHandle.Alloc(null);
		*(int*)b = (int)handle.ToPointer();
		return b;
	}


	/// <summary>
	/// Frees the handle stored in b and zeroes the slot. A second call would convert the zero back
	/// into a GCHandle, and that conversion throws InvalidOperationException.
	/// </summary>
	[DebuggerStepThrough]
	internal unsafe static void GcRootDestruct(StringHandle* b)
	{
		GCHandle handle = (GCHandle)new IntPtr(*(int*)b);
		handle.Free();
		*(int*)b = 0;
	}


	/// <summary>
	/// Replaces the string the handle in b refers to and returns b. The handle keeps the string
	/// alive until it is replaced or freed.
	/// </summary>
	[DebuggerStepThrough]
	internal unsafe static StringHandle* GcRootAssign(StringHandle* b, string t)
	{
		GCHandle handle = (GCHandle)new IntPtr(*(int*)b);
		handle.Target = t;
		return b;
	}


	/// <summary>
	/// Returns the string stored by the latest GcRootAssign, or null if none has been stored since
	/// GcRootConstruct.
	/// </summary>
	internal unsafe static string GcRootGetTarget(StringHandle* b)
	{
		GCHandle handle = (GCHandle)new IntPtr(*(int*)b);
		return (string)handle.Target;
	}


	/// <summary>
	/// Rebuilds the GCHandle from LockHandle and returns it boxed as a ValueType, or returns null
	/// while LockHandle is null.
	/// </summary>
	[DebuggerStepThrough]
	internal unsafe static ValueType GetLock()
	{
		if (LockHandle != null)
		{
			return (ValueType)GCHandle.FromIntPtr(new IntPtr(LockHandle));
		}
		return null;
	}


	/// <summary>
	/// The lock counts as valid whenever agb() returns a non-null object.
	/// </summary>
	[DebuggerStepThrough]
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool IsLockValid()
	{
		return agb() != null;
	}


	/// <summary>
	/// Creates a new lock object through aga, after nulling LockHandle and resetting the count,
	/// whenever IsLockValid fails. It always adds one reference. Example: the first call on an
	/// empty lock leaves LockRefCount at 1, and a second call leaves it at 2.
	/// </summary>
	[DebuggerStepThrough]
	internal unsafe static void AddLockRef()
	{
		if (!IsLockValid())
		{
			object lockObject = new object();
			LockHandle = null;
			aga(lockObject);
			LockRefCount = 0;
		}
		LockRefCount = LockRefCount + 1;
	}


	/// <summary>
	/// Enters the monitor of the object returned by agb() and returns true. It returns false
	/// without blocking when the lock is not valid. A true result must be balanced by TryExitLock
	/// on the same thread.
	/// </summary>
	[DebuggerStepThrough]
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool TryEnterLock()
	{
		bool result = false;
		if (IsLockValid())
		{
			Monitor.Enter(agb());
			result = true;
		}
		return result;
	}


	/// <summary>
	/// Exits the monitor of agb(), returning false and doing nothing when the lock is not valid.
	/// Monitor.Exit throws SynchronizationLockException if the calling thread does not hold the
	/// monitor.
	/// </summary>
	[DebuggerStepThrough]
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool TryExitLock()
	{
		bool result = false;
		if (IsLockValid())
		{
			Monitor.Exit(agb());
			result = true;
		}
		return result;
	}


	/// <summary>
	/// Adds one reference, creating the lock object if needed, and reports whether a valid lock now
	/// exists. Each successful call needs a matching RemoveLockRef.
	/// </summary>
	[DebuggerStepThrough]
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool InitializeLock()
	{
		AddLockRef();
		return IsLockValid();
	}


	/// <summary>
	/// Drops one reference and calls agc when the count reaches 0. Example: from 2 the count goes
	/// to 1 and nothing else happens; from 1 it goes to 0 and agc runs.
	/// </summary>
	[DebuggerStepThrough]
	internal static void RemoveLockRef()
	{
		LockRefCount = LockRefCount - 1;
		if (LockRefCount == 0)
		{
			agc();
		}
	}


	/// <summary>
	/// Mirrors _initatexit_app_domain but writes to tv, tw and tu. It returns 1 after allocating
	/// the 128-byte table, or 0 without allocating when InitializeLock does not report a valid
	/// lock.
	/// </summary>
	[DebuggerStepThrough]
	internal unsafe static int _initatexit_m()
	{
		bool expected = true;
		int result = 0;
		if (InitializeLock() == expected)
		{
			IntPtr memory = Marshal.AllocHGlobal(128);
			// The table address is stored only in encoded form, and tw receives the same encoded
			// value as tv.
			tv = (delegate*<void>*)_encode_pointer(memory.ToPointer());
			tw = tv;
			tu = 32u;
			result = 1;
		}
		return result;
	}


	/// <summary>
	/// Allocates a 128-byte per-domain exit table when the lock is valid. It stores the encoded
	/// start in both the begin and end fields, so the table starts empty with room for 32 entries.
	/// It returns 1 whether or not the lock was valid.
	/// </summary>
	[DebuggerStepThrough]
	internal unsafe static int _initatexit_app_domain()
	{
		bool expected = true;
		if (InitializeLock() == expected)
		{
			IntPtr memory = Marshal.AllocHGlobal(128);
			__onexitbegin_app_domain = (delegate*<void>*)_encode_pointer(memory.ToPointer());
			__onexitend_app_domain = __onexitbegin_app_domain;
			__exit_list_size_app_domain = 32u;
		}
		return 1;
	}


	/// <summary>
	/// Module handle of the assembly module that defines ThisModule; ResolveMethodPointer resolves
	/// tokens against it.
	/// </summary>
	[DebuggerStepThrough]
	internal static ModuleHandle GetThisModuleHandle()
	{
		return typeof(ThisModule).Module.ModuleHandle;
	}


	/// <summary>
	/// Treats the numeric value of methodToken as a metadata token in this module. It resolves that
	/// token to a method handle and returns the native entry point from GetFunctionPointer as a
	/// function pointer.
	/// </summary>
	[DebuggerStepThrough]
	internal unsafe static delegate*<void*> ResolveMethodPointer(delegate*<void*> methodToken)
	{
		ModuleHandle module = GetThisModuleHandle();
		RuntimeMethodHandle method = module.ResolveMethodHandle((int)methodToken);
		IntPtr pointer = method.GetFunctionPointer();
		return (delegate*<void*>)pointer.ToPointer();
	}


	/// <summary>
	/// Reads the GCHandle stored at offset 12 of b and calls agz(b) when it has no target. It reads
	/// the slot again, so any value agz(b) left there is the one used. With still no
	/// LocationManager it returns true; otherwise it asks IsDefault with managed copies of both
	/// names.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool LocationManagerIsDefault(SLocationManager* b, char* applicationName, char* locationName)
	{
		GCHandle handle = (GCHandle)new IntPtr(*(int*)((nint)b + 12));
		if (handle.Target == null)
		{
			agz(b);
		}
		handle = (GCHandle)new IntPtr(*(int*)((nint)b + 12));
		LocationManager locationManager = (LocationManager)handle.Target;
		if (locationManager == null)
		{
			return true;
		}
		return locationManager.IsDefault(new string(applicationName), new string(locationName));
	}


	/// <summary>
	/// Follows the same lookup as LocationManagerIsDefault through the handle at offset 12 and
	/// agz(b). It does nothing when no LocationManager is available afterwards.
	/// </summary>
	internal unsafe static void LocationManagerResetToDefault(SLocationManager* b, char* applicationName, char* locationName)
	{
		GCHandle handle = (GCHandle)new IntPtr(*(int*)((nint)b + 12));
		if (handle.Target == null)
		{
			agz(b);
		}
		handle = (GCHandle)new IntPtr(*(int*)((nint)b + 12));
		LocationManager locationManager = (LocationManager)handle.Target;
		if (locationManager != null)
		{
			locationManager.ResetToDefault(new string(applicationName), new string(locationName));
		}
	}


	/// <summary>
	/// Looks up the LocationSetup through the GCHandle at offset 16, calling ahb(b) when the handle
	/// has no target and then reading the slot again. It returns false when there is still no
	/// object; otherwise it returns the result of showing it with parent as the owner window.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool LocationManagerShowSetup(SLocationManager* b, HWND__* parent)
	{
		GCHandle handle = (GCHandle)new IntPtr(*(int*)((nint)b + 16));
		if (handle.Target == null)
		{
			ahb(b);
		}
		handle = (GCHandle)new IntPtr(*(int*)((nint)b + 16));
		LocationSetup locationSetup = (LocationSetup)handle.Target;
		if (locationSetup == null)
		{
			return false;
		}
		return locationSetup.Show((IntPtr)parent);
	}


	/// <summary>
	/// Adds a setup location to the LocationSetup held at offset 16. The first argument passed is
	/// the string held by the handle at offset 20. The offset-16 handle must already have a target,
	/// because this method does not create one, and a null target throws NullReferenceException.
	/// </summary>
	internal unsafe static void LocationManagerAddSetupLocation(SLocationManager* b, char* locationName, int settingId, uint resourceId, ILocationStrategy strategy)
	{
		string text = null;
		// A resourceId of 0 means no description, and null is passed on. Any other id loads the
		// resource text through GetString and copies it into a managed string.
		if (resourceId != 0u)
		{
			text = new string(SimpleStringGetString((at*)GetString(resourceId)));
		}
		GCHandle gchandle = (GCHandle)new IntPtr(*(int*)((nint)b + 20));
		string text2 = (string)gchandle.Target;
		gchandle = (GCHandle)new IntPtr(*(int*)((nint)b + 16));
		((LocationSetup)gchandle.Target).AddSetupLocation(text2, new string(locationName), settingId, text, strategy);
	}


	internal unsafe static void LocationManagerOnPathChanged(SLocationManager* b, int settingId, char* path)
	{
	}


	/// <summary>
	/// Creates the delegate proxy on the first call, when the handle at offset 4 of b has no
	/// target, and caches it there. Later calls return that same proxy even if they pass a
	/// different pNativeTarget.
	/// </summary>
	internal unsafe static SLocationManager.delegate_proxy_type GetDelegateProxy(msclr.delegate_map.@internal.LocationProxyFactory* b, SLocationManager* pNativeTarget)
	{
		GCHandle gchandle = (GCHandle)new IntPtr(*(int*)((nint)b + 4));
		if (gchandle.Target == null)
		{
			SLocationManager.delegate_proxy_type target = new SLocationManager.delegate_proxy_type(pNativeTarget);
			gchandle = (GCHandle)new IntPtr(*(int*)((nint)b + 4));
			gchandle.Target = target;
		}
		gchandle = (GCHandle)new IntPtr(*(int*)((nint)b + 4));
		return (SLocationManager.delegate_proxy_type)gchandle.Target;
	}


	/// <summary>
	/// Frees the GCHandle stored in the first four bytes of b and zeroes them. The handle must be
	/// valid, because converting a zero value throws InvalidOperationException.
	/// </summary>
	[DebuggerStepThrough]
	internal unsafe static void FreeGcHandle(da* b)
	{
		GCHandle gchandle = (GCHandle)new IntPtr(*(int*)b);
		gchandle.Free();
		*(int*)b = 0;
	}


	/// <summary>
	/// Same as the da overload: it frees the stored GCHandle and zeroes the slot, so it must run
	/// once per allocated handle.
	/// </summary>
	[DebuggerStepThrough]
	internal unsafe static void FreeGcHandle(cq* b)
	{
		GCHandle gchandle = (GCHandle)new IntPtr(*(int*)b);
		gchandle.Free();
		*(int*)b = 0;
	}


	/// <summary>
	/// Same as the other FreeGcHandle overloads, applied to a cr. It frees the handle and writes 0
	/// back into the slot.
	/// </summary>
	[DebuggerStepThrough]
	internal unsafe static void FreeGcHandle(cr* b)
	{
		GCHandle gchandle = (GCHandle)new IntPtr(*(int*)b);
		gchandle.Free();
		*(int*)b = 0;
	}
}
