// Stand-in for the native half of the licence-server program's mixed-mode module (031_part): opaque native types, the C++/CLI runtime helpers and the native functions and globals the managed half calls but does not declare. Generated from the compiler errors; the native program is not rebuilt.
using System;
using System.Runtime.InteropServices;

[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("Seagull.Tests")]

namespace c
{
	internal static class Progress { internal enum State { None, Started, Finished } }
	public struct LanguageSupport { }
	public struct ThisModule { }
}
public enum __enative_startup_state { __uninitialized, __initializing, __initialized }
/// <summary>A GUID as the native code lays it out.</summary>
[StructLayout(LayoutKind.Sequential)]
public unsafe struct _GUID { public uint Data1; public ushort Data2, Data3; public fixed byte Data4[8]; }
public unsafe partial struct SAppSingleton { public enum Name { BarTender, HistoryExplorer, IntegrationBuilder, Librarian, PrintStation, PrinterMaintenance, ProcessMonitor, ReprintConsole, SecurityCenter } }
public unsafe partial struct SLanguageManager { public enum LangID { } }
public unsafe partial struct SLocationManager
{
	public class delegate_proxy_type
	{
		SLocationManager* m_p_native_target;
		public delegate_proxy_type(SLocationManager* pNativeTarget) { m_p_native_target = pNativeTarget; }
		public void detach() { m_p_native_target = null; }
	}
}
internal unsafe partial class Module1
{
	internal static delegate*<void>* tv, tw;
	// The module's lock object, held through a GC handle as the native runtime keeps it.
	internal static object agb() => LockHandle == null ? null : GCHandle.FromIntPtr((IntPtr)LockHandle).Target;
	internal static void aga(object p0) { LockHandle = (void*)GCHandle.ToIntPtr(GCHandle.Alloc(p0)); }
	internal static __enative_startup_state __native_startup_state;
	internal static void xc() { }
	/// <summary>
	/// _atexit_m ignores the function pointer it is given, so nothing is registered to run at exit.
	/// The C++/CLI runtime's own _atexit_m records the function and calls it when the module shuts
	/// down.
	/// </summary>
	internal static void _atexit_m(delegate*<void> p0) { }
}
public unsafe partial struct AFX_MODULE_STATE { }
public unsafe partial struct ActivationWizardDialog { }
public unsafe partial struct CCmdTarget { }
public unsafe partial struct CCommandLineInfo { }
public unsafe partial struct CDocTemplate { }
public unsafe partial struct COccManager { }
public unsafe partial struct CPlex { }
public unsafe partial struct CWinThread { }
public unsafe partial struct CommandLineInfo { }
public unsafe partial struct ConnectToRemoteLicenseServerDialog { }
public unsafe partial struct GeneralOptionsData { }
public unsafe partial struct GeneralOptionsDialog { }
public unsafe partial struct HKEY__ { }
public unsafe partial struct IAtlStringMgr { }
public unsafe partial struct IUnknown { }
public unsafe partial struct LSDocManager { }
public unsafe partial struct LSKey { }
public unsafe partial struct LSLocationManager { }
public unsafe partial struct LSMessageHandler { }
public unsafe partial struct LSVersion { }
public unsafe partial struct LanguageMgr { }
namespace LibLicense
{
	public unsafe partial struct SuiteVersion { }
}
public unsafe partial struct License { }
public unsafe partial struct LicenseServerApp { }
public unsafe partial struct LicenseServerData { }
public unsafe partial struct LicenseServerDoc { }
public unsafe partial struct LicenseServerManager { }
public unsafe partial struct LogSetupDialog { }
public unsafe partial struct MRecipient { }
public unsafe partial struct MainFrame { }
public unsafe partial struct MessageData { }
public unsafe partial struct MessageHandler { }
public unsafe partial struct MessageSetupFileHandler { }
public unsafe partial struct MsgData { }
public unsafe partial struct OemStringData
{
	public unsafe partial struct AppID { }
}
public unsafe partial struct ProductKeyCodeData { }
public unsafe partial struct RemoteConnectionData { }
public unsafe partial struct SAlertingSetupDialog { }
public unsafe partial struct SCrashDump { }
public unsafe partial struct SGeneralValues { }
public unsafe partial struct SLanguageManager
{
	public unsafe partial struct FileTypes { }
}
public unsafe partial struct SMessageSetupDialog { }
public unsafe partial struct SMsgInfo { }
public unsafe partial struct SMsgTarget { }
public unsafe partial struct SPermissionsManager
{
	public unsafe partial struct PermissionContext { }
}
public unsafe partial struct SReg { }
public unsafe partial struct SRegistry { }
public unsafe partial struct SSecurityCenterSupport
{
	public unsafe partial struct InteractiveType { }
	public unsafe partial struct SecurityPermission { }
}
public unsafe partial struct SService { }
public unsafe partial struct SServiceAdminDlg { }
public unsafe partial struct SWinVer { }
public unsafe partial struct SingleDocTemplate { }
public unsafe partial struct TextFileLogSetupData { }
public unsafe partial struct _EXCEPTION_POINTERS { }
public unsafe partial struct _RTL_CRITICAL_SECTION { }
public unsafe partial struct _SECURITY_ATTRIBUTES { }
public unsafe partial struct _SHELLEXECUTEINFOW { }
public unsafe partial struct _bstr_t
{
	public unsafe partial struct Data_t { }
}
public unsafe partial struct aj { }
public unsafe partial struct at { }
public unsafe partial struct ax { }
public unsafe partial struct cq { }
public unsafe partial struct cr { }
public unsafe partial struct StringHandle { }
public unsafe partial struct da { }
namespace msclr
{
	namespace delegate_map
	{
		namespace @internal
		{
			public unsafe partial struct LocationProxyFactory { }
		}
	}
}
namespace std
{
	public unsafe partial struct ao { }
	public unsafe partial struct exception { }
}
internal unsafe partial class Module1
{
	internal static uint __native_dllmain_reason;
	internal static uint __native_vcclrit_reason;
	internal static uint fl;
	internal static char* jo;
	internal static uint qm;
	internal static char* qw;
	internal static uint qz;
	internal static char* rl;
	internal static uint rr;
	internal static char* sq;
	internal static bool tk;
	internal static bool tm;
	internal static int tn;
	internal static bool tq;
	internal static uint tu;
	internal static void _app_exit_callback() { }
	internal static void _exit_callback() { }
	internal static void aaj(LicenseServerApp* p0) { }
	internal static void aal(LicenseServerApp* p0, SAppSingleton.Name p1, int p2, int p3) { }
	internal static bool aeu() { return default; }
	internal static bool aev() { return default; }
	internal static void aex() { }
	internal static void afl(c.LanguageSupport* p0) { }
	internal static void afo() { }
	internal static void agc() { }
	internal static void agz(SLocationManager* p0) { }
	internal static void ahb(SLocationManager* p0) { }
	internal static AFX_MSGMAP* xl() { return default; }
	internal static void zw(LicenseServerApp* p0, int p1, bool p2) { }
}
