/*
 * Static helpers that connect native window and data objects with managed .NET components, mostly
 * by reading and writing raw fields at fixed byte offsets. The checkbox helpers form one group:
 * CreateCheckboxControl allocates and constructs the data, SerializeCheckboxControl stores and
 * reloads its three strings and index, and CreateCheckBoxControl builds the hosted control.
 * ApplyFontToControl copies the font onto that control and DrawCheckboxView calls it again before
 * each draw. The corners helpers share the page's corner data at offset 1228 and the flag byte at
 * 1320. The remaining helpers pass strings and handles to managed services for job monitoring,
 * printer features, scales and help paths, and release native buffers and lists.
 */
using System;
using ATL;

internal partial class Module1
{
	internal unsafe static BarcodeBrowser* InitializeBrowser(BarcodeBrowser* browser)
	{
		*(int*)browser = 0;
		return browser;
	}
	internal unsafe static void DisposeBrowser(BarcodeBrowser* browser)
	{
	}
	internal unsafe static void AttachBrowserParent(BarcodeBrowser* browser, CWnd* pParentWnd)
	{
		*(CWnd**)browser = pParentWnd;
	}
	internal unsafe static HWND__* GetWindowHandle(CWnd* window)
	{
		if (window == null)
		{
			return null;
		}
		// The window handle is the pointer-sized field at byte offset 32; RefreshUnitDisplay tests
		// the same offset to see whether a page has a window yet.
		return *(HWND__**)((long)(nint)window + 32);
	}
	internal unsafe static void SetPreviewFileName(BtFormatPreview* preview, char* pFileName)
	{
		// The file name is copied into the string at offset 140 before hlz runs, so hlz sees the
		// new name.
		jmx((NativeValue*)((long)(nint)preview + 140), pFileName);
		hlz(preview);
	}
	internal unsafe static CRect* IdentityRect(CRect* rect)
	{
		return rect;
	}
	internal unsafe static CWinApp* AfxGetApp()
	{
		// The current application pointer is read from the module state at byte offset 4.
		return *(CWinApp**)((long)(nint)AfxGetModuleState() + 4);
	}
	internal unsafe static System.Windows.Forms.Control GetHostedControl(Microsoft.VisualC.MFC.CWinFormsControlSite* site)
	{
		System.Windows.Forms.Control control;
        // The int at offset 240 of the site is a GCHandle value whose target is the events helper
        // that holds the hosted control.
        var pGcHandleControlSite = (System.Runtime.InteropServices.GCHandle) (new IntPtr(*(int*)((long)(nint)site + 240)));
		control = ((Microsoft.VisualC.MFC.CWinFormsEventsHelper)pGcHandleControlSite.Target).m_pControl;

        var pGcHandle = (System.Runtime.InteropServices.GCHandle) (new IntPtr(*(int*)((long)(nint)site + 240)));
		// Either a missing handle target or a missing control raises an invalid-argument
		// exception, so callers get a control back only when both exist.
		if (pGcHandle.Target == null || control == null)
		{
			AfxThrowInvalidArgException();
		}
		return control;
	}
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
	internal unsafe static bool IsCheckboxEnabled(CheckboxControlData* data)
	{
		return true;
	}
	internal unsafe static void RegisterExitHandler()
	{
		// Registers hmp to run at exit, so the cleanup it performs happens once during shutdown
		// without an explicit call.
		_atexit_m(&hmp);
	}
	internal unsafe static void DestroyAppData(AppData* appData)
	{
		jph((SObject*)appData);
	}
	internal unsafe static void DestroyPerformanceData(PerformanceSeagullData* performanceData)
	{
		jph((SObject*)performanceData);
	}
	internal unsafe static void DestroyPerformancePtfData(PerformanceSeagullPTFData* ptfData)
	{
		jph((SObject*)ptfData);
	}
	internal unsafe static CObject* CreateCheckboxControl()
	{
		// Allocates the 1164 bytes of a checkbox data object before construction; the flag below
		// tracks whether hna has taken ownership of that memory.
		CheckboxControlData* ptr = (CheckboxControlData*)@new(1164u);
        bool handedOff = false;

        CheckboxControlData* ptr2;
        try
        {
            if (ptr != null)
            {
                ptr2 = hna(ptr);
                handedOff = true;

                return (CObject*)ptr2;
            }
            ptr2 = null;
            handedOff = true;

        }
		finally
		{
            if (!handedOff)
            {
                // Runs only when hna throws before handedOff is set, so the raw allocation is
                // freed through DeleteRawPointer rather than leaked.
                ___CxxCallUnwindDelDtor(&DeleteRawPointer, (ptr));
            }
		}

		return (CObject*)ptr2;
	}
	internal unsafe static CRuntimeClass* GetRuntimeClass2()
	{
		return jon();
	}
	internal unsafe static ObjectData* CreateObjectData(CheckboxControlData* data)
	{
		// Follows the same allocate-then-construct pattern as CreateCheckboxControl; the data
		// argument is not used.
		CheckboxControlData* ptr = (CheckboxControlData*)@new(1164u);
        bool handedOff = false;

        CheckboxControlData* ptr2;
        try
        {
            if (ptr != null)
            {
                ptr2 = hna(ptr);
                handedOff = true;

                return (ObjectData*)ptr2;
            }
            ptr2 = null;
            handedOff = true;

        }
		finally
		{
            if (!handedOff)
            {
                ___CxxCallUnwindDelDtor(&DeleteRawPointer, (ptr));
            }
		}

		return (ObjectData*)ptr2;
	}
	internal unsafe static void SerializeCheckboxControl(CheckboxControlData* data, SArchive* ar)
	{
		// The base prompt data is serialized first and jof then yields the archive's version
		// number, which decides the trailing step below.
		jog((PromptEntryControlData*)data, ar);
		uint num = jof(ar, 0u);
		// When bit 0 of the int at offset 28 is clear, the three strings at 1140, 1144 and 1148
		// and the int at 1156 are written; otherwise they are read back in the same order, so both
		// branches must keep that order.
		if ((*(int*)((long)(nint)ar + 28) & 1) == 0)
		{
			NativeValue* nativeValue = (NativeValue*)((long)(nint)data + 1140);
			// Each string is written as a character-count prefix followed by its UTF-16 bytes; the
			// count is shifted left by one to get bytes, so a 5-character string writes 10 bytes.
			AfxWriteStringLength((CArchive*)((long)(nint)ar + 4), (uint)jot((StringSource*)nativeValue), 1u);
			jpa((CArchive*)((long)(nint)ar + 4), (void*)jng((StringSource*)nativeValue), (uint)(jot((StringSource*)nativeValue) << 1));
			NativeValue* nativeValue2 = (NativeValue*)((long)(nint)data + 1144);
			AfxWriteStringLength((CArchive*)((long)(nint)ar + 4), (uint)jot((StringSource*)nativeValue2), 1u);
			jpa((CArchive*)((long)(nint)ar + 4), (void*)jng((StringSource*)nativeValue2), (uint)(jot((StringSource*)nativeValue2) << 1));
			NativeValue* nativeValue3 = (NativeValue*)((long)(nint)data + 1148);
			AfxWriteStringLength((CArchive*)((long)(nint)ar + 4), (uint)jot((StringSource*)nativeValue3), 1u);
			jpa((CArchive*)((long)(nint)ar + 4), (void*)jng((StringSource*)nativeValue3), (uint)(jot((StringSource*)nativeValue3) << 1));
			hps((CArchive*)((long)(nint)ar + 4), *(int*)((long)(nint)data + 1156));
		}
		else
		{
			hpr((CArchive*)((long)(nint)ar + 4), (NativeValue*)((long)(nint)data + 1140));
			hpr((CArchive*)((long)(nint)ar + 4), (NativeValue*)((long)(nint)data + 1144));
			CheckboxControlData* ptr = (CheckboxControlData*)((long)(nint)data + 1148);
			hpr((CArchive*)((long)(nint)ar + 4), (NativeValue*)ptr);
			hpk((CArchive*)((long)(nint)ar + 4), (int*)((long)(nint)data + 1156));
            // After loading, the strings at 1148 and 1144 are compared, and the flag byte at 1160
            // is cleared when joc reports they differ; IsModifiedFlagSet reads that byte.
            var val = joc((NativeValue*)ptr, jng((StringSource*)((long)(nint)data + 1144)));

            if (val != 0)
			{
				*(sbyte*)((long)(nint)data + 1160) = 0;
			}
		}
		// Only archives whose version is 87803 or later get the extra job step; older versions
		// stop after the fields above.
		if (num >= 87803u)
		{
			job(ar);
		}
	}
	internal unsafe static void ApplyDisplayProperties(CheckboxControlData* data, ObjectDisplayProperties* displayProperties)
	{
		jnz((ObjectData*)data, displayProperties);
		// The extra jnx call with the fixed value 33211 runs only when jny accepts the display
		// properties.
		if (jny(displayProperties))
		{
			jnx(displayProperties, 33211);
		}
	}
	internal unsafe static void InitializeCheckboxWindow(CheckboxControlData* data, CWnd* pParent)
	{
		hqn(data, pParent);
	}
	internal unsafe static int GetObjectTypeId(CheckboxControlData* data)
	{
		return 7;
	}
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
	internal unsafe static bool CanRotate(CheckboxControlData* data)
	{
		return false;
	}
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
	internal unsafe static bool CanResize(CheckboxControlData* data)
	{
		return false;
	}
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
	internal unsafe static bool SupportsDataBinding(CheckboxControlData* data)
	{
		return true;
	}
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
	internal unsafe static bool IsFixedSize(CheckboxControlData* data)
	{
		return false;
	}
	internal unsafe static int GetHelpContextId(CheckboxControlData* data, int mode)
	{
		return 16018;
	}
	internal unsafe static int GetIconResourceId(CheckboxControlData* data)
	{
		return 5799;
	}
	internal unsafe static int GetStyleFlags(CheckboxControlData* data)
	{
		return 524288;
	}
	internal unsafe static int GetCommandId(CheckboxControlData* data)
	{
		return 16031;
	}
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
	internal unsafe static bool AllowsDrag(CheckboxControlData* data)
	{
		return true;
	}
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
	internal unsafe static bool AllowsDrop(CheckboxControlData* data)
	{
		return true;
	}
	internal unsafe static int GetLockState(CheckboxControlData* data, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool bCheckLock)
	{
		return 2;
	}
	internal unsafe static int GetVersionStamp(CheckboxControlData* data)
	{
		return 88300;
	}
	internal unsafe static int GetSecondaryIndex(CheckboxControlData* data)
	{
		// Returns the int at offset 1156, the same field SerializeCheckboxControl writes and
		// reads.
		return *(int*)((long)(nint)data + 1156);
	}
	internal unsafe static int GetDefaultIndex(CheckboxControlData* data)
	{
		return 0;
	}
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
	internal unsafe static bool IsModifiedFlagSet(CheckboxControlData* data)
	{
		return *(byte*)((long)(nint)data + 1160) != 0;
	}
	internal unsafe static ObjectData.SizeSupport GetSizeSupport(CheckboxControlData* data)
	{
		return (ObjectData.SizeSupport)1;
	}
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
	internal unsafe static bool AreStringsEqual(NativeValue* str1, NativeValue* str2)
	{
		// joc returns zero for matching strings, so equality is tested against zero.
		int num = joc(str1, jng((StringSource*)str2));

        return num == 0;
	}
	internal unsafe static System.Windows.Forms.CheckBox GetCheckBoxControl(Microsoft.VisualC.MFC.CheckBoxControlHost* controlWrapper)
	{
		// The control site pointer sits at offset 80; without a site the method returns null
		// instead of calling GetHostedControl.
		Microsoft.VisualC.MFC.CWinFormsControlSite* ptr = *(Microsoft.VisualC.MFC.CWinFormsControlSite**)((long)(nint)controlWrapper + 80);
		System.Windows.Forms.Control control = null;
		if (ptr != null)
		{
			control = GetHostedControl(ptr);
		}
        // A null control casts to a null CheckBox, while a hosted control of any other type makes
        // this cast throw.
        return (global::System.Windows.Forms.CheckBox)control;
	}
	internal unsafe static void ReleaseCiList(ci* list)
	{
		jnw((CObList*)list);
	}
	internal unsafe static void ReleaseCjList(cj* list)
	{
		jnw((CObList*)list);
	}
	internal unsafe static void ReleaseCkList(ck* list)
	{
		jnw((CObList*)list);
	}
	internal unsafe static void ReleaseClList(cl* list)
	{
		jnw((CObList*)list);
	}
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
	internal unsafe static bool AreStringsDifferent(NativeValue* str1, NativeValue* str2)
	{
		int num;
		// Gives the opposite result of AreStringsEqual: true whenever joc returns non-zero.
		if (joc(str1, jng((StringSource*)str2)) == 0)
		{
			num = 0;
		}
		else
		{
			num = 1;
		}

        return num != 0;
	}
	internal unsafe static void AllocateNarrowBuffer(NarrowBuffer* buffer, uint nBytes)
	{
		// The new block replaces the pointer stored at offset 0 of the buffer; the previous
		// pointer is not freed here.
		sbyte* ptr = (sbyte*)malloc(nBytes);
		if (ptr == null)
		{
			// A failed malloc passes the code that ThrowIfFailed maps to a memory exception, so
			// the store below runs only with a non-null pointer.
			ThrowIfFailed(-2147024882);
		}
		*(sbyte**)buffer = ptr;
	}
	internal unsafe static void FreeNarrowBuffer(NarrowBuffer* buffer)
	{
		free(*(void**)buffer);
	}
	internal unsafe static void ReleaseNarrowBuffer(NarrowBuffer* buffer)
	{
        // The pointer at offset 0 is compared with the address four bytes into the buffer object
        // itself; in that case nothing is passed to free, and only other pointers reach
        // FreeNarrowBuffer.
        if (*(int*)buffer == (long)(nint)buffer + 4)
		{
			return;
		}
		FreeNarrowBuffer(buffer);
	}
	internal unsafe static void AllocateWideBuffer(WideBuffer* buffer, uint nBytes)
	{
		char* ptr = (char*)malloc(nBytes);
		if (ptr == null)
		{
			ThrowIfFailed(-2147024882);
		}
		*(char**)buffer = ptr;
	}
	internal unsafe static void FreeWideBuffer(WideBuffer* buffer)
	{
		free(*(void**)buffer);
	}
	internal unsafe static void ReleaseWideBuffer(WideBuffer* buffer)
	{
        // Same check as ReleaseNarrowBuffer: a pointer equal to the buffer's own address plus four
        // is never passed to free.
        if (*(int*)buffer == (long)(nint)buffer + 4)
		{
			return;
		}
		FreeWideBuffer(buffer);
	}
	internal unsafe static void CopyMemoryChecked(void* _S1, uint _S1max, void* _S2, uint _N)
	{
		// memcpy_s results map to MFC exceptions: 0 and 80 return quietly, 12 raises a memory
		// exception, and every other value raises an invalid-argument exception.
		switch (memcpy_s(_S1, _S1max, _S2, _N))
		{
		case 0:
		case 80:
			return;
		case 12:
            AfxThrowMemoryException();
            return;
		case 22:
		case 34:
            AfxThrowInvalidArgException();
            return;
		}
        AfxThrowInvalidArgException();
	}
	internal unsafe static void* AllocateMemory(uint nSize)
	{
		return @new(nSize);
	}
	internal static void ThrowIfFailed(int hr)
	{
		// One result code becomes a memory exception; every other code, including success values,
		// is raised as an OLE exception with that code.
		if (hr == -2147024882)
		{
			AfxThrowMemoryException();
		}
		AfxThrowOleException(hr);
	}
	internal unsafe static CSize* IdentitySize(CSize* size)
	{
		return size;
	}
	internal unsafe static void DeleteRawPointer(void* p)
	{
		delete(p);
	}
	internal unsafe static SDotNetCheckBox* CreateCheckBoxControl(CWnd* pParent, CRect* rLocation, CheckboxControlData* pData, int controlId)
	{
		int num;
		// Each of the three checks returns null before anything is created or changed: a missing
		// parent, missing data, or a failed hqr creation.
		if ((int)pParent == 0)
		{
			num = 0;
		}
		else
		{
			num = 1;
		}
		if (num == 0)
		{
			return null;
		}
		int num2;
		if ((int)pData == 0)
		{
			num2 = 0;
		}
		else
		{
			num2 = 1;
		}
		if (num2 == 0)
		{
			return null;
		}
		SDotNetCheckBox* ptr = hqr(pParent, rLocation, controlId);
		int num3;
		if ((int)ptr == 0)
		{
			num3 = 0;
		}
		else
		{
			num3 = 1;
		}
		if (num3 == 0)
		{
			return null;
		}
		// The two jk calls with false run before hqp binds the data, and the font is applied
		// before the final hqq step.
		jke(ptr, false);
		jkd(ptr, false);
		hqp(pData, ptr);
		ApplyFontToControl(pData, ptr);
		hqq(pData, ptr);
		return ptr;
	}
	internal unsafe static void DrawCheckboxView(CheckboxControlView* view, SDC* pDC)
	{
		// The font is copied again from the data at offset 644 to the control at offset 648 before
		// each draw, so font changes appear without rebuilding the control.
		ApplyFontToControl(*(CheckboxControlData**)((long)(nint)view + 644), *(SDotNetCheckBox**)((long)(nint)view + 648));
		jpt((ControlView*)view, pDC);
	}
	internal unsafe static void ApplyFontToControl(CheckboxControlData* pCheckboxControlData, SDotNetCheckBox* pControl)
	{
		int num;
		if ((int)pCheckboxControlData == 0)
		{
			num = 0;
		}
		else
		{
			num = 1;
		}
		if (num == 0)
		{
			return;
		}
		int num2;
		if ((int)pControl == 0)
		{
			num2 = 0;
		}
		else
		{
			num2 = 1;
		}
		if (num2 == 0)
		{
			return;
		}

        // jpo may return no font, in which case the control keeps its current font; otherwise the
        // LOGFONTW at offset 8 of the returned object is passed to jkl.
        var scrFont = jpo((ControlStringData*)pCheckboxControlData);

        if (scrFont == null)
		{
			return;
		}
		jkl(pControl, (tagLOGFONTW*)((long)(nint)scrFont + 8), 1);
	}
	internal unsafe static ClipArtBrowser* ReturnClipArtBrowser(ClipArtBrowser* browser)
	{
		return browser;
	}
	internal unsafe static void DisposeClipArtBrowser(ClipArtBrowser* browser)
	{
	}
	internal unsafe static void ReleaseStringW(SStringW* str)
	{
		jna((NativeValue*)str);
	}
	internal unsafe static void DisposePtrListEw(ew* list)
	{
		jsv((CPtrList*)list);
	}
	internal unsafe static void DisposePtrListEx(ex* list)
	{
		jsv((CPtrList*)list);
	}
	internal unsafe static void DisposePtrListEz(ez* list)
	{
		jsv((CPtrList*)list);
	}
	internal unsafe static void DisposePtrListFa(fa* list)
	{
		jsv((CPtrList*)list);
	}
	internal unsafe static void ShutdownDataServicesLogging()
	{
		// htv may return null, in which case there is no logging to finish; otherwise logging is
		// completed with the value from jro before jrc runs on the same object.
		XMLReturnPrintDataSingleton* ptr = htv();
		int num;
		if ((int)ptr == 0)
		{
			num = 0;
		}
		else
		{
			num = 1;
		}
		if (num == 0)
		{
			return;
		}
		SMsgDataServices.CompleteLogging(*jro(ptr));
		jrc(ptr);
	}
	internal unsafe static void SetHelpPaths(char* helpPath)
	{
		// The single native path becomes one managed string, and the same string is handed to all
		// four help utilities.
		String str = new String(helpPath);
		BarTender.Managed.HelpUtility.InitializeHelpPath(str);
		Seagull.Drawing.Scanning.HelpUtility.InitializeHelpPath(str);
		Seagull.Scales.Configuration.HelpUtility.InitializeHelpPath(str);
		Seagull.Framework.Utility.HelpUtility.HelpPath = str;
	}
	internal static void RefreshUiCulture()
	{
		Seagull.Framework.Utility.CultureSupport.UpdateCurrentUICulture();
	}
	internal unsafe static void InitializeJobMonitor(char* printerName, uint spoolerId)
	{
		JobEventsMonitor.Initialize(printerName, spoolerId);
	}
	internal static void ResetJobMonitor()
	{
		JobEventsMonitor.Reset();
	}
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
	internal static bool IsJobMonitorInitialized()
	{
		return JobEventsMonitor.IsInitialized();
	}
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
	internal static bool WasJobMonitorInitialized()
	{
		return JobEventsMonitor.WasInitialized();
	}
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
	internal static bool IsJobCompleted()
	{
		return JobEventsMonitor.IsCompleted();
	}
	internal unsafe static void* GetCompletedEventHandle()
	{
		// DangerousGetHandle returns the raw event handle without adding a reference, so the
		// handle is valid only while the monitor's SafeWaitHandle stays open.
		IntPtr handle = JobEventsMonitor.CompletedEvent.SafeWaitHandle.DangerousGetHandle();
		return (void*)handle.ToPointer();
	}
	internal unsafe static void GetJobStatusStrings(NativeValue* sJobStatus, NativeValue* sJobDescription)
	{
		// Each managed status string is copied into unmanaged UTF-16 memory for jmx and freed
		// right after; StringToHGlobalUni returns zero for a null string, so the free is skipped
		// in that case.
		IntPtr intPtr = System.Runtime.InteropServices.Marshal.StringToHGlobalUni(JobEventsMonitor.LastStatus);
		jmx(sJobStatus, (char*)intPtr.ToPointer());
		if (intPtr != IntPtr.Zero)
		{
			System.Runtime.InteropServices.Marshal.FreeHGlobal(intPtr);
		}
		IntPtr intPtr2 = System.Runtime.InteropServices.Marshal.StringToHGlobalUni(JobEventsMonitor.LastStatusDescription);
		jmx(sJobDescription, (char*)intPtr2.ToPointer());
		if (intPtr2 != IntPtr.Zero)
		{
			System.Runtime.InteropServices.Marshal.FreeHGlobal(intPtr2);
		}
	}
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
	internal static bool IsDataServicesEnabled()
	{
		return SMsgDataServices.IsEnabled();
	}
	internal unsafe static void StartPrintJobMonitoring(long originalPrintId, _GUID printJobGuid, char* printerName, char* realPrinterName, char* hostName, char* portName, char* modelName, char* printerComment, int spoolerId, _GUID formatGuid, char* formatPath, uint formatChecksum, char* dataServicesXml, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool bPrintToFile, char* printToFileFilename, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool bSendFormat)
	{
		SMsgDataServices.StartPrintJobMonitor(originalPrintId, printJobGuid, printerName, realPrinterName, hostName, portName, modelName, printerComment, spoolerId, formatGuid, formatPath, formatChecksum, dataServicesXml, bPrintToFile, printToFileFilename, bSendFormat);
	}
	internal unsafe static void PublishPerformanceBegin()
	{
        // htu may return null, so each of the three publish helpers does nothing when no
        // performance data object exists.
        var performanceSeagullData = htu();


        if (performanceSeagullData != null)
		{
			IncrementCounterA(performanceSeagullData);
		}
	}
	internal unsafe static void PublishPerformanceEnd()
	{
        var performanceSeagullData = htu();


        if (performanceSeagullData != null)
		{
			IncrementCounterB(performanceSeagullData);
		}
	}
	internal unsafe static void PublishPerformanceCount(int nSize)
	{
        var performanceSeagullData = htu();


        if (performanceSeagullData != null)
		{
			SetRawCounterValue(performanceSeagullData, nSize);
		}
	}
	internal unsafe static void InitializeBartenderData(char* btwprnFileName, char* printerSettingsFileName)
	{
		global::BarTender.Managed.BartenderData.Initialize(new String(btwprnFileName), new String(printerSettingsFileName));
	}
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
	internal unsafe static bool IsThermalPrinter(char* printerName, char* modelName)
	{
		return global::BarTender.Managed.PrintingFeaturesDatabase.IsThermalPrinter(new String(printerName), new String(modelName));
	}
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
	internal unsafe static bool IsCdPrinter(char* printerName, char* modelName)
	{
		return global::BarTender.Managed.PrintingFeaturesDatabase.IsCDPrinter(new String(printerName), new String(modelName));
	}
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
	internal unsafe static bool IsPagePrinter(char* printerName, char* modelName)
	{
		return global::BarTender.Managed.PrintingFeaturesDatabase.IsPagePrinter(new String(printerName), new String(modelName));
	}
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
	internal unsafe static bool IsRollPrinter(char* printerName, char* modelName)
	{
		return global::BarTender.Managed.PrintingFeaturesDatabase.IsRollPrinter(new String(printerName), new String(modelName));
	}
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
	internal unsafe static bool IsCardPrinter(char* printerName, char* modelName)
	{
		return global::BarTender.Managed.PrintingFeaturesDatabase.IsCardPrinter(new String(printerName), new String(modelName));
	}
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
	internal unsafe static bool IsCopyIncapablePrinter(char* printerName, char* modelName)
	{
		return global::BarTender.Managed.PrintingFeaturesDatabase.IsCopyIncapablePrinter(new String(printerName), new String(modelName));
	}
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
	internal unsafe static bool ShouldIgnoreReportedPageSizes(char* printerName, char* modelName)
	{
		return global::BarTender.Managed.PrintingFeaturesDatabase.IgnoreReportedPageSizes(new String(printerName), new String(modelName));
	}
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
	internal unsafe static bool NeedsDotSizeResIndex(char* modelName)
	{
		return global::BarTender.Managed.PrintingFeaturesDatabase.GetDotSizeNeedsResIndex(new String(modelName));
	}
	internal static void ReloadPrintingFeatures()
	{
		global::BarTender.Managed.PrintingFeaturesDatabase.Reload();
	}
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
	internal unsafe static bool ShowScaleSetup(HWND__* parent, NativeValue* selectedScaleName)
	{
		return ScaleSupport.ShowScaleSetupDialog(parent, selectedScaleName);
	}
	internal unsafe static void SetScalesDepotLocation(char* scalesDepotFileLocation)
	{
		ScaleSupport.SetScalesDepotFileLocation(scalesDepotFileLocation);
	}
	internal unsafe static void SetScaleModelsDepotLocation(char* scaleModelsDepotFileLocation)
	{
		ScaleSupport.SetScaleModelsDepotFileLocation(scaleModelsDepotFileLocation);
	}
	internal unsafe static void GetDefaultScaleXml(NativeValue* sXmlData)
	{
		ScaleSupport.GetDefaultControlXmlData(sXmlData);
	}
	internal unsafe static void SetDefaultScaleName(NativeValue* sXmlData)
	{
		ScaleSupport.SetDefaultScaleName(sXmlData);
	}
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
	internal unsafe static bool AutoSelectScale(NativeValue* sXmlData)
	{
		return ScaleSupport.AutoSelectScale(sXmlData);
	}
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
	internal unsafe static bool IsFaceDetectionEnabled(NativeValue* sXmlData)
	{
		// An empty XML string and XML that deserializes to null both mean face detection is off.
		if (jnc((StringSource*)sXmlData))
		{
			return false;
		}
        var imageCaptureSettings = Seagull.Controls.ImageCaptureSettings.Deserialize(new String(jng((StringSource*)sXmlData)));
		if (imageCaptureSettings == null)
		{
			return false;
		}
		return imageCaptureSettings.EnableFaceDetection;
	}

    internal unsafe static void DeleteXmlString(std.fe* holder)
	{
		// The holder's first pointer-sized field owns the XML string; jrd runs on it before its
		// memory is deleted, and a null pointer is skipped.
		SXmlString* ptr = *(SXmlString**)holder;

        if (ptr != null)
		{
			jrd(ptr);
			delete((void*)ptr);
		}
	}
	internal unsafe static int GetArrayCount(CPtrArray* array)
	{
		// The element count is the int at byte offset 8 of the array.
		return *(int*)((long)(nint)array + 8);
	}
	internal unsafe static int IsEqualGUID(_GUID* rguid1, _GUID* rguid2)
	{
		// Compares the two GUIDs byte by byte and returns 1 only when all 16 bytes match; the
		// first mismatch in either direction returns 0.
		uint num = 16u;
		global::_GUID* ptr = rguid2;
		byte byte1 = *(byte*)rguid1;
		byte byte2 = *(byte*)rguid2;
		int result;
		if (byte1 >= byte2)
		{
			// ptr2 holds the byte distance between the two GUIDs, so adding it to ptr reads the
			// matching byte of rguid1 while ptr walks through rguid2.
			_GUID* ptr2 = (_GUID*)((long)(nint)rguid1 - (long)(nint)rguid2);
			while (byte1 <= byte2)
			{
				// After 15 advances num has dropped to 1, and that check runs only when the
				// sixteenth byte pair is also equal.
				if (num == 1u)
				{
					result = 1;
					return result;
				}

                num--;

                ptr = (_GUID*)((long)(nint)ptr + 1);
                
                byte1 = *(byte*)((long)(nint)ptr2 + (long)(nint)ptr);
				byte2 = *(byte*)ptr;
				if (byte1 < byte2)
				{
					break;
				}
			}
			result = 0;
			return result;
		}
		result = 0;
		return result;
	}
	internal unsafe static AFX_MSGMAP* GetCornersMessageMap(CornersPage* page)
	{
		return hul();
	}
	internal unsafe static int InitializeCornersDialog(CornersPage* page, CRect* rect, CWnd* pParent)
	{
		// The dialog is created from the template id stored at offset 88; only on success is it
		// moved to the rectangle's left and top, with zero width and height and flag value 5.
		int num = juo((CDialog*)page, *(int*)((long)(nint)page + 88), pParent);
		if (num != 0)
		{
			jun((CWnd*)page, 0, *(int*)rect, *(int*)((long)(nint)rect + 4), 0, 0, 5u);
		}
		return num;
	}
	internal unsafe static int ApplySelectionCorners(CornersPage* page, SelectionList* pSelectionList)
	{
		int num;
		if ((int)pSelectionList == 0)
		{
			num = 0;
		}
		else
		{
			num = 1;
		}
		if (num == 0)
		{
			return 0;
		}
		// The list's head node comes from offset 4; each node keeps its next pointer at offset 0
		// and its object pointer at offset 8.
		__POSITION* ptr = *(__POSITION**)((long)(nint)pSelectionList + 4);
		int num2;
		if ((int)ptr == 0)
		{
			num2 = 0;
		}
		else
		{
			num2 = 1;
		}
		if (num2 == 0)
		{
			return 0;
		}
		RefreshUnitDisplay(page);
		BoxData* ptr2 = null;
		// Walks the list until hvf returns a box for some object; that first box supplies the
		// reference corners, and ptr already points past its node.
		while (ptr != null)
		{
			if (ptr2 != null)
			{
				break;
			}
			CObList.CNode* ptr3 = (CObList.CNode*)ptr;
			ptr = *(__POSITION**)ptr;
			ObjectData* ptr4 = *(ObjectData**)((long)(nint)ptr3 + 8);
			ptr2 = hvf(page, ptr4);
		}
		if (ptr2 == null)
		{
			return 0;
		}
		BoxData* pBoxData = ptr2;
		CornersData* ptr5 = jum(pBoxData);
		// Each later box is compared with the reference corners; when jul returns true the dirty
		// flag at 1320 is set. Example: objects A, B, C where A is not a box make B the reference
		// and compare only C.
		while (ptr != null)
		{
			CObList.CNode* ptr3 = (CObList.CNode*)ptr;
			ptr = *(__POSITION**)ptr;
			ObjectData* ptr4 = *(ObjectData**)((long)(nint)ptr3 + 8);
			ptr2 = hvf(page, ptr4);
			if (ptr2 != null && jul(jum(ptr2), ptr5))
			{
				*(sbyte*)((long)(nint)page + 1320) = 1;
			}
		}
		// The reference corners are copied into the page's corner data at 1228 only while the
		// dirty flag is clear. This method sets the flag but never clears it.
		if (*(byte*)((long)(nint)page + 1320) == 0)
		{
			juk((CornersData*)((long)(nint)page + 1228), ptr5);
		}
		return 1;
	}
	internal unsafe static int ApplyObjectCorners(CornersPage* page, ObjectData* pObjectData)
	{
		int num;
		if ((int)pObjectData == 0)
		{
			num = 0;
		}
		else
		{
			num = 1;
		}

        if (num == 0)
		{
			return 0;
		}
		// Returns 0 unless the object resolves to a box, and only in that case are the units
		// refreshed and the box's corners copied into the page at 1228.
		BoxData* ptr = hvf(page, pObjectData);

		if (ptr == null)
		{
			return 0;
		}
		RefreshUnitDisplay(page);
		juk((CornersData*)((long)(nint)page + 1228), jum(ptr));
		return 1;
	}
	internal unsafe static void LoadCornersFromObject(CornersPage* page, ObjectData* pObjectData)
	{
		// Objects that hvf does not resolve to a box leave both sides unchanged; the box and the
		// page's corner data at 1228 are handed to juj.
		BoxData* ptr = hvf(page, pObjectData);
		if (ptr != null)
		{
			juj(ptr, (CornersData*)((long)(nint)page + 1228));
		}
	}
	internal unsafe static void CopyToManagedCornerInfo(CornerInfo* src, BarTender.Managed.CornerOptions.CornerInfo dest)
	{
		dest.CornerType = (BarTender.Managed.CornerOptions.CornerType)jue(src);
		dest.WidthEqualsHeight = jud(src);
		// Native sizes pass through UnitConvTo for the current units and are then divided by 1000;
		// a converted value of 2500 becomes 2.5.
		dest.Width = (float)((float)UnitConvTo(juc(src), GetUnits()) / 1000.0);
		dest.Height = (float)((float)UnitConvTo(jub(src), GetUnits()) / 1000.0);
	}
	internal unsafe static void CopyToNativeCornerInfo(BarTender.Managed.CornerOptions.CornerInfo src, CornerInfo* dest)
	{
		jua(dest, (int)src.CornerType);
		// With CornerType.None only the type is stored; the width, height and equal-sides values
		// in dest stay unchanged.
		if (src.CornerType != BarTender.Managed.CornerOptions.CornerType.None)
		{
			jtz(dest, src.WidthEqualsHeight);
			// Sizes are multiplied by 1000 and truncated to int before UnitConvFrom, so 2.5
			// becomes 2500 and 2.5004 also becomes 2500.
			jty(dest, UnitConvFrom((int)(src.Width * 1000.0), GetUnits()));
			jtx(dest, UnitConvFrom((int)(src.Height * 1000.0), GetUnits()));
		}
	}
	internal unsafe static void RefreshCorners(CornersPage* page)
	{
		huy(page);
	}
	internal unsafe static int UpdateCornersFromMessage(CornersPage* page, uint wParam, int lParam)
	{
		int num;
		// wParam and lParam are ignored; the result is 1 when huy succeeds and 0 otherwise.
		if (!huy(page))
		{
			num = 0;
		}
		else
		{
			num = 1;
		}
		return num;
	}
	internal unsafe static void RefreshUnitDisplay(CornersPage* page)
	{
        if (page == null)
		{
			return;
		}
		// A zero at offset 32, where GetWindowHandle reads the window handle, means the page has
		// no window yet, so there are no controls to update.
		bool val = *(int*)((long)(nint)page + 32) == 0;
        
        
        if (val)
		{
			return;
		}

        // The unit label control at offset 560 gets the current unit string, and the edit at
        // offset 224 is switched to the current units.
        jtl((SUnitCtrl*)((long)(nint)page + 560), jng((StringSource*)GetUnitString()));
		jtk((SMilsEdit*)((long)(nint)page + 224), GetUnits());
	}
	internal unsafe static int GetCornerRadiusValue(CornersPage* page)
	{
		CornersPage* ptr = (CornersPage*)((long)(nint)page + 1228);
		int result;
		// int.MinValue is returned as a marker when jtm holds for the page's corner data;
		// otherwise the value comes from jth.
		if (jtm((CornersData*)ptr))
		{
			result = int.MinValue;
			return result;
		}
		result = jth((CornersData*)ptr);
		return result;
	}
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
	internal unsafe static bool ValidateCornerInputs(CornersPage* page, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool onOK)
	{
		CornersPage* ptr = (CornersPage*)((long)(nint)page + 224);

        // The input fails only when jtg returns zero and the range check against the limits at
        // 1324 and 1328 also returns zero; onOK does not affect the result.
        if (jtg((SEdit*)ptr) == 0 && jtf((SMilsEdit*)ptr, *(int*)((long)(nint)page + 1324), *(int*)((long)(nint)page + 1328), true) == 0)
		{
			return false;
		}
		return true;
	}
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
	internal unsafe static bool IsCornersDirty(CornersPage* page)
	{
		// This is the flag that ApplySelectionCorners sets when a later box is compared with the
		// reference corners.
		return *(byte*)((long)(nint)page + 1320) != 0;
	}
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
	internal unsafe static bool IsCornersLocked(CornersPage* page)
	{
		return *(byte*)((long)(nint)page + 1321) != 0;
	}
}
