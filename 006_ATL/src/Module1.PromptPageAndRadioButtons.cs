/*
 * Wraps raw native structures with small static helpers: GC handles stored as 32-bit integers,
 * prompt-page state bytes at fixed offsets, MFC pointer lists, Win32 control messages and the
 * radio-button control data and view. Managed objects such as performance counters and strings are
 * reached through GCHandle values kept inside native memory. Every Alloc or assignment must be
 * matched by a Free that also zeroes the slot. The prompt-page helpers share a set of byte flags:
 * InitializePromptPage sets them, command and mouse handlers update them, and the dirty, edited
 * and update queries read them. Radio-button helpers read fields at fixed offsets of
 * RadioButtonControlData, and the view helpers reach that data through a pointer at offset 644 of
 * the view.
 */
using System;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using BarTender.Managed;
using Microsoft.VisualC;
using Microsoft.VisualC.MFC;
using Seagull.Scales.Configuration;
using ATL;

internal partial class Module1 {
    /// <summary>
    /// Builds a writable counter on the local machine. The category name comes from a GCHandle
    /// stored as a 32-bit value at offset 56 of the publisher, so that handle must already be
    /// allocated and target a string, or the cast fails.
    /// </summary>
    internal static unsafe PerformanceCounter CreateCounter(PerformancePublisher* publisher, string name, string instance) {
        GCHandle categoryHandle = GCHandle.FromIntPtr(new IntPtr(*(int*)((nint)publisher + 56)));
        PerformanceCounter counter = new PerformanceCounter((string)categoryHandle.Target, name, instance, false);
        counter.MachineName = ".";
        return counter;
    }
    /// <summary>
    /// Frees the GCHandle held in the first 32 bits of root, then zeroes the slot so a later read
    /// sees 0 rather than a released handle.
    /// </summary>
    [DebuggerStepThrough]
    internal static unsafe void FreeCounterHandle(PerformanceCounterHandle* root) {
        GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(int*)root));
        handle.Free();
        *(int*)root = 0;
    }
    /// <summary>
    /// Retargets the existing handle in place, so the slot's integer value is unchanged. The handle
    /// must already be allocated. Returns root to allow chaining.
    /// </summary>
    [DebuggerStepThrough]
    internal static unsafe PerformanceCounterHandle* AssignCounter(PerformanceCounterHandle* root, PerformanceCounter counter) {
        GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(int*)root));
        handle.Target = counter;
        return root;
    }
    /// <summary>
    /// Casts the handle's target. If nothing has been assigned yet, this returns null.
    /// </summary>
    internal static unsafe PerformanceCounter GetCounter(PerformanceCounterHandle* root) {
        GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(int*)root));
        return (PerformanceCounter)handle.Target;
    }
    /// <summary>
    /// Allocates a normal GCHandle with a null target and stores its 32-bit value in root.
    /// AssignString and GetStringTarget later go through this slot, and FreeStringHandle releases
    /// it.
    /// </summary>
    [DebuggerStepThrough]
    internal static unsafe StringHandle* AllocStringHandle(StringHandle* root) {
        *(int*)root = GCHandle.ToIntPtr(GCHandle.Alloc(null)).ToInt32();
        return root;
    }
    /// <summary>
    /// Mirrors FreeCounterHandle: releases the handle and zeroes the slot so the handle is never
    /// freed twice through the same slot.
    /// </summary>
    [DebuggerStepThrough]
    internal static unsafe void FreeStringHandle(StringHandle* root) {
        GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(int*)root));
        handle.Free();
        *(int*)root = 0;
    }
    /// <summary>
    /// Replaces the target string of the handle already stored in root without reallocating it.
    /// </summary>
    [DebuggerStepThrough]
    internal static unsafe StringHandle* AssignString(StringHandle* root, string text) {
        GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(int*)root));
        handle.Target = text;
        return root;
    }
    internal static unsafe string GetStringTarget(StringHandle* root) {
        GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(int*)root));
        return (string)handle.Target;
    }
    /// <summary>
    /// Same release-and-zero pattern, applied to a gl slot.
    /// </summary>
    [DebuggerStepThrough]
    internal static unsafe void FreeObjectHandle(gl* root) {
        GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(int*)root));
        handle.Free();
        *(int*)root = 0;
    }
    internal static void RegisterPerformanceCounters() {
        ibu();
    }
    internal static void UnregisterPerformanceCounters() {
        ibv();
    }
    internal static unsafe void CreatePerformanceCounters() {
        htu();
    }
    /// <summary>
    /// Rotations 0 and 2 count as horizontal; 1, 3 and any other value do not. For example,
    /// IsHorizontal(2) is true and IsHorizontal(3) is false.
    /// </summary>
    internal static bool IsHorizontal(int rotation) {
        return rotation == 0 || rotation == 2;
    }
    /// <summary>
    /// Reads the edit control pointer stored at offset 156 of the combo box object.
    /// </summary>
    internal static unsafe SEdit* GetComboEdit(SComboBoxEdit* combo) {
        return *(SEdit**)((nint)combo + 156);
    }
    internal static unsafe AFX_MSGMAP* GetPromptPageMessageMap(PromptPage* page) {
        return icu();
    }
    /// <summary>
    /// Both list wrappers are passed to the same jsv routine, treating them as plain CPtrList
    /// objects.
    /// </summary>
    internal static unsafe void ReleaseControlObjectList(ControlObjectList* list) {
        jsv((CPtrList*)list);
    }
    internal static unsafe void ReleaseControlObjectPositionList(ControlObjectPositionList* list) {
        jsv((CPtrList*)list);
    }
    /// <summary>
    /// Resets the page's state fields to zero, except the byte at 365, which is set to 1. As a
    /// result, a new page reports dirty from IsPromptPageDirty and 1 from GetPromptPageUpdateFlag
    /// until that byte is cleared.
    /// </summary>
    internal static unsafe void InitializePromptPage(PromptPage* page) {
        *(sbyte*)((nint)page + 344) = 0;
        *(sbyte*)((nint)page + 364) = 0;
        *(sbyte*)((nint)page + 365) = 1;
        *(int*)((nint)page + 368) = 0;
        *(sbyte*)((nint)page + 372) = 0;
        *(sbyte*)((nint)page + 373) = 0;
        *(int*)((nint)page + 336) = 0;
        *(sbyte*)((nint)page + 396) = 0;
        *(sbyte*)((nint)page + 397) = 0;
        *(sbyte*)((nint)page + 398) = 0;
        *(sbyte*)((nint)page + 399) = 0;
        *(int*)((nint)page + 392) = 0;
        *(int*)((nint)page + 384) = 0;
        *(int*)((nint)page + 388) = 0;
        *(int*)((nint)page + 380) = 0;
    }
    /// <summary>
    /// Intentionally empty; no data exchange happens here.
    /// </summary>
    internal static unsafe void PromptPageDoDataExchange(PromptPage* page, CDataExchange* pDX) {
    }
    /// <summary>
    /// Reports 1 when either byte 365 (the update flag) or byte 364 is nonzero, and 0 only when
    /// both are zero.
    /// </summary>
    internal static unsafe int IsPromptPageDirty(PromptPage* page) {
        if (*(byte*)((nint)page + 365) == 0 && *(byte*)((nint)page + 364) == 0) {
            return 0;
        }
        return 1;
    }
    internal static unsafe int GetPromptPageUpdateFlag(PromptPage* page) {
        return *(byte*)((nint)page + 365);
    }
    internal static unsafe void DestructObjectDataList(ObjectDataList* list) {
        jnw((CObList*)list);
    }
    /// <summary>
    /// A null text-control pointer short-circuits to null instead of reaching kfa.
    /// </summary>
    internal static unsafe PromptEntryControlData* GetPromptEntryControlData(PromptPage* page, TextControlData* pTextControlData) {
        if (pTextControlData == null) {
            return null;
        }
        return kfa(pTextControlData);
    }
    /// <summary>
    /// jvc runs first regardless of the tooltip. The tooltip window handle is stored at offset 256,
    /// and the last hit object at offset 340.
    /// </summary>
    internal static unsafe void PromptPageOnMouseMove(PromptPage* page, uint nFlags, CPoint point) {
        const uint TooltipActivate = 1025u;
        jvc((CWnd*)page);
        if (IsWindow(*(int*)((nint)page + 256)) != 0) {
            ObjectData* hitObject = iee(page, point);
            if (hitObject != null) {
                // When the pointer moves onto a different object, the tooltip is deactivated and
                // then reactivated so it picks up the new target. Staying on the same object only
                // reactivates it.
                if (hitObject != *(ObjectData**)((nint)page + 340)) {
                    SendMessageW(*(int*)((nint)page + 256), TooltipActivate, 0u, 0);
                }
                SendMessageW(*(int*)((nint)page + 256), TooltipActivate, 1u, 0);
                *(ObjectData**)((nint)page + 340) = hitObject;
            } else {
                // On a miss the tooltip is turned off but offset 340 is left unchanged. Returning
                // to the same object later therefore skips the deactivate step.
                SendMessageW(*(int*)((nint)page + 256), TooltipActivate, 0u, 0);
            }
        }
    }
    /// <summary>
    /// Without dialog data, the title falls back to string resource 1511.
    /// </summary>
    internal static unsafe ATL.an* GetPromptPageTitle(PromptPage* page) {
        DialogData* dialogData = idw(page);
        if (dialogData == null) {
            return GetString(1511u);
        }
        return kbe(dialogData);
    }
    /// <summary>
    /// Maps the validation type to an edit-filter type and notes whether case options apply. Types
    /// 5 and anything outside 0–4 and 6–8 return early and leave *pSEdit untouched. For example,
    /// type 6 gives filter type 5, receives the kea value through kaz, and then has case rules
    /// applied.
    /// </summary>
    internal static unsafe void CreateValidationFilter(PromptPage* page, ValidationData* pValidationData, SEdit** pSEdit) {
        if (pValidationData == null) {
            return;
        }
        int validationType = kep(pValidationData);
        int filterType;
        bool applyCase;
        switch (validationType) {
        case 0:
            filterType = 0;
            applyCase = true;
            break;
        case 1:
            filterType = 1;
            applyCase = false;
            break;
        case 2:
            filterType = 2;
            applyCase = false;
            break;
        case 3:
            filterType = 3;
            applyCase = true;
            break;
        case 4:
            filterType = 4;
            applyCase = true;
            break;
        case 6:
            filterType = 5;
            applyCase = true;
            break;
        case 7:
            filterType = 6;
            applyCase = false;
            break;
        case 8:
            filterType = 8;
            applyCase = true;
            break;
        default:
            return;
        }
        // The try/finally ensures that if construction throws, the raw 348-byte block is released
        // through the unwind helper. Once construction completes, the flag stops that cleanup.
        SEditFilter* memory = (SEditFilter*)@new(348u);
        bool constructed = false;
        SEditFilter* filter;
        try {
            filter = memory != null ? kbd(memory) : null;
            constructed = true;
        } finally {
            if (!constructed) {
                ___CxxCallUnwindDelDtor((delegate*<void*, void>)(&hqa), (void*)memory);
            }
        }
        kbc(filter, filterType);
        // Only types 6 and 7 get an extra value passed through kaz, and each reads it from a
        // different accessor.
        if (validationType == 6) {
            kaz(filter, kea(pValidationData));
        } else if (validationType == 7) {
            kaz(filter, kdy(pValidationData));
        }
        // The keo check takes precedence: when it is nonzero, kem is never consulted.
        if (applyCase) {
            if (keo(pValidationData) != 0) {
                kbb(filter);
            } else if (kem(pValidationData) != 0) {
                kba(filter);
            }
        }
        *pSEdit = (SEdit*)filter;
    }
    /// <summary>
    /// Marks the page edited (byte 397) only while tracking (byte 398) is on, and only for four
    /// specific notification codes taken from the high word of wParam. The command is always passed
    /// on to kcq afterwards.
    /// </summary>
    internal static unsafe int PromptPageOnCommand(PromptPage* page, uint wParam, int lParam) {
        if (*(byte*)((nint)page + 398) != 0) {
            uint notification = (ushort)(wParam >> 16);
            if (notification == 768u || notification == 1u || notification == 5u || notification == 0u) {
                *(sbyte*)((nint)page + 397) = 1;
            }
        }
        return kcq((CWnd*)page, wParam, lParam);
    }
    /// <summary>
    /// Does nothing unless byte 399 is set. Otherwise it invalidates the whole window at offset 32
    /// (null rectangle, no erase) before calling iej. It returns 0 in both cases.
    /// </summary>
    internal static unsafe int PromptPageOnRefresh(PromptPage* page, uint wParam, int lParam) {
        if (*(byte*)((nint)page + 399) == 0) {
            return 0;
        }
        InvalidateRect(*(int*)((nint)page + 32), 0, 0);
        iej(page);
        return 0;
    }
    /// <summary>
    /// Sends message 1265 with the original parameters to the parent's window handle. If kci finds
    /// no parent, it returns 0 without sending anything.
    /// </summary>
    internal static unsafe int PromptPageForwardToParent(PromptPage* page, uint wParam, int lParam) {
        CWnd* parent = kci((SPropertyPage*)page);
        if (parent == null) {
            return 0;
        }
        return SendMessageW(*(int*)((nint)parent + 32), 1265u, wParam, lParam);
    }
    /// <summary>
    /// A null checkbox leaves both the stored pointer at 44 and the cached jkj result at 36
    /// unchanged.
    /// </summary>
    internal static unsafe void SetControlObjectCheckBox(PromptPage.ControlObject* controlObject, SDotNetCheckBox* pCheckbox) {
        if (pCheckbox != null) {
            *(SDotNetCheckBox**)((nint)controlObject + 44) = pCheckbox;
            *(int*)((nint)controlObject + 36) = jkj(pCheckbox);
        }
    }
    internal static unsafe SDotNetCheckBox* GetControlObjectCheckBox(PromptPage.ControlObject* controlObject) {
        return *(SDotNetCheckBox**)((nint)controlObject + 44);
    }
    internal static unsafe void MarkPromptPageActive(PromptPage* page) {
        *(sbyte*)((nint)page + 396) = 1;
    }
    internal static unsafe bool IsPromptPageEdited(PromptPage* page) {
        return *(byte*)((nint)page + 397) != 0;
    }
    internal static unsafe void SetPromptPageUpdateFlag(PromptPage* page) {
        *(sbyte*)((nint)page + 365) = 1;
    }
    internal static unsafe bool IsPromptPageTrackingEdits(PromptPage* page) {
        return *(byte*)((nint)page + 398) != 0;
    }
    internal static unsafe __POSITION* AddControlObjectTail(ControlObjectList* list, PromptPage.ControlObject* newElement) {
        return kax((CPtrList*)list, (void*)newElement);
    }
    /// <summary>
    /// Follows the CPtrList iteration pattern: it throws on a null position, advances the position
    /// to the node's first field (the next link), and returns the address of the element stored at
    /// offset 8. Returning the address lets callers replace the element in place.
    /// </summary>
    internal static unsafe PromptPage.ControlObject** GetNextControlObject(ControlObjectPositionList* list, __POSITION** rPosition) {
        CPtrList.CNode* node = *(CPtrList.CNode**)rPosition;
        if (node == null) {
            AfxThrowInvalidArgException();
        }
        *(int*)rPosition = *(int*)node;
        return (PromptPage.ControlObject**)((nint)node + 8);
    }
    internal static unsafe __POSITION* InsertControlObjectAfter(ControlObjectPositionList* list, __POSITION* position, PromptPage.ControlObject* newElement) {
        return kaw((CPtrList*)list, position, (void*)newElement);
    }
    /// <summary>
    /// If the site pointer at offset 80 is null, the cast of null yields null rather than throwing.
    /// </summary>
    internal static unsafe RadioButtonGroup GetRadioButtonGroupControl(RadioButtonGroupHost* host) {
        CWinFormsControlSite* site = *(CWinFormsControlSite**)((nint)host + 80);
        Control control = null;
        if (site != null) {
            control = hmc(site);
        }
        return (RadioButtonGroup)control;
    }
    /// <summary>
    /// Same lookup as GetRadioButtonGroupControl: the site at offset 80, then the hosted control
    /// cast to RadioButtonGroup.
    /// </summary>
    internal static unsafe RadioButtonGroup GetRadioButtonGroup(RadioButtonGroupHost* host) {
        CWinFormsControlSite* site = *(CWinFormsControlSite**)((nint)host + 80);
        Control control = null;
        if (site != null) {
            control = hmc(site);
        }
        return (RadioButtonGroup)control;
    }
    internal static unsafe int CreateRadioButtonGroup(RadioButtonGroupHost* host, uint dwStyle, tagRECT* rect, CWnd* pParentWnd, int nID) {
        return ifi(host, typeof(RadioButtonGroup), dwStyle, rect, pParentWnd, nID);
    }
    /// <summary>
    /// Walks the nodes from the head pointer at offset 4. The next link is read before each element
    /// is deleted. Each non-null element is passed to ieq and then deleted, and the list itself is
    /// handed to kav once all elements are gone.
    /// </summary>
    internal static unsafe void DeleteControlObjects(ControlObjectList* list) {
        __POSITION* position = *(__POSITION**)((nint)list + 4);
        while (position != null) {
            CPtrList.CNode* node = (CPtrList.CNode*)position;
            position = *(__POSITION**)node;
            PromptPage.ControlObject* controlObject = *(PromptPage.ControlObject**)((nint)node + 8);
            if (controlObject != null) {
                ieq(controlObject);
                delete((void*)controlObject);
            }
        }
        kav((CPtrList*)list);
    }
    internal static unsafe ScaleControl GetScaleControl(ScaleControlHost* host) {
        CWinFormsControlSite* site = *(CWinFormsControlSite**)((nint)host + 80);
        Control control = null;
        if (site != null) {
            control = hmc(site);
        }
        return (ScaleControl)control;
    }
    internal static unsafe void ReleaseRadioButtonGroup(RadioButtonGroupHost* host) {
        jxn((CWnd*)host);
    }
    /// <summary>
    /// Reads or writes the pointer array as raw bytes, 4 per element, depending on bit 1 of the
    /// archive's flag at offset 24. A null array is accepted only when nCount is 0.
    /// </summary>
    internal static unsafe void SerializeWindowPointers(CArchive* ar, CWnd** pElements, int nCount) {
        // Caps each chunk so that chunk * 4 stays within uint range: 536870911 * 4 = 2147483644.
        const uint MaxChunk = 536870911u;
        if (nCount != 0 && pElements == null) {
            AfxThrowInvalidArgException();
        }
        bool isLoading = (*(int*)((nint)ar + 24) & 1) != 0;
        uint remaining = (uint)nCount;
        byte* cursor = (byte*)pElements;
        // For example, nCount 3 runs one pass with a 12-byte transfer. Counts above the cap run
        // several passes, advancing the cursor by each chunk's bytes.
        while (remaining > 0u) {
            uint chunk = remaining < MaxChunk ? remaining : MaxChunk;
            uint byteCount = chunk * 4u;
            if (isLoading) {
                // When loading, a short read raises an archive exception with code 3.
                if (jpb(ar, (void*)cursor, byteCount) != byteCount) {
                    AfxThrowArchiveException(3, 0);
                    return;
                }
            } else {
                jpa(ar, (void*)cursor, byteCount);
            }
            remaining -= chunk;
            cursor += byteCount;
        }
    }
    /// <summary>
    /// The thin wrappers below all send a message to the window handle stored at offset 32 of the
    /// MFC object and return the message result.
    /// </summary>
    internal static unsafe int SendWindowMessage(CWnd* window, uint message, uint wParam, int lParam) {
        return SendMessageW(*(int*)((nint)window + 32), message, wParam, lParam);
    }
    internal static unsafe int GetListBoxCurSel(CListBox* listBox) {
        return SendMessageW(*(int*)((nint)listBox + 32), 392u, 0u, 0);
    }
    /// <summary>
    /// Sends the selection range first. A second message follows only when bNoScroll is zero.
    /// </summary>
    internal static unsafe void SetEditSelection(CEdit* edit, int nStartChar, int nEndChar, int bNoScroll) {
        SendMessageW(*(int*)((nint)edit + 32), 177u, (uint)nStartChar, nEndChar);
        if (bNoScroll == 0) {
            SendMessageW(*(int*)((nint)edit + 32), 183u, 0u, 0);
        }
    }
    internal static unsafe int DeleteListBoxString(CListBox* listBox, uint nIndex) {
        return SendMessageW(*(int*)((nint)listBox + 32), 386u, nIndex, 0);
    }
    internal static unsafe int GetListBoxCount(CListBox* listBox) {
        return SendMessageW(*(int*)((nint)listBox + 32), 395u, 0u, 0);
    }
    internal static unsafe int AddComboBoxString(CComboBox* comboBox, char* lpszString) {
        return SendMessageW(*(int*)((nint)comboBox + 32), 323u, 0u, (int)lpszString);
    }
    internal static unsafe int DeleteComboBoxString(CComboBox* comboBox, uint nIndex) {
        return SendMessageW(*(int*)((nint)comboBox + 32), 324u, nIndex, 0);
    }
    internal static unsafe int GetComboBoxCount(CComboBox* comboBox) {
        return SendMessageW(*(int*)((nint)comboBox + 32), 326u, 0u, 0);
    }
    /// <summary>
    /// Reads the element count directly from offset 12 of the list.
    /// </summary>
    internal static unsafe int GetPtrListCount(CPtrList* list) {
        return *(int*)((nint)list + 12);
    }
    /// <summary>
    /// Uses the same guarded construction as the edit filter: a 1288-byte block is constructed by
    /// igf and released through the unwind helper if the constructor throws.
    /// </summary>
    internal static unsafe CObject* CreateRadioButtonControlDataObject() {
        RadioButtonControlData* memory = (RadioButtonControlData*)@new(1288u);
        bool constructed = false;
        RadioButtonControlData* data;
        try {
            data = memory != null ? igf(memory) : null;
            constructed = true;
        } finally {
            if (!constructed) {
                ___CxxCallUnwindDelDtor((delegate*<void*, void>)(&hqa), (void*)memory);
            }
        }
        return (CObject*)data;
    }
    internal static unsafe CRuntimeClass* GetRadioButtonControlDataClass() {
        return jon();
    }
    internal static unsafe void RadioButtonInitialize(RadioButtonControlData* data) {
    }
    /// <summary>
    /// Both offset helpers set the moved flag at offset 1280 before shifting the object.
    /// RadioButtonIsMoved reads that flag back.
    /// </summary>
    internal static unsafe void RadioButtonOffsetX(RadioButtonControlData* data, int xOffset) {
        *(sbyte*)((nint)data + 1280) = 1;
        joj((ObjectData*)data, xOffset);
    }
    internal static unsafe void RadioButtonOffsetY(RadioButtonControlData* data, int yOffset) {
        *(sbyte*)((nint)data + 1280) = 1;
        kfk((ObjectData*)data, yOffset);
    }
    internal static unsafe bool RadioButtonIsMoved(RadioButtonControlData* data) {
        return *(byte*)((nint)data + 1280) != 0;
    }
    internal static unsafe void RadioButtonCreateWindow(RadioButtonControlData* data, CWnd* pParent) {
    }
    /// <summary>
    /// The text lives in the string object at offset 1276.
    /// </summary>
    internal static unsafe char* RadioButtonGetText(RadioButtonControlData* data) {
        return jng((ATL.ba*)((nint)data + 1276));
    }
    internal static unsafe int RadioButtonGetObjectType(RadioButtonControlData* data) {
        return 12;
    }
    /// <summary>
    /// Fills the display properties through the base routine, then calls jnx with 33212 only when
    /// jny returns true for the filled properties.
    /// </summary>
    internal static unsafe void RadioButtonGetDisplayProperties(RadioButtonControlData* data, ObjectDisplayProperties* displayProperties) {
        jnz((ObjectData*)data, displayProperties);
        if (jny(displayProperties)) {
            jnx(displayProperties, 33212);
        }
    }
    /// <summary>
    /// RadioButtonIsFixedSize and RadioButtonHasFixedSize both read byte 1256. The size-support and
    /// handle-update helpers below branch on the same byte.
    /// </summary>
    internal static unsafe bool RadioButtonIsFixedSize(RadioButtonControlData* data) {
        return *(byte*)((nint)data + 1256) != 0;
    }
    /// <summary>
    /// Builds a new instance with the same allocate-and-construct sequence as
    /// CreateRadioButtonControlDataObject; data is not read.
    /// </summary>
    internal static unsafe ObjectData* RadioButtonClone(RadioButtonControlData* data) {
        RadioButtonControlData* memory = (RadioButtonControlData*)@new(1288u);
        bool constructed = false;
        RadioButtonControlData* copy;
        try {
            copy = memory != null ? igf(memory) : null;
            constructed = true;
        } finally {
            if (!constructed) {
                ___CxxCallUnwindDelDtor((delegate*<void*, void>)(&hqa), (void*)memory);
            }
        }
        return (ObjectData*)copy;
    }
    internal static unsafe bool RadioButtonHasFixedSize(RadioButtonControlData* data) {
        return *(byte*)((nint)data + 1256) != 0;
    }
    /// <summary>
    /// The following getters return constants or read fixed fields. Column count is at 1260,
    /// selected index at 1248, item count at 1252, and item data is the embedded block at 1140.
    /// </summary>
    internal static unsafe int RadioButtonGetNameResourceId(RadioButtonControlData* data) {
        return 1442;
    }
    internal static unsafe int RadioButtonGetColumnCount(RadioButtonControlData* data) {
        return *(int*)((nint)data + 1260);
    }
    internal static unsafe int RadioButtonGetHelpId(RadioButtonControlData* data) {
        return 88300;
    }
    internal static unsafe int RadioButtonGetControlKind(RadioButtonControlData* data) {
        return 6;
    }
    internal static unsafe int RadioButtonGetCapabilityFlags(RadioButtonControlData* data) {
        return 1048576;
    }
    internal static unsafe int RadioButtonGetSelectedIndex(RadioButtonControlData* data) {
        return *(int*)((nint)data + 1248);
    }
    internal static unsafe RadioButtonItemData* RadioButtonGetItemData(RadioButtonControlData* data) {
        return (RadioButtonItemData*)((nint)data + 1140);
    }
    internal static unsafe int RadioButtonGetPropertiesDialogId(RadioButtonControlData* data, int mode) {
        return 16020;
    }
    internal static unsafe int RadioButtonGetIconId(RadioButtonControlData* data) {
        return 5783;
    }
    internal static unsafe int RadioButtonGetItemCount(RadioButtonControlData* data) {
        return *(int*)((nint)data + 1252);
    }
    internal static unsafe bool RadioButtonCanMove(RadioButtonControlData* data) {
        return true;
    }
    internal static unsafe bool RadioButtonCanCopy(RadioButtonControlData* data) {
        return true;
    }
    internal static unsafe int RadioButtonGetLockState(RadioButtonControlData* data, bool bCheckLock) {
        return 2;
    }
    internal static unsafe int RadioButtonGetRotation(RadioButtonControlData* data) {
        return 0;
    }
    internal static unsafe int RadioButtonGetStyle(RadioButtonControlData* data) {
        return 0;
    }
    internal static unsafe bool RadioButtonCanDelete(RadioButtonControlData* data) {
        return true;
    }
    internal static unsafe bool RadioButtonCanSelect(RadioButtonControlData* data) {
        return true;
    }
    internal static unsafe bool RadioButtonCanRotate(RadioButtonControlData* data) {
        return false;
    }
    internal static unsafe bool RadioButtonCanAlign(RadioButtonControlData* data) {
        return true;
    }
    /// <summary>
    /// A non-fixed-size control reports 255 and a fixed-size control reports 4.
    /// </summary>
    internal static unsafe ObjectData.SizeSupport RadioButtonGetSizeSupport(RadioButtonControlData* data) {
        if (*(byte*)((nint)data + 1256) == 0) {
            return (ObjectData.SizeSupport)255;
        }
        return (ObjectData.SizeSupport)4;
    }
    /// <summary>
    /// The pending count at 1284 is never driven below zero. With a count of 2, the call stores 1
    /// and returns true. With 1, it stores 0 and returns false. With 0 or less, it changes nothing
    /// and returns false.
    /// </summary>
    internal static unsafe bool RadioButtonDecrementPendingCount(RadioButtonControlData* data) {
        int remaining = *(int*)((nint)data + 1284);
        if (remaining <= 0) {
            return false;
        }
        remaining = remaining - 1;
        *(int*)((nint)data + 1284) = remaining;
        return remaining > 0;
    }
    internal static unsafe void RadioButtonSetPendingCount(RadioButtonControlData* data, int count) {
        *(int*)((nint)data + 1284) = count;
    }
    /// <summary>
    /// The radio group host is embedded at offset 648 of the view, and the data pointer is at 644.
    /// Both group calls run before the base ControlView drawing.
    /// </summary>
    internal static unsafe void RadioButtonViewDraw(RadioButtonControlView* view, SDC* pDC) {
        RadioButtonGroupHost* group = (RadioButtonGroupHost*)((nint)view + 648);
        iiw(group, *(RadioButtonControlData**)((nint)view + 644));
        iiy(group, *(RadioButtonControlData**)((nint)view + 644));
        jpt((ControlView*)view, pDC);
    }
    /// <summary>
    /// Skipped when there is no data or the view's field at 520 is zero. Fixed-size controls pass
    /// all nine handle indices to jpx. Other controls pass the same indices to kfx with 1. Either
    /// way, kfw is then called with 11.
    /// </summary>
    internal static unsafe void RadioButtonViewUpdateHandles(RadioButtonControlView* view) {
        RadioButtonControlData* data = *(RadioButtonControlData**)((nint)view + 644);
        if (data == null || *(int*)((nint)view + 520) == 0) {
            return;
        }
        HandleRect* handles = (HandleRect*)((nint)view + 224);
        if (RadioButtonHasFixedSize(data)) {
            jpx(handles, 0);
            jpx(handles, 2);
            jpx(handles, 6);
            jpx(handles, 4);
            jpx(handles, 1);
            jpx(handles, 5);
            jpx(handles, 7);
            jpx(handles, 3);
            jpx(handles, 8);
        } else {
            kfx(handles, 0, 1);
            kfx(handles, 2, 1);
            kfx(handles, 6, 1);
            kfx(handles, 4, 1);
            kfx(handles, 1, 1);
            kfx(handles, 5, 1);
            kfx(handles, 7, 1);
            kfx(handles, 3, 1);
            kfx(handles, 8, 1);
        }
        kfw(handles, 11);
    }
    /// <summary>
    /// Applies the reading order first, then re-reads the data pointer from the view and checks it
    /// for null again before calling iiu.
    /// </summary>
    internal static unsafe void RadioButtonViewSyncControl(RadioButtonControlView* view) {
        RadioButtonControlData* data = *(RadioButtonControlData**)((nint)view + 644);
        if (data == null) {
            return;
        }
        ApplyRadioButtonReadingOrder((RadioButtonGroupHost*)((nint)view + 648), data);
        data = *(RadioButtonControlData**)((nint)view + 644);
        if (data != null) {
            iiu((RadioButtonGroupHost*)((nint)view + 648), data);
        }
    }
    /// <summary>
    /// Returns early if either pointer is null. kft returning 2 selects right-to-left; any other
    /// value selects left-to-right on the hosted RadioButtonGroup.
    /// </summary>
    internal static unsafe void ApplyRadioButtonReadingOrder(RadioButtonGroupHost* pRadioGroup, RadioButtonControlData* pRBCD) {
        if (pRBCD == null || pRadioGroup == null) {
            return;
        }
        bool rightToLeft = kft((ControlStringData*)pRBCD) == 2;
        CWinFormsControlSite* site = *(CWinFormsControlSite**)((nint)pRadioGroup + 80);
        Control control = null;
        if (site != null) {
            control = hmc(site);
        }
        ((RadioButtonGroup)control).ReadingOrder = rightToLeft ? RightToLeft.Yes : RightToLeft.No;
    }
}
