/*
 * Bridges native window, COM and MFC-style structures to managed .NET objects by reading and
 * writing fields at fixed byte offsets and by calling the Win32, OLE and helper routines declared
 * elsewhere in Module1. Date, decimal and numeric-format values are converted between native
 * layouts and managed types. Property pages are built from numeric IDs, and WinForms controls are
 * reached through a control site stored in their native host. Managed objects held by native code,
 * such as counters, mutexes and settings, are reached through GCHandles kept as 32-bit ints. Some
 * calls depend on order: SetPageNumber feeds SendLabelImage, GetWindowDc pairs with
 * ReleaseWindowDc, and a GCHandle must be freed only after its last Target read.
 */
using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using ATL;
using BarTender.Managed;
using BarTender.Managed.DataTypes;
using Microsoft.VisualC.MFC;
using Seagull.Controls;

internal partial class Module1 {
    /// <summary>
    /// These three setters are plain stores into the page object at fixed offsets; nothing checks
    /// that the minimum stays at or below the maximum.
    /// </summary>
    internal static unsafe void SetCornerEnabled(CornersPage* page, [MarshalAs(UnmanagedType.U1)] bool enabled) => *(bool*)((nint)page + 1321) = enabled;
    internal static unsafe void SetCornerMinimum(CornersPage* page, int min) => *(int*)((nint)page + 1324) = min;
    internal static unsafe void SetCornerMaximum(CornersPage* page, int max) => *(int*)((nint)page + 1328) = max;

    /// <summary>
    /// Reads the native SYSTEMTIME as consecutive 16-bit words: year at 0, month at 2, day at 6,
    /// then hour, minute, second and millisecond at 8 to 14.
    /// </summary>
    internal static unsafe DateTime ToDateTime(_SYSTEMTIME* sysTimeIn) {
        try {
            // The word at offset 4 (day of week in SYSTEMTIME) is skipped because DateTime derives
            // the weekday itself.
            int year = *(ushort*)sysTimeIn;
            int month = *(ushort*)((nint)sysTimeIn + 2);
            int day = *(ushort*)((nint)sysTimeIn + 6);
            int hour = *(ushort*)((nint)sysTimeIn + 8);
            int minute = *(ushort*)((nint)sysTimeIn + 10);
            int second = *(ushort*)((nint)sysTimeIn + 12);
            int millisecond = *(ushort*)((nint)sysTimeIn + 14);
            // DateTime throws for out-of-range parts, such as month 13 or day 31 in April.
            return new DateTime(year, month, day, hour, minute, second, millisecond);
        } catch (Exception) {
            // Any invalid date collapses to DateTime.MinValue instead of propagating, so callers
            // cannot tell a bad SYSTEMTIME from a real MinValue.
            return DateTime.MinValue;
        }
    }
    internal static unsafe void DestroyDecimal(SDecimal* value) => DestroyObject((SObject *)value);
    /// <summary>
    /// Rebuilds a managed decimal from the native DECIMAL layout: scale byte at 2, sign byte at 3,
    /// high 32 bits at 4, low at 8, middle at 12.
    /// </summary>
    internal static unsafe decimal ToDecimal(SDecimal* @decimal) {
        tagDEC* tagDECPtr = GetDecimalValue(@decimal);
        byte isNegative;
        // Any non-zero sign byte counts as negative, not only one particular flag value.
        if (*(byte*)((nint)tagDECPtr + 3) == 0)
            isNegative = (byte) 0;
        else
            isNegative = (byte) 1;
        // The decimal constructor takes (lo, mid, hi, negative, scale), so offsets 8, 12 and 4 are
        // passed in that order; e.g. lo 12345 with scale 2 gives 123.45. A scale above 28 makes
        // the constructor throw.
        decimal num = new decimal(*(int*)((nint)tagDECPtr + 8), *(int*)((nint)tagDECPtr + 12), *(int*)((nint)tagDECPtr + 4), isNegative != (byte) 0, *(byte*)((nint)tagDECPtr + 2));
        return num;
    }
    /// <summary>
    /// Copies a native number format into the managed settings; does nothing unless both the
    /// settings object and the native pointer are non-null.
    /// </summary>
    internal static unsafe void ReadNumberFormat(NumericTypeFormatterSettings settings, NumberFormatData* pNumberData) {
        int canCopy;
        if (settings != null) {
            if ((nint)pNumberData != (nint)0)
                canCopy = 1;
            else
                canCopy = 0;
        } else
            canCopy = 0;
        if (unchecked ((byte) canCopy) != (byte) 0) {
            // Type is set only on read; the Write counterparts never store it, because the native
            // structure's own type already fixes it.
            settings.Type = NumericType.NUMBER;
            settings.CultureID = GetCultureId((FormatData *)pNumberData);
            settings.GroupSeparator = GetGroupSeparator((NumericFormatDataBase *)pNumberData);
            settings.LeadingZero = GetLeadingZero((NumericFormatDataBase *)pNumberData);
            // Lowercase, HexLength and Precision are read only for the plain number format; the
            // currency and fraction readers skip them.
            settings.Lowercase = GetLowercase(pNumberData);
            settings.HexLength = GetHexLength(pNumberData);
            settings.NegativePattern = GetNegativePattern((NumericFormatDataBase *)pNumberData);
            settings.NativeDigits = GetNativeDigits((NumericFormatDataBase *)pNumberData);
            settings.DecimalPlaces = GetDecimalPlaces((NumericFormatDataBase *)pNumberData);
            settings.Precision = GetPrecision(pNumberData);
        }
    }

    /// <summary>
    /// Mirror of ReadNumberFormat: pushes the same nine fields back into the native structure, and
    /// is a no-op when either argument is null.
    /// </summary>
    internal static unsafe void WriteNumberFormat(NumberFormatData* pNumberData, NumericTypeFormatterSettings settings) {
        int canCopy;
        if (settings != null) {
            if ((nint)pNumberData != (nint)0)
                canCopy = 1;
            else
                canCopy = 0;
        } else
            canCopy = 0;
        if (unchecked ((byte) canCopy) != (byte) 0) {
            SetCultureId((FormatData *)pNumberData, settings.CultureID);
            SetGroupSeparator((NumericFormatDataBase *)pNumberData, settings.GroupSeparator);
            SetLeadingZero((NumericFormatDataBase *)pNumberData, settings.LeadingZero);
            SetLowercase(pNumberData, settings.Lowercase);
            SetHexLength(pNumberData, settings.HexLength);
            SetNegativePattern((NumericFormatDataBase *)pNumberData, settings.NegativePattern);
            SetNativeDigits((NumericFormatDataBase *)pNumberData, settings.NativeDigits);
            SetDecimalPlaces((NumericFormatDataBase *)pNumberData, settings.DecimalPlaces);
            SetPrecision(pNumberData, settings.Precision);
        }
    }

    /// <summary>
    /// Copies a native currency format into the settings; unlike the number format it carries a
    /// positive pattern and no precision, hex length or lowercase flag.
    /// </summary>
    internal static unsafe void ReadCurrencyFormat(NumericTypeFormatterSettings settings, CurrencyFormatData* pCurrencyData) {
        int canCopy;
        if (settings != null) {
            if ((nint)pCurrencyData != (nint)0)
                canCopy = 1;
            else
                canCopy = 0;
        } else
            canCopy = 0;
        if (unchecked ((byte) canCopy) != (byte) 0) {
            settings.Type = NumericType.CURRENCY;
            settings.CultureID = GetCultureId((FormatData *)pCurrencyData);
            settings.GroupSeparator = GetGroupSeparator((NumericFormatDataBase *)pCurrencyData);
            settings.LeadingZero = GetLeadingZero((NumericFormatDataBase *)pCurrencyData);
            settings.NegativePattern = GetNegativePattern((NumericFormatDataBase *)pCurrencyData);
            // The currency positive pattern comes from a currency-specific getter, not from the
            // shared NumericFormatDataBase accessors.
            settings.PositivePattern = GetCurrencyPositivePattern(pCurrencyData);
            settings.NativeDigits = GetNativeDigits((NumericFormatDataBase *)pCurrencyData);
            settings.DecimalPlaces = GetDecimalPlaces((NumericFormatDataBase *)pCurrencyData);
        }
    }

    /// <summary>
    /// Writes the same seven currency fields that ReadCurrencyFormat reads, skipping the call when
    /// settings or pointer is null.
    /// </summary>
    internal static unsafe void WriteCurrencyFormat(CurrencyFormatData* pCurrencyData, NumericTypeFormatterSettings settings) {
        int canCopy;
        if (settings != null) {
            if ((nint)pCurrencyData != (nint)0)
                canCopy = 1;
            else
                canCopy = 0;
        } else
            canCopy = 0;
        if (unchecked ((byte) canCopy) != (byte) 0) {
            SetCultureId((FormatData *)pCurrencyData, settings.CultureID);
            SetGroupSeparator((NumericFormatDataBase *)pCurrencyData, settings.GroupSeparator);
            SetLeadingZero((NumericFormatDataBase *)pCurrencyData, settings.LeadingZero);
            SetNegativePattern((NumericFormatDataBase *)pCurrencyData, settings.NegativePattern);
            SetCurrencyPositivePattern(pCurrencyData, settings.PositivePattern);
            SetNativeDigits((NumericFormatDataBase *)pCurrencyData, settings.NativeDigits);
            SetDecimalPlaces((NumericFormatDataBase *)pCurrencyData, settings.DecimalPlaces);
        }
    }

    /// <summary>
    /// The fraction format shares only the culture ID with the other numeric formats; its
    /// native-digit flag uses a fraction-specific getter.
    /// </summary>
    internal static unsafe void ReadFractionFormat(NumericTypeFormatterSettings settings, FractionFormatData* pFractionData) {
        int canCopy;
        if (settings != null) {
            if ((nint)pFractionData != (nint)0)
                canCopy = 1;
            else
                canCopy = 0;
        } else
            canCopy = 0;
        if (unchecked ((byte) canCopy) != (byte) 0) {
            settings.Type = NumericType.FRACTION;
            settings.CultureID = GetCultureId((FormatData *)pFractionData);
            settings.NativeDigits = GetFractionNativeDigits(pFractionData);
            settings.SubstituteCompositeCharacters = GetSubstituteCompositeCharacters(pFractionData);
            // The native precision and improper-fraction values are plain ints cast to the managed
            // enums, so both sides must keep the same numbering.
            settings.FractionPrecision = (FractionPrecisionType) GetFractionPrecision(pFractionData);
            settings.ImproperFractionType = (ImproperFractionType) GetImproperFractionType(pFractionData);
        }
    }

    /// <summary>
    /// Writes the fraction fields back, casting the managed enums to int in the reverse of
    /// ReadFractionFormat.
    /// </summary>
    internal static unsafe void WriteFractionFormat(FractionFormatData* pFractionData, NumericTypeFormatterSettings settings) {
        int canCopy;
        if (settings != null) {
            if ((nint)pFractionData != (nint)0)
                canCopy = 1;
            else
                canCopy = 0;
        } else
            canCopy = 0;
        if (unchecked ((byte) canCopy) != (byte) 0) {
            SetCultureId((FormatData *)pFractionData, settings.CultureID);
            SetFractionNativeDigits(pFractionData, settings.NativeDigits);
            SetSubstituteCompositeCharacters(pFractionData, settings.SubstituteCompositeCharacters);
            SetFractionPrecision(pFractionData, (int) settings.FractionPrecision);
            SetImproperFractionType(pFractionData, (int) settings.ImproperFractionType);
        }
    }

    /// <summary>
    /// Writes percentage settings into the native structure using the shared numeric setters plus a
    /// percent-specific positive pattern.
    /// </summary>
    internal static unsafe void WritePercentageFormat(PercentageFormatData* pPercentData, NumericTypeFormatterSettings settings) {
        int canCopy;
        if (settings != null) {
            if ((nint)pPercentData != (nint)0)
                canCopy = 1;
            else
                canCopy = 0;
        } else
            canCopy = 0;
        if (unchecked ((byte) canCopy) != (byte) 0) {
            SetCultureId((FormatData *)pPercentData, settings.CultureID);
            SetGroupSeparator((NumericFormatDataBase *)pPercentData, settings.GroupSeparator);
            SetLeadingZero((NumericFormatDataBase *)pPercentData, settings.LeadingZero);
            SetNegativePattern((NumericFormatDataBase *)pPercentData, settings.NegativePattern);
            SetPercentPositivePattern(pPercentData, settings.PositivePattern);
            SetNativeDigits((NumericFormatDataBase *)pPercentData, settings.NativeDigits);
            SetDecimalPlaces((NumericFormatDataBase *)pPercentData, settings.DecimalPlaces);
            byte isDefaultPrecision;
            // Only Default versus non-Default survives here: every other NumericPrecisionType
            // value becomes the same false flag.
            if (settings.Precision == NumericPrecisionType.Default)
                isDefaultPrecision = (byte) 1;
            else
                isDefaultPrecision = (byte) 0;
            SetPercentDefaultPrecision(pPercentData, isDefaultPrecision != (byte) 0);
        }
    }
    /// <summary>
    /// Uses the current thread's culture, so the result can differ between threads that set
    /// different cultures.
    /// </summary>
    internal static int GetCurrentLcid() => CultureInfo.CurrentCulture.LCID;

    /// <summary>
    /// Sends a window message to the list box handle stored at offset 32, passing the string
    /// pointer as lParam, and returns the raw SendMessageW result.
    /// </summary>
    internal static unsafe int AddListBoxItem(CListBox* listBox, char* lpszItem) => SendMessageW((HWND__ *)*(int*)((nint)listBox + 32), 384U, 0U, (int)lpszItem);

    /// <summary>
    /// Resizes the string array to zero elements; the -1 leaves the grow-by setting unchanged.
    /// </summary>
    internal static unsafe void RemoveAllStrings(CStringArray* array) => SetStringArraySize(array, 0, -1);

    /// <summary>
    /// Returns the address of element nIndex. The element count is at offset 8 and the data pointer
    /// at offset 4, with 4-byte slots, so index 3 resolves to data + 12.
    /// </summary>
    internal static unsafe NativeValue *GetStringAt(CStringArray* array, int nIndex) {
        if (nIndex >= 0 && nIndex < *(int*)((nint)array + 8))
            return (NativeValue *)(nIndex * 4 + *(int*)((nint)array + 4));
        // AfxThrowInvalidArgException throws, so the null return after it is not reached for an
        // out-of-range index.
        AfxThrowInvalidArgException();
        return (NativeValue *)null;
    }

    /// <summary>
    /// Appends at the index equal to the current count and returns that index; with 5 elements the
    /// new string goes to slot 5 and 5 is returned.
    /// </summary>
    internal static unsafe int AddString(CStringArray* array, NativeValue* newElement) {
        int nNewSize = *(int*)((nint)array + 8);
        SetStringAtGrow(array, nNewSize, newElement);
        return nNewSize;
    }

    internal static unsafe void ResetComboContent(CComboBox* comboBox) => SendMessageW((HWND__ *)*(int*)((nint)comboBox + 32), 331U, 0U, 0);
    internal static unsafe void ClearVariant(_variant_t* variant) => VariantClear((tagVARIANT *)variant);

    /// <summary>
    /// Maps a page ID to a newly built page: 382 gives a DataValuesPage, 7550 a
    /// DataSourceDataTypePage, and any other ID returns null without allocating.
    /// </summary>
    internal static unsafe DotNetPage* CreateDotNetPage(uint pageId) {
        if (pageId != 382) {
            if (pageId != 7550) {
                return (DotNetPage *)null;
            }
            // Raw memory is allocated first and constructed in place, mirroring a native
            // new-expression.
            DataSourceDataTypePage *dataSourceDataTypePagePtr = (DataSourceDataTypePage *) @new(376U);
            bool constructed = false;
            try {
                DataSourceDataTypePage *dataSourceDataTypePage = (DataSourceDataTypePage *)null;
                // If the allocation returned null, the page pointer stays null and null is
                // returned, yet the flag is still set so nothing is freed.
                if ((nint)dataSourceDataTypePagePtr != (nint)0)
                    dataSourceDataTypePage = ConstructDataSourceDataTypePage(dataSourceDataTypePagePtr);
                // The flag is set only after construction finishes; if the constructor throws, the
                // finally block sees false and frees the raw block through the unwind deleter.
                constructed = true;
                return (DotNetPage *)dataSourceDataTypePage;
            } finally {
                if (!constructed)
                    ___CxxCallUnwindDelDtor((delegate*<void *, void>)(&DeleteRawPointer), (void *)dataSourceDataTypePagePtr);
            }
        }

        // The 382 branch follows the same allocate, construct, then mark-constructed pattern, with
        // its own flag for the unwind.
        DataValuesPage *dataValuesPagePtr = (DataValuesPage *) @new(644U);
        bool valuesConstructed = false;
        try {
            DataValuesPage *dataValuesPage = (DataValuesPage *)null;
            if ((nint)dataValuesPagePtr != (nint)0)
                dataValuesPage = ConstructDataValuesPage(dataValuesPagePtr);
            valuesConstructed = true;
            return (DotNetPage *)dataValuesPage;
        } finally {
            if (!valuesConstructed)
                ___CxxCallUnwindDelDtor((delegate*<void *, void>)(&DeleteRawPointer), (void *)dataValuesPagePtr);
        }
    }

    /// <summary>
    /// Same pattern as CreateDotNetPage for data-sourced pages: 2301 builds an ImageCapturePage,
    /// 2282 a ScalePage, and other IDs return null.
    /// </summary>
    internal static unsafe DotNetDatasourcedPage* CreateDatasourcedPage(uint pageId) {
        if (pageId != 2282) {
            if (pageId != 2301) {
                return (DotNetDatasourcedPage *)null;
            }
            ImageCapturePage *imageCapturePagePtr = (ImageCapturePage *) @new(1280U);
            bool constructed = false;
            try {
                ImageCapturePage *imageCapturePage = (ImageCapturePage *)null;
                if ((nint)imageCapturePagePtr != (nint)0)
                    imageCapturePage = ConstructImageCapturePage(imageCapturePagePtr);
                constructed = true;
                return (DotNetDatasourcedPage *)imageCapturePage;
            } finally {
                if (!constructed)
                    ___CxxCallUnwindDelDtor((delegate*<void *, void>)(&DeleteRawPointer), (void *)imageCapturePagePtr);
            }
        }

        // A construction failure leaves scaleConstructed false, so the finally block releases the
        // 1768-byte block instead of leaking it.
        ScalePage *scalePagePtr = (ScalePage *) @new(1768U);
        bool scaleConstructed = false;
        try {
            ScalePage *scalePage = (ScalePage *)null;
            if ((nint)scalePagePtr != (nint)0)
                scalePage = ConstructScalePage(scalePagePtr);
            scaleConstructed = true;
            return (DotNetDatasourcedPage *)scalePage;
        } finally {
            if (!scaleConstructed)
                ___CxxCallUnwindDelDtor((delegate*<void *, void>)(&DeleteRawPointer), (void *)scalePagePtr);
        }
    }

    /// <summary>
    /// Frees the GCHandle kept as an int at offset 4 and zeroes the slot. A second call finds zero,
    /// and converting zero to a GCHandle throws, so call it once per allocated handle.
    /// </summary>
    internal static unsafe void FreeImageCaptureHandle(CControlCreationInfoEx* info) {
        GCHandle gcHandle = (GCHandle) (IntPtr) (*(int*)((nint)info + 4));
        gcHandle.Free();
        *(int*)((nint)info + 4) = 0;
    }

    /// <summary>
    /// Restores an image capture control from native data; with a null data pointer nothing
    /// happens.
    /// </summary>
    internal static unsafe void LoadImageCaptureSettings(ImageCaptureControlHost* pImageCaptureControl, ImageCaptureControlData* pImageCaptureControlData) {
        int hasData;
        if ((nint)pImageCaptureControlData != (nint)0)
            hasData = 1;
        else
            hasData = 0;
        if (unchecked ((byte) hasData) != (byte) 0) {
            // The settings travel as an XML string that is deserialized into a managed
            // ImageCaptureSettings before any control is touched.
            ImageCaptureSettings imageCaptureSettings = ImageCaptureSettings.Deserialize(new string(GetImageCaptureSettingsXml(pImageCaptureControlData)));
            // The control site pointer lives at offset 80 of the host; the hosted WinForms control
            // is fetched from it only when the site is non-null.
            CWinFormsControlSite *winFormsControlSitePtr = (CWinFormsControlSite *)*(int*)((nint)pImageCaptureControl + 80);
            Control control = null;
            if ((nint)winFormsControlSitePtr != (nint)0)
                control = GetHostedControl(winFormsControlSitePtr);
            ((ImageCaptureControl) control).ImageCaptureSettings = imageCaptureSettings;
            // The managed settings are assigned before LoadControlSettings runs, so the shared
            // control settings are applied after the capture-specific ones.
            LoadControlSettings(pImageCaptureControl, pImageCaptureControlData);
        }
    }

    /// <summary>
    /// Draws only when the window pointer at offset 632 is non-null and that window's handle at
    /// offset 32 is non-zero, i.e. the window has been created.
    /// </summary>
    internal static unsafe void DrawImageCaptureView(ImageCaptureControlView* view, SDC* dc) {
        CWnd *cWndPtr = (CWnd *)*(int*)((nint)view + 632);
        if ((nint)cWndPtr != (nint)0 && *(int*)((nint)cWndPtr + 32) != 0)
            DrawControlView((ControlView *)view, dc);
    }

    /// <summary>
    /// Resizing is forwarded only when the int at offset 644 is non-zero; otherwise the call is
    /// silently ignored.
    /// </summary>
    internal static unsafe void ResizeWithAspectRatio(ImageCaptureControlView* view, SRect* startAlignRect, CPoint* startPos, CPoint* currPosIn, [MarshalAs(UnmanagedType.U1)] bool bPreserveAspectRatio) {
        if (*(int*)((nint)view + 644) != 0)
            ResizeControlView((ControlView *)view, startAlignRect, startPos, currPosIn, bPreserveAspectRatio);
    }

    /// <summary>
    /// Returns null when the host has no control site; a hosted control of another type makes the
    /// cast throw InvalidCastException.
    /// </summary>
    internal static unsafe ImageCaptureControl GetImageCaptureControl(ImageCaptureControlHost* host) {
        CWinFormsControlSite *winFormsControlSitePtr = (CWinFormsControlSite *)*(int*)((nint)host + 80);
        Control control = null;
        if ((nint)winFormsControlSitePtr != (nint)0)
            control = GetHostedControl(winFormsControlSitePtr);
        return (ImageCaptureControl) control;
    }

    internal static unsafe void RefreshImageCaptureControl(ImageCaptureControlHost* host) => RefreshWindow((CWnd *)host);
    /// <summary>
    /// Releases using the window handle at offset 32 and the DC handle at offset 4; pair each
    /// GetWindowDc with one call here.
    /// </summary>
    internal static unsafe int ReleaseWindowDc(CWnd* window, CDC* pDC) => ReleaseDC((HWND__ *)*(int*)((nint)window + 32), (HDC__ *)*(int*)((nint)pDC + 4));

    /// <summary>
    /// Reads the DC handle from offset 8, a different field from the offset 4 that ReleaseWindowDc
    /// passes.
    /// </summary>
    internal static unsafe int GetDeviceCapability(CDC* dc, int nIndex) => GetDeviceCaps((HDC__ *)*(int*)((nint)dc + 8), nIndex);
    /// <summary>
    /// Gets a DC for the window handle and wraps it with FromDcHandle; the wrapper must be released
    /// through ReleaseWindowDc.
    /// </summary>
    internal static unsafe CDC* GetWindowDc(CWnd* window) => FromDcHandle(GetDC((HWND__ *)*(int*)((nint)window + 32)));
    internal static unsafe AFX_MSGMAP* GetImageCaptureMessageMap(ImageCapturePage* page) => GetImageCaptureThisMessageMap();
    internal static unsafe void RefreshCheckBox(SCheckBox* checkBox) => RefreshButton((CButton *)checkBox);

    /// <summary>
    /// Frees the GCHandle kept as the root's first int and zeroes it; GetGcTarget must not be
    /// called afterwards, because a zero handle cannot be converted back.
    /// </summary>
    [DebuggerStepThrough]
    internal static unsafe void FreeGcHandle(ImageCaptureSettingsRoot* root) {
        GCHandle gcHandle = (GCHandle) new IntPtr(*(int*)root);
        gcHandle.Free();
        *(int*)root = 0;
    }

    /// <summary>
    /// Resolves the root's GCHandle to its ImageCaptureSettings without freeing it, so the root
    /// keeps ownership.
    /// </summary>
    internal static unsafe ImageCaptureSettings GetGcTarget(ImageCaptureSettingsRoot* root) {
        GCHandle gcHandle = (GCHandle) new IntPtr(*(int*)root);
        return (ImageCaptureSettings) gcHandle.Target;
    }

    internal static unsafe AFX_MSGMAP* GetRevisionLogMessageMap(LabelFormatRevisionLogDialog* dialog) => GetRevisionLogThisMessageMap();

    /// <summary>
    /// Looks up dialog item 7365 and does nothing when the dialog has no such child.
    /// </summary>
    internal static unsafe void ShowRevisionLog(LabelFormatRevisionLogDialog* dialog, [MarshalAs(UnmanagedType.U1)] bool bShow) {
        CWnd *cWndPtr = GetDialogItem((CWnd *)dialog, 7365);
        int hasItem;
        if ((nint)cWndPtr != (nint)0)
            hasItem = 1;
        else
            hasItem = 0;
        if (unchecked ((byte) hasItem) != (byte) 0) {
            int nCmdShow;
            // Passes 0 to hide the child and 5 to show it.
            if (!bShow)
                nCmdShow = 0;
            else
                nCmdShow = 5;
            ShowChildWindow(cWndPtr, nCmdShow);
        }
    }

    /// <summary>
    /// Walks a pointer list the way a GetNext call does: a null position throws, the node's first
    /// field (the next node) becomes the new position, and null marks the end.
    /// </summary>
    internal static unsafe EditLog** GetNextEditLog(EditLogList* list, __POSITION** rPosition) {
        CPtrList.CNode* pOldNode = (CPtrList.CNode*)*(int*)rPosition;
        if ((nint)pOldNode == (nint)0)
            AfxThrowInvalidArgException();
        *(int*)rPosition = *(int*)pOldNode;
        // The data slot sits 8 bytes into the node, after the next and previous links, and its
        // address is returned so the caller can read or replace the entry.
        return (EditLog **) ((nint)pOldNode + 8);
    }

    /// <summary>
    /// Bounds-checked access into an array of 56-byte records; index 2 resolves to data + 112, and
    /// an index outside 0 to count-1 throws.
    /// </summary>
    internal static unsafe SaveLog* GetSaveLogAt(SaveLogArray* array, int nIndex) {
        if (nIndex >= 0 && nIndex < *(int*)((nint)array + 8))
            return (SaveLog *) (nIndex * 56 + *(int*)((nint)array + 4));
        AfxThrowInvalidArgException();
        return (SaveLog *)null;
    }

    /// <summary>
    /// Same site lookup as GetImageCaptureControl, cast to RevisionLogControl; returns null when
    /// the host has no site.
    /// </summary>
    internal static unsafe RevisionLogControl GetRevisionLogControl(RevisionLogControlHost* host) {
        CWinFormsControlSite *winFormsControlSitePtr = (CWinFormsControlSite *)*(int*)((nint)host + 80);
        Control control = null;
        if ((nint)winFormsControlSitePtr != (nint)0)
            control = GetHostedControl(winFormsControlSitePtr);
        return (RevisionLogControl) control;
    }

    internal static unsafe void RefreshRevisionLog(RevisionLogControlHost* host) => RefreshWindow((CWnd *)host);

    /// <summary>
    /// Null when the site holds no control. Reading Handle creates the window if it does not exist yet.
    /// </summary>
    internal static unsafe HWND__* GetRevisionLogHandle(RevisionLogControlHost* host) {
        CWinFormsControlSite *winFormsControlSitePtr = (CWinFormsControlSite *)*(int*)((nint)host + 80);
        Control control = null;
        if ((nint)winFormsControlSitePtr != (nint)0)
            control = GetHostedControl(winFormsControlSitePtr);
        if (control == null)
            return null;
        return (HWND__ *)control.Handle.ToPointer();
    }

    internal static unsafe void GetWindowRectangle(CWnd* window, tagRECT* lpRect) => GetWindowRect((HWND__ *)*(int*)((nint)window + 32), lpRect);

    /// <summary>
    /// Same bounds check and 4-byte stride as GetStringAt: count at offset 8, data at offset 4.
    /// </summary>
    internal static unsafe NativeValue *GetStringArrayItem(CStringArray* array, int nIndex) {
        if (nIndex >= 0 && nIndex < *(int*)((nint)array + 8))
            return (NativeValue *)(nIndex * 4 + *(int*)((nint)array + 4));
        AfxThrowInvalidArgException();
        return (NativeValue *)null;
    }

    /// <summary>
    /// Reads the element count directly, with no bounds or null checks.
    /// </summary>
    internal static unsafe int GetStringArrayCount(CStringArray* array) => *(int*)((nint)array + 8);
    /// <summary>
    /// The head position is the node pointer at offset 4; null means an empty list, which
    /// GetNextEditLog must not be called with.
    /// </summary>
    internal static unsafe __POSITION* GetListHead(CPtrList* list) => (__POSITION *)*(int*)((nint)list + 4);

    /// <summary>
    /// Returns the address of the string slot rather than its contents, so the caller can read or
    /// overwrite it in place; GetSetupFieldB does the same at offset 36.
    /// </summary>
    internal static unsafe NativeValue *GetSetupFieldA(DatabaseLogSetupData* setupData) => (NativeValue *)((nint)setupData + 32);

    internal static unsafe NativeValue *GetSetupFieldB(DatabaseLogSetupData* setupData) => (NativeValue *)((nint)setupData + 36);

    /// <summary>
    /// The count at offset 40 is returned as stored; nothing here ties it to the two slots above.
    /// </summary>
    internal static unsafe int GetSetupFieldCount(DatabaseLogSetupData* setupData) => *(int*)((nint)setupData + 40);

    internal static unsafe void SetFromCommandLine(BtXMLRequest* request, [MarshalAs(UnmanagedType.U1)] bool bIsFromCommandLine) => *(bool*)((nint)request + 40) = bIsFromCommandLine;

    /// <summary>
    /// SendLabelImage reads this page number from offset 24, so set it before sending.
    /// </summary>
    internal static unsafe void SetPageNumber(LabelImageToDataServices* services, int nPageNumber) => *(int*)((nint)services + 24) = nPageNumber;

    /// <summary>
    /// The value 10 is stored at offset 152 before the dialog is shown, so the dialog sees it as
    /// soon as it opens.
    /// </summary>
    internal static unsafe int ShowMessageWait(SMessageWaitBox* box) {
        *(int*)((nint)box + 152) = 10;
        return ShowDialogBox((SDialog *)box);
    }

    /// <summary>
    /// Stores 11 in the same field ShowMessageWait sets, then hides the dialog.
    /// </summary>
    internal static unsafe void HideMessageWait(SMessageWaitBox* box) {
        *(int*)((nint)box + 152) = 11;
        HideDialogBox((SDialog *)box);
    }

    /// <summary>
    /// Returns the pointer held at offset 128 as is, null included; ownership stays with the
    /// message.
    /// </summary>
    internal static unsafe SXmlString* GetXmlString(XMLResponseMessage* message) => (SXmlString *) *(int*)((nint)message + 128);

    /// <summary>
    /// Follows the wrapper's first field to the services object and clears the flag byte at offset
    /// 4, writing only when it is set.
    /// </summary>
    internal static unsafe void ResetLabelImageFlag(LabelImageToDataServicesWrapper* wrapper) {
        LabelImageToDataServices *imageToDataServicesPtr = (LabelImageToDataServices *)*(int*)wrapper;
        int isSet;
        // The non-zero test treats any non-zero byte as set.
        if (*(byte*)((nint)imageToDataServicesPtr + 4) == 0)
            isSet = 0;
        else
            isSet = 1;
        if (unchecked ((byte) isSet) != (byte) 0)
            *(sbyte*)((nint)imageToDataServicesPtr + 4) = unchecked ((sbyte) 0);
    }

    /// <summary>
    /// Writes the flag only when the stored byte and bEnable differ; afterwards the byte always
    /// matches bEnable.
    /// </summary>
    internal static unsafe void SetLabelImageEnabled(LabelImageToDataServices* services, [MarshalAs(UnmanagedType.U1)] bool bEnable) {
        int changed;
        byte current = *(byte*)((nint)services + 4);
        if (current == (byte) 0 && bEnable || current != (byte) 0 && !bEnable)
            changed = 1;
        else
            changed = 0;
        if (unchecked ((byte) changed) != (byte) 0)
            *(bool*)((nint)services + 4) = bEnable;
    }

    /// <summary>
    /// Reads the image file and format name from native strings, builds the service ID and logs the
    /// image, then bumps counter E.
    /// </summary>
    internal static unsafe void SendLabelImage(LabelImageToDataServices* services, NativeValue* sTempFile, NativeValue* sImageFormatType, int nLabel, [MarshalAs(UnmanagedType.U1)] bool labelBack) {
        try {
            // File.ReadAllBytes loads the whole temp file into memory; the file itself is left in
            // place.
            byte[] data = File.ReadAllBytes(Marshal.PtrToStringUni(new IntPtr((void *)GetStringPointer((StringSource *)sTempFile))));
            string imageFormatType = Marshal.PtrToStringUni(new IntPtr((void *)GetStringPointer((StringSource *)sImageFormatType)));
            // The 16 ID bytes at offset 8 are read in Guid field order: a 32-bit value, two 16-bit
            // values, then eight single bytes.
            Guid id = new Guid((uint) *(int*)((nint)services + 8), *(ushort*)((nint)services + 12), *(ushort*)((nint)services + 14), *(byte*)((nint)services + 16), *(byte*)((nint)services + 17), *(byte*)((nint)services + 18), *(byte*)((nint)services + 19), *(byte*)((nint)services + 20), *(byte*)((nint)services + 21), *(byte*)((nint)services + 22), *(byte*)((nint)services + 23));
            // The page number comes from offset 24, the field SetPageNumber writes.
            SMsgDataServices.LogLabelImage(id, data, imageFormatType, *(int*)((nint)services + 24), nLabel, labelBack);
            // The counter is bumped only after LogLabelImage returns, so a failed send never
            // counts.
            PerformancePublisher *performancePublisherPtr = GetPerformancePublisher();
            if ((nint)performancePublisherPtr != (nint)0)
                IncrementCounterE(performancePublisherPtr);
        } catch (Exception) {
        }
    }

    /// <summary>
    /// Appends nLen characters to the BSTR by allocating a new string and copying both parts; a
    /// null source is a no-op that still reports success.
    /// </summary>
    internal static unsafe int AppendBstr(CComBSTR* bstr, char* lpsz, int nLen) {
        if ((nint)lpsz == (nint)0)
            return 0;
        uint current = (uint) *(int*)bstr;
        // Appending zero characters to an existing BSTR changes nothing. With a null BSTR the code
        // goes on and ends up storing a new empty, non-null BSTR.
        if (current != 0U && nLen == 0)
            return 0;
        int currentLength = (int) SysStringLen((char *)current);
        // Overflow check: if the sum wraps below the current length, the error HRESULT is returned
        // before any allocation.
        if (nLen + currentLength < currentLength)
            return -2147024882;
        // Allocates the combined length; e.g. existing "ab" (2) plus "cde" (3) allocates 5
        // characters. A failed allocation returns the same error HRESULT.
        char* chPtr = SysAllocStringLen(null, (uint) (nLen + currentLength));
        if ((nint)chPtr == (nint)0)
            return -2147024882;
        // The old characters are copied as bytes (length times 2), with the full new buffer size
        // given as the destination limit.
        if (SysStringLen((char *)*(int*)bstr) > 0U)
            CopyMemoryChecked((void *)chPtr, (uint) (nLen + currentLength << 1), (void *)*(int*)bstr, (uint) (currentLength << 1));
        uint cbDest = (uint) (nLen * 2);
        // The new characters go right after the old ones: in the example, 6 bytes at byte offset
        // 4, then a zero terminator at character 5.
        CopyMemoryChecked((void *)(currentLength * 2 + (nint)chPtr), cbDest, (void *)lpsz, cbDest);
        *(short*)((nLen + currentLength) * 2 + (nint)chPtr) = (short) 0;
        // The old BSTR is freed only after both copies succeed, then replaced by the new one.
        SysFreeString((char *)*(int*)bstr);
        *(int*)bstr = (int)chPtr;
        return 0;
    }

    /// <summary>
    /// Measures the source with lstrlenW and defers to the length overload, which handles a null
    /// source.
    /// </summary>
    internal static unsafe int AppendBstr(CComBSTR* bstr, char* lpsz) {
        int nLen = lstrlenW(lpsz);
        return AppendBstr(bstr, lpsz, nLen);
    }

    /// <summary>
    /// Stores a fresh copy of pSrc, or null when pSrc is null, and returns the same CComBSTR for
    /// chaining. Any previously held string is overwritten without being freed.
    /// </summary>
    internal static unsafe CComBSTR* AssignBstr(CComBSTR* bstr, char* pSrc) {
        if ((nint)pSrc == (nint)0)
            *(int*)bstr = 0;
        else {
            char* chPtr = SysAllocString(pSrc);
            *(int*)bstr = (int)chPtr;
            // On allocation failure the slot is already null before ThrowIfFailed raises the
            // error.
            if ((nint)chPtr == (nint)0)
                ThrowIfFailed(-2147024882);
        }

        return bstr;
    }

    /// <summary>
    /// Bounds-checked slot access for a pointer array with 4-byte slots; returns the slot's address
    /// so the caller can read or replace the pointer.
    /// </summary>
    internal static unsafe void** GetPtrArrayItem(CPtrArray* array, int nIndex) {
        if (nIndex >= 0 && nIndex < *(int*)((nint)array + 8))
            return (void **) (nIndex * 4 + *(int*)((nint)array + 4));
        AfxThrowInvalidArgException();
        return (void **)null;
    }

    /// <summary>
    /// Sends nPos as wParam to the progress control handle at offset 32 and returns the
    /// SendMessageW result.
    /// </summary>
    internal static unsafe int SetProgressPosition(CProgressCtrl* progress, int nPos) => SendMessageW((HWND__ *)*(int*)((nint)progress + 32), 1026U, (uint) nPos, 0);

    /// <summary>
    /// Packs the range into lParam with upper in the high word and lower in the low word; 0 to 100
    /// gives 6553600. The ushort casts keep a negative lower bound from sign-extending into the
    /// high word.
    /// </summary>
    internal static unsafe void SetProgressRange(CProgressCtrl* progress, short nLower, short nUpper) => SendMessageW((HWND__ *)*(int*)((nint)progress + 32), 1025U, 0U, (int) unchecked ((ushort) nUpper) << 16 | (int) unchecked ((ushort) nLower));
    internal static unsafe char* GetBstrPointer(CComBSTR* bstr) => (char *)*(int*)bstr;
    /// <summary>
    /// Frees the string but leaves the stale pointer in the CComBSTR, so GetBstrPointer must not be
    /// used on it afterwards.
    /// </summary>
    internal static unsafe void FreeBstr(CComBSTR* bstr) => SysFreeString((char *)*(int*)bstr);

    /// <summary>
    /// Each IncrementCounter method does nothing unless the byte at offset 64 is non-zero. Counters
    /// are GCHandles kept as ints, and a null Target skips that counter.
    /// </summary>
    internal static unsafe void IncrementCounterA(PerformancePublisher* publisher) {
        if (*(byte*)((nint)publisher + 64) == 0)
            return;
        // A's first counter is at offset 4 and is incremented without locking.
        if (((GCHandle) new IntPtr(*(int*)((nint)publisher + 4))).Target != null)
            ((PerformanceCounter) ((GCHandle) new IntPtr(*(int*)((nint)publisher + 4))).Target).Increment();
        // A's second counter at 28 is incremented only after acquiring the mutex whose handle is
        // at offset 60, and the mutex is released after each increment.
        if (((GCHandle) new IntPtr(*(int*)((nint)publisher + 28))).Target != null && ((WaitHandle) ((GCHandle) new IntPtr(*(int*)((nint)publisher + 60))).Target).WaitOne()) {
            ((PerformanceCounter) ((GCHandle) new IntPtr(*(int*)((nint)publisher + 28))).Target).Increment();
            ((Mutex) ((GCHandle) new IntPtr(*(int*)((nint)publisher + 60))).Target).ReleaseMutex();
        }
    }

    /// <summary>
    /// Same as IncrementCounterA with counters at offsets 8 and 32, sharing the mutex at offset 60.
    /// </summary>
    internal static unsafe void IncrementCounterB(PerformancePublisher* publisher) {
        if (*(byte*)((nint)publisher + 64) == 0)
            return;
        if (((GCHandle) new IntPtr(*(int*)((nint)publisher + 8))).Target != null)
            ((PerformanceCounter) ((GCHandle) new IntPtr(*(int*)((nint)publisher + 8))).Target).Increment();
        if (((GCHandle) new IntPtr(*(int*)((nint)publisher + 32))).Target != null && ((WaitHandle) ((GCHandle) new IntPtr(*(int*)((nint)publisher + 60))).Target).WaitOne()) {
            ((PerformanceCounter) ((GCHandle) new IntPtr(*(int*)((nint)publisher + 32))).Target).Increment();
            ((Mutex) ((GCHandle) new IntPtr(*(int*)((nint)publisher + 60))).Target).ReleaseMutex();
        }
    }

    /// <summary>
    /// Sets the counter at offset 12 to nSize instead of incrementing, with no mutex; it needs the
    /// same enabled flag and non-null target.
    /// </summary>
    internal static unsafe void SetRawCounterValue(PerformancePublisher* publisher, int nSize) {
        if (*(byte*)((nint)publisher + 64) != 0 && ((GCHandle) new IntPtr(*(int*)((nint)publisher + 12))).Target != null)
            ((PerformanceCounter) ((GCHandle) new IntPtr(*(int*)((nint)publisher + 12))).Target).RawValue = (long) nSize;
    }

    /// <summary>
    /// Same pattern with counters at offsets 16 and 40; the second counter's increment is
    /// serialized by the mutex at 60.
    /// </summary>
    internal static unsafe void IncrementCounterC(PerformancePublisher* publisher) {
        if (*(byte*)((nint)publisher + 64) == 0)
            return;
        if (((GCHandle) new IntPtr(*(int*)((nint)publisher + 16))).Target != null)
            ((PerformanceCounter) ((GCHandle) new IntPtr(*(int*)((nint)publisher + 16))).Target).Increment();
        if (((GCHandle) new IntPtr(*(int*)((nint)publisher + 40))).Target != null && ((WaitHandle) ((GCHandle) new IntPtr(*(int*)((nint)publisher + 60))).Target).WaitOne()) {
            ((PerformanceCounter) ((GCHandle) new IntPtr(*(int*)((nint)publisher + 40))).Target).Increment();
            ((Mutex) ((GCHandle) new IntPtr(*(int*)((nint)publisher + 60))).Target).ReleaseMutex();
        }
    }

    /// <summary>
    /// Same pattern with counters at offsets 20 and 44.
    /// </summary>
    internal static unsafe void IncrementCounterD(PerformancePublisher* publisher) {
        if (*(byte*)((nint)publisher + 64) == 0)
            return;
        if (((GCHandle) new IntPtr(*(int*)((nint)publisher + 20))).Target != null)
            ((PerformanceCounter) ((GCHandle) new IntPtr(*(int*)((nint)publisher + 20))).Target).Increment();
        if (((GCHandle) new IntPtr(*(int*)((nint)publisher + 44))).Target != null && ((WaitHandle) ((GCHandle) new IntPtr(*(int*)((nint)publisher + 60))).Target).WaitOne()) {
            ((PerformanceCounter) ((GCHandle) new IntPtr(*(int*)((nint)publisher + 44))).Target).Increment();
            ((Mutex) ((GCHandle) new IntPtr(*(int*)((nint)publisher + 60))).Target).ReleaseMutex();
        }
    }

    /// <summary>
    /// Same pattern with counters at offsets 24 and 48; SendLabelImage calls this after each logged
    /// image.
    /// </summary>
    internal static unsafe void IncrementCounterE(PerformancePublisher* publisher) {
        if (*(byte*)((nint)publisher + 64) == 0)
            return;
        if (((GCHandle) new IntPtr(*(int*)((nint)publisher + 24))).Target != null)
            ((PerformanceCounter) ((GCHandle) new IntPtr(*(int*)((nint)publisher + 24))).Target).Increment();
        if (((GCHandle) new IntPtr(*(int*)((nint)publisher + 48))).Target != null && ((WaitHandle) ((GCHandle) new IntPtr(*(int*)((nint)publisher + 60))).Target).WaitOne()) {
            ((PerformanceCounter) ((GCHandle) new IntPtr(*(int*)((nint)publisher + 48))).Target).Increment();
            ((Mutex) ((GCHandle) new IntPtr(*(int*)((nint)publisher + 60))).Target).ReleaseMutex();
        }
    }
}
