/*
 * Connects native window and dialog structures, reached through raw pointers, to managed Windows
 * Forms controls and dialogs. It creates and configures a scale control view and routes drawing,
 * resizing and font updates for control views. It also runs the edition-selection flow, streams
 * feature descriptions through an MFC archive, and copies native fill-style data into a managed
 * fill-options form. Managed objects owned by native structures are stored as GCHandle values in
 * 32-bit words at fixed offsets inside those structures; each accessor rebuilds the handle from
 * that word, and the Free methods release it and zero the word. Window-message IDs are registered
 * into shared globals, and the data-values page code reaches its child controls at byte offsets
 * shared by its data exchange, update and key-handling methods.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Drawing.Printing;

using Seagull.Librarian;
using Seagull.Scales;

using VCLibrary;

using BarTender.Managed;
using BarTender.Managed.DataTypes;
using BarTender.Managed.FillOptions;
using Seagull.Scales.Configuration;
using Microsoft.VisualC.MFC;

unsafe internal partial class Module1
{
    /// <summary>
    /// Builds the view through ijh and applies the deserialized scale settings to its managed
    /// control. It then shows the control and, if the named scale resolves, starts its connection.
    /// The view is returned even when GetScaleProperties fails, so a control can exist without a
    /// live connection.
    /// </summary>
    internal static CWnd* CreateScaleControl(CWnd* pParent, CRect* rLocation, ScaleControlData* pData, int controlId)
    {
        // Both inputs are required; a null parent or null data yields null before any window is
        // created.
        if (pParent == null)
            return null;
        if (pData == null)
            return null;
        // A null view from ijh means nothing was created, so the caller gets null as well.
        ScaleControlView* scaleControlViewPtr = ijh(pParent, rLocation, controlId);
        if (scaleControlViewPtr == null)
            return null;
        // The settings come from the XML text that GetScaleSettingsXml reads out of pData, and the
        // same object also supplies ScaleName for the connection below.
        ScaleSettings configurationSettings =
            ScaleSettings.Deserialize(new String(GetScaleSettingsXml(pData)));

        ((ScaleControl)((scaleControlViewPtr->m_pScaleControl == null) ? null : hmc(scaleControlViewPtr->m_pScaleControl))).AutoCaptureStableWeight = configurationSettings.AutoCaptureStableWeight;
        ((ScaleControl)((scaleControlViewPtr->m_pScaleControl == null) ? null : hmc(scaleControlViewPtr->m_pScaleControl))).PrintAfterCapture = configurationSettings.PrintAfterCapture;
        ((ScaleControl)((scaleControlViewPtr->m_pScaleControl == null) ? null : hmc(scaleControlViewPtr->m_pScaleControl))).HWndToNotify = new System.IntPtr(pParent->m_hWnd);

        // ije runs only after the three managed properties have been set, so it sees a control
        // that is already configured.
        ije(scaleControlViewPtr, pData, ViewMode.Default);

        ((scaleControlViewPtr->m_pScaleControl == null) ? null : hmc(scaleControlViewPtr->m_pScaleControl)).Visible = true;

        // These three start as null and are filled by reference only when GetScaleProperties
        // returns true; StartConnection uses them only in that case.
        ScaleDefinition scaleDefinition = null;
        ScaleModel displayModel = null;
        IScale scale = null;
        if (ScaleSupport.GetScaleProperties(configurationSettings.ScaleName, ref scaleDefinition, ref displayModel, ref scale))
            ifk(scaleControlViewPtr).StartConnection(scale, scaleDefinition);

        // The view is handed back as its CWnd base pointer, which is the type the caller expects.
        return (CWnd*)scaleControlViewPtr;
    }

    /// <summary>
    /// Painting is skipped until the target window exists and has a window handle, so jpt never
    /// runs for a view whose window has not been created.
    /// </summary>
    internal static void DrawScaleControlView(ScaleControlView* b, SDC* e)
    {
        CWnd* pTargetWnd = b->m_pTargetWnd;
        if (pTargetWnd != null && pTargetWnd->m_hWnd != null)
        {
            jpt((ControlView*)b, e);
        }
    }

    /// <summary>
    /// Resizing is forwarded to jxj only while m_bSizeMode is nonzero; otherwise the drag positions
    /// are ignored.
    /// </summary>
    internal static void ResizeScaleControlView(ScaleControlView* b, SRect* startAlignRect, CPoint* startPos, CPoint* currPosIn, bool bPreserveAspectRatio)
    {
        if (b->m_bSizeMode != 0)
        {
            jxj((ControlView*)b, startAlignRect, startPos, currPosIn, bPreserveAspectRatio);
        }
    }

    /// <summary>
    /// Like ipb and irc below, this passes the page on to jxn as its CWnd base.
    /// </summary>
    internal static void ijo(ScaleSchemeDataPage* b)
    {
        jxn((CWnd*)b);
    }

    /// <summary>
    /// Gets the font through jpo and calls kfs when it is missing or has no GDI handle. It then
    /// pushes that font's handle to the control's window.
    /// </summary>
    internal static void ApplyTextControlFont(TextControlData* pTextControlData, CWnd* pControl)
    {
        ScreenFont* screenFontPtr = (ScreenFont*)jpo((ControlStringData*)pTextControlData);
        if (screenFontPtr == null || screenFontPtr->m_hObject == null)
        {
            // kfs receives the pointer even when it is null, so the null case is handled inside
            // kfs.
            kfs(screenFontPtr);
        }
        if (pControl != null)
        {
            // jpo is called a second time after kfs, so the handle sent is the one available after
            // that call.
            CFont* cFontPtr = (CFont*)jpo((ControlStringData*)pTextControlData);
            void* hFont = null;
            if (cFontPtr != null)
            {
                hFont = cFontPtr->m_hObject;
            }
            // The lParam of 1 asks the control to redraw with the new font; a null hFont is sent
            // when jpo yields no font.
            SendMessageW(pControl->m_hWnd, WM.SETFONT, (uint)hFont, 1);
        }
    }

    /// <summary>
    /// The 8192 style bit is passed to kbf in one of two argument positions, depending on whether
    /// kft reports 2 for the placement. Nothing happens without a placement or a target window.
    /// </summary>
    internal static void UpdateTextControlStyle(TextControlView* b)
    {
        uint nPlacement = (uint)(b->m_nControlPlacement);
        if (nPlacement != 0 && b->m_pTargetWnd != null)
        {
            if (kft(nPlacement) == 2)
            {
                kbf(b->m_pTargetWnd, 0u, 8192u, 0);
            }
            else
            {
                kbf(b->m_pTargetWnd, 8192u, 0u, 0);
            }
        }
    }

    /// <summary>
    /// Reports an error through kgh only when the selection manager's selected control equals this
    /// view's placement and kgq is not full. The ID is chosen from two tests: kgq == 0 with kft !=
    /// 2 gives 5017, kgq == 0 with kft == 2 gives 5018, kgq != 0 with kft != 2 gives 5015, and kgq
    /// != 0 with kft == 2 gives 5016.
    /// </summary>
    internal static void ReportPlacementWarning(TextControlView* b)
    {
        uint nPlacement = (uint)b->m_nControlPlacement;
        if (nPlacement != 0 && kfa(nPlacement) != null)
        {
            uint nViewSymbol = (uint)b->m_pViewSymbol;
            if (nViewSymbol != 0)
            {
                SelectionManager* sm = (SelectionManager*)kgn(nViewSymbol);
                if (b->m_bForDataSourceConnect != 0 && sm != null)
                {
                    // With no selected item, test1 is 0, and it cannot match the placement because
                    // a zero placement was already rejected above.
                    int test1 = (sm->m_pSelected == null) ? 0 : sm->m_pSelected->Control;
                    nPlacement = (uint)b->m_nControlPlacement;
                    if (test1 == nPlacement && kgq(nPlacement) != TextControlData.Placement.full)
                    {
                        uint errorID = ((kgq(b->m_nControlPlacement) == 0) ? ((kft(b->m_nControlPlacement) != 2) ? 5017u : 5018u) : ((kft(b->m_nControlPlacement) != 2) ? 5015u : 5016u));
                        kgh(b->m_bForDataSourceConnect, errorID);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Returns null rather than dereferencing when there is no window object.
    /// </summary>
    internal static HWND__* GetSafeWindowHandle(CWnd* b)
    {
        return (b == null) ? null : b->m_hWnd;
    }

    /// <summary>
    /// Creates the GDI font from the LOGFONTW and hands the new handle to khh along with the font
    /// object; khh's result is returned unchanged.
    /// </summary>
    internal static int CreateFontIndirect(CFont* b, tagLOGFONTW* lpLogFont)
    {
        return khh((CGdiObject*)b, CreateFontIndirectW(lpLogFont));
    }

    /// <summary>
    /// Builds the edition list and shows either the startup dialog or ShowEditionDialog. Both
    /// return the same kind of result code, 0 when nothing was chosen.
    /// </summary>
    internal static int SelectEdition(HWND__* parent, bool atStartup, int* rFormatLevelRequired, int globalLevelRequired)
    {
        int rc;
        BtwVersion* pBtwVersion = GetBtwVersion();
        if (pBtwVersion == null)
        {
            // Without version information there is nothing to choose from, so 0 is returned before
            // any dialog is shown.
            return 0;
        }
        // The value khu gives with true is the edition passed on to the dialog as curEdition.
        int iCurEdition = khu(pBtwVersion, true);
        List<EditionInfo> editions = new List<EditionInfo>();
        // The list is always prepared with forStartup false here, even on the startup path.
        PrepareEditionList(pBtwVersion, editions, false);
        if (atStartup)
        {
            rc = ShowStartupEditionDialog(editions, iCurEdition, parent, rFormatLevelRequired, globalLevelRequired);
        }
        else
        {
            rc = ShowEditionDialog(editions, iCurEdition, parent, rFormatLevelRequired, globalLevelRequired);
        }
        return (rc);
    }

    /// <summary>
    /// rFormatLevelRequired must point to a valid int; it is read to seed the dialog and written
    /// back only on a successful choice.
    /// </summary>
    internal static int ShowStartupEditionDialog(List<EditionInfo> editions, int curEdition,
                                                  HWND__* parent, int* rFormatLevelRequired, int globalLevelRequired)

    {
        BtwVersion* pBtwVersion = GetBtwVersion();
        if (pBtwVersion == null)
        {
            return 0;
        }
        // The dialog is given no current edition and true for its third argument; a null dialog
        // ends the flow with 0.
        EditionSelectionDialog dlg = InitEditionDialog(editions, null, true, *rFormatLevelRequired, globalLevelRequired);
        if (dlg == null)
        {
            return 0;
        }

        bool okPressed = dlg.ShowDialog(new Seagull.Framework.Utility.WindowWrapper(new System.IntPtr(parent))) == DialogResult.OK;
        // The don't-show-again choice is passed to khr whether or not OK was pressed.
        if (dlg.DontShowAgain)
        {
            khr(pBtwVersion);
        }
        // OK alone is not enough: khs must also accept the switch from curEdition to the selected
        // ID before the format level is written back and the ID returned.
        if (okPressed && khs(pBtwVersion, curEdition, dlg.SelectedEdition.Id) != 0)
        {
            *rFormatLevelRequired = dlg.FormatLevelRequired;
            return dlg.SelectedEdition.Id;
        }
        // Cancel, or a switch refused by khs, returns 0 and leaves *rFormatLevelRequired
        // unchanged.
        return 0;
    }

    /// <summary>
    /// Prepares a list of editions to be presented in the Edition dialog
    /// </summary>
    /// <param name="pBtwVersion">BtwVersion structure</param>
    /// <param name="editionList">List of editions to be filled in</param>
    /// <param name="forStartup">True if the dialog is for the startup; false is the dialog is on View->Edition</param>
    internal static void PrepareEditionList(BtwVersion* pBtwVersion, List<EditionInfo> editionList, bool forStartup)
    {
        // Clearing first means repeated calls on the same list never accumulate entries.
        editionList.Clear();
        int iCurEdition = khu(pBtwVersion, false);
        int iBestEdition = khu(pBtwVersion, true);

        // Four fixed edition IDs are always listed, in this order, each described relative to the
        // two levels read from khu just above.
        editionList.Add(PrepareEditionInfo(pBtwVersion, 1048576, iBestEdition, iCurEdition, forStartup));
        editionList.Add(PrepareEditionInfo(pBtwVersion, 256,     iBestEdition, iCurEdition, forStartup));
        editionList.Add(PrepareEditionInfo(pBtwVersion, 1,       iBestEdition, iCurEdition, forStartup));
        editionList.Add(PrepareEditionInfo(pBtwVersion, 2,       iBestEdition, iCurEdition, forStartup));

        // Despite its name, this flag only records whether the current edition is already one of
        // the entries.
        bool bFoundUltraLiteEdition = false;
        foreach (EditionInfo editionInfo in editionList)
        {
            if (editionInfo.Id == iCurEdition)
            {
                bFoundUltraLiteEdition = true;
                break;
            }
        }
        // An edition outside the fixed four is appended as a fifth entry, so the current edition
        // always appears. For example, a current ID of 4 gives a list of five; a current ID of 256
        // gives four.
        if (!bFoundUltraLiteEdition)
        {
            editionList.Add(PrepareEditionInfo(pBtwVersion, iCurEdition, iBestEdition, iCurEdition, forStartup));
        }
    }

    /// <summary>
    /// Temporarily switches the version data to selectedEdition with khl so that GetAllFeatures
    /// lists that edition's features. khk runs in the finally block, so it runs even if listing
    /// throws.
    /// </summary>
    internal static void ListFeaturesCallback(int selectedEdition, List<FeatureInfo> features)
    {
        bool ok = false;
        BtwVersion* pBtwVersion = GetBtwVersion();
        if (pBtwVersion != null)
        {
            ok = true;
        }
        if (ok)
        {
            try
            {
                khl(pBtwVersion, selectedEdition);
                GetAllFeatures(features);
            }
            finally
            {
                khk(pBtwVersion);
            }
        }
    }

    /// <summary>
    /// Returns which warning, if any, applies to the selected edition. formatLevel is always
    /// overwritten with the level computed by khj. The format check takes priority: a selection
    /// below both the format level and the global level reports FormatRequiresHigher.
    /// </summary>
    internal static EditionWarnings GetUltraLiteWarnings(EditionInfo currentEdition,
                                                                 EditionInfo selectedEdition,
                                                                 ref int formatLevel,
                                                                 int globalLevel)
    {
        EditionLevel currentLevel = (EditionLevel)currentEdition.Level;
        EditionLevel selLevel = (EditionLevel)selectedEdition.Level;
        EditionLevel curLevel2 = (EditionLevel)formatLevel;

        EditionLevel requiredEditionLevel = khj(EditionLevel.Invalid, currentLevel, selLevel, curLevel2);
        formatLevel = (int)requiredEditionLevel;

        if (selLevel < requiredEditionLevel)
        {
            return EditionWarnings.FormatRequiresHigher;
        }
        // Levels are compared by EditionLevel's numeric order; a selection equal to the global
        // level gives None.
        return (selLevel < (EditionLevel)globalLevel) ? EditionWarnings.GlobalRequiresHigher : EditionWarnings.None;
    }

    /// <summary>
    /// Moves nCount fixed-size records through the archive in chunks of at most 134217727 elements.
    /// For example, 300000000 elements take passes of 134217727, 134217727 and 31564546. A zero
    /// count with a null pointer is allowed and does nothing.
    /// </summary>
    internal static void SerializeFeatureDescriptions(CArchive* ar, FeatureDescription* pElements, int nCount)
    {
        if (nCount != 0 && pElements == null)
            AfxThrowInvalidArgException();
        uint nCountU = (uint)nCount;
        // With bit 0 of m_nMode clear, the archive is in MFC's storing mode and each chunk goes to
        // jpa; otherwise it is loading.
        if ((ar->m_nMode & 1) == 0)
        {
            while (nCountU > 0)
            {
                uint nElementsThisTime = (nCountU < 134217727u) ? nCountU : 134217727u;
                uint nLen = nElementsThisTime * (uint)sizeof(FeatureDescription);
                jpa(ar, pElements, nLen);
                nCountU -= nElementsThisTime;
                pElements = (FeatureDescription*)((byte*)pElements + nLen);
            }
        }
        else
        {
            while (nCountU > 0)
            {
                uint nElementsThisTime = (nCountU < 134217727u) ? nCountU : 134217727u;
                uint nBytesToRead = nElementsThisTime * (uint)sizeof(FeatureDescription);
                uint nBytesRead = (uint)jpb(ar, pElements, nBytesToRead);
                // A short read means the archive ran out before all records arrived, so an archive
                // exception is thrown rather than leaving part of the buffer unfilled.
                if (nBytesRead != nBytesToRead)
                {
                    AfxThrowArchiveException(3, 0);
                }
                nCountU -= nElementsThisTime;
                // The pointer advances by the bytes actually read, which at this point always
                // equals the bytes requested.
                pElements = (FeatureDescription*)((byte*)pElements + nBytesRead);
            }
        }
    }

    /// <summary>
    /// RegisterWindowMessageW gives the same ID for the same string in every process, so windows
    /// that register the same name agree on this message. It returns 0 on failure.
    /// </summary>
    internal static void RegisterOsUpdatedMessage()
    {
        g_osUpdated = RegisterWindowMessageW(sUPDATED);
    }

    internal static void RegisterUpdatingParentsPagesMessage()
    {
        g_osUpdatingParentsPagesCode = RegisterWindowMessageW(sUPDATING_PARENTS_PAGES);
    }

    /// <summary>
    /// The button argument is not used; the map comes from imz.
    /// </summary>
    internal static AFX_MSGMAP* GetSymbolButtonMessageMap(BTSymbolButton* b)
    {
        return imz();
    }

    internal static void SetSymbolButtonEditControl(BTSymbolButton* b, CWnd* editControl)
    {
        b->m_editControl = editControl;
    }

    internal static void SetSymbolButtonObject(BTSymbolButton* b, ObjectData* objectData)
    {
        b->m_pObject = objectData;
    }

    /// <summary>
    /// Runs the base button's handling through kig first, then inh, the same follow-up ing makes
    /// for key 32.
    /// </summary>
    internal static void inf(BTSymbolButton* b, uint nFlags, CPoint point)
    {
        kig((SBitmapButton*)b, nFlags, point);
        inh(b);
    }

    /// <summary>
    /// jvc runs for every key; inh runs only for nChar 32.
    /// </summary>
    internal static void ing(BTSymbolButton* b, uint nChar, uint nRepCnt, uint nFlags)
    {
        jvc((CWnd*)b);
        if (nChar == 32)
        {
            inh(b);
        }
    }

    /// <summary>
    /// jgm is called only when an edit ID has been assigned. The button then receives message 243
    /// with wParam 0, the same message ClearButtonPushedState sends.
    /// </summary>
    internal static void ini(BTSymbolButton* b)
    {
        uint nEditId = (uint)b->m_nEditId;
        if (nEditId != 0)
        {
            jgm(nEditId);
        }
        SendMessageW(b->m_hWnd, 243u, 0u, 0);
    }

    /// <summary>
    /// Equivalent to SetButtonPushedState with false. A null callback object is ignored.
    /// </summary>
    internal static void ClearButtonPushedState(void* callbackObject)
    {
        if (callbackObject != null)
        {
            SendMessageW(((CWnd*)callbackObject)->m_hWnd, 243u, 0u, 0);
        }
    }

    /// <summary>
    /// Sends message 243 with wParam 1 for true and 0 for false to the window behind the callback
    /// object.
    /// </summary>
    internal static void SetButtonPushedState(void* callbackObject, bool bVisible)
    {
        if (callbackObject != null)
        {
            uint nVisibleParam = bVisible ? 1u : 0u;
            SendMessageW(((CWnd*)callbackObject)->m_hWnd, 243u, nVisibleParam, 0);
        }
    }

    internal static void RegisterBdUpdatedMessage()
    {
        g_bdUpdated = RegisterWindowMessageW(bdUPDATED);
    }

    internal static void RegisterOdUpdatedMessage()
    {
        g_odUpdated = RegisterWindowMessageW(odUPDATED);
    }

    internal static void ipb(PrinterSetupManagedPage* b)
    {
        jxn((CWnd*)b);
    }

    /// <summary>
    /// Both overloads return false for any page and argument.
    /// </summary>
    internal static bool ipd(DataSourceDataTypePage* b, SelectionManager* pSelectionManager)
    {
        return false;
    }

    internal static bool ipd(DataSourceDataTypePage* b, ObjectData* pObjectData)
    {
        return false;
    }

    internal static void DataTypePageDoDataExchange(DataSourceDataTypePage* b, CDataExchange* pDX)
    {
    }

    /// <summary>
    /// ipn runs before the base page's kcg, whose result is returned.
    /// </summary>
    internal static int ipo(DataSourceDataTypePage* b)
    {
        ipn(b);
        return kcg((SPropertyPage*)b);
    }

    /// <summary>
    /// The GCHandle lives as a 32-bit word at offset 4 of the map entry. The proxy for
    /// pNativeTarget is created only when the handle has no target yet, so later calls return the
    /// same proxy.
    /// </summary>
    internal static DataSourceDataTypePage.delegate_proxy_type GetDataTypePageProxy(delegate_map.@internal._thiscall_fs0* b, DataSourceDataTypePage* pNativeTarget)
    {
        GCHandle itemHandle = (GCHandle)new System.IntPtr(((void*)(*(uint*)(((byte*)b) + 4))));
        if (itemHandle.Target == null)
        {
            DataSourceDataTypePage.delegate_proxy_type item = new DataSourceDataTypePage.delegate_proxy_type(pNativeTarget);
            GCHandle newItemHandle = (GCHandle)new System.IntPtr(((void*)(*(uint*)(((byte*)b) + 4))));
            newItemHandle.Target = item;
        }
        GCHandle resultHandle = (GCHandle)new System.IntPtr(((void*)(*(uint*)(((byte*)b) + 4))));
        return (DataSourceDataTypePage.delegate_proxy_type)resultHandle.Target;
    }

    [DebuggerStepThrough()]
    internal static void FreeDelegateMapHandle(delegate_map.@internal.fs* b)
    {
        // This entry keeps its handle at offset 0. After Free, the word is zeroed so it no longer
        // holds the released handle value.
        GCHandle itemHandle = (GCHandle)new System.IntPtr(((void*)(*(uint*)((void*)b))));
        itemHandle.Free();
        *(uint*)((void*)b) = 0;
    }

    /// <summary>
    /// Returns null when the page has no control site; otherwise it returns the site's managed
    /// control as a DataTypePropertiesPage.
    /// </summary>
    internal static DataTypePropertiesPage GetDataTypePropertiesPage(DataSourceDataTypePage* b)
    {
        CWinFormsControlSite* controlSite = b->m_pControlSite;
        return (controlSite == null) ? null : ((DataTypePropertiesPage)hmc(controlSite));
    }

    internal static void SetFillOptionsParent(BtFillOptionsPageManaged* b, HWND__* parentControl)
    {
        // The first 32-bit word of the page holds the GCHandle of its FillOptionsForm; every
        // fill-options accessor below reads it from there.
        GCHandle itemHandle = (GCHandle)new System.IntPtr(((void*)(*(uint*)((void*)b))));
        (((FillOptionsForm)itemHandle.Target)).ParentControl = new Seagull.Framework.Utility.WindowWrapper(new System.IntPtr(parentControl));
    }

    internal static bool ShowFillOptionsDialog(BtFillOptionsPageManaged* b, HWND__* parent)
    {
        GCHandle itemHandle = (GCHandle)new System.IntPtr(((void*)(*(uint*)((void*)b))));
        // Only DialogResult.OK counts as accepted; any other close returns false.
        return (((Form)itemHandle.Target)).ShowDialog(new Seagull.Framework.Utility.WindowWrapper(new System.IntPtr(parent))) == DialogResult.OK;
    }

    internal static void SetShowColorDropDownCallback(BtFillOptionsPageManaged* b, DelegateShowColorDropDown callback)
    {
        GCHandle itemHandle = (GCHandle)new System.IntPtr(((void*)(*(uint*)((void*)b))));
        (((FillOptionsForm)itemHandle.Target)).ShowColorDropDownCallback = callback;
    }

    /// <summary>
    /// Copies the native fill style into the page's own copy at offset 4, just after the handle
    /// word. It then pushes the matching mode and values to the form. Style types outside 0 to 4
    /// change only FillAlpha and leave the form's mode as it was.
    /// </summary>
    internal static void SetFillStyle(BtFillOptionsPageManaged* b, FillStyleData* fillStyleData)
    {
        BtFillOptionsPageManaged* pOur = (BtFillOptionsPageManaged*)((byte*)b + 4);
        CopyFillStyle((FillStyleData*)pOur, fillStyleData);

        GCHandle alphaHandle = (GCHandle)new System.IntPtr(((void*)(*(uint*)((void*)b))));
        (((FillOptionsForm)alphaHandle.Target)).FillAlpha = GetFillAlpha((FillStyleData*)pOur);

        switch (GetFillStyleType(fillStyleData))
        {
            case 0: // None
                {
                    GCHandle noneHandle = (GCHandle)new System.IntPtr(((void*)(*(uint*)((void*)b))));
                    (((FillOptionsForm)noneHandle.Target)).Mode = FillOptionsForm.FillMode.None;
                }
                break;

            case 1: // Solid
                {
                    GCHandle modeHandle = (GCHandle)new System.IntPtr(((void*)(*(uint*)((void*)b))));
                    (((FillOptionsForm)modeHandle.Target)).Mode = FillOptionsForm.FillMode.Solid;

                    UInt32 colorRef = GetSolidColor(fillStyleData);
                    byte alpha = GetFillAlpha(fillStyleData);
                    // A COLORREF keeps red in the low byte, green in the next and blue in the
                    // third. For example, 0x00336699 becomes red 0x99, green 0x66 and blue 0x33.
                    // The ushort step does not change the byte kept.
                    Color solidColor = Color.FromArgb(alpha, (byte)colorRef, (byte)((ushort)(colorRef >> 8)), (byte)(colorRef >> 16));
                    GCHandle colorHandle = (GCHandle)new System.IntPtr(((void*)(*(uint*)((void*)b))));
                    (((FillOptionsForm)colorHandle.Target)).SolidColor = solidColor;
                }
                break;

            case 2: // Gradient
                {
                    GradientFillData* gradFill = GetGradientFill(fillStyleData);

                    GCHandle modeHandle = (GCHandle)new System.IntPtr(((void*)(*(uint*)((void*)b))));
                    (((FillOptionsForm)modeHandle.Target)).Mode = FillOptionsForm.FillMode.Gradient;

                    GradientData grad = new GradientData();
                    grad.GradientTypeInt = GetGradientType(gradFill);
                    grad.Angle = (int)GetGradientAngle(gradFill);

                    // The three native arrays are each read for numCols entries; a count of zero
                    // gives empty color and position arrays.
                    int numCols = GetGradientColorCount(gradFill);
                    uint* pCols = GetGradientColors(gradFill);
                    float* pPos = GetGradientPositions(gradFill);
                    byte* pAlphaMap = GetGradientAlphaMap(gradFill);

                    Color[] colors = new Color[numCols];
                    float[] positions = new float[numCols];
                    for (int n = 0; n < numCols; ++n)
                    {
                        uint colorRef = pCols[n];
                        // Each stop's alpha comes from its own alpha-map entry, not from the
                        // fill's overall alpha.
                        colors[n] = Color.FromArgb(pAlphaMap[n], (byte)colorRef, (byte)((ushort)(colorRef >> 8)), (byte)(colorRef >> 16));
                        positions[n] = pPos[n];
                    }

                    grad.Colors = colors;
                    grad.Positions = positions;

                    GCHandle gradientHandle = (GCHandle)new System.IntPtr(((void*)(*(uint*)((void*)b))));
                    (((FillOptionsForm)gradientHandle.Target)).Gradient = grad;
                }
                break;

            case 3: // Hatch
                {
                    GCHandle modeHandle = (GCHandle)new System.IntPtr(((void*)(*(uint*)((void*)b))));
                    (((FillOptionsForm)modeHandle.Target)).Mode = FillOptionsForm.FillMode.Hatch;

                    UInt32 bgColorRef = GetHatchBackgroundColor(fillStyleData);
                    UInt32 fgColorRef = GetHatchForegroundColor(fillStyleData);
                    byte fillAlpha = GetHatchFillAlpha(fillStyleData);
                    byte holeAlpha = GetHatchHoleAlpha(fillStyleData);

                    // The background uses the hole alpha and the foreground uses the fill alpha,
                    // so each can be transparent on its own.
                    Color bgColor       = Color.FromArgb(holeAlpha, (byte)bgColorRef, (byte)((ushort)(bgColorRef >> 8)), (byte)(bgColorRef >> 16));
                    GCHandle bgHandle = (GCHandle)new System.IntPtr(((void*)(*(uint*)((void*)b))));
                    (((FillOptionsForm)bgHandle.Target)).BackgroundColor = bgColor;

                    Color fgColor       = Color.FromArgb(fillAlpha, (byte)fgColorRef, (byte)((ushort)(fgColorRef >> 8)), (byte)(fgColorRef >> 16));
                    GCHandle fgHandle = (GCHandle)new System.IntPtr(((void*)(*(uint*)((void*)b))));
                    (((FillOptionsForm)fgHandle.Target)).ForegroundColor = fgColor;

                    GCHandle hatchHandle = (GCHandle)new System.IntPtr(((void*)(*(uint*)((void*)b))));
                    (((FillOptionsForm)hatchHandle.Target)).HatchStyle = (HatchStyle)GetHatchStyle(fillStyleData);
                }
                break;

            case 4: // Texture
                {
                    GCHandle modeHandle = (GCHandle)new System.IntPtr(((void*)(*(uint*)((void*)b))));
                    (((FillOptionsForm)modeHandle.Target)).Mode = FillOptionsForm.FillMode.Texture;

                    TextureFillData* textureFill = GetTextureFill(fillStyleData);

                    TextureData textureInfo         = new TextureData();
                    textureInfo.Tile                = GetTextureTile(textureFill);
                    textureInfo.OffsetLeft          = GetTextureOffsetLeft(textureFill);
                    textureInfo.OffsetTop           = GetTextureOffsetTop(textureFill);
                    textureInfo.OffsetRight         = GetTextureOffsetRight(textureFill);
                    textureInfo.OffsetBottom        = GetTextureOffsetBottom(textureFill);
                    textureInfo.OffsetX             = GetTextureOffsetX(textureFill);
                    textureInfo.OffsetY             = GetTextureOffsetY(textureFill);
                    textureInfo.ScaleX              = GetTextureScaleX(textureFill);
                    textureInfo.ScaleY              = GetTextureScaleY(textureFill);
                    // TextureSet is raised for every texture fill, whatever the values read above.
                    textureInfo.TextureSet          = true;

                    // Convert the Alignment
                    switch (GetTextureAlignment(textureFill))
                    {
                    case 0: // Left
                        textureInfo.Alignment       = TextureData.Align.Left;
                        break;
                    case 1: // Right
                        textureInfo.Alignment       = TextureData.Align.Right;
                        break;
                    case 2: // Center horizontal
                        textureInfo.Alignment       = TextureData.Align.Center;
                        break;
                    case 3: // Top
                        textureInfo.Alignment       = TextureData.Align.Top;
                        break;
                    case 4: // Top left
                        textureInfo.Alignment       = TextureData.Align.TopLeft;
                        break;
                    case 5: // Top right
                        textureInfo.Alignment       = TextureData.Align.TopRight;
                        break;
                    case 6: // Center vertical
                        textureInfo.Alignment       = TextureData.Align.VertCenter;
                        break;
                    case 7: // Bottom
                        textureInfo.Alignment       = TextureData.Align.Bottom;
                        break;
                    case 8: // Bottom left
                        textureInfo.Alignment       = TextureData.Align.BottomLeft;
                        break;
                    }

                    // Convert the Mirror type
                    switch (GetTextureMirrorType(textureFill))
                    {
                    case 0: // No mirroring
                        textureInfo.MirrorType      = TextureData.Mirror.None;
                        break;
                    case 1: // Mirrors across the x-axis
                        textureInfo.MirrorType      = TextureData.Mirror.Horizontal;
                        break;
                    case 2: // Mirrors across the y-axis
                        textureInfo.MirrorType      = TextureData.Mirror.Vertical;
                        break;
                    case 3: // Mirrors across the x- and y-axes
                        textureInfo.MirrorType      = TextureData.Mirror.Both;
                        break;
                    }

                    GCHandle textureHandle = (GCHandle)new System.IntPtr(((void*)(*(uint*)((void*)b))));
                    (((FillOptionsForm)textureHandle.Target)).Texture = textureInfo;
                }
                break;
        }
    }

    /// <summary>
    /// Reads the form's current mode, so the result reflects any change the user made in the form
    /// as well as what SetFillStyle set.
    /// </summary>
    internal static bool IsFillModeNone(BtFillOptionsPageManaged* b)
    {
        GCHandle itemHandle = (GCHandle)new System.IntPtr(((void*)(*(uint*)((void*)b))));
        return (((FillOptionsForm)itemHandle.Target).Mode == FillOptionsForm.FillMode.None);
    }

    [DebuggerStepThrough()]
    internal static void FreeFillOptionsFormHandle(FillOptionsFormHandle* b)
    {
        // Frees the form's handle and zeroes the word; GetFillOptionsForm reads the same word.
        GCHandle itemHandle = (GCHandle)new System.IntPtr(((void*)(*(uint*)((void*)b))));
        itemHandle.Free();
        *(uint*)((void*)b) = 0;
    }

    internal static FillOptionsForm GetFillOptionsForm(FillOptionsFormHandle* b)
    {
        GCHandle itemHandle = (GCHandle)new System.IntPtr(*(uint*)((void*)b));
        return (((FillOptionsForm)itemHandle.Target));
    }

    /// <summary>
    /// Returns DeleteFileW's result unchanged: nonzero on success, zero on failure.
    /// </summary>
    internal static int DeleteFile(char* lpFileName)
    {
        return DeleteFileW(lpFileName);
    }

    /// <summary>
    /// The page argument is not used; the map comes from iqy.
    /// </summary>
    internal static AFX_MSGMAP* GetDataValuesMessageMap(DataValuesPage* b)
    {
        return iqy();
    }

    internal static void irc(EditImageToolPage* b)
    {
        jxn((CWnd*)b);
    }

    /// <summary>
    /// The combo box at offset 236 and the check box at offset 396 are the same members used in
    /// UpdateDataValuesPage and the key handling below.
    /// </summary>
    internal static void DataValuesPageDoDataExchange(DataValuesPage* b, CDataExchange* pDX)
    {
        jya((SComboBox*)((byte*)b + 236), pDX);
        jxz((SCheckBox*)((byte*)b + 396), pDX);

        DataValuesPage* listDataValues = (DataValuesPage*)((byte*)b + 492);
        // The list at offset 492 is set up through isk only when it has no window and jyr returns
        // null. Control ID 603 and the exchange direction are passed on, and a zero result from
        // isk throws.
        if (listDataValues->m_hWnd == null)
        {
            if (jyr((CWnd*)listDataValues) == null)
            {
                if (isk(listDataValues, 0, 603, pDX->m_bSaveAndValidate) == 0)
                {
                    AfxThrowNotSupportedException();
                }
            }
        }
    }

    /// <summary>
    /// Does nothing for a null page or one whose window is not created. Otherwise it refreshes the
    /// shadow check box, runs irz and irx, then loads the font combo from m_sfView.
    /// </summary>
    internal static void UpdateDataValuesPage(DataValuesPage* b)
    {
        if (b != null && b->m_hWnd != null)
        {
            jxy((SCheckBox*)((byte*)b + 396), b->m_sfView.m_bShadow);
            irz(b);
            irx(b);
            jvi((SComboBox*)((byte*)b + 236), b->m_sfView.m_innerFontInfo);
            // m_bDontNotifyParent is 1 only while irl runs and is reset to 0 straight after.
            b->m_bDontNotifyParent = 1;
            irl(b);
            b->m_bDontNotifyParent = 0;
        }
    }

    /// <summary>
    /// Intercepts Tab and Enter when Ctrl is not held; returning 1 marks the message as handled so
    /// it is not passed on. Everything else goes to kdf.
    /// </summary>
    internal static int DataValuesPagePreTranslateMessage(DataValuesPage* b, tagMSG* pMsg)
    {
        CWinFormsControlSite* dataGridSite = b->m_dataGridsSite;
        DataGridView dataGrid = (dataGridSite == null) ? null : ((DataGridView)hmc(dataGridSite));

        // The 0x8000 bit of GetAsyncKeyState is set while the key is down, so Ctrl-modified keys
        // skip this handling.
        if (pMsg->message == (uint)WM.KEYDOWN && (GetAsyncKeyState((int)Keys.ControlKey) & 0x8000) == 0)
        {
            // Message 240 is sent to the check box at offset 396, and any result above 0 counts as
            // addingNew.
            bool addingNew = SendMessageW(((CWnd*)((byte*)b + 396))->m_hWnd, 240u, 0u, 0) > 0;
            bool shiftDown = (GetAsyncKeyState((int)Keys.ShiftKey) & 0x8000) != 0 ? true : false;
            switch (pMsg->wParam)
            {
            case (uint)WM.VKEY.TAB:
                if (dataGrid.ContainsFocus)
                {
                    // Tab inside the grid is consumed only when irt reports it handled; otherwise
                    // it falls through to kdf.
                    if (irt(b, dataGrid, addingNew, shiftDown))
                    {
                        return 1;
                    }
                }
                else
                {
                    // Redirect focus to data grid if required
                    CWnd* pControlFocus = (CWnd*)jtu(GetFocus());
                    CWnd* pPrecedingControl = (CWnd*)jxx((CWnd*)b, 601);
                    // A forward Tab from the control with ID 601 is sent into the grid through iru
                    // instead of following the normal tab order.
                    if (!shiftDown && pControlFocus == pPrecedingControl)
                    {
                        iru(b, dataGrid, false, false);
                        return 1;
                    }
                }
                break;

            case (uint)WM.VKEY.RETURN:
                if (!shiftDown && dataGrid.ContainsFocus)
                {
                    // Unshifted Enter in the grid never reaches kdf: irt's result is returned
                    // directly, and false yields 0.
                    return irt(b, dataGrid, true, false) ? 1 : 0;
                }
                break;
            }
        }
        return (kdf((CPropertyPage*)b, pMsg));
    }
}
