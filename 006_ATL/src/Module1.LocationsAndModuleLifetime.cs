/*
 * Glue between native structs and managed objects, mostly through GCHandles stored as 32-bit
 * values at fixed byte offsets inside the native structs. Location and check-box helpers read
 * those handles to reach managed targets, or to create and cache delegate proxies. The release
 * helpers free a handle and zero its slot. The rest manages module lifetime: flags and counters
 * for startup and shutdown, a once-only app-domain unload path built on Interlocked operations, a
 * reference-counted lock object, fixed-size exit tables, and the resolution of method tokens to
 * native entry points.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Runtime.ConstrainedExecution;
using System.Runtime.InteropServices;
using System.Threading;
using c;
using Microsoft.VisualC.MFC;
using msclr.delegate_map.@internal;
using Seagull.Librarian.LocationSetup;

internal partial class Module1
{
    /// <summary>
    /// Loads the optional data string from string resource resourceId, leaving it null when the id
    /// is 0. It then calls AddSetupLocation on the LocationSetup held by the GCHandle at offset 16,
    /// passing the string held by the GCHandle at offset 20 as the first argument.
    /// </summary>
    internal unsafe static void RegisterSetupLocation(SLocationManager* b, char* locationName, int settingId, uint resourceId, ILocationStrategy strategy)
    {
        string _Data_0 = null;
        if ((resourceId != 0))
        {
            _Data_0 = new string(jng((ATL.ba*)(GetString(resourceId))));
        }
        IntPtr p__Native;
        string _Else_0;
        IntPtr p__Native_0;
        GCHandle _Handle;
        p__Native_0 = new IntPtr(*((int*)((byte*)b + 20)));
        _Handle = ((GCHandle)(p__Native_0));
        // The targets must be a string here and a LocationSetup below; a wrong type makes the cast
        // throw InvalidCastException, and a null LocationSetup makes the call throw
        // NullReferenceException.
        _Else_0 = ((string)(_Handle.Target));
        p__Native = new IntPtr(*((int*)((byte*)b + 16)));
        GCHandle _Handle_0;
        _Handle_0 = ((GCHandle)(p__Native));
        ((LocationSetup)(_Handle_0.Target)).AddSetupLocation(_Else_0, new string(locationName), settingId, _Data_0, strategy);
    }

    internal unsafe static void ReserveSetupPath(SLocationManager* b, int settingId, char* path)
    {
    }

    /// <summary>
    /// The GCHandle at offset 4 must already be allocated, and its target starts out null. The
    /// first call creates a proxy for pNativeTarget and stores it there. Every later call returns
    /// that cached proxy, even when a different pNativeTarget is passed.
    /// </summary>
    internal unsafe static SLocationManager.delegate_proxy_type GetOrCreateLocationProxy(LocationProxyFactory* b, SLocationManager* pNativeTarget)
    {
        IntPtr p__Native;
        SLocationManager.delegate_proxy_type _Else;
        IntPtr p__Native_0;
        IntPtr p__Native_1;
        GCHandle _Handle_0;
        GCHandle _Handle;
        p__Native = new IntPtr(*((int*)((byte*)b + 4)));
        _Handle = ((GCHandle)(p__Native));
        if ((_Handle.Target == null))
        {
            _Else = new SLocationManager.delegate_proxy_type(pNativeTarget);
            p__Native_0 = new IntPtr(*((int*)((byte*)b + 4)));
            _Handle_0 = ((GCHandle)(p__Native_0));
            _Handle_0.Target = _Else;
        }
        p__Native_1 = new IntPtr(*((int*)((byte*)b + 4)));
        _Handle = ((GCHandle)(p__Native_1));
        return ((SLocationManager.delegate_proxy_type)(_Handle.Target));
    }

    /// <summary>
    /// Frees the GCHandle kept in the first 4 bytes and zeroes that slot. Calling it again on a
    /// zeroed slot fails, because converting IntPtr.Zero to a GCHandle throws
    /// InvalidOperationException.
    /// </summary>
    [DebuggerStepThroughAttribute()]
    internal unsafe static void ReleaseGcHandleJh(jh* b)
    {
        IntPtr p__Native;
        GCHandle _Handle;
        p__Native = new IntPtr(*((int*)b));
        _Handle = ((GCHandle)(p__Native));
        _Handle.Free();
        *((int*)b) = 0;
    }

    /// <summary>
    /// Same free-then-zero steps as ReleaseGcHandleJh.
    /// </summary>
    [DebuggerStepThroughAttribute()]
    internal unsafe static void ReleaseGcHandleIj(ij* b)
    {
        IntPtr p__Native;
        GCHandle _Handle;
        p__Native = new IntPtr(*((int*)b));
        _Handle = ((GCHandle)(p__Native));
        _Handle.Free();
        *((int*)b) = 0;
    }

    /// <summary>
    /// Same free-then-zero steps as ReleaseGcHandleJh.
    /// </summary>
    [DebuggerStepThroughAttribute()]
    internal unsafe static void ReleaseGcHandleIk(ik* b)
    {
        IntPtr p__Native;
        GCHandle _Handle;
        p__Native = new IntPtr(*((int*)b));
        _Handle = ((GCHandle)(p__Native));
        _Handle.Free();
        *((int*)b) = 0;
    }

    internal unsafe static CRuntimeClass* GetRuntimeClass()
    {
        return ksx();
    }

    /// <summary>
    /// Copies rhObj into b through Module1.jop unless both point to the same object, and returns b
    /// so assignments can be chained.
    /// </summary>
    internal unsafe static SMsgTargetDataServices* AssignTargetData(SMsgTargetDataServices* b, SMsgTargetDataServices* rhObj)
    {
        SMsgTargetDataServices* _Deref;
        _Deref = b;
        if ((_Deref != rhObj))
        {
            jop(((SObject*)(_Deref)), ((SObject*)(rhObj)));
        }
        return _Deref;
    }

    internal unsafe static uint GetTargetDataSize(SMsgTargetDataServices* b)
    {
        return 32;
    }

    internal unsafe static SMsgTargetPage* GetTargetPage(SMsgTargetDataServices* b)
    {
        return null;
    }

    /// <summary>
    /// Returns false when the server properties are null or any exception is thrown on the way.
    /// Otherwise SystemDbIsSetup is converted to a byte and any nonzero value means true.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool IsSystemDbSetup()
    {
        byte _Else;
        Seagull.Librarian.Core.XmlDataService _Data_5;

        try
        {
            _Data_5 = SMsgDataServices.GetServerProperties();
            if ((_Data_5 == null))
            {
                _Else = 0;
            }
            else
            {
                _Else = Convert.ToByte(_Data_5.Settings.SystemDbIsSetup);
            }
        }
        catch (Exception)
        {
            return false;
        }
        return (_Else != 0);
    }

    /// <summary>
    /// RegisterWindowMessageW returns the same message id for the same string in every process, or
    /// 0 on failure; the id is kept in hgm.
    /// </summary>
    internal unsafe static void RegisterGlobalMessage()
    {
        hgm = RegisterWindowMessageW(hgw);
    }

    internal unsafe static void RegisterSecondaryMessage()
    {
        hgz = RegisterWindowMessageW(hhk);
    }

    /// <summary>
    /// Reads the 32-bit value at byte offset 56 of the check box and returns it as a CWnd pointer
    /// without checking it for null.
    /// </summary>
    internal unsafe static CWnd* GetCheckBoxWindow(SDotNetCheckBox* b)
    {
        return (CWnd*)(*((int*)((byte*)b + 56)));
    }

    /// <summary>
    /// Maps horizontal 0, 1 and 2 to left, center and right, and vertical 0 to top, 2 to bottom and
    /// anything else to middle, returning the ContentAlignment value as an int. For example, (2, 2)
    /// gives BottomRight and (1, 7) gives MiddleCenter. Any horizontal outside 0 to 2 gives
    /// MiddleLeft whatever the vertical value.
    /// </summary>
    internal unsafe static int GetCheckBoxAlignment(SDotNetCheckBox* b, int horizontal, int vertical)
    {
        int _Result;
        switch (horizontal)
        {
            case 0:
                if ((vertical == 0))
                {
                    _Result = System.Convert.ToInt32(ContentAlignment.TopLeft);
                }
                else
                {
                    if ((vertical == 2))
                    {
                        _Result = System.Convert.ToInt32(ContentAlignment.BottomLeft);
                    }
                    else
                    {
                        _Result = System.Convert.ToInt32(ContentAlignment.MiddleLeft);
                    }
                }
                break;
            case 1:
                if ((vertical == 0))
                {
                    _Result = System.Convert.ToInt32(ContentAlignment.TopCenter);
                }
                else
                {
                    if ((vertical == 2))
                    {
                        _Result = System.Convert.ToInt32(ContentAlignment.BottomCenter);
                    }
                    else
                    {
                        _Result = System.Convert.ToInt32(ContentAlignment.MiddleCenter);
                    }
                }
                break;
            case 2:
                if ((vertical == 0))
                {
                    _Result = System.Convert.ToInt32(ContentAlignment.TopRight);
                }
                else
                {
                    if ((vertical == 2))
                    {
                        _Result = System.Convert.ToInt32(ContentAlignment.BottomRight);
                    }
                    else
                    {
                        _Result = System.Convert.ToInt32(ContentAlignment.MiddleRight);
                    }
                }
                break;
            default:
                _Result = System.Convert.ToInt32(ContentAlignment.MiddleLeft);
                break;
        }
        return _Result;
    }

    /// <summary>
    /// Same lazy proxy cache as GetOrCreateLocationProxy, using the GCHandle at offset 4 of the
    /// factory, so the first pNativeTarget passed is the one the proxy keeps.
    /// </summary>
    internal unsafe static SDotNetCheckBox.delegate_proxy_type GetCheckBoxProxy(CheckBoxProxyFactory* b, SDotNetCheckBox* pNativeTarget)
    {
        IntPtr p__Native;
        SDotNetCheckBox.delegate_proxy_type _Else;
        IntPtr p__Native_0;
        IntPtr p__Native_1;
        GCHandle _Handle_0;
        GCHandle _Handle;
        p__Native = new IntPtr(*((int*)((byte*)b + 4)));
        _Handle = ((GCHandle)(p__Native));
        if ((_Handle.Target == null))
        {
            _Else = new SDotNetCheckBox.delegate_proxy_type(pNativeTarget);
            p__Native_0 = new IntPtr(*((int*)((byte*)b + 4)));
            _Handle_0 = ((GCHandle)(p__Native_0));
            _Handle_0.Target = _Else;
        }
        p__Native_1 = new IntPtr(*((int*)((byte*)b + 4)));
        _Handle = ((GCHandle)(p__Native_1));
        return ((SDotNetCheckBox.delegate_proxy_type)(_Handle.Target));
    }

    /// <summary>
    /// Same free-then-zero steps as ReleaseGcHandleJh.
    /// </summary>
    [DebuggerStepThroughAttribute()]
    internal unsafe static void ReleaseGcHandleEq(eq* b)
    {
        IntPtr p__Native;
        GCHandle _Handle;
        p__Native = new IntPtr(*((int*)b));
        _Handle = ((GCHandle)(p__Native));
        _Handle.Free();
        *((int*)b) = 0;
    }

    internal unsafe static void ReleaseWindowHandle(ch* b)
    {
        jxn((CWnd*)b);
    }

    internal unsafe static HWND__* GetControlHandle(ch* b)
    {
        // The control site pointer sits at byte offset 80. A null site, or a null control from
        // Module1.hmc, gives a null handle. Otherwise, reading Control.Handle makes WinForms
        // create the window handle if it does not exist yet.
        CWinFormsControlSite* _Site = (CWinFormsControlSite*)(*((int*)((byte*)b + 80)));
        System.Windows.Forms.Control _Control = null;
        if (_Site != null)
        {
            _Control = hmc(_Site);
        }
        if (_Control == null)
        {
            return null;
        }
        return (HWND__*)(_Control.Handle.ToPointer());
    }

    internal unsafe static void RegisterTertiaryMessage()
    {
        hig = RegisterWindowMessageW(hiz);
    }

    internal unsafe static SDbUpgradeAdvisorHelper* GetAdvisorHelper(SDbUpgradeAdvisorHelper* b)
    {
        return b;
    }

    internal unsafe static void ResetAdvisorHelper(SDbUpgradeAdvisorHelper* b)
    {
    }

    /// <summary>
    /// Ignores b and asks SDbUpgradeAdvisor directly.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool IsDbUpgradeRequired(SDbUpgradeAdvisorHelper* b)
    {
        return SDbUpgradeAdvisor.IsUpgradeRequired();
    }

    /// <summary>
    /// Returns true when __native_dllmain_reason is still UInt32.MaxValue, or when
    /// __native_vcclrit_reason is anything but UInt32.MaxValue. Otherwise it returns true only if
    /// the dllmain reason is neither 0 nor 1. For example, dllmain reason 1 with vcclrit reason
    /// MaxValue gives false, while dllmain reason 3 with the same vcclrit reason gives true.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsNativeRuntimeStopped()
    {
        int _Else;
        if ((__native_dllmain_reason == UInt32.MaxValue))
        {
            _Else = 0;
        }
        else
        {
            _Else = 1;
        }
        if (!Convert.ToBoolean(_Else))
        {
            return true;
        }
        int _Else_0;
        if ((__native_vcclrit_reason == UInt32.MaxValue))
        {
            _Else_0 = 0;
        }
        else
        {
            _Else_0 = 1;
        }
        if (Convert.ToBoolean(_Else_0))
        {
            return true;
        }
        int _Else_1;
        if ((Convert.ToBoolean(__native_dllmain_reason == 1) == false && Convert.ToBoolean(__native_dllmain_reason == 0) == false))
        {
            _Else_1 = 1;
        }
        else
        {
            _Else_1 = 0;
        }
        return Convert.ToBoolean(_Else_1);
    }

    internal unsafe static int KeepAliveCookie(void* cookie)
    {
        GC.KeepAlive(Int32.MaxValue);
        return 0;
    }

    /// <summary>
    /// Because &amp;&amp; binds tighter than ||, this is true when jlk() holds and hjt is false. It
    /// is also true when jll() holds, hjv is false and the startup state is still __uninitialized.
    /// OnProcessExit clears hjt and hjv and can reset the state, which can make this true again.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsNativeStartupPending()
    {
        int _Else;
        if ((jlk() && !hjt || jll() && !hjv && __native_startup_state == __enative_startup_state.__uninitialized))
        {
            _Else = 1;
        }
        else
        {
            _Else = 0;
        }
        return Convert.ToBoolean(_Else);
    }

    /// <summary>
    /// These helpers each set one flag or counter back to zero or false and do nothing else.
    /// </summary>
    internal static void ClearShutdownFlagL()
    {
        hjl = 0;
    }

    internal static void ClearShutdownFlagB()
    {
        hjb = 0;
    }

    internal static void ClearShutdownFlagG()
    {
        hjg = false;
    }

    internal static void ResetProgressStateO()
    {
        hjo = 0;
    }

    internal static void ResetProgressStateJ()
    {
        hjj = 0;
    }

    internal static void ResetProgressStateR()
    {
        hjr = 0;
    }

    internal static void ResetProgressStateE()
    {
        hje = 0;
    }

    /// <summary>
    /// Records the failure message through Module1.icf on the language-support object, then calls
    /// Module1.jln.
    /// </summary>
    internal unsafe static void OnDefaultDomainLoadFailed(LanguageSupport* b)
    {
        icf(((StringHandle*)(b)), "The C++ module failed to load while attempting to initialize the default appdomai" +
                "n.\n");
        jln();
    }

    /// <summary>
    /// Records the failure message, then hands OnAppDomainUnload to Module1.ktc as an EventHandler.
    /// </summary>
    [DebuggerStepThroughAttribute()]
    internal unsafe static void OnUnloadEventsFailed(LanguageSupport* b)
    {
        icf(((StringHandle*)(b)), "The C++ module failed to load during registration for the unload events.\n");
        ktc(new EventHandler(OnAppDomainUnload));
    }

    internal unsafe static void RunAppExitCallback()
    {
        _app_exit_callback();
    }

    /// <summary>
    /// Runs _exit_callback first and clears hjt. Only when hjz is set does it run _cexit, then mark
    /// native startup as __uninitialized and clear hjz. hjv is cleared in every case and 0 is
    /// returned.
    /// </summary>
    internal unsafe static int OnProcessExit(void* cookie)
    {
        _exit_callback();
        hjt = false;
        if (hjz)
        {
            _cexit();
            __native_startup_state = __enative_startup_state.__uninitialized;
            hjz = false;
        }
        hjv = false;
        return 0;
    }

    [PrePrepareMethodAttribute()]
    [ReliabilityContractAttribute(Consistency.WillNotCorruptState, Cer.Success)]
    internal static void OnAppDomainUnload(object source, EventArgs arguments)
    {
        // The body runs only when hjl is nonzero and this call is the first to swap hjb from 0 to
        // 1, so repeated or concurrent unload events run it once. The counter hjw is decremented
        // before the exit callback, and Module1.jme runs only when that decrement reached zero.
        // With hjw at 2 it drops to 1 and jme is skipped; with hjw at 1 it drops to 0 and jme
        // runs.
        if (hjl != 0 && Interlocked.Exchange(ref hjb, 1) == 0)
        {
            bool _Result;
            _Result = Interlocked.Decrement(ref hjw) == 0;
            _app_exit_callback();
            if (_Result)
            {
                jme();
            }
        }
    }

    /// <summary>
    /// Undoes the hjw increment from InitializeNativeModule and runs the exit callback, calling
    /// Module1.jme when the count reaches zero. Any exception from this cleanup goes to Module1.ktb
    /// together with innerException, which may be null.
    /// </summary>
    [ReliabilityContractAttribute(Consistency.WillNotCorruptState, Cer.Success)]
    [DebuggerStepThroughAttribute()]
    internal unsafe static void HandleUnloadFailure(LanguageSupport* b, Exception innerException)
    {
        try
        {
            bool _Result;
            _Result = Interlocked.Decrement(ref hjw) == 0;
            RunAppExitCallback();
            if (_Result)
            {
                jme();
            }
        }
        catch (Exception localException)
        {
            ktb(innerException, localException);
        }
        catch
        {
            ktb(innerException, null);
        }
    }

    /// <summary>
    /// The failure message is recorded before anything can fail. The hjw increment and the _Result
    /// flag are set together in a finally block of a constrained region, so a thread abort cannot
    /// separate them. The catch blocks use _Result to undo the increment only when it happened. Any
    /// exception from Module1.jmb, including non-CLS exceptions caught by the bare catch, ends in
    /// Module1.ksz with the stored message.
    /// </summary>
    [DebuggerStepThroughAttribute()]
    [ReliabilityContractAttribute(Consistency.WillNotCorruptState, Cer.Success)]
    internal unsafe static void InitializeNativeModule(LanguageSupport* b)
    {
        bool _Result = false;
        System.Runtime.CompilerServices.RuntimeHelpers.PrepareConstrainedRegions();

        try
        {
            icf(((StringHandle*)(b)), "The C++ module failed to load.\n");
            System.Runtime.CompilerServices.RuntimeHelpers.PrepareConstrainedRegions();
            try
            {
            }
            finally
            {
                Interlocked.Increment(ref hjw);
                _Result = true;
            }

            jmb(b);
        }
        catch (Exception innerException)
        {
            if (_Result)
            {
                HandleUnloadFailure(b, innerException);
            }

            ksz(icg(((StringHandle*)(b))), innerException);
        }
        catch
        {
            if (_Result)
            {
                HandleUnloadFailure(b, null);
            }

            ksz(icg(((StringHandle*)(b))), (Exception)null);
        }
    }

    internal unsafe static LanguageSupport* StartNativeLanguage(LanguageSupport* b)
    {
        icd(((StringHandle*)(b)));
        return b;
    }

    internal unsafe static void EndNativeLanguage(LanguageSupport* b)
    {
        ice(((StringHandle*)(b)));
    }

    /// <summary>
    /// hki holds a raw GCHandle value; when it is set, the GCHandle itself is returned boxed as a
    /// ValueType rather than its target, and null is returned otherwise.
    /// </summary>
    [DebuggerStepThroughAttribute()]
    internal unsafe static System.ValueType GetCachedValue()
    {
        if ((hki != null))
        {
            IntPtr p__Native;
            p__Native = new IntPtr(hki);
            return ((System.ValueType)(GCHandle.FromIntPtr(p__Native)));
        }
        return null;
    }

    [DebuggerStepThroughAttribute()]
    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool HasLockObject()
    {
        int _Else;
        if ((jmn() == null))
        {
            _Else = 0;
        }
        else
        {
            _Else = 1;
        }
        return Convert.ToBoolean(_Else);
    }

    /// <summary>
    /// Only when no lock object exists does it register a new one through Module1.jmm, clear hki
    /// and reset hkj to 0. Every call then adds 1 to hkj, so the first caller leaves the count at
    /// 1. Each call pairs with one ReleaseLockCount.
    /// </summary>
    [DebuggerStepThroughAttribute()]
    internal unsafe static void EnsureLockObject()
    {
        if ((HasLockObject() == false))
        {
            object _Cleanup_0 = new object();
            hki = null;
            jmm(_Cleanup_0);
            hkj = 0;
        }
        hkj = hkj + 1;
    }

    [DebuggerStepThroughAttribute()]
    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool TryEnterNativeLock()
    {
        // Monitor.Enter blocks until the lock is free; true means a lock object existed and was
        // entered, so ExitNativeLock must follow.
        bool _Case_0;
        _Case_0 = false;
        if (HasLockObject())
        {
            Monitor.Enter(jmn());
            _Case_0 = true;
        }
        return _Case_0;
    }

    [DebuggerStepThroughAttribute()]
    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool ExitNativeLock()
    {
        // Monitor.Exit throws SynchronizationLockException if the current thread does not hold the
        // lock.
        bool _Case_0;
        _Case_0 = false;
        if (HasLockObject())
        {
            Monitor.Exit(jmn());
            _Case_0 = true;
        }
        return _Case_0;
    }

    [DebuggerStepThroughAttribute()]
    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool EnsureLockAndCheck()
    {
        // Returns false only when registering through Module1.jmm left no lock object for
        // Module1.jmn to return.
        EnsureLockObject();
        return HasLockObject();
    }

    /// <summary>
    /// Counterpart of EnsureLockObject: after two ensure calls hkj is 2, and the second release
    /// brings it to 0 and calls Module1.jmo.
    /// </summary>
    [DebuggerStepThroughAttribute()]
    internal unsafe static void ReleaseLockCount()
    {
        hkj = hkj - 1;

        if ((hkj == 0))
        {
            jmo();
        }
    }

    /// <summary>
    /// When a lock object is available, allocates 128 bytes of unmanaged memory sized as 32 entries
    /// of 4 bytes. The begin pointer hkg is stored through _encode_pointer, and the end pointer hkh
    /// starts equal to it, which marks the list as empty. Returns 1 after allocating and 0 when no
    /// lock object exists.
    /// </summary>
    [DebuggerStepThroughAttribute()]
    internal unsafe static int _initatexit_m()
    {
        bool _Else_0;
        _Else_0 = true;
        int _Else;
        if ((EnsureLockAndCheck() == _Else_0))
        {
            IntPtr pNativeBuffer;
            pNativeBuffer = Marshal.AllocHGlobal(128);
            hkg = ((delegate*<void>*)(_encode_pointer(pNativeBuffer.ToPointer())));
            hkh = hkg;
            hkf = 32;
            _Else = 1;
        }
        else
        {
            _Else = 0;
        }
        return _Else;
    }

    /// <summary>
    /// Sets up the app-domain exit table the same way, with begin equal to end and room for 32
    /// entries, and returns 1 whether or not the allocation happened.
    /// </summary>
    [DebuggerStepThroughAttribute()]
    internal unsafe static int _initatexit_app_domain()
    {
        bool _Else_0;
        _Else_0 = true;
        if ((EnsureLockAndCheck() == _Else_0))
        {
            IntPtr pNativeBuffer;
            pNativeBuffer = Marshal.AllocHGlobal(128);
            __onexitbegin_app_domain = ((delegate*<void>*)(_encode_pointer(pNativeBuffer.ToPointer())));
            __onexitend_app_domain = __onexitbegin_app_domain;
            __exit_list_size_app_domain = 32;
        }
        return 1;
    }

    [DebuggerStepThroughAttribute()]
    internal static ModuleHandle GetThisModuleHandle()
    {
        return typeof(ThisModule).Module.ModuleHandle;
    }

    /// <summary>
    /// The pointer value is truncated to an int and resolved as a method token of this module. The
    /// resolved method's native entry point from GetFunctionPointer comes back as an unmanaged
    /// function pointer.
    /// </summary>
    [DebuggerStepThroughAttribute()]
    internal unsafe static delegate*<void*> ResolveMethodPointer(delegate*<void*> methodToken)
    {
        IntPtr p__Native;
        RuntimeMethodHandle _Data_0;
        ModuleHandle _Module = GetThisModuleHandle();
        _Data_0 = _Module.ResolveMethodHandle((int)(void*)methodToken);
        p__Native = _Data_0.GetFunctionPointer();
        return ((delegate*<void*>)(p__Native.ToPointer()));
    }
}
