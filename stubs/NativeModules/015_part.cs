// Stand-in for the native half of the commander's mixed-mode module (015_part): opaque native types, the C++/CLI runtime helpers and the native functions the managed half calls but does not declare. Generated from the compiler errors; the native program is not rebuilt.
using System;
using System.Runtime.InteropServices;

using Commander.Managed;

[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("Seagull.Tests")]

namespace c
{
	internal static class Progress { internal enum State { None, Started, Finished } }
	public struct LanguageSupport { }
	public struct ThisModule { }
}
public enum __enative_startup_state { __uninitialized, __initializing, __initialized }
public enum SerialPortDataBits { Five = 5, Six = 6, Seven = 7, Eight = 8 }
public enum SerialPortParity { None, Odd, Even, Mark, Space }
public enum SerialPortStopBits { None, One, Two, One5 }
public enum SerialPortFlowControl { None, Hardware, XonXoff }
public enum SerialPortTriggerEventType { MatchCount, TransferredCount, Character }
internal unsafe partial class Module1
{
	internal static __enative_startup_state __native_startup_state;
	internal static delegate*<void>* jj, jk;
	internal static void qd() { }
	// The bridge's native Open: opens the monitor pooled under the bridge's address.
	internal static bool ps(CSerialPortMonitorBridge* p0) => SerialPortMonitor.GetItemFromObjectPool((IntPtr)p0)?.Open() ?? false;
	/// <summary>
	/// Ignores the function pointer and registers nothing, unlike the C++/CLI runtime's _atexit_m,
	/// which records it to be called when the module exits.
	/// </summary>
	internal static void _atexit_m(delegate*<void> p0) { }
	// The module's lock object, held through a GC handle as the native runtime keeps it.
	internal static object sv() => s_lockHandle == null ? null : GCHandle.FromIntPtr((IntPtr)s_lockHandle).Target;
	internal static void su(object p0) { s_lockHandle = (void*)GCHandle.ToIntPtr(GCHandle.Alloc(p0)); }
	internal static void sw() { GCHandle.FromIntPtr((IntPtr)s_lockHandle).Free(); s_lockHandle = null; }
}
public unsafe partial struct AFX_MODULE_STATE { }
namespace ATL
{
	public unsafe partial struct IAtlStringMgr { }
	public unsafe partial struct f { }
	public unsafe partial struct o { }
}
public unsafe partial struct CArchive { }
public unsafe partial struct CCmdTarget { }
public unsafe partial struct CDialog { }
public unsafe partial struct CObject { }
public unsafe partial struct CPlex { }
public unsafe partial struct CRuntimeClass { }
public unsafe partial struct CSerialPortMonitorBridge { }
public unsafe partial struct CStringArray { }
public unsafe partial struct CWinApp { }
public unsafe partial struct CWinThread { }
public unsafe partial struct CWnd { }
public unsafe partial struct CmdrLocationManager { }
public unsafe partial struct CmdrMessageHandler { }
public unsafe partial struct HKEY__ { }
public unsafe partial struct LanguageManager { }
public unsafe partial struct MRecipient { }
public unsafe partial struct MessageData { }
public unsafe partial struct MessageHandler { }
public unsafe partial struct MessageSetupFileHandler { }
public unsafe partial struct OleBusySuppressor { }
public unsafe partial struct SArchive { }
public unsafe partial struct SDialog { }
public unsafe partial struct SFileName { }
public unsafe partial struct SGeneralValues { }
public unsafe partial struct SLanguageManager
{
	public unsafe partial struct FileTypes { }
	public unsafe partial struct LangID { }
}
public unsafe partial struct SLocationHandler { }
public unsafe partial struct SLocationManager { }
public unsafe partial struct SMsgInfo { }
public unsafe partial struct SMsgTarget { }
public unsafe partial struct SMsgTargetDataServices { }
public unsafe partial struct SMsgTargetPage { }
public unsafe partial struct SObject { }
public unsafe partial struct SRegVal { }
public unsafe partial struct SRegistry { }
public unsafe partial struct SRepositoryFileDialog { }
public unsafe partial struct SXmlString { }
public unsafe partial struct _EXCEPTION_POINTERS { }
public unsafe partial struct _GUID { }
public unsafe partial struct _RTL_CRITICAL_SECTION { }
public unsafe partial struct _SYSTEMTIME { }
public unsafe partial struct _s__ThrowInfo { }
public unsafe partial struct bn { }
public unsafe partial struct bo { }
public unsafe partial struct StringHandle { }
public unsafe partial struct bx { }
namespace std
{
	public unsafe partial struct cf { }
	public unsafe partial struct exception { }
}
internal unsafe partial class Module1
{
	internal static uint __native_dllmain_reason;
	internal static uint __native_vcclrit_reason;
	internal static uint fj;
	internal static char* gr;
	internal static uint ha;
	internal static char* ia;
	internal static bool iy;
	internal static bool ja;
	internal static int jb;
	internal static bool je;
	internal static uint ji;
	internal static uint no;
	internal static char* ny;
	/// <summary>
	/// Both exit callbacks have empty bodies, so nothing passed to _atexit_m is ever run; in the
	/// C++/CLI runtime these callbacks call the registered exit functions.
	/// </summary>
	internal static void _app_exit_callback() { }
	internal static void _exit_callback() { }
	internal static bool ro() { return default; }
	internal static bool rp() { return default; }
	internal static void rr() { }
	internal static void sf(c.LanguageSupport* p0) { }
	internal static void si() { }
	internal static void tp(SLocationManager* p0) { }
}
