/*
 * Connects native C++ code to managed .NET objects. It declares native entry points for strings,
 * archives, registry access, XML, window messages and C++ exceptions, and gives managed bodies to
 * functions the native side calls with raw object pointers. The serial-port functions look up a
 * pooled SerialPortMonitor by the native bridge pointer and push port settings, trigger rules and
 * outgoing text into it. The location and dialog functions reach into native structs at fixed byte
 * offsets, where managed objects are kept as GCHandle values stored in 32-bit integers. Module
 * start-up and shutdown share the counter jb: Initialize increments it, and Cleanup and
 * OnDomainUnload decrement it and call si when it reaches zero, while a reference-counted lock
 * guards the exit-callback lists.
 */
using System;
using System.Diagnostics;
using System.Windows.Forms;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Runtime.ConstrainedExecution;
using System.Security;
using System.Threading;
using System.IO.Ports;
using Microsoft.VisualC;
using Commander.Managed;
using Seagull.Librarian.LocationSetup;
[assembly:RuntimeCompatibility(WrapNonExceptionThrows=false)]
[assembly:CLSCompliant(false)]

internal partial class Module1
{
	/// <summary>
	/// FixedAddressValueType keeps each of these statics at one unchanging address, so native code
	/// can hold a pointer to it. OnDomainUnload sets this field to 1 with Interlocked.Exchange, so
	/// that only the first caller does the unload work; ResetDomainUnloadStarted puts it back to 0.
	/// </summary>
	[FixedAddressValueType]
	internal static int s_domainUnloadStarted;
	[FixedAddressValueType]
	internal static c.Progress.State s_progressState1;
	[FixedAddressValueType]
	internal static bool s_isActive;
	[FixedAddressValueType]
	internal static c.Progress.State s_progressState2;
	/// <summary>
	/// OnDomainUnload does nothing while this is zero, so unload work is skipped for a module that
	/// never reached the initialized state. ResetModuleInitialized sets it back to zero.
	/// </summary>
	[FixedAddressValueType]
	internal static int s_isModuleInitialized;
	[FixedAddressValueType]
	internal static c.Progress.State s_progressState3;
	[FixedAddressValueType]
	internal static c.Progress.State s_progressState4;
	/// <summary>
	/// Capacity of the app-domain exit list, counted in entries rather than bytes.
	/// _initatexit_app_domain sets it to 32, which matches its 128-byte block when each entry is
	/// four bytes wide.
	/// </summary>
	[FixedAddressValueType]
	internal static uint __exit_list_size_app_domain;
	/// <summary>
	/// Begin and end of the app-domain exit list. _initatexit_app_domain points both at the same
	/// encoded address, so the list starts out empty.
	/// </summary>
	[FixedAddressValueType]
	internal static unsafe delegate*<void>* __onexitbegin_app_domain;
	[FixedAddressValueType]
	internal static unsafe delegate*<void>* __onexitend_app_domain;
	/// <summary>
	/// GetLockHandle turns this raw value back into a GCHandle when it is non-null and returns null
	/// otherwise. AddLockRef clears it to null before handing a new lock object to su.
	/// </summary>
	[FixedAddressValueType]
	internal static unsafe void* s_lockHandle;
	/// <summary>
	/// Number of outstanding AcquireLock calls. AddLockRef raises it and ReleaseLock lowers it;
	/// reaching zero in ReleaseLock is what triggers sw().
	/// </summary>
	[FixedAddressValueType]
	internal static int s_lockRefCount;

	/// <summary>
	/// Each DllImport "__Internal" declaration that follows binds to a native function. The
	/// ThisCall ones receive the native object they act on as p0, in the same way C++ passes this,
	/// so the first argument must always be a live native object of the declared type.
	/// </summary>
	[DllImport("__Internal", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe ATL.f* AssignString(ATL.f* p0, char* p1);

	[DllImport("__Internal", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe ATL.IAtlStringMgr* AfxGetStringManager();

	[DllImport("__Internal", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe ATL.o* ConstructSimpleString(ATL.o* p0, ATL.IAtlStringMgr* p1);

	[DllImport("__Internal", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe void SetStringAt(CStringArray* p0, int p1, ATL.f* p2);

	[DllImport("__Internal", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe void* @new(uint p0);

	[DllImport("__Internal", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe void _CxxThrowException(void* p0, _s__ThrowInfo* p1);

	/// <summary>
	/// Returns the character buffer of a native string. Callers in this class wrap the result in
	/// new string(char*), which copies up to the first null character, so the managed copy does not
	/// change if the native string changes later.
	/// </summary>
	[DllImport("__Internal", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe char* GetChars(ATL.o* p0);

	[DllImport("__Internal", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe void DeleteArray(void* p0);

	[DllImport("__Internal", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe void delete(void* p0);

	[DllImport("__Internal", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe void DestroyString(ATL.f* p0);

	[DllImport("__Internal", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe void DestroySimpleString(ATL.o* p0);

	[DllImport("__Internal", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe ATL.f* ConstructString(ATL.f* p0, ATL.f* p1);

	[DllImport("__Internal", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe ATL.f* ConstructString(ATL.f* p0);

	[DllImport("__Internal", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern void AfxThrowOleException(int p0);

	[DllImport("__Internal", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern void AfxThrowMemoryException();

	/// <summary>
	/// The U1 return marshals the native one-byte bool. SetFilterList relies on it to skip empty
	/// filter strings.
	/// </summary>
	[DllImport("__Internal", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	[return: MarshalAs(UnmanagedType.U1)]
	public static extern unsafe bool IsEmpty(ATL.o* p0);

	[DllImport("__Internal", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe ATL.f* ConstructString(ATL.f* p0, char* p1);

	[DllImport("__Internal", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe ATL.f* AssignString(ATL.f* p0, ATL.f* p1);

	[DllImport("__Internal", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe ATL.f* AppendString(ATL.f* p0, ATL.o* p1);

	/// <summary>
	/// U2 passes the char as a two-byte UTF-16 unit, matching the wide-character native strings
	/// used throughout.
	/// </summary>
	[DllImport("__Internal", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe ATL.f* AppendString(ATL.f* p0, [MarshalAs(UnmanagedType.U2)] char p1);

	[DllImport("__Internal", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern int __CxxQueryExceptionSize();

	[DllImport("__Internal", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe int __CxxDetectRethrow(void* p0);

	[DllImport("__Internal", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern void AfxThrowInvalidArgException();

	[DllImport("__Internal", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe void DeleteCriticalSection(_RTL_CRITICAL_SECTION* p0);

	/// <summary>
	/// Declarations that carry MethodImpl Unmanaged and PreserveSig but no DllImport have native
	/// bodies in this same module rather than in an imported library. Their signatures are used
	/// exactly as declared, without HRESULT translation.
	/// </summary>
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe SRegVal* ConstructRegValue(SRegVal* p0);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe void DestroyRegValue(SRegVal* p0);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe int GetRegValueString(SRegVal* p0, ATL.f* p1);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe OleBusySuppressor* ConstructBusySuppressor(OleBusySuppressor* p0, [MarshalAs(UnmanagedType.U1)] bool p1);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe void DestroyBusySuppressor(OleBusySuppressor* p0);

	[DllImport("__Internal", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe AFX_MODULE_STATE* AfxGetModuleState();

	[DllImport("__Internal", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe CStringArray* ConstructStringArray(CStringArray* p0);

	[DllImport("__Internal", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe void DestroyStringArray(CStringArray* p0);

	[DllImport("__Internal", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe void __CxxUnregisterExceptionObject(void* p0, int p1);

	[DllImport("__Internal", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe int __CxxExceptionFilter(void* p0, void* p1, int p2, void* p3);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe SRegistry* ConstructRegistry(SRegistry* p0, HKEY__* p1);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe void DestroyRegistry(SRegistry* p0);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe int ReadRegistryValue(SRegistry* p0, char* p1, char* p2, SRegVal* p3);

	[DllImport("__Internal", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe int AfxMessageBox(char* p0, uint p1, uint p2);

	[DllImport("__Internal", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe int __CxxRegisterExceptionObject(void* p0, void* p1);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe SFileName* ConstructFileName(SFileName* p0, char* p1);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe void DestroyFileName(SFileName* p0);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe ATL.f* GetString(uint p0);

	[DllImport("__Internal", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe void ConstructCmdTarget(CCmdTarget* p0);

	[DllImport("__Internal", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe void DestroyCmdTarget(CCmdTarget* p0);

	[DllImport("__Internal", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe void* LocalFree(void* p0);

	[DllImport("__Internal", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe uint ArchiveRead(CArchive* p0, void* p1, uint p2);

	[DllImport("__Internal", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe void ArchiveWrite(CArchive* p0, void* p1, uint p2);

	[DllImport("__Internal", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe uint ArchiveReadCount(CArchive* p0);

	[DllImport("__Internal", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe void ArchiveWriteCount(CArchive* p0, uint p1);

	[DllImport("__Internal", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe uint RegisterWindowMessageW(char* p0);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public static extern void _com_issue_error(int p0);

	[DllImport("__Internal", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe CPlex* CreatePlex(CPlex** p0, uint p1, uint p2);

	[DllImport("__Internal", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe void FreePlexChain(CPlex* p0);

	[DllImport("__Internal", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe int CreateDialogWindow(CDialog* p0, char* p1, CWnd* p2);

	[DllImport("__Internal", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe void DestroyDialog(CDialog* p0);

	[DllImport("__Internal", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe int SystemTimeToVariantTime(_SYSTEMTIME* p0, double* p1);

	[DllImport("__Internal", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe void AfxThrowArchiveException(int p0, char* p1);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe void DestroySDialog(SDialog* p0);

	[DllImport("__Internal", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe int VariantTimeToSystemTime(double p0, _SYSTEMTIME* p1);

	[DllImport("__Internal", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe void* AllocateArray(uint p0);

	[DllImport("__Internal", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe uint ExternalAddRef(CCmdTarget* p0);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe LanguageManager* GetLanguageManager();

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe ATL.f* GetLanguageFileName(ATL.f* p0, SLanguageManager.FileTypes p1, SLanguageManager.LangID p2);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe SLanguageManager.LangID GetLanguageId(SLanguageManager* p0);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe MessageSetupFileHandler* ConstructSetupFileHandler(MessageSetupFileHandler* p0);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe void DestroySetupFileHandler(MessageSetupFileHandler* p0);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe void AttachMessageHandler(MessageSetupFileHandler* p0, MessageHandler* p1);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe CmdrMessageHandler* GetCmdrMessageHandler();

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe void* _getFiberPtrId();

	[DllImport("__Internal", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern void _amsg_exit(int p0);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public static extern void __security_init_cookie();

	[DllImport("__Internal", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern void Sleep(uint p0);

	/// <summary>
	/// Initialize uses both overloads of ThrowModuleLoadException. The first overload attaches the
	/// exception that stopped loading, and the second reports only the message text.
	/// </summary>
	[DllImport("__Internal", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern void ThrowModuleLoadException(string p0, Exception p1);

	[DllImport("__Internal", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern void ThrowModuleLoadException(string p0);

	[DllImport("__Internal", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern void ReportModuleFailure();

	[DllImport("__Internal", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern void ThrowNestedModuleLoadException(Exception p0, Exception p1);

	/// <summary>
	/// InitializeUninitializer passes OnDomainUnload here, so unload work runs through that
	/// handler.
	/// </summary>
	[DllImport("__Internal", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern void RegisterModuleUninitializer(EventHandler p0);

	[DllImport("__Internal", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern void _cexit();

	[DllImport("__Internal", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe int __FrameUnwindFilter(_EXCEPTION_POINTERS* p0);

	[DllImport("__Internal", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern void terminate();

	/// <summary>
	/// _encode_pointer is used by both exit-list setup methods to store the start of each newly
	/// allocated block in encoded form.
	/// </summary>
	[DllImport("__Internal", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe void* _encode_pointer(void* p0);

	[DllImport("__Internal", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe void* _decode_pointer(void* p0);

	[DllImport("__Internal", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe void* _encoded_null();

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe void GetApplicationPath(ATL.f* p0);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe ATL.f* GetAppRegKey(ATL.f* p0);

	[DllImport("__Internal", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe CWinThread* AfxGetThread();

	[DllImport("__Internal", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe void InitializeCriticalSection(_RTL_CRITICAL_SECTION* p0);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe uint GetMessageId(MessageData* p0);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	[return: MarshalAs(UnmanagedType.U1)]
	public static extern unsafe bool HasMessageFlag(MessageData* p0, uint p1);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe ATL.f* GetXmlValue(SXmlString* p0, ATL.f* p1, char* p2);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe void AppendXml(SXmlString* p0, SXmlString* p1);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe ATL.f* GetMessageInfoText(SMsgInfo* p0, ATL.f* p1);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe SXmlString* ConstructXmlString(SXmlString* p0, char* p1, ATL.f* p2);

	[DllImport("__Internal", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern uint GetCurrentProcessId();

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe void AddXmlElement(SXmlString* p0, char* p1, int p2);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe ATL.f* GetGeneralValue(SGeneralValues* p0, ATL.f* p1);

	[DllImport("__Internal", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe int StringFromGUID2(_GUID* p0, char* p1, int p2);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe ATL.f* GetMessageInfoDetail(SMsgInfo* p0, ATL.f* p1);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe void AddXmlElement(SXmlString* p0, char* p1, ATL.f* p2);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe void AddXmlElement(SXmlString* p0, char* p1, char* p2);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe void DestroyXmlString(SXmlString* p0);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe SXmlString* ConstructXmlString(SXmlString* p0, char* p1);

	[DllImport("__Internal", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe int CoCreateGuid(_GUID* p0);

	[DllImport("__Internal", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe void ArchiveWriteValue(CArchive* p0, uint p1);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe void ArchiveReadValue(SArchive* p0, uint* p1);

	[DllImport("__Internal", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe void CloseArchive(CArchive* p0);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe void SerializeMessageTarget(SMsgTarget* p0, SArchive* p1);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe void DestroyMessageTarget(SMsgTarget* p0);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe SObject* CopyObject(SObject* p0, SObject* p1);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe void ReleaseMessageTarget(SMsgTarget* p0);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe SMsgTarget* ConstructMessageTarget(SMsgTarget* p0);

	[DllImport("__Internal", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe CObject* ReadObject(CArchive* p0, CRuntimeClass* p1);

	[DllImport("__Internal", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe void AfxClassInit(CRuntimeClass* p0);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe CRuntimeClass* GetThisRuntimeClass();

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	[return: MarshalAs(UnmanagedType.U1)]
	public static extern unsafe bool IsMessageDataValid(MessageData* p0, uint p1);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe void DestroyRecipient(MRecipient* p0);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe MRecipient* CopyRecipient(MRecipient* p0, MRecipient* p1);

	[DllImport("__Internal", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe void DestroyStdObject(std.cf* p0);

	[DllImport("__Internal", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe std.exception* CopyStdException(std.exception* p0, std.exception* p1);

	[DllImport("__Internal", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe void DestroyStdException(std.exception* p0);

	/// <summary>
	/// Applies port settings to the monitor that belongs to bridge b, and does nothing when no
	/// monitor is pooled for that pointer. Parity, stop bits and flow control are each translated
	/// case by case into System.IO.Ports values. For example, Odd, One5 and Hardware become
	/// Parity.Odd, StopBits.OnePointFive and Handshake.RequestToSend. An enum value that matches no
	/// case leaves that monitor property as it was.
	/// </summary>
	internal static unsafe void ConfigurePort(CSerialPortMonitorBridge* b, ATL.f* comName, int baudRate, SerialPortDataBits dataBits, SerialPortParity parity, SerialPortStopBits stopBits, SerialPortFlowControl flowControl)
	{
		// The native pointer value itself is the key into the monitor pool, so b must be the exact
		// bridge address that the monitor was registered under.
		SerialPortMonitor monitor = SerialPortMonitor.GetItemFromObjectPool((IntPtr)(void*)b);
		if (monitor != null)
		{
			// comName is read through the ATL.o view of the same object so that GetChars can reach
			// its buffer, and the resulting text is copied into a managed string.
			monitor.PortName = new string(GetChars((ATL.o*)comName));
			monitor.BaudRate = baudRate;
			// Unlike the other settings, dataBits is not mapped: its numeric enum value is passed
			// straight to DataBits.
			monitor.DataBits = (int)dataBits;
			switch (parity)
			{
			case SerialPortParity.Even:
				monitor.Parity = Parity.Even;
				break;
			case SerialPortParity.Odd:
				monitor.Parity = Parity.Odd;
				break;
			case SerialPortParity.None:
				monitor.Parity = Parity.None;
				break;
			case SerialPortParity.Mark:
				monitor.Parity = Parity.Mark;
				break;
			case SerialPortParity.Space:
				monitor.Parity = Parity.Space;
				break;
			}
			switch (stopBits)
			{
			case SerialPortStopBits.None:
				monitor.StopBits = StopBits.None;
				break;
			case SerialPortStopBits.One:
				monitor.StopBits = StopBits.One;
				break;
			case SerialPortStopBits.Two:
				monitor.StopBits = StopBits.Two;
				break;
			case SerialPortStopBits.One5:
				monitor.StopBits = StopBits.OnePointFive;
				break;
			}
			switch (flowControl)
			{
			case SerialPortFlowControl.None:
				monitor.Handshake = Handshake.None;
				break;
			case SerialPortFlowControl.Hardware:
				monitor.Handshake = Handshake.RequestToSend;
				break;
			case SerialPortFlowControl.XonXoff:
				monitor.Handshake = Handshake.XOnXOff;
				break;
			}
		}
	}

	/// <summary>
	/// Always applies the settings first and then returns whatever ps(b) reports. The configuration
	/// step runs even when no monitor exists, in which case it silently does nothing.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool OpenPort(CSerialPortMonitorBridge* b, ATL.f* comName, int baudRate, SerialPortDataBits dataBits, SerialPortParity parity, SerialPortStopBits stopBits, SerialPortFlowControl flowControl)
	{
		ConfigurePort(b, comName, baudRate, dataBits, parity, stopBits, flowControl);
		return ps(b);
	}

	/// <summary>
	/// Closes the pooled monitor for b. An unknown pointer is ignored rather than treated as an
	/// error.
	/// </summary>
	internal static unsafe void ClosePort(CSerialPortMonitorBridge* b)
	{
		SerialPortMonitor monitor = SerialPortMonitor.GetItemFromObjectPool((IntPtr)(void*)b);
		if (monitor != null)
		{
			monitor.Close();
		}
	}

	/// <summary>
	/// Only MatchCount and TransferredCount are handled by this overload; Character triggers go
	/// through the string overload, and any other type leaves MonitorType unchanged. The count is
	/// boxed as an object. For example, MatchCount with value 5 installs a monitor type of
	/// (MatchCount, 5).
	/// </summary>
	internal static unsafe void SetTriggerEvent(CSerialPortMonitorBridge* b, SerialPortTriggerEventType type, int value)
	{
		SerialPortMonitor monitor = SerialPortMonitor.GetItemFromObjectPool((IntPtr)(void*)b);
		if (monitor != null)
		{
			if (type == SerialPortTriggerEventType.MatchCount)
			{
				monitor.MonitorType = new SerialPortMonitorType(SerialPortMonitorType.MonitorType.MatchCount, (object)value);
			}
			else if (type == SerialPortTriggerEventType.TransferredCount)
			{
				monitor.MonitorType = new SerialPortMonitorType(SerialPortMonitorType.MonitorType.TransferredCount, (object)value);
			}
		}
	}

	/// <summary>
	/// Acts only when type is Character and a monitor exists. bIncluded selects Included or
	/// Excluded, and the character sequence is copied into a managed string before it is stored as
	/// the trigger value.
	/// </summary>
	internal static unsafe void SetTriggerEvent(CSerialPortMonitorBridge* b, SerialPortTriggerEventType type, ATL.f* charSequence, [MarshalAs(UnmanagedType.U1)] bool bIncluded)
	{
		SerialPortMonitor monitor = SerialPortMonitor.GetItemFromObjectPool((IntPtr)(void*)b);
		if (monitor != null && type == SerialPortTriggerEventType.Character)
		{
			if (bIncluded)
			{
				monitor.MonitorType = new SerialPortMonitorType(SerialPortMonitorType.MonitorType.Included, (object)new string(GetChars((ATL.o*)charSequence)));
			}
			else
			{
				monitor.MonitorType = new SerialPortMonitorType(SerialPortMonitorType.MonitorType.Excluded, (object)new string(GetChars((ATL.o*)charSequence)));
			}
		}
	}

	/// <summary>
	/// Passes the code page number to the monitor unchecked. Whether the number is valid is left to
	/// the monitor's EncodingCodePage setter.
	/// </summary>
	internal static unsafe void SetEncodingCodePage(CSerialPortMonitorBridge* b, int codePageID)
	{
		SerialPortMonitor monitor = SerialPortMonitor.GetItemFromObjectPool((IntPtr)(void*)b);
		if (monitor != null)
		{
			monitor.EncodingCodePage = codePageID;
		}
	}

	/// <summary>
	/// Copies the native string and hands it to the monitor's WriteString. Nothing is sent when b
	/// has no pooled monitor.
	/// </summary>
	internal static unsafe void WriteString(CSerialPortMonitorBridge* b, ATL.f* theString)
	{
		SerialPortMonitor monitor = SerialPortMonitor.GetItemFromObjectPool((IntPtr)(void*)b);
		if (monitor != null)
		{
			monitor.WriteString(new string(GetChars((ATL.o*)theString)));
		}
	}

	/// <summary>
	/// Converts a failing HRESULT into an MFC exception. The single value tested here goes to
	/// AfxThrowMemoryException, and any other hr goes to AfxThrowOleException with the code
	/// unchanged.
	/// </summary>
	internal static void ThrowComError(int hr)
	{
		if (hr == -2147024882)
		{
			AfxThrowMemoryException();
		}
		AfxThrowOleException(hr);
	}

	internal static unsafe CWinApp* AfxGetApp()
	{
		// Reads the pointer-sized field at byte offset 4 of the current module state and returns
		// it as the application object.
		return *(CWinApp**)((byte*)AfxGetModuleState() + 4);
	}

	internal static unsafe void RegisterTermination()
	{
		// Passes the address of qd to _atexit_m, which adds it to the managed exit list set up by
		// _initatexit_m.
		_atexit_m(&qd);
	}

	/// <summary>
	/// An empty filter list leaves the dialog untouched. A non-empty list is copied into the string
	/// at byte offset 56, and the byte at offset 120 is cleared in the same step, so those two
	/// fields always change together.
	/// </summary>
	internal static unsafe void SetFilterList(SRepositoryFileDialog* b, ATL.f* sFilterList)
	{
		bool bEmpty = IsEmpty((ATL.o*)sFilterList);
		if (!bEmpty)
		{
			AssignString((ATL.f*)((IntPtr)(void*)b + 56), sFilterList);
			byte* ptr = (byte*)((IntPtr)(void*)b + 120);
			*ptr = 0;
		}
	}

	internal static unsafe void SetFileName(SRepositoryFileDialog* b, char* sFileName)
	{
		// The file name is kept in the native string at byte offset 32 of the dialog. GetFileName
		// reads the same offset.
		AssignString((ATL.f*)((IntPtr)(void*)b + 32), sFileName);
	}

	internal static unsafe char* GetFileName(SRepositoryFileDialog* b)
	{
		// Returns the raw character pointer that GetChars gives for the string at offset 32. No
		// managed copy is made, unlike in the port functions.
		return GetChars((ATL.o*)((IntPtr)(void*)b + 32));
	}

	internal static unsafe void RegisterFirstWindowMessage()
	{
		// RegisterWindowMessageW returns the same message id for the same name anywhere in the
		// system. Registering the name in gr therefore gives fj an id that other windows using
		// that name will also receive.
		fj = RegisterWindowMessageW(gr);
	}

	internal static unsafe void RegisterSecondWindowMessage()
	{
		// Stores in ha the id registered for the name in ia, the same way as
		// RegisterFirstWindowMessage.
		ha = RegisterWindowMessageW(ia);
	}

	internal static unsafe void ApplyLocationSetting(SLocationManager* b, int settingId)
	{
	}

	/// <summary>
	/// Only settingId 2 has a handler, located at byte offset 24 inside the manager object itself.
	/// Any other id, such as 1 or 3, returns null, so callers must check for null.
	/// </summary>
	internal static unsafe SLocationHandler* GetLocationHandler(CmdrLocationManager* b, int settingId)
	{
		if (settingId == 2)
		{
			return (SLocationHandler*)((IntPtr)(void*)b + 24);
		}
		return null;
	}

	/// <summary>
	/// Returns false only when both reason fields have been set (neither equals uint.MaxValue, the
	/// all-bits-set "unset" value) and the DllMain reason is 1 or 0.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool IsInitializationSafe()
	{
		int dllMainReasonSet;
		// An unset DllMain reason returns true at once, for example when no DllMain call has been
		// recorded.
		if (__native_dllmain_reason == 4294967295u)
		{
			dllMainReasonSet = 0;
		}
		else
		{
			dllMainReasonSet = 1;
		}
		if (dllMainReasonSet == 0)
		{
			return true;
		}
		int vcclritReasonSet;
		// If __native_vcclrit_reason has been set, the result is true without looking at the
		// DllMain reason any further.
		if (__native_vcclrit_reason == 4294967295u)
		{
			vcclritReasonSet = 0;
		}
		else
		{
			vcclritReasonSet = 1;
		}
		if (vcclritReasonSet != 0)
		{
			return true;
		}
		bool result;
		// Trace: with a DllMain reason of 1 and an unset vcclrit reason, this gives false; with a
		// DllMain reason of 2, it gives true.
		if ((__native_dllmain_reason == 1u ? 1 : 0) == 0 && (__native_dllmain_reason == 0u ? 1 : 0) == 0)
		{
			result = true;
		}
		else
		{
			result = false;
		}
		return result;
	}

	/// <summary>
	/// Ignores the cookie and returns 0 after passing a boxed int.MaxValue to GC.KeepAlive.
	/// </summary>
	internal static unsafe int KeepAliveCallback(void* cookie)
	{
		GC.KeepAlive(2147483647);
		return 0;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool NeedsInitialization()
	{
		bool result;
		// True when ro() holds and iy is clear, or when rp() holds, ja is clear and native
		// start-up has not begun. UninitializeDefaultDomain clears iy and ja and resets the
		// start-up state, which can make this true again.
		if ((ro() && !iy) || (rp() && !ja && __native_startup_state == __enative_startup_state.__uninitialized))
		{
			result = true;
		}
		else
		{
			result = false;
		}
		return result;
	}

	/// <summary>
	/// Each Reset method below writes its field's starting value: the integer flags go to 0,
	/// s_isActive goes to false, and the progress states go to None.
	/// </summary>
	internal static void ResetModuleInitialized()
	{
		s_isModuleInitialized = 0;
	}

	internal static void ResetDomainUnloadStarted()
	{
		s_domainUnloadStarted = 0;
	}

	internal static void ResetActiveFlag()
	{
		s_isActive = false;
	}

	internal static void ResetProgressState3()
	{
		s_progressState3 = c.Progress.State.None;
	}

	internal static void ResetProgressState2()
	{
		s_progressState2 = c.Progress.State.None;
	}

	internal static void ResetProgressState4()
	{
		s_progressState4 = c.Progress.State.None;
	}

	internal static void ResetProgressState1()
	{
		s_progressState1 = c.Progress.State.None;
	}

	/// <summary>
	/// The failure text is placed in b's root handle before rr() runs. If rr() throws, the handler
	/// in Initialize reads it back through GetRootTarget and reports this step.
	/// </summary>
	internal static unsafe void InitializeDefaultAppDomain(c.LanguageSupport* b)
	{
		SetRootTarget((StringHandle*)b, "The C++ module failed to load while attempting to initialize the default appdomain.\n");
		rr();
	}

	[DebuggerStepThrough]
	internal static unsafe void InitializeUninitializer(c.LanguageSupport* b)
	{
		// Sets the failure text before registering, so that an error during registration is
		// reported as a registration failure rather than with the generic load text.
		SetRootTarget((StringHandle*)b, "The C++ module failed to load during registration for the unload events.\n");
		RegisterModuleUninitializer(new EventHandler(OnDomainUnload));
	}

	internal static void RunAppExitCallbacks()
	{
		_app_exit_callback();
	}

	/// <summary>
	/// Runs _exit_callback and clears iy. If je is set, it also runs _cexit and only then marks
	/// native start-up as uninitialized. ja is cleared last. The cookie is ignored, and the return
	/// value is always 0.
	/// </summary>
	internal static unsafe int UninitializeDefaultDomain(void* cookie)
	{
		_exit_callback();
		iy = false;
		if (je)
		{
			_cexit();
			__native_startup_state = __enative_startup_state.__uninitialized;
			je = false;
		}
		ja = false;
		return 0;
	}

	/// <summary>
	/// PrePrepareMethod and the reliability contract have this method prepared in advance, so it
	/// can run during unload without being compiled first.
	/// </summary>
	[PrePrepareMethod]
	[ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
	internal static void OnDomainUnload(object source, EventArgs arguments)
	{
		// Interlocked.Exchange returns the previous value, so only the first caller sees 0 and
		// continues; every later call, or a call before initialization, does nothing.
		if (s_isModuleInitialized != 0 && Interlocked.Exchange(ref s_domainUnloadStarted, 1) == 0)
		{
			// jb counts initialized instances. If it was 2, this call leaves 1 and skips si; the
			// call that takes it from 1 to 0 runs si after the app exit callbacks.
			bool isLastDomain = Interlocked.Decrement(ref jb) == 0;
			_app_exit_callback();
			if (isLastDomain)
			{
				si();
			}
		}
	}

	/// <summary>
	/// Undoes the jb increment made by Initialize and runs the app exit callbacks; si runs if the
	/// count reaches zero. Any failure in this work is combined with innerException, the error that
	/// caused loading to fail.
	/// </summary>
	[DebuggerStepThrough]
	[ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
	internal static unsafe void Cleanup(c.LanguageSupport* b, Exception innerException)
	{
		try
		{
			bool isLastDomain = Interlocked.Decrement(ref jb) == 0;
			RunAppExitCallbacks();
			if (isLastDomain)
			{
				si();
			}
		}
		catch (Exception exception)
		{
			// Both errors are reported together, so the cleanup failure does not hide the original
			// load failure.
			ThrowNestedModuleLoadException(innerException, exception);
		}
		catch
		{
			// Because WrapNonExceptionThrows is false for this assembly, objects thrown that do
			// not derive from Exception are not wrapped. They reach this bare catch, which reports
			// them with no second exception.
			ThrowNestedModuleLoadException(innerException, null);
		}
	}

	/// <summary>
	/// b must already hold a root handle from ConstructLanguageSupport, because SetRootTarget reads
	/// the handle stored there, and GCHandle.FromIntPtr throws on a zero handle.
	/// </summary>
	[ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
	[DebuggerStepThrough]
	internal static unsafe void Initialize(c.LanguageSupport* b)
	{
		bool isCounted = false;
		RuntimeHelpers.PrepareConstrainedRegions();
		try
		{
			SetRootTarget((StringHandle*)b, "The C++ module failed to load.\n");
			// The increment sits in a finally block inside a constrained region, so it cannot be
			// interrupted between raising jb and setting isCounted. Cleanup therefore runs exactly
			// when the count was actually raised.
			RuntimeHelpers.PrepareConstrainedRegions();
			try
			{
			}
			finally
			{
				Interlocked.Increment(ref jb);
				isCounted = true;
			}
			// The message reported on failure is whatever text b's root holds at that moment. It
			// starts with the generic load text set above, and later steps can replace it with
			// more specific text.
			sf(b);
		}
		catch (Exception exception)
		{
			if (isCounted)
			{
				Cleanup(b, exception);
			}
			// Cleanup runs before the load exception is thrown, so jb is back at its earlier value
			// by the time the caller sees the error.
			ThrowModuleLoadException(GetRootTarget((StringHandle*)b), exception);
		}
		catch
		{
			// Same as the typed handler, but for throws that are not Exception objects, so no
			// inner exception is attached.
			if (isCounted)
			{
				Cleanup(b, null);
			}
			ThrowModuleLoadException(GetRootTarget((StringHandle*)b), null);
		}
	}

	/// <summary>
	/// Gives b an empty root handle and returns b unchanged. DestroyLanguageSupport frees that
	/// handle.
	/// </summary>
	internal static unsafe c.LanguageSupport* ConstructLanguageSupport(c.LanguageSupport* b)
	{
		CreateRoot((StringHandle*)b);
		return b;
	}

	internal static unsafe void DestroyLanguageSupport(c.LanguageSupport* b)
	{
		FreeRoot((StringHandle*)b);
	}

	/// <summary>
	/// GCHandle.Alloc(null) creates a normal handle with no target. Its value is stored as a 32-bit
	/// integer in the first four bytes of b, so a native struct can carry a managed reference
	/// without knowing its type.
	/// </summary>
	[DebuggerStepThrough]
	internal static unsafe StringHandle* CreateRoot(StringHandle* b)
	{
		IntPtr handle = (IntPtr)GCHandle.Alloc(null);
		*(int*)b = handle.ToInt32();
		return b;
	}

	/// <summary>
	/// Frees the handle and zeroes the stored value. A second call on the same b would reach
	/// FromIntPtr with zero, which throws.
	/// </summary>
	[DebuggerStepThrough]
	internal static unsafe void FreeRoot(StringHandle* b)
	{
		IntPtr handlePointer = new IntPtr(*(int*)b);
		GCHandle handle = GCHandle.FromIntPtr(handlePointer);
		handle.Free();
		*(int*)b = 0;
	}

	/// <summary>
	/// Replaces the handle's target. Because the handle type is Normal, the string is kept alive
	/// until it is replaced or the handle is freed.
	/// </summary>
	[DebuggerStepThrough]
	internal static unsafe StringHandle* SetRootTarget(StringHandle* b, string t)
	{
		IntPtr handlePointer = new IntPtr(*(int*)b);
		GCHandle handle = GCHandle.FromIntPtr(handlePointer);
		handle.Target = t;
		return b;
	}

	/// <summary>
	/// Casts the target back to string. It returns null when no text has been set since CreateRoot.
	/// </summary>
	internal static unsafe string GetRootTarget(StringHandle* b)
	{
		IntPtr handlePointer = new IntPtr(*(int*)b);
		GCHandle handle = GCHandle.FromIntPtr(handlePointer);
		return (string)handle.Target;
	}

	/// <summary>
	/// The return type is ValueType so that a boxed GCHandle and null can both be returned. Null
	/// means s_lockHandle has not been set.
	/// </summary>
	[DebuggerStepThrough]
	internal static unsafe ValueType GetLockHandle()
	{
		if (s_lockHandle != null)
		{
			IntPtr handlePointer = new IntPtr(s_lockHandle);
			return GCHandle.FromIntPtr(handlePointer);
		}
		return null;
	}

	/// <summary>
	/// Whether a lock exists is decided solely by whether sv() returns null.
	/// </summary>
	[DebuggerStepThrough]
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool IsLockCreated()
	{
		bool result;
		if (sv() == null)
		{
			result = false;
		}
		else
		{
			result = true;
		}
		return result;
	}

	/// <summary>
	/// The first call, made while no lock exists, creates a new lock object, passes it to su and
	/// resets the count to 0 before the increment. A first call therefore leaves the count at 1,
	/// and a second call leaves it at 2.
	/// </summary>
	[DebuggerStepThrough]
	internal static unsafe void AddLockRef()
	{
		if (!IsLockCreated())
		{
			object lockObject = new object();
			s_lockHandle = null;
			su(lockObject);
			s_lockRefCount = 0;
		}
		s_lockRefCount = s_lockRefCount + 1;
	}

	/// <summary>
	/// Returns false without blocking when no lock exists. Callers should pair ExitLock only with a
	/// true result, because Monitor.Exit throws if the current thread does not hold the lock.
	/// </summary>
	[DebuggerStepThrough]
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool EnterLock()
	{
		bool entered = false;
		if (IsLockCreated())
		{
			Monitor.Enter(sv());
			entered = true;
		}
		return entered;
	}

	[DebuggerStepThrough]
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool ExitLock()
	{
		bool exited = false;
		if (IsLockCreated())
		{
			Monitor.Exit(sv());
			exited = true;
		}
		return exited;
	}

	/// <summary>
	/// Adds a reference, creating the lock if needed, and then reports whether a lock object now
	/// exists. The exit-list setup methods act only on a true result.
	/// </summary>
	[DebuggerStepThrough]
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool AcquireLock()
	{
		AddLockRef();
		return IsLockCreated();
	}

	/// <summary>
	/// Each call must match an earlier AcquireLock. When the count drops to 0, sw() is called.
	/// </summary>
	[DebuggerStepThrough]
	internal static void ReleaseLock()
	{
		s_lockRefCount = s_lockRefCount - 1;
		if (s_lockRefCount == 0)
		{
			sw();
		}
	}

	/// <summary>
	/// Returns 1 only when AcquireLock reports a lock. In that case it allocates a 128-byte
	/// unmanaged block, and AllocHGlobal throws OutOfMemoryException if the allocation fails. jj
	/// and jk are set to the same encoded start, so the list is empty, and ji gets a capacity of 32
	/// entries.
	/// </summary>
	[DebuggerStepThrough]
	internal static unsafe int _initatexit_m()
	{
		bool expected = true;
		int result = 0;
		if (AcquireLock() == expected)
		{
			IntPtr block = Marshal.AllocHGlobal(128);
			jj = (delegate*<void>*)_encode_pointer(block.ToPointer());
			jk = jj;
			ji = 32u;
			result = 1;
		}
		return result;
	}

	/// <summary>
	/// Builds the app-domain exit list in the same way as _initatexit_m, but returns 1 whether or
	/// not the lock was acquired.
	/// </summary>
	[DebuggerStepThrough]
	internal static unsafe int _initatexit_app_domain()
	{
		bool expected = true;
		if (AcquireLock() == expected)
		{
			IntPtr block = Marshal.AllocHGlobal(128);
			__onexitbegin_app_domain = (delegate*<void>*)_encode_pointer(block.ToPointer());
			__onexitend_app_domain = __onexitbegin_app_domain;
			__exit_list_size_app_domain = 32u;
		}
		return 1;
	}

	[DebuggerStepThrough]
	internal static ModuleHandle GetThisModuleHandle()
	{
		// The handle of the module that defines c.ThisModule. ResolveFunctionPointer resolves its
		// tokens against this module.
		return typeof(c.ThisModule).Module.ModuleHandle;
	}

	/// <summary>
	/// The numeric value of methodToken is used as a metadata token, not as an address. It is
	/// resolved to a method in this module, and that method's native entry point is returned.
	/// </summary>
	[DebuggerStepThrough]
	internal static unsafe delegate*<void*> ResolveFunctionPointer(delegate*<void*> methodToken)
	{
		ModuleHandle moduleHandle = GetThisModuleHandle();
		RuntimeMethodHandle methodHandle = moduleHandle.ResolveMethodHandle((int)(void*)methodToken);
		IntPtr functionPointer = methodHandle.GetFunctionPointer();
		return (delegate*<void*>)functionPointer.ToPointer();
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool IsDefaultLocation(SLocationManager* b, char* applicationName, char* locationName)
	{
		// Byte offset 12 of the manager struct holds the GCHandle of the managed LocationManager.
		// If that handle has no target, tp(b) is called first.
		IntPtr managerPointer = new IntPtr(*(int*)((IntPtr)(void*)b + 12));
		GCHandle managerHandle = GCHandle.FromIntPtr(managerPointer);
		if (managerHandle.Target == null)
		{
			tp(b);
		}
		// The handle is read again after tp(b), so any new handle value written at offset 12 is
		// the one used.
		IntPtr currentPointer = new IntPtr(*(int*)((IntPtr)(void*)b + 12));
		GCHandle currentHandle = GCHandle.FromIntPtr(currentPointer);
		LocationManager manager = (LocationManager)currentHandle.Target;
		if (manager == null)
		{
			// With no manager, every location counts as default.
			return true;
		}
		return manager.IsDefault(new string(applicationName), new string(locationName));
	}

	/// <summary>
	/// Uses the same lazy lookup of the manager as IsDefaultLocation. If the manager is still null
	/// afterwards, the reset is skipped silently.
	/// </summary>
	internal static unsafe void ResetLocationToDefault(SLocationManager* b, char* applicationName, char* locationName)
	{
		IntPtr managerPointer = new IntPtr(*(int*)((IntPtr)(void*)b + 12));
		GCHandle managerHandle = GCHandle.FromIntPtr(managerPointer);
		if (managerHandle.Target == null)
		{
			tp(b);
		}
		IntPtr currentPointer = new IntPtr(*(int*)((IntPtr)(void*)b + 12));
		GCHandle currentHandle = GCHandle.FromIntPtr(currentPointer);
		LocationManager manager = (LocationManager)currentHandle.Target;
		if (manager != null)
		{
			manager.ResetToDefault(new string(applicationName), new string(locationName));
		}
	}

	/// <summary>
	/// A resourceId of 0 means no display name, and null is passed on. Any other id is loaded with
	/// GetString and copied. The LocationSetup object comes from the handle at byte offset 16, and
	/// the cast throws if that target is of a different type.
	/// </summary>
	internal static unsafe void AddSetupLocation(SLocationManager* b, char* applicationName, char* locationName, int settingId, uint resourceId, ILocationStrategy strategy)
	{
		string displayName = null;
		if (resourceId != 0u)
		{
			displayName = new string(GetChars((ATL.o*)GetString(resourceId)));
		}
		IntPtr setupPointer = new IntPtr(*(int*)((IntPtr)(void*)b + 16));
		GCHandle setupHandle = GCHandle.FromIntPtr(setupPointer);
		((Seagull.Librarian.LocationSetup.LocationSetup)setupHandle.Target).AddSetupLocation(new string(applicationName), new string(locationName), settingId, displayName, strategy);
	}

	/// <summary>
	/// Same as the overload above, except that the application name comes from the string held by
	/// the handle at byte offset 20 of the manager, instead of from an argument.
	/// </summary>
	internal static unsafe void AddSetupLocation(SLocationManager* b, char* locationName, int settingId, uint resourceId, ILocationStrategy strategy)
	{
		string displayName = null;
		if (resourceId != 0u)
		{
			displayName = new string(GetChars((ATL.o*)GetString(resourceId)));
		}
		IntPtr applicationPointer = new IntPtr(*(int*)((IntPtr)(void*)b + 20));
		GCHandle applicationHandle = GCHandle.FromIntPtr(applicationPointer);
		string applicationName = (string)applicationHandle.Target;
		IntPtr setupPointer = new IntPtr(*(int*)((IntPtr)(void*)b + 16));
		GCHandle setupHandle = GCHandle.FromIntPtr(setupPointer);
		((Seagull.Librarian.LocationSetup.LocationSetup)setupHandle.Target).AddSetupLocation(applicationName, new string(locationName), settingId, displayName, strategy);
	}

	internal static unsafe void SetLocationPath(SLocationManager* b, int settingId, char* path)
	{
	}

	/// <summary>
	/// Frees the GCHandle stored in the first four bytes of b and zeroes it, following the same
	/// pattern as FreeRoot.
	/// </summary>
	[DebuggerStepThrough]
	internal static unsafe void FreeSetupFileHandlerRoot(bx* b)
	{
		IntPtr handlePointer = new IntPtr(*(int*)b);
		GCHandle handle = GCHandle.FromIntPtr(handlePointer);
		handle.Free();
		*(int*)b = 0;
	}

	/// <summary>
	/// Same free-and-zero pattern as FreeRoot, applied to a bn struct.
	/// </summary>
	[DebuggerStepThrough]
	internal static unsafe void FreeLocationManagerRoot(bn* b)
	{
		IntPtr handlePointer = new IntPtr(*(int*)b);
		GCHandle handle = GCHandle.FromIntPtr(handlePointer);
		handle.Free();
		*(int*)b = 0;
	}

	/// <summary>
	/// Same free-and-zero pattern as FreeRoot, applied to a bo struct.
	/// </summary>
	[DebuggerStepThrough]
	internal static unsafe void FreeLocationSetupRoot(bo* b)
	{
		IntPtr handlePointer = new IntPtr(*(int*)b);
		GCHandle handle = GCHandle.FromIntPtr(handlePointer);
		handle.Free();
		*(int*)b = 0;
	}

	/// <summary>
	/// Returns true for every b; the argument is not read.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool SupportsDataServices(SMsgTargetDataServices* b)
	{
		return true;
	}

	internal static unsafe CRuntimeClass* GetRuntimeClass()
	{
		return GetThisRuntimeClass();
	}

	/// <summary>
	/// Returns the fixed flag value 32 for every b.
	/// </summary>
	internal static unsafe uint GetDataServicesFlags(SMsgTargetDataServices* b)
	{
		return 32u;
	}

	/// <summary>
	/// Always null, so callers receive no page from these data services.
	/// </summary>
	internal static unsafe SMsgTargetPage* GetDataServicesPage(SMsgTargetDataServices* b)
	{
		return null;
	}

	/// <summary>
	/// Compares the two GUIDs byte by byte across all 16 bytes and returns at the first difference.
	/// Two GUIDs that differ only in byte 15 return 0 after 16 comparisons, and identical GUIDs
	/// return 1.
	/// </summary>
	internal static unsafe int IsEqualGUID(_GUID* rguid1, _GUID* rguid2)
	{
		byte* left = (byte*)rguid1;
		byte* right = (byte*)rguid2;
		for (int index = 0; index < 16; index++)
		{
			if (left[index] != right[index])
			{
				return 0;
			}
		}
		return 1;
	}

	internal static unsafe void FreeObject(void* p)
	{
		delete(p);
	}

	internal static unsafe void RegisterThirdWindowMessage()
	{
		// Stores in no the system-wide message id registered for the name in ny.
		no = RegisterWindowMessageW(ny);
	}
}
