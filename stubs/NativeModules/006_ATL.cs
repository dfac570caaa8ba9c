// Stand-in for the native half of the label designer's mixed-mode module (006_ATL): opaque native types, the C++/CLI runtime helpers and the native functions and globals the managed half calls but does not declare. Generated from the compiler errors; the native program is not rebuilt.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

using ATL;
using Microsoft.VisualC.MFC;
using BarTender.Managed;
using BarTender.Managed.DataTypes;
using BarTender.Managed.FillOptions;

[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("Seagull.Tests")]
[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("Seagull.LicenseServer.Native")]

namespace c
{
	internal static class Progress { internal enum State { None, Started, Finished } }
	public struct LanguageSupport { }
	public struct ThisModule { }
}
public enum __enative_startup_state { __uninitialized, __initializing, __initialized }
public unsafe partial struct SSecurityCenterSupport
{
	public enum SecurityPermission { }
	public enum EncryptionAlgorithm { }
}
public unsafe partial struct BTWinFormsDataNavigator
{
	public void OnRecordChanged(object sender, int record) { }
	public void OnConnectedChanged(object sender, bool connected) { }

	/// <summary>Forwards the navigation strip's events to the native navigator.</summary>
	public class delegate_proxy_type
	{
		BTWinFormsDataNavigator* m_p_native_target;
		public delegate_proxy_type(BTWinFormsDataNavigator* pNativeTarget) { m_p_native_target = pNativeTarget; }
		public void detach() { m_p_native_target = null; }
		/// <summary>
		/// The msclr delegate proxy checks for a detached native target and throws
		/// ArgumentNullException, but this stub has no such check: after detach these calls still
		/// go through the pointer, and the OnRecordChanged and OnConnectedChanged they reach are
		/// empty.
		/// </summary>
		public void DataNavigationStrip_RecordChanged(object sender, int record) => m_p_native_target->OnRecordChanged(sender, record);
		public void DataNavigationStrip_ConnectedChanged(object sender, bool connected) => m_p_native_target->OnConnectedChanged(sender, connected);
	}
}
public unsafe partial struct SSymbolDialog
{
	public class delegate_proxy_type
	{
		SSymbolDialog* m_p_native_target;
		public delegate_proxy_type(SSymbolDialog* pNativeTarget) { m_p_native_target = pNativeTarget; }
		public void detach() { m_p_native_target = null; }
	}
}
public unsafe partial struct SLocationManager
{
	public class delegate_proxy_type
	{
		SLocationManager* m_p_native_target;
		public delegate_proxy_type(SLocationManager* pNativeTarget) { m_p_native_target = pNativeTarget; }
		public void detach() { m_p_native_target = null; }
	}
}
namespace VCLibrary { }
namespace Gdiplus { public enum Status { Ok } }
namespace SRepositorySupport { public enum PathType { PathTypeFile, PathTypeDirectory } }
public unsafe partial struct BTRichTextDialog { public enum SizeAndScaleOption { } }
public unsafe partial struct SRepositoryFileDialog { public enum ViewType { } }
public unsafe partial struct TextControlData { public enum Placement { full } }
public static class WM
{
	public const uint SETFONT = 0x30, KEYDOWN = 0x100;
	public static class VKEY { public const uint TAB = 9, RETURN = 13; }
}
public unsafe partial struct tagMSG { public HWND__* hwnd; public uint message; public uint wParam; public int lParam; }
public unsafe partial struct CWnd { public HWND__* m_hWnd; }
public unsafe partial struct ScaleControlView { public Microsoft.VisualC.MFC.CWinFormsControlSite* m_pScaleControl; }
public unsafe partial struct SelectionItem { public int Control; }
public unsafe partial struct SelectionManager { public SelectionItem* m_pSelected; }
public unsafe partial struct FontView { public int m_bShadow; public void* m_innerFontInfo; }
internal unsafe partial struct DataValuesPage { public FontView m_sfView; }
/// <summary>A GUID as the native code lays it out.</summary>
[StructLayout(LayoutKind.Sequential)]
public unsafe struct _GUID { public uint Data1; public ushort Data2, Data3; public fixed byte Data4[8]; }
public unsafe partial struct ObjectData { public enum SizeSupport { } }
internal unsafe partial class Module1
{
	// A native string here is a pointer to its null-terminated UTF-16 text.
	internal static char* jng(StringSource* p0) => p0 == null ? null : *(char**)p0;
	internal static char* jng(ATL.ba* p0) => p0 == null ? null : *(char**)p0;
	/// <summary>
	/// The CString assignment here only overwrites the first pointer-sized slot with a pointer to a
	/// new HGlobal copy of the text, and it does not release what that slot held. ATL's CString
	/// assignment copies the text into the string's own buffer and releases its old data.
	/// </summary>
	internal static void CString_Assign(NativeValue* p0, char* p1) { *(IntPtr*)p0 = Marshal.StringToHGlobalUni(new string(p1)); }
	internal static void CString_Assign(NativeValue* p0, NativeValue* p1) => CString_Assign(p0, *(char**)p1);
	// The format data the stand-in lays out: 32-bit slots. FormatData: 0 culture id. NumericFormatDataBase: 1 group
	// separator, 2 leading zero, 3 negative pattern, 4 native digits, 5 decimal places. NumberFormatData: 6 lowercase,
	// 7 hex length, 8 precision. Currency and percentage: 6 positive pattern; percentage 7 default precision.
	// FractionFormatData: 1 native digits, 2 substitute composite characters, 3 precision, 4 improper fraction type.
	static int* Slot(void* data, int index) => (int*)data + index;
	internal static int GetCultureId(FormatData* p0) => *Slot(p0, 0);
	internal static void SetCultureId(FormatData* p0, int p1) => *Slot(p0, 0) = p1;
	internal static bool GetGroupSeparator(NumericFormatDataBase* p0) => *Slot(p0, 1) != 0;
	internal static void SetGroupSeparator(NumericFormatDataBase* p0, bool p1) => *Slot(p0, 1) = p1 ? 1 : 0;
	internal static bool GetLeadingZero(NumericFormatDataBase* p0) => *Slot(p0, 2) != 0;
	internal static void SetLeadingZero(NumericFormatDataBase* p0, bool p1) => *Slot(p0, 2) = p1 ? 1 : 0;
	internal static int GetNegativePattern(NumericFormatDataBase* p0) => *Slot(p0, 3);
	internal static void SetNegativePattern(NumericFormatDataBase* p0, int p1) => *Slot(p0, 3) = p1;
	internal static bool GetNativeDigits(NumericFormatDataBase* p0) => *Slot(p0, 4) != 0;
	internal static void SetNativeDigits(NumericFormatDataBase* p0, bool p1) => *Slot(p0, 4) = p1 ? 1 : 0;
	internal static int GetDecimalPlaces(NumericFormatDataBase* p0) => *Slot(p0, 5);
	internal static void SetDecimalPlaces(NumericFormatDataBase* p0, int p1) => *Slot(p0, 5) = p1;
	internal static bool GetLowercase(NumberFormatData* p0) => *Slot(p0, 6) != 0;
	internal static void SetLowercase(NumberFormatData* p0, bool p1) => *Slot(p0, 6) = p1 ? 1 : 0;
	internal static int GetHexLength(NumberFormatData* p0) => *Slot(p0, 7);
	internal static void SetHexLength(NumberFormatData* p0, int p1) => *Slot(p0, 7) = p1;
	internal static NumericPrecisionType GetPrecision(NumberFormatData* p0) => (NumericPrecisionType)(*Slot(p0, 8));
	internal static void SetPrecision(NumberFormatData* p0, NumericPrecisionType p1) => *Slot(p0, 8) = (int)p1;
	internal static int GetCurrencyPositivePattern(CurrencyFormatData* p0) => *Slot(p0, 6);
	internal static void SetCurrencyPositivePattern(CurrencyFormatData* p0, int p1) => *Slot(p0, 6) = p1;
	internal static void SetPercentPositivePattern(PercentageFormatData* p0, int p1) => *Slot(p0, 6) = p1;
	internal static void SetPercentDefaultPrecision(PercentageFormatData* p0, bool p1) => *Slot(p0, 7) = p1 ? 1 : 0;
	internal static bool GetFractionNativeDigits(FractionFormatData* p0) => *Slot(p0, 1) != 0;
	internal static void SetFractionNativeDigits(FractionFormatData* p0, bool p1) => *Slot(p0, 1) = p1 ? 1 : 0;
	internal static bool GetSubstituteCompositeCharacters(FractionFormatData* p0) => *Slot(p0, 2) != 0;
	internal static void SetSubstituteCompositeCharacters(FractionFormatData* p0, bool p1) => *Slot(p0, 2) = p1 ? 1 : 0;
	internal static int GetFractionPrecision(FractionFormatData* p0) => *Slot(p0, 3);
	internal static void SetFractionPrecision(FractionFormatData* p0, int p1) => *Slot(p0, 3) = p1;
	internal static int GetImproperFractionType(FractionFormatData* p0) => *Slot(p0, 4);
	internal static void SetImproperFractionType(FractionFormatData* p0, int p1) => *Slot(p0, 4) = p1;
	// An SDecimal holds its DECIMAL (tagDEC layout) at its start.
	internal static tagDEC* GetDecimalValue(SDecimal* p0) => (tagDEC*)p0;
	internal static PromptEntryControlData* kfa(TextControlData* p0) { return default; }
	internal static void* kfa(uint p0) { return default; }
	internal static int kft(ControlStringData* p0) { return default; }
	internal static int kft(uint p0) { return default; }
	internal static PerformancePublisher* htu() { return default; }
	internal static _GUID* jro(XMLReturnPrintDataSingleton* p0) { return default; }
	/// <summary>
	/// Both overloads deliver no message and always return 0. Win32 SendMessageW calls the target
	/// window's procedure and returns that procedure's result.
	/// </summary>
	internal static int SendMessageW(HWND__* p0, uint p1, uint p2, int p3) { return default; }
	internal static int SendMessageW(int p0, uint p1, uint p2, int p3) { return default; }
	internal static ATL.an* GetString(uint p0) { return default; }
	internal static delegate*<void>* __onexitbegin_app_domain, __onexitend_app_domain;
	internal static object s_lockObject;
	internal static object jmn() => s_lockObject;
	internal static delegate*<void>* hkg, hkh;
	internal static void hmp() { }
	/// <summary>
	/// Nothing is registered, so functions passed here never run at exit. The C++/CLI runtime's
	/// _atexit_m queues them to run when the app domain unloads.
	/// </summary>
	internal static void _atexit_m(delegate*<void> p0) { }
	// The scale control's helper: the view's hosted control drives it.
	internal static Seagull.Scales.Configuration.ScaleControlHelper ifk(ScaleControlView* p0) => ((Seagull.Scales.Configuration.ScaleControl)GetHostedControl(p0->m_pScaleControl)).Helper;
}
public unsafe partial struct AFX_MSGMAP { }
namespace ATL
{
	public unsafe partial struct StringSource { }
	public unsafe partial struct an { }
	public unsafe partial struct ba { }
}
public unsafe partial struct AppData { }
public unsafe partial struct BTDataNavigator { }
public unsafe partial struct BTDevExpressRichEdit { }
public unsafe partial struct BTLocationManager { }
public unsafe partial struct BTSymbolButton
{
	public CWnd* m_editControl;
	public ObjectData* m_pObject;
	public uint m_nEditId;
	public HWND__* m_hWnd;
}
public unsafe partial struct BarcodeBrowser { }
public unsafe partial struct BoxData { }
public unsafe partial struct BtFillOptionsPageManaged { }
public unsafe partial struct BtFormatPreview { }
public unsafe partial struct BtXMLRequest { }
public unsafe partial struct BtwVersion { }
public unsafe partial struct CArchive
{
	public int m_nMode;
}
public unsafe partial struct CButton { }
public unsafe partial struct CComBSTR { }
public unsafe partial struct CComboBox { }
public unsafe partial struct CControlCreationInfoEx { }
public unsafe partial struct CDC { }
public unsafe partial struct CDataExchange
{
	public int m_bSaveAndValidate;
}
public unsafe partial struct CDialog { }
public unsafe partial struct CEdit { }
public unsafe partial struct CFont
{
	public void* m_hObject;
}
public unsafe partial struct CGdiObject { }
public unsafe partial struct CListBox { }
public unsafe partial struct CObList
{
	public unsafe partial struct CNode { }
}
public unsafe partial struct CObject { }
public unsafe partial struct CPoint { }
public unsafe partial struct CProgressCtrl { }
public unsafe partial struct CPropertyPage { }
public unsafe partial struct CPtrArray { }
public unsafe partial struct CPtrList
{
	public unsafe partial struct CNode { }
}
public unsafe partial struct CRect { }
public unsafe partial struct CRuntimeClass { }
public unsafe partial struct CSize { }
public unsafe partial struct CStringArray { }
public unsafe partial struct CWinApp { }
public unsafe partial struct CheckboxControlData { }
public unsafe partial struct CheckboxControlView { }
public unsafe partial struct ClipArtBrowser { }
public unsafe partial struct ColorPickerButton { }
public unsafe partial struct ControlStringData { }
public unsafe partial struct ControlView { }
public unsafe partial struct CornerInfo { }
public unsafe partial struct CornersData { }
public unsafe partial struct CornersPage { }
public unsafe partial struct CurrencyFormatData { }
unsafe partial struct DataSourceDataTypePage
{
	public CWinFormsControlSite* m_pControlSite;
	public void OnDataTypePropertyChanged(object p0, bool p1) { }
	public string OnGetLegacyDateTimeFormatString(object p0, BarTender.Managed.DataTypes.LegacyFormatterEventArgs p1) { return default; }
	public BarTender.Managed.DataTypes.DateTimePatternList OnGetLegacyPatternList(object p0, BarTender.Managed.DataTypes.LegacyFormatterEventArgs p1) { return default; }
}
unsafe partial struct DataValuesPage
{
	public void* m_hWnd;
	public int m_bDontNotifyParent;
	public CWinFormsControlSite* m_dataGridsSite;
	public void CellStateChanged(object p0, System.Windows.Forms.DataGridViewCellStateChangedEventArgs p1) { }
	public void CellValueChanged(object p0, System.Windows.Forms.DataGridViewCellEventArgs p1) { }
}
public unsafe partial struct DatabaseLogSetupData { }
public unsafe partial struct DialogData { }
public unsafe partial struct DotNetDatasourcedPage { }
public unsafe partial struct DotNetPage { }
public unsafe partial struct EditImageToolPage { }
public unsafe partial struct EditLog { }
public unsafe partial struct EditLogList { }
public enum EditionLevel { Invalid }
public unsafe partial struct FeatureDescription { }
public unsafe partial struct FillStyleData { }
public unsafe partial struct FormatData { }
public unsafe partial struct FormatDoc { }
public unsafe partial struct FractionFormatData { }
public unsafe partial struct GcHandleHolder { }
namespace Gdiplus
{
	public unsafe partial struct Color { }
	public unsafe partial struct FillMode { }
	public unsafe partial struct GpPath { }
	public unsafe partial struct GpPen { }
	public unsafe partial struct Graphics { }
	public unsafe partial struct GraphicsPath { }
	public unsafe partial struct Pen { }
	public unsafe partial struct Rect { }
}
public unsafe partial struct GradientFillData { }
public unsafe partial struct HDC__ { }
public unsafe partial struct HICON__ { }
public unsafe partial struct HWND__ { }
public unsafe partial struct HandleRect { }
public unsafe partial struct ImageCaptureControlData { }
public unsafe partial struct ImageCaptureControlHost { }
public unsafe partial struct ImageCaptureControlView { }
public unsafe partial struct ImageCapturePage { }
public unsafe partial struct ImageCaptureSettingsRoot { }
public unsafe partial struct LabelFormatRevisionLogDialog { }
public unsafe partial struct LabelImageToDataServices { }
public unsafe partial struct LabelImageToDataServicesWrapper { }
public unsafe partial struct LocationHandleHolder { }
namespace Microsoft
{
	namespace VisualC
	{
		namespace MFC
		{
			public unsafe partial struct CWinFormsControlSite { }
			public unsafe partial struct NavigatorWindow { }
			public unsafe partial struct RichEditDialogWindow { }
			public unsafe partial struct CheckBoxControlHost { }
		}
	}
}
public unsafe partial struct NarrowBuffer { }
public unsafe partial struct NumberFormatData { }
public unsafe partial struct NumericFormatDataBase { }
public unsafe partial struct ObjectDataList { }
public unsafe partial struct ObjectDisplayProperties { }
public unsafe partial struct PercentageFormatData { }
public unsafe partial struct PerformancePublisher { }
public unsafe partial struct PerformanceSeagullData { }
public unsafe partial struct PerformanceSeagullPTFData { }
public unsafe partial struct PrinterSetupManagedPage { }
public unsafe partial struct PromptEntryControlData { }
public unsafe partial struct PromptPage
{
	public unsafe partial struct ControlObject { }
}
public unsafe partial struct RadioButtonControlData { }
public unsafe partial struct RadioButtonControlView { }
public unsafe partial struct RadioButtonItemData { }
public unsafe partial struct RevisionLogControlHost { }
public unsafe partial struct RichTextDotNetView { }
public unsafe partial struct SAboutDialog { }
public unsafe partial struct SArchive { }
public unsafe partial struct SBitmapButton { }
public unsafe partial struct SCheckBox { }
public unsafe partial struct SComboBox { }
public unsafe partial struct SComboBoxEdit { }
public unsafe partial struct SDC { }
public unsafe partial struct SDbUpgradeAdvisorHelper { }
public unsafe partial struct SDecimal { }
public unsafe partial struct SDialog { }
public unsafe partial struct SEdit { }
public unsafe partial struct SEditFilter { }
public unsafe partial struct SLocationHandler { }
public unsafe partial struct SMessageWaitBox { }
public unsafe partial struct SMilsEdit { }
public unsafe partial struct SMsgTargetDataServices { }
public unsafe partial struct SMsgTargetPage { }
public unsafe partial struct SObject { }
public unsafe partial struct SPropertyPage { }
public unsafe partial struct SRect { }
public unsafe partial struct SSplash { }
public unsafe partial struct SStringW { }
public unsafe partial struct SUnitCtrl { }
public unsafe partial struct SXmlString { }
public unsafe partial struct SaveLog { }
public unsafe partial struct SaveLogArray { }
public unsafe partial struct ScaleControlData { }
public unsafe partial struct ScaleControlView
{
	public CWnd* m_pTargetWnd;
	public int m_bSizeMode;
}
public unsafe partial struct ScalePage { }
public unsafe partial struct ScaleSchemeDataPage { }
public unsafe partial struct ScreenFont
{
	public void* m_hObject;
}
public unsafe partial struct SecondaryGcHandleHolder { }
public unsafe partial struct SelectionList { }
public unsafe partial struct StringSource { }
public unsafe partial struct SymbolHandleHolder { }
public unsafe partial struct TextControlView
{
	public uint m_nControlPlacement;
	public void* m_pTargetWnd;
	public uint m_pViewSymbol;
	public int m_bForDataSourceConnect;
}
public unsafe partial struct TextureFillData { }
public unsafe partial struct ValidationData { }
public enum ViewMode { Default }
public unsafe partial struct WideBuffer { }
public unsafe partial struct XMLResponseMessage { }
public unsafe partial struct XMLReturnPrintDataSingleton { }
public unsafe partial struct _SYSTEMTIME { }
public unsafe partial struct __POSITION { }
public unsafe partial struct _variant_t { }
public unsafe partial struct ch { }
public unsafe partial struct ci { }
public unsafe partial struct cj { }
public unsafe partial struct ck { }
public unsafe partial struct cl { }
namespace delegate_map
{
	namespace @internal
	{
		public unsafe partial struct _thiscall_fs0 { }
		public unsafe partial struct fs { }
	}
	namespace @internal
	{
	}
}
public unsafe partial struct CheckBoxProxyFactory { }
public unsafe partial struct eq { }
public unsafe partial struct ew { }
public unsafe partial struct ex { }
public unsafe partial struct ez { }
public unsafe partial struct fa { }
public unsafe partial struct PerformanceCounterHandle { }
public unsafe partial struct StringHandle { }
public unsafe partial struct gl { }
public unsafe partial struct ControlObjectList { }
public unsafe partial struct ControlObjectPositionList { }
public unsafe partial struct RadioButtonGroupHost { }
public unsafe partial struct ScaleControlHost { }
public unsafe partial struct FillOptionsFormHandle { }
public unsafe partial struct LocationProxyFactory { }
public unsafe partial struct ij { }
public unsafe partial struct ik { }
public unsafe partial struct jh { }
namespace msclr
{
	namespace delegate_map
	{
		namespace @internal
		{
			public unsafe partial struct NavigatorProxyFactory { }
			public unsafe partial struct SymbolProxyFactory { }
		}
		namespace @internal
		{
		}
	}
}
namespace std
{
	public unsafe partial struct fe { }
}
public unsafe partial struct tagDEC { }
public unsafe partial struct tagLOGFONTW { }
public unsafe partial struct tagRECT { }
public unsafe partial struct tagVARIANT { }
internal unsafe partial class Module1
{
	internal static int LocationMessageId;
	internal static int LocationMessageName;
	internal static int SelectionMessageId;
	internal static int SelectionMessageName;
	internal static int __exit_list_size_app_domain;
	internal static uint __native_dllmain_reason;
	internal static __enative_startup_state __native_startup_state;
	internal static uint __native_vcclrit_reason;
	internal static int bdUPDATED;
	internal static int g_bdUpdated;
	internal static int g_odUpdated;
	internal static int g_osUpdated;
	internal static int g_osUpdatingParentsPagesCode;
	internal static int hgm;
	internal static int hgw;
	internal static int hgz;
	internal static int hhk;
	internal static int hig;
	internal static int hiz;
	internal static int hjb;
	internal static int hje;
	internal static bool hjg;
	internal static int hjj;
	internal static int hjl;
	internal static int hjo;
	internal static int hjr;
	internal static bool hjt;
	internal static bool hjv;
	internal static int hjw;
	internal static bool hjz;
	internal static int hkf;
	internal static void* hki;
	internal static int hkj;
	internal static int odUPDATED;
	internal static int sUPDATED;
	internal static int sUPDATING_PARENTS_PAGES;
	internal static nint AfxGetModuleState() { return default; }
	/// <summary>
	/// The AfxThrow functions here return normally, whereas MFC throws the matching CException from
	/// each of them, so here the code after such a call keeps running.
	/// </summary>
	internal static void AfxThrowArchiveException(int p0, int p1) { }
	internal static void AfxThrowInvalidArgException() { }
	internal static void AfxThrowMemoryException() { }
	internal static void AfxThrowNotSupportedException() { }
	internal static void AfxThrowOleException(int p0) { }
	internal static void AfxWriteStringLength(CArchive* p0, uint p1, uint p2) { }
	internal static void* AllocateNative(uint p0) { return default; }
	internal static BTWinFormsDataNavigator* BTWinFormsDataNavigator_Construct(BTWinFormsDataNavigator* p0) { return default; }
	internal static char* CBTDevExpressRichEdit_GetTextBuffer(BTDevExpressRichEdit* p0) { return default; }
	internal static int CColor_AccessColor(uint p0) { return default; }
	internal static void CStringArray_InsertAt(CStringArray* p0, int p1, int p2) { }
	internal static void CStringArray_SetSize(CStringArray* p0, int p1, int p2) { }
	internal static void CString_Empty(ATL.StringSource* p0) { }
	internal static char* CString_GetString(ATL.StringSource* p0) { return default; }
	internal static bool CString_IsEmpty(ATL.StringSource* p0) { return default; }
	internal static void CString_LoadString(ATL.NativeValue* p0, uint p1) { }
	internal static int CWinFormsControlSite_PreTranslateMessage(CWnd* p0, tagMSG* p1) { return default; }
	internal static void CWnd_Detach(CWnd* p0) { }
	internal static void* CWnd_FromHandle(int p0) { return default; }
	internal static int CWnd_GetDlgCtrlID(CWnd* p0) { return default; }
	internal static DataSourceDataTypePage* ConstructDataSourceDataTypePage(DataSourceDataTypePage* p0) { return default; }
	internal static DataValuesPage* ConstructDataValuesPage(DataValuesPage* p0) { return default; }
	internal static ImageCapturePage* ConstructImageCapturePage(ImageCapturePage* p0) { return default; }
	internal static ScalePage* ConstructScalePage(ScalePage* p0) { return default; }
	/// <summary>
	/// No font is created: this always returns 0, whereas GDI returns a handle to a new logical
	/// font.
	/// </summary>
	internal static int CreateFontIndirectW(tagLOGFONTW* p0) { return default; }
	internal static void CreateLocationManager(SLocationManager* p0) { }
	internal static void CreateLocationSetup(SLocationManager* p0) { }
	/// <summary>
	/// No file is deleted, and the stub always returns 0, which Win32 DeleteFileW reports only on
	/// failure.
	/// </summary>
	internal static int DeleteFileW(char* p0) { return default; }
	internal static void DestroyObject(SObject* p0) { }
	internal static void DrawControlView(ControlView* p0, SDC* p1) { }
	internal static void EnsureSecurityManager() { }
	internal static void EnsureSymbolForm(SSymbolDialog* p0) { }
	internal static void FreeNative(uint p0) { }
	internal static CDC* FromDcHandle(int p0) { return default; }
	/// <summary>
	/// The GDI+ flat functions here add and draw nothing. Those that return a Status give
	/// Status.Ok, the enum's first member and its default.
	/// </summary>
	internal static Gdiplus.Status GdipAddPathArcI(int p0, int p1, int p2, int p3, int p4, float p5, float p6) { return default; }
	internal static Gdiplus.Status GdipAddPathLineI(int p0, int p1, int p2, int p3, int p4) { return default; }
	/// <summary>
	/// The stub returns 0 and never writes the path pointer. GDI+ stores a new path through that
	/// out argument.
	/// </summary>
	internal static int GdipCreatePath(Gdiplus.FillMode p0, Gdiplus.GpPath** p1) { return default; }
	internal static void GdipDeletePath(int p0) { }
	internal static void GdipDeletePen(int p0) { }
	internal static Gdiplus.Status GdipDrawLineI(int p0, int p1, int p2, int p3, int p4, int p5) { return default; }
	internal static Gdiplus.Status GdipDrawPath(int p0, Gdiplus.GpPen* p1, Gdiplus.GpPath* p2) { return default; }
	internal static Gdiplus.Status GdipDrawRectangleI(int p0, int p1, int p2, int p3, int p4, int p5) { return default; }
	internal static void GetAllFeatures(System.Collections.Generic.List<BarTender.Managed.FeatureInfo> p0) { }
	/// <summary>
	/// GetAsyncKeyState always returns 0, so no key is ever reported down. GetFocus likewise always
	/// returns 0, where Win32 returns the focused window.
	/// </summary>
	internal static int GetAsyncKeyState(int p0) { return default; }
	internal static Seagull.Librarian.UnmanagedClientSupport GetClientSupport() { return default; }
	internal static FormatDoc* GetCurrentFormatDoc(bool p0) { return default; }
	/// <summary>
	/// GetDC always returns 0 instead of a device context for the window, and ReleaseDC always
	/// returns 0, which Win32 uses to mean nothing was released.
	/// </summary>
	internal static int GetDC(HWND__* p0) { return default; }
	internal static int GetDeviceCaps(HDC__* p0, int p1) { return default; }
	internal static CWnd* GetDialogItem(CWnd* p0, int p1) { return default; }
	internal static int GetFocus() { return default; }
	internal static char* GetImageCaptureSettingsXml(ImageCaptureControlData* p0) { return default; }
	internal static AFX_MSGMAP* GetImageCaptureThisMessageMap() { return default; }
	internal static int GetParent(int p0) { return default; }
	internal static PerformancePublisher* GetPerformancePublisher() { return default; }
	internal static AFX_MSGMAP* GetRevisionLogThisMessageMap() { return default; }
	internal static void* GetStringPointer(StringSource* p0) { return default; }
	internal static StringSource* GetUnitString() { return default; }
	internal static int GetUnits() { return default; }
	/// <summary>
	/// The rectangle is left as the caller passed it, whereas Win32 fills it with the window's
	/// screen coordinates.
	/// </summary>
	internal static void GetWindowRect(HWND__* p0, tagRECT* p1) { }
	internal static void HideDialogBox(SDialog* p0) { }
	internal static BarTender.Managed.EditionSelectionDialog InitEditionDialog(System.Collections.Generic.List<BarTender.Managed.EditionInfo> p0, void* p1, bool p2, int p3, int p4) { return default; }
	/// <summary>
	/// InvalidateRect and RedrawWindow do nothing here, so no repaint is ever requested.
	/// </summary>
	internal static void InvalidateRect(int p0, int p1, int p2) { }
	/// <summary>
	/// Every handle counts as no window, because this always returns 0 where Win32 returns nonzero
	/// for an existing window.
	/// </summary>
	internal static int IsWindow(int p0) { return default; }
	internal static int KclrPairCollection_IsMultiClrSet(FillStyleData* p0) { return default; }
	internal static void KclrPairCollection_Set(FillStyleData* p0, FillStyleData* p1) { }
	internal static void KclrPairCollection_Set(FillStyleData* p0, int p1) { }
	internal static void KclrPairCollection_Update(FillStyleData* p0, uint p1) { }
	internal static void KclrPairCollection_UpdateAlpha(FillStyleData* p0, byte p1) { }
	internal static void KclrPairCollection_UpdateFillStyle(FillStyleData* p0, int p1) { }
	internal static void LoadControlSettings(ImageCaptureControlHost* p0, ImageCaptureControlData* p1) { }
	internal static BTWinFormsDataNavigator* OperatorNew(uint p0) { return default; }
	internal static BarTender.Managed.EditionInfo PrepareEditionInfo(BtwVersion* p0, int p1, int p2, int p3, bool p4) { return default; }
	internal static void RedrawWindow(int p0, int p1, int p2, uint p3) { }
	internal static void RefreshButton(CButton* p0) { }
	internal static void RefreshWindow(CWnd* p0) { }
	/// <summary>
	/// This always returns 0. Win32 returns a message id from 0xC000 through 0xFFFF and gives 0
	/// only on failure.
	/// </summary>
	internal static int RegisterWindowMessageW(int p0) { return default; }
	internal static int ReleaseDC(HWND__* p0, HDC__* p1) { return default; }
	internal static void ResizeControlView(ControlView* p0, SRect* p1, CPoint* p2, CPoint* p3, bool p4) { }
	internal static uint RichTextDotNetView_GetLastModifiedDataSource(RichTextDotNetView* p0) { return default; }
	internal static bool RichTextDotNetView_RefreshTextFilePath(RichTextDotNetView* p0) { return default; }
	internal static void RichTextDotNetView_UpdateViewData(RichTextDotNetView* p0) { }
	internal static void SFormatDocSupport_SetCurrentRecord(FormatDoc* p0, int p1, int p2) { }
	internal static SRepositorySupport.PathType SRepositorySupport_FilePathType(char* p0) { return default; }
	internal static void SetStringArraySize(CStringArray* p0, int p1, int p2) { }
	internal static void SetStringAtGrow(CStringArray* p0, int p1, ATL.NativeValue* p2) { }
	internal static void ShowChildWindow(CWnd* p0, int p1) { }
	internal static int ShowDialogBox(SDialog* p0) { return default; }
	internal static int ShowEditionDialog(System.Collections.Generic.List<BarTender.Managed.EditionInfo> p0, int p1, HWND__* p2, int* p3, int p4) { return default; }
	/// <summary>
	/// SysAllocString and SysAllocStringLen return null without allocating, whereas OLE Automation
	/// returns a new BSTR copy. SysStringLen always gives 0, and SysFreeString frees nothing.
	/// </summary>
	internal static char* SysAllocString(char* p0) { return default; }
	internal static char* SysAllocStringLen(void* p0, uint p1) { return default; }
	internal static void SysFreeString(char* p0) { }
	internal static int SysStringLen(char* p0) { return default; }
	internal static int UnitConvFrom(int p0, int p1) { return default; }
	internal static float UnitConvTo(int p0, int p1) { return default; }
	/// <summary>
	/// The variant is left untouched, whereas OLE VariantClear releases its contents and sets its
	/// type to VT_EMPTY.
	/// </summary>
	internal static void VariantClear(tagVARIANT* p0) { }
	internal static void ___CxxCallUnwindDelDtor(delegate*<void*, void> p0, void* p1) { }
	internal static void _app_exit_callback() { }
	/// <summary>
	/// No CRT exit processing runs here, and _encode_pointer returns null instead of an encoded
	/// form of its argument.
	/// </summary>
	internal static void _cexit() { }
	internal static delegate*<void>* _encode_pointer(void* p0) { return default; }
	internal static void _exit_callback() { }
	/// <summary>
	/// Neither delete nor free releases any memory here.
	/// </summary>
	internal static void delete(void* p0) { }
	internal static void free(void* p0) { }
	internal static void hlz(BtFormatPreview* p0) { }
	internal static System.Windows.Forms.Control hmc(Microsoft.VisualC.MFC.CWinFormsControlSite* p0) { return default; }
	internal static CheckboxControlData* hna(CheckboxControlData* p0) { return default; }
	internal static void hpk(CArchive* p0, int* p1) { }
	internal static void hpr(CArchive* p0, ATL.NativeValue* p1) { }
	internal static void hps(CArchive* p0, int p1) { }
	internal static void hqa(void* p0) { }
	internal static void hqn(CheckboxControlData* p0, CWnd* p1) { }
	internal static void hqp(CheckboxControlData* p0, SDotNetCheckBox* p1) { }
	internal static void hqq(CheckboxControlData* p0, SDotNetCheckBox* p1) { }
	internal static SDotNetCheckBox* hqr(CWnd* p0, CRect* p1, int p2) { return default; }
	internal static BtwVersion* GetBtwVersion() { return default; }
	internal static XMLReturnPrintDataSingleton* htv() { return default; }
	internal static AFX_MSGMAP* hul() { return default; }
	internal static bool huy(CornersPage* p0) { return default; }
	internal static BoxData* hvf(CornersPage* p0, ObjectData* p1) { return default; }
	internal static void ibu() { }
	internal static void ibv() { }
	internal static void icd(StringHandle* p0) { }
	internal static void ice(StringHandle* p0) { }
	internal static void icf(StringHandle* p0, string p1) { }
	internal static int icg(StringHandle* p0) { return default; }
	internal static AFX_MSGMAP* icu() { return default; }
	internal static DialogData* idw(PromptPage* p0) { return default; }
	internal static ObjectData* iee(PromptPage* p0, CPoint p1) { return default; }
	internal static void iej(PromptPage* p0) { }
	internal static void ieq(PromptPage.ControlObject* p0) { }
	internal static int ifi(RadioButtonGroupHost* p0, System.Type p1, uint p2, tagRECT* p3, CWnd* p4, int p5) { return default; }
	internal static RadioButtonControlData* igf(RadioButtonControlData* p0) { return default; }
	internal static void iiu(RadioButtonGroupHost* p0, RadioButtonControlData* p1) { }
	internal static void iiw(RadioButtonGroupHost* p0, RadioButtonControlData* p1) { }
	internal static void iiy(RadioButtonGroupHost* p0, RadioButtonControlData* p1) { }
	internal static void ije(ScaleControlView* p0, ScaleControlData* p1, ViewMode p2) { }
	internal static ScaleControlView* ijh(CWnd* p0, CRect* p1, int p2) { return default; }
	internal static AFX_MSGMAP* imz() { return default; }
	internal static void inh(BTSymbolButton* p0) { }
	internal static void ipn(DataSourceDataTypePage* p0) { }
	internal static AFX_MSGMAP* iqy() { return default; }
	internal static void irl(DataValuesPage* p0) { }
	internal static bool irt(DataValuesPage* p0, System.Windows.Forms.DataGridView p1, bool p2, bool p3) { return default; }
	internal static void iru(DataValuesPage* p0, System.Windows.Forms.DataGridView p1, bool p2, bool p3) { }
	internal static void irx(DataValuesPage* p0) { }
	internal static void irz(DataValuesPage* p0) { }
	internal static int isk(DataValuesPage* p0, int p1, int p2, int p3) { return default; }
	internal static void jgm(uint p0) { }
	internal static void jjw(SDotNetCheckBox* p0, object p1, System.EventArgs p2) { }
	internal static void jkd(SDotNetCheckBox* p0, bool p1) { }
	internal static void jke(SDotNetCheckBox* p0, bool p1) { }
	internal static int jkj(SDotNetCheckBox* p0) { return default; }
	internal static void jkl(SDotNetCheckBox* p0, tagLOGFONTW* p1, int p2) { }
	internal static bool jlk() { return default; }
	internal static bool jll() { return default; }
	internal static void jln() { }
	internal static void jmb(c.LanguageSupport* p0) { }
	internal static void jme() { }
	internal static void jmm(object p0) { }
	internal static void jmo() { }
	internal static void jmx(ATL.NativeValue* p0, char* p1) { }
	internal static void jna(ATL.NativeValue* p0) { }
	internal static void jnb(ATL.NativeValue* p0, ATL.NativeValue* p1) { }
	internal static bool jnc(StringSource* p0) { return default; }
	internal static void jnw(CObList* p0) { }
	internal static void jnx(ObjectDisplayProperties* p0, int p1) { }
	internal static bool jny(ObjectDisplayProperties* p0) { return default; }
	internal static void jnz(ObjectData* p0, ObjectDisplayProperties* p1) { }
	internal static void job(SArchive* p0) { }
	internal static int joc(ATL.NativeValue* p0, char* p1) { return default; }
	internal static uint jof(SArchive* p0, uint p1) { return default; }
	internal static void jog(PromptEntryControlData* p0, SArchive* p1) { }
	internal static void joj(ObjectData* p0, int p1) { }
	internal static CRuntimeClass* jon() { return default; }
	internal static void jop(SObject* p0, SObject* p1) { }
	internal static uint jot(StringSource* p0) { return default; }
	internal static void jpa(CArchive* p0, FeatureDescription* p1, uint p2) { }
	internal static void jpa(CArchive* p0, void* p1, uint p2) { }
	internal static uint jpb(CArchive* p0, FeatureDescription* p1, uint p2) { return default; }
	internal static uint jpb(CArchive* p0, void* p1, uint p2) { return default; }
	internal static void jph(SObject* p0) { }
	internal static ScreenFont* jpo(ControlStringData* p0) { return default; }
	internal static void jpt(ControlView* p0, SDC* p1) { }
	internal static void jpx(HandleRect* p0, int p1) { }
	internal static void jrc(XMLReturnPrintDataSingleton* p0) { }
	internal static void jrd(SXmlString* p0) { }
	internal static void jsv(CPtrList* p0) { }
	internal static int jtf(SMilsEdit* p0, int p1, int p2, bool p3) { return default; }
	internal static int jtg(SEdit* p0) { return default; }
	internal static int jth(CornersData* p0) { return default; }
	internal static void jtk(SMilsEdit* p0, int p1) { }
	internal static void jtl(SUnitCtrl* p0, char* p1) { }
	internal static bool jtm(CornersData* p0) { return default; }
	internal static CWnd* jtu(int p0) { return default; }
	internal static void jtx(CornerInfo* p0, int p1) { }
	internal static void jty(CornerInfo* p0, int p1) { }
	internal static void jtz(CornerInfo* p0, bool p1) { }
	internal static void jua(CornerInfo* p0, int p1) { }
	internal static int jub(CornerInfo* p0) { return default; }
	internal static int juc(CornerInfo* p0) { return default; }
	internal static bool jud(CornerInfo* p0) { return default; }
	internal static BarTender.Managed.CornerOptions.CornerType jue(CornerInfo* p0) { return default; }
	internal static void juj(BoxData* p0, CornersData* p1) { }
	internal static void juk(CornersData* p0, CornersData* p1) { }
	internal static bool jul(CornersData* p0, CornersData* p1) { return default; }
	internal static CornersData* jum(BoxData* p0) { return default; }
	internal static void jun(CWnd* p0, int p1, int p2, int p3, int p4, int p5, uint p6) { }
	internal static int juo(CDialog* p0, int p1, CWnd* p2) { return default; }
	internal static void jvc(CWnd* p0) { }
	internal static void jvi(SComboBox* p0, void* p1) { }
	internal static void jxj(ControlView* p0, SRect* p1, CPoint* p2, CPoint* p3, bool p4) { }
	internal static void jxn(CWnd* p0) { }
	internal static CWnd* jxx(CWnd* p0, int p1) { return default; }
	internal static void jxy(SCheckBox* p0, int p1) { }
	internal static void jxz(SCheckBox* p0, CDataExchange* p1) { }
	internal static void jya(SComboBox* p0, CDataExchange* p1) { }
	internal static void* jyr(CWnd* p0) { return default; }
	internal static void kav(CPtrList* p0) { }
	internal static __POSITION* kaw(CPtrList* p0, __POSITION* p1, void* p2) { return default; }
	internal static __POSITION* kax(CPtrList* p0, void* p1) { return default; }
	internal static void kaz(SEditFilter* p0, int p1) { }
	internal static void kba(SEditFilter* p0) { }
	internal static void kbb(SEditFilter* p0) { }
	internal static void kbc(SEditFilter* p0, int p1) { }
	internal static SEditFilter* kbd(SEditFilter* p0) { return default; }
	internal static ATL.an* kbe(DialogData* p0) { return default; }
	internal static void kbf(void* p0, uint p1, uint p2, int p3) { }
	internal static int kcg(SPropertyPage* p0) { return default; }
	internal static CWnd* kci(SPropertyPage* p0) { return default; }
	internal static int kcq(CWnd* p0, uint p1, int p2) { return default; }
	internal static int kdf(CPropertyPage* p0, tagMSG* p1) { return default; }
	internal static int kdy(ValidationData* p0) { return default; }
	internal static int kea(ValidationData* p0) { return default; }
	internal static int kem(ValidationData* p0) { return default; }
	internal static int keo(ValidationData* p0) { return default; }
	internal static int kep(ValidationData* p0) { return default; }
	internal static void kfk(ObjectData* p0, int p1) { }
	internal static void kfs(ScreenFont* p0) { }
	internal static void kfw(HandleRect* p0, int p1) { }
	internal static void kfx(HandleRect* p0, int p1, int p2) { }
	internal static char* GetScaleSettingsXml(ScaleControlData* p0) { return default; }
	internal static void kgh(int p0, uint p1) { }
	internal static SelectionManager* kgn(uint p0) { return default; }
	internal static TextControlData.Placement kgq(uint p0) { return default; }
	internal static int khh(CGdiObject* p0, int p1) { return default; }
	internal static EditionLevel khj(EditionLevel p0, EditionLevel p1, EditionLevel p2, EditionLevel p3) { return default; }
	internal static void khk(BtwVersion* p0) { }
	internal static void khl(BtwVersion* p0, int p1) { }
	internal static void khr(BtwVersion* p0) { }
	internal static int khs(BtwVersion* p0, int p1, int p2) { return default; }
	internal static int khu(BtwVersion* p0, bool p1) { return default; }
	internal static void kig(SBitmapButton* p0, uint p1, CPoint p2) { }
	internal static int GetTextureMirrorType(TextureFillData* p0) { return default; }
	internal static int GetTextureAlignment(TextureFillData* p0) { return default; }
	internal static float GetTextureScaleY(TextureFillData* p0) { return default; }
	internal static float GetTextureScaleX(TextureFillData* p0) { return default; }
	internal static float GetTextureOffsetY(TextureFillData* p0) { return default; }
	internal static float GetTextureOffsetX(TextureFillData* p0) { return default; }
	internal static float GetTextureOffsetBottom(TextureFillData* p0) { return default; }
	internal static float GetTextureOffsetRight(TextureFillData* p0) { return default; }
	internal static float GetTextureOffsetTop(TextureFillData* p0) { return default; }
	internal static float GetTextureOffsetLeft(TextureFillData* p0) { return default; }
	internal static bool GetTextureTile(TextureFillData* p0) { return default; }
	internal static System.Drawing.Drawing2D.HatchStyle GetHatchStyle(FillStyleData* p0) { return default; }
	internal static byte GetHatchHoleAlpha(FillStyleData* p0) { return default; }
	internal static byte GetHatchFillAlpha(FillStyleData* p0) { return default; }
	internal static uint GetHatchForegroundColor(FillStyleData* p0) { return default; }
	internal static uint GetHatchBackgroundColor(FillStyleData* p0) { return default; }
	internal static byte* GetGradientAlphaMap(GradientFillData* p0) { return default; }
	internal static float* GetGradientPositions(GradientFillData* p0) { return default; }
	internal static uint* GetGradientColors(GradientFillData* p0) { return default; }
	internal static int GetGradientColorCount(GradientFillData* p0) { return default; }
	internal static int GetGradientAngle(GradientFillData* p0) { return default; }
	internal static int GetGradientType(GradientFillData* p0) { return default; }
	internal static uint GetSolidColor(FillStyleData* p0) { return default; }
	internal static int GetFillStyleType(FillStyleData* p0) { return default; }
	internal static byte GetFillAlpha(FillStyleData* p0) { return default; }
	internal static void CopyFillStyle(FillStyleData* p0, FillStyleData* p1) { }
	internal static void krp(XMLReturnPrintDataSingleton* p0, int p1, int p2) { }
	internal static bool krq(XMLReturnPrintDataSingleton* p0) { return default; }
	internal static XMLReturnPrintDataSingleton* krr() { return default; }
	internal static CRuntimeClass* ksx() { return default; }
	internal static void ksz(int p0, System.Exception p1) { }
	internal static void ktb(System.Exception p0, System.Exception p1) { }
	internal static void ktc(System.EventHandler p0) { }
	internal static TextureFillData* GetTextureFill(FillStyleData* p0) { return default; }
	internal static GradientFillData* GetGradientFill(FillStyleData* p0) { return default; }
	/// <summary>
	/// This always returns 0, whereas Win32 lstrlenW counts the UTF-16 units before the terminating
	/// null.
	/// </summary>
	internal static int lstrlenW(char* p0) { return default; }
	/// <summary>
	/// No memory is allocated and the result is always null, which the CRT malloc returns only when
	/// allocation fails.
	/// </summary>
	internal static sbyte* malloc(uint p0) { return default; }
	/// <summary>
	/// No bytes are copied, yet the stub still returns 0, the CRT's success code.
	/// </summary>
	internal static int memcpy_s(void* p0, uint p1, void* p2, uint p3) { return default; }
	internal static SEditFilter* @new(uint p0) { return default; }
}
