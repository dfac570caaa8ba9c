/*
 * Connects native dialog, button and view objects to managed code by reading and writing fields at
 * fixed byte offsets inside raw pointers: colour-picker buttons, GDI+ wrappers, a rich-text view,
 * a hosted data-navigation strip, repository file dialogs, and splash, symbol and location
 * dialogs, plus security and repository queries. Managed objects owned by a native object are
 * reached through GCHandle values stored in its fields. Lazy getters create the target on first
 * use, and the Free helpers release a handle and zero its slot. GDI+ wrappers keep the native
 * handle in their first field and the last failing status at offset 4.
 */
using System;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Seagull.Framework.About;
using Seagull.Security;
using Seagull.Text.Symbols;

internal unsafe partial class Module1
{
    /// <summary>
    /// Puts the colour into the fill collection at offset 140, sets the fill style there to 1 and
    /// keeps the raw colour at offset 92. The window handle at offset 32 is checked with IsWindow,
    /// so calls made before the window exists or after it is destroyed update the state but skip
    /// the repaint.
    /// </summary>
    internal static void SetButtonColor(ColorPickerButton* b, uint crColor)
    {
        ColorPickerButton* fillColors = (ColorPickerButton*)((nint)b + 140);
        KclrPairCollection_Update((FillStyleData*)fillColors, crColor);
        KclrPairCollection_UpdateFillStyle((FillStyleData*)fillColors, 1);
        *(int*)((nint)b + 92) = (int)crColor;
        if (IsWindow(*(int*)((nint)b + 32)) != 0)
        {
            RedrawWindow(*(int*)((nint)b + 32), 0, 0, 261u);
        }
    }

    /// <summary>
    /// Replaces the whole fill collection with the given style. It then records a mode at offset
    /// 132: 3 when the collection does not hold several colours, 1 when it does.
    /// </summary>
    internal static void ApplyFillStyle(ColorPickerButton* b, FillStyleData* fillStyleData)
    {
        ColorPickerButton* fillColors = (ColorPickerButton*)((nint)b + 140);
        KclrPairCollection_Set((FillStyleData*)fillColors, fillStyleData);
        *(int*)((nint)b + 132) = KclrPairCollection_IsMultiClrSet((FillStyleData*)fillColors) == 0 ? 3 : 1;
        if (IsWindow(*(int*)((nint)b + 32)) != 0)
        {
            RedrawWindow(*(int*)((nint)b + 32), 0, 0, 261u);
        }
    }

    /// <summary>
    /// Only the alpha of the existing fill changes. The int is cut to a byte, so 300 becomes 44.
    /// </summary>
    internal static void SetFillAlpha(ColorPickerButton* b, int alpha)
    {
        KclrPairCollection_UpdateAlpha((FillStyleData*)((nint)b + 140), (byte)alpha);
        if (IsWindow(*(int*)((nint)b + 32)) != 0)
        {
            RedrawWindow(*(int*)((nint)b + 32), 0, 0, 261u);
        }
    }

    /// <summary>
    /// Both fields at offsets 136 and 132 get the same value. This overwrites the mode that
    /// ApplyFillStyle stores at 132.
    /// </summary>
    internal static void SetButtonState(ColorPickerButton* b, int state)
    {
        *(int*)((nint)b + 136) = state;
        *(int*)((nint)b + 132) = state;
    }

    /// <summary>
    /// A non-zero colour id at offset 332 is resolved through CColor_AccessColor and loaded into
    /// the fill before the parent is told. The parent gets message 8027 with this control's dialog
    /// id as lParam. The result is 1 when a parent wrapper exists and the message was sent, 0
    /// otherwise. wParam and lParam are not forwarded.
    /// </summary>
    internal static int NotifyParentColorPicked(ColorPickerButton* b, uint wParam, int lParam)
    {
        uint num = (uint)(*(int*)((nint)b + 332));
        if (num != 0)
        {
            KclrPairCollection_Set((FillStyleData*)((nint)b + 140), CColor_AccessColor(num));
        }

        if (CWnd_FromHandle(GetParent(*(int*)((nint)b + 32))) != null)
        {
            SendMessageW(*(int*)((nint)CWnd_FromHandle(GetParent(*(int*)((nint)b + 32))) + 32), 8027u, 0u, CWnd_GetDlgCtrlID((CWnd*)b));
            return 1;
        }

        return 0;
    }

    /// <summary>
    /// The rect is read as four consecutive ints: X at 0, Y at 4, width at 8 and height at 12. A
    /// failing status is stored at offset 4 of the Graphics wrapper and returned. On success 0 is
    /// returned and any status stored earlier stays in place.
    /// </summary>
    internal static Gdiplus.Status DrawRectangleChecked(Gdiplus.Graphics* b, Gdiplus.Pen* pen, Gdiplus.Rect* rect)
    {
        int height = *(int*)((nint)rect + 12);
        int width = *(int*)((nint)rect + 8);
        int y = *(int*)((nint)rect + 4);
        int x = *(int*)rect;
        Gdiplus.Status result;
        if ((result = GdipDrawRectangleI(*(int*)b, *(int*)pen, x, y, width, height)) != 0)
        {
            *(int*)((nint)b + 4) = (int)result;
        }
        else
        {
            result = (Gdiplus.Status)0;
        }

        return result;
    }

    /// <summary>
    /// Same status rule as the other checked wrappers: a non-zero GDI+ result is written to the
    /// path wrapper's status field and returned, and success leaves that field untouched.
    /// </summary>
    internal static Gdiplus.Status AddPathArcChecked(Gdiplus.GraphicsPath* b, int x, int y, int width, int height, float startAngle, float sweepAngle)
    {
        Gdiplus.Status result;
        if ((result = GdipAddPathArcI(*(int*)b, x, y, width, height, startAngle, sweepAngle)) != 0)
        {
            *(int*)((nint)b + 4) = (int)result;
        }
        else
        {
            result = (Gdiplus.Status)0;
        }

        return result;
    }

    /// <summary>
    /// A null Pen or GraphicsPath wrapper becomes a null native handle, which is passed on to
    /// GdipDrawPath unchanged.
    /// </summary>
    internal static Gdiplus.Status DrawPathChecked(Gdiplus.Graphics* b, Gdiplus.Pen* pen, Gdiplus.GraphicsPath* path)
    {
        Gdiplus.GpPath* path2 = (path != null) ? (Gdiplus.GpPath*)(*(int*)path) : null;
        Gdiplus.GpPen* pen2 = (pen != null) ? (Gdiplus.GpPen*)(*(int*)pen) : null;
        Gdiplus.Status result;
        if ((result = GdipDrawPath(*(int*)b, pen2, path2)) != 0)
        {
            *(int*)((nint)b + 4) = (int)result;
        }
        else
        {
            result = (Gdiplus.Status)0;
        }

        return result;
    }

    internal static Gdiplus.Status AddPathLineChecked(Gdiplus.GraphicsPath* b, int x1, int y1, int x2, int y2)
    {
        Gdiplus.Status result;
        if ((result = GdipAddPathLineI(*(int*)b, x1, y1, x2, y2)) != 0)
        {
            *(int*)((nint)b + 4) = (int)result;
        }
        else
        {
            result = (Gdiplus.Status)0;
        }

        return result;
    }

    internal static Gdiplus.Status DrawLineChecked(Gdiplus.Graphics* b, Gdiplus.Pen* pen, int x1, int y1, int x2, int y2)
    {
        Gdiplus.Status result;
        if ((result = GdipDrawLineI(*(int*)b, *(int*)pen, x1, y1, x2, y2)) != 0)
        {
            *(int*)((nint)b + 4) = (int)result;
        }
        else
        {
            result = (Gdiplus.Status)0;
        }

        return result;
    }

    internal static void DeletePathHandle(Gdiplus.GraphicsPath* b)
    {
        GdipDeletePath(*(int*)b);
    }

    /// <summary>
    /// The handle slot is zeroed before the call, so a failed creation leaves a zero handle. The
    /// creation status is always written to offset 4, which clears any older error.
    /// </summary>
    internal static Gdiplus.GraphicsPath* CreatePathHandle(Gdiplus.GraphicsPath* b, Gdiplus.FillMode fillMode)
    {
        *(int*)b = 0;
        *(int*)((nint)b + 4) = (int)GdipCreatePath(fillMode, (Gdiplus.GpPath**)b);
        return b;
    }

    internal static void DeletePenHandle(Gdiplus.Pen* b)
    {
        GdipDeletePen(*(int*)b);
    }

    /// <summary>
    /// Reorders a 0x00BBGGRR value into opaque ARGB. For example, rgb 0x00332211 puts 0x11 into the
    /// red byte, keeps 0x22 as green and moves 0x33 to blue, giving 0xFF112233. Any high byte in
    /// the input is dropped.
    /// </summary>
    internal static void SetColorFromRgb(Gdiplus.Color* b, uint rgb)
    {
        *(int*)b = (int)(0xFF000000u | ((uint)(byte)rgb << 16) | ((uint)(byte)(rgb >> 8) << 8) | (byte)(rgb >> 16));
    }

    internal static void RegisterSelectionMessage()
    {
        // RegisterWindowMessageW returns the same id for the same name across the session, so
        // every caller that registers this name can match the stored id.
        SelectionMessageId = RegisterWindowMessageW(SelectionMessageName);
    }

    /// <summary>
    /// Ids 8 to 12 map to fixed handler slots by subtracting 8: 8 goes to offset 40, 9 to 24, 10 to
    /// 28, 11 to 32 and 12 to 44. Any other id, such as 5 (which gives -3), returns null, so
    /// callers must check the result.
    /// </summary>
    internal static SLocationHandler* GetLocationHandler(BTLocationManager* b, int settingId)
    {
        return (settingId - 8) switch
        {
            0 => (SLocationHandler*)((nint)b + 40), 
            1 => (SLocationHandler*)((nint)b + 24), 
            2 => (SLocationHandler*)((nint)b + 28), 
            3 => (SLocationHandler*)((nint)b + 32), 
            4 => (SLocationHandler*)((nint)b + 44), 
            _ => null, 
        };
    }

    internal static void OnSettingChanged(BTLocationManager* b, int settingId)
    {
        // Only setting 7 has an effect here. All other ids are ignored.
        if (settingId == 7)
        {
            ReloadPrintingFeatures();
        }
    }

    internal static void RegisterLocationMessage()
    {
        LocationMessageId = RegisterWindowMessageW(LocationMessageName);
    }

    internal static char* GetTextBuffer(BTDevExpressRichEdit* b)
    {
        return CBTDevExpressRichEdit_GetTextBuffer(b);
    }

    internal static void DetachWindow(Microsoft.VisualC.MFC.RichEditDialogWindow* b)
    {
        CWnd_Detach((CWnd*)b);
    }

    internal static BTRichTextDialog.SizeAndScaleOption GetSizeAndScaleOption(BTRichTextDialog* b)
    {
        // The option is stored as an int at offset 28 and cast straight to the enum without a
        // range check.
        return (BTRichTextDialog.SizeAndScaleOption)(*(int*)((nint)b + 28));
    }

    internal static void ApplyRecordToFormat(int newRecord)
    {
        FormatDoc* formatDoc;
        // Records must be positive, and a current format document must exist. Otherwise nothing
        // happens.
        if (newRecord > 0 && (formatDoc = GetCurrentFormatDoc(false)) != null)
        {
            SFormatDocSupport_SetCurrentRecord(formatDoc, newRecord, 0);
        }
    }

    /// <summary>
    /// The fields at offsets 4 and 8 are always cleared, even when the early return is taken below.
    /// </summary>
    internal static void ResetViewState(RichTextDotNetView* b)
    {
        *(int*)((nint)b + 4) = 0;
        *(int*)((nint)b + 8) = 0;
        // When all four of these state fields are already zero, no view is treated as loaded, so
        // removal and file cleanup are skipped. The field at 132 is not part of this test but is
        // cleared below.
        if (*(int*)((nint)b + 128) == 0 && *(int*)((nint)b + 136) == 0 && *(int*)((nint)b + 140) == 0 && *(int*)((nint)b + 144) == 0)
        {
            return;
        }

        *(int*)((nint)b + 128) = 0;
        *(int*)((nint)b + 132) = 0;
        *(int*)((nint)b + 136) = 0;
        *(int*)((nint)b + 140) = 0;
        *(int*)((nint)b + 144) = 0;
        // The string at the start of the object is the key under which the view was registered
        // with the managed view manager.
        BarTender.Managed.RichTextViewManager.RemoveView(new string(CString_GetString((ATL.StringSource*)b)));
        RichTextDotNetView* ptr = (RichTextDotNetView*)((nint)b + 112);
        // The string at offset 112 holds a file path. The file is deleted and the string emptied,
        // so a later reset or refresh does not try to delete it again.
        if (!CString_IsEmpty((ATL.StringSource*)ptr))
        {
            DeleteFileW(CString_GetString((ATL.StringSource*)ptr));
            CString_Empty((ATL.StringSource*)ptr);
        }

        // The string array at offset 84 is shrunk to zero elements.
        CStringArray_SetSize((CStringArray*)((nint)b + 84), 0, -1);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool RefreshViewState(RichTextDotNetView* b)
    {
        // flag reports whether the text file path was refreshed, and num is the latest data-source
        // stamp. Both are read before anything is cleared.
        bool flag = RichTextDotNetView_RefreshTextFilePath(b);
        uint num = RichTextDotNetView_GetLastModifiedDataSource(b);
        // When the path did not change and the stamp equals the one saved at offset 144, nothing
        // is done and false tells the caller there was no change.
        if (!flag && (int)num == *(int*)((nint)b + 144))
        {
            return false;
        }

        if (!CString_IsEmpty((ATL.StringSource*)((nint)b + 112)))
        {
            DeleteFileW(CString_GetString((ATL.StringSource*)((nint)b + 112)));
            CString_Empty((ATL.StringSource*)((nint)b + 112));
        }

        *(sbyte*)((nint)b + 124) = 1;
        // The mode at offset 116 decides what happens next. Mode 0 goes on to rebuild. Modes 1 and
        // 2 return flag without rebuilding or saving the new stamp. Any other value, for example
        // 5, is reset to 0 and then rebuilds.
        switch (*(int*)((nint)b + 116))
        {
        default:
            *(int*)((nint)b + 116) = 0;
            break;
        case 0:
            break;
        case 1:
        case 2:
            return flag;
        }

        // The stamp is saved only after the view data is rebuilt, so the next refresh compares
        // against the state that was actually shown.
        RichTextDotNetView_UpdateViewData(b);
        *(int*)((nint)b + 144) = (int)num;
        return true;
    }

    /// <summary>
    /// The hosted control is found through the control site at offset 80. When it is absent, no
    /// events are attached.
    /// </summary>
    internal static void HookNavigationStripEvents(BTWinFormsDataNavigator* b)
    {
        Microsoft.VisualC.MFC.CWinFormsControlSite* controlSite = (Microsoft.VisualC.MFC.CWinFormsControlSite*)(*(int*)((nint)b + 80));
        BarTender.Managed.DataNavigationStrip dataNavigationStrip = null;
        if (controlSite != null)
        {
            dataNavigationStrip = (BarTender.Managed.DataNavigationStrip)GetHostedControl(controlSite);
        }

        if (dataNavigationStrip != null)
        {
            BTWinFormsDataNavigator* native = (BTWinFormsDataNavigator*)((nint)b + 84);
            // Both events go to one proxy, created on first use from the factory at offset 84.
            // Calling this method again adds the same handlers a second time, so each event would
            // then invoke them twice.
            dataNavigationStrip.RecordChanged += new BarTender.Managed.DataNavigationStrip.RecordChangedEvent(GetDelegateProxy((msclr.delegate_map.@internal.NavigatorProxyFactory*)native, b).DataNavigationStrip_RecordChanged);
            dataNavigationStrip.ConnectedChanged += new BarTender.Managed.DataNavigationStrip.ConnectedChangedEvent(GetDelegateProxy((msclr.delegate_map.@internal.NavigatorProxyFactory*)native, b).DataNavigationStrip_ConnectedChanged);
        }
    }

    /// <summary>
    /// Keyboard handling runs before the base control site sees the message. Message 256 is a
    /// key-down and 257 a key-up in Win32. The byte at offset 108 records whether Shift (key 16) is
    /// held.
    /// </summary>
    internal static int PreTranslateNavigatorMessage(BTWinFormsDataNavigator* b, tagMSG* pMsg)
    {
        switch (*(int*)((nint)pMsg + 4))
        {
        case 256:
        {
            switch ((uint)(*(int*)((nint)pMsg + 8)))
            {
            // Tab moves focus among the strip's child controls. It goes forward when Shift is up
            // and backward when it is down, wrapping at the ends. Returning 1 marks the message as
            // handled, so it is not passed on.
            case 9u:
            {
                Microsoft.VisualC.MFC.CWinFormsControlSite* controlSite2 = (Microsoft.VisualC.MFC.CWinFormsControlSite*)(*(int*)((nint)b + 80));
                System.Windows.Forms.Control control2 = null;
                if (controlSite2 != null)
                {
                    control2 = (System.Windows.Forms.Control)GetHostedControl(controlSite2);
                }

                bool num = *(byte*)((nint)b + 108) == 0;
                control2.SelectNextControl(((System.Windows.Forms.ContainerControl)control2).ActiveControl, num, tabStopOnly: true, nested: true, wrap: true);
                return 1;
            }
            // Enter is handed to the strip as a simulated Enter key and is also consumed.
            case 13u:
            {
                Microsoft.VisualC.MFC.CWinFormsControlSite* controlSite = (Microsoft.VisualC.MFC.CWinFormsControlSite*)(*(int*)((nint)b + 80));
                System.Windows.Forms.Control control = null;
                if (controlSite != null)
                {
                    control = (System.Windows.Forms.Control)GetHostedControl(controlSite);
                }

                ((BarTender.Managed.DataNavigationStrip)control).SimulateEnterKey();
                return 1;
            }
            default:
                if ((uint)(*(int*)((nint)pMsg + 8)) == 16)
                {
                    *(sbyte*)((nint)b + 108) = 1;
                }

                break;
            }
            break;
        }
        // Releasing Shift clears the flag, so the next Tab moves forward again.
        case 257:
            if (*(int*)((nint)pMsg + 8) == 16)
            {
                *(sbyte*)((nint)b + 108) = 0;
            }

            break;
        }

        // Every message not consumed above, including Shift presses, reaches the base
        // PreTranslateMessage, whose result is returned.
        return CWinFormsControlSite_PreTranslateMessage((CWnd*)b, pMsg);
    }

    internal static void DetachNavigatorWindow(Microsoft.VisualC.MFC.NavigatorWindow* b)
    {
        CWnd_Detach((CWnd*)b);
    }

    /// <summary>
    /// Allocates 112 bytes and constructs a navigator in them. flag is set only after construction
    /// returns, so if the constructor throws, the finally block frees the raw memory. The new
    /// pointer, or null when allocation failed, is written into the first field of b, and b is
    /// returned.
    /// </summary>
    internal static BTDataNavigator* CreateNavigator(BTDataNavigator* b)
    {
        BTWinFormsDataNavigator* ptr = (BTWinFormsDataNavigator*)OperatorNew(112u);
        bool flag = false;
        BTWinFormsDataNavigator* result;
        try
        {
            if (ptr != null)
            {
                result = BTWinFormsDataNavigator_Construct(ptr);
                flag = true;
            }
            else
            {
                result = null;
                flag = true;
            }
        }
        finally
        {
            if (!flag)
            {
                DeleteRawPointer(ptr);
            }
        }

        *(int*)b = (int)result;
        return b;
    }

    internal static int GetNavigationStripWidth()
    {
        return BarTender.Managed.DataNavigationStrip.RequiredWidth;
    }

    /// <summary>
    /// The GCHandle at offset 4 caches a single proxy. The first call creates it bound to
    /// pNativeTarget. Later calls return that cached proxy whatever target they pass.
    /// </summary>
    internal static BTWinFormsDataNavigator.delegate_proxy_type GetDelegateProxy(msclr.delegate_map.@internal.NavigatorProxyFactory* b, BTWinFormsDataNavigator* pNativeTarget)
    {
        IntPtr intPtr = new IntPtr(*(int*)((nint)b + 4));
        GCHandle gCHandle = (GCHandle)intPtr;
        if (gCHandle.Target == null)
        {
            BTWinFormsDataNavigator.delegate_proxy_type delegate_proxy_type = new BTWinFormsDataNavigator.delegate_proxy_type(pNativeTarget);
            intPtr = new IntPtr(*(int*)((nint)b + 4));
            GCHandle gCHandle2 = (GCHandle)intPtr;
            gCHandle2.Target = delegate_proxy_type;
        }

        IntPtr intPtr2 = new IntPtr(*(int*)((nint)b + 4));
        GCHandle gCHandle3 = (GCHandle)intPtr2;
        return (BTWinFormsDataNavigator.delegate_proxy_type)gCHandle3.Target;
    }

    /// <summary>
    /// Frees the handle in the first field and zeroes the slot. Converting a zero IntPtr to a
    /// GCHandle throws, so a second call on the same holder fails instead of freeing a stale
    /// handle.
    /// </summary>
    [DebuggerStepThrough]
    internal static void FreeGcHandle(GcHandleHolder* b)
    {
        IntPtr intPtr = new IntPtr(*(int*)b);
        GCHandle gCHandle = (GCHandle)intPtr;
        gCHandle.Free();
        *(int*)b = 0;
    }

    [DebuggerStepThrough]
    internal static void FreeSecondaryGcHandle(SecondaryGcHandleHolder* b)
    {
        IntPtr intPtr = new IntPtr(*(int*)b);
        GCHandle gCHandle = (GCHandle)intPtr;
        gCHandle.Free();
        *(int*)b = 0;
    }

    /// <summary>
    /// True only when the repository support classifies the path as a directory.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsDirectoryPath(char* path)
    {
        return SRepositorySupport_FilePathType(path) == SRepositorySupport.PathType.PathTypeDirectory;
    }

    /// <summary>
    /// getPublished is set to true before anything else. It keeps that value when no client support
    /// exists or no newer revision is found, and is overwritten only when a newer revision is
    /// reported.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool HasNewerRevision(char* path, bool* getPublished)
    {
        *(sbyte*)getPublished = 1;
        Seagull.Librarian.UnmanagedClientSupport unmanagedClientSupport = GetClientSupport();
        if (unmanagedClientSupport == null)
        {
            return false;
        }

        bool flag = false;
        bool foundPublished = false;
        if (((Seagull.Librarian.RepositoryClientSupport)unmanagedClientSupport).HasNewerRevision(new string(path), out foundPublished))
        {
            flag = true;
            *getPublished = foundPublished;
        }

        return flag;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool DraftExistsForPath(char* path)
    {
        Seagull.Librarian.UnmanagedClientSupport unmanagedClientSupport = GetClientSupport();
        if (unmanagedClientSupport != null)
        {
            return ((Seagull.Librarian.RepositoryClientSupport)unmanagedClientSupport).DraftExists(new string(path));
        }

        return false;
    }

    /// <summary>
    /// When GetClientSupport returns null, nothing is disposed.
    /// </summary>
    internal static void ReleaseClientSupport()
    {
        Seagull.Librarian.UnmanagedClientSupport unmanagedClientSupport = GetClientSupport();
        ((IDisposable)unmanagedClientSupport)?.Dispose();
    }

    /// <summary>
    /// The title is copied into the string at offset 4 and the subtitle into the one at offset 8.
    /// </summary>
    internal static void SetAboutTitle(SAboutDialog* b, char* sTitle)
    {
        CString_Assign((ATL.NativeValue*)((nint)b + 4), sTitle);
    }

    internal static void SetAboutSubTitle(SAboutDialog* b, char* sSubTitle)
    {
        CString_Assign((ATL.NativeValue*)((nint)b + 8), sSubTitle);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool AreLabelFormatsEncrypted()
    {
        return SSecurityManagerWrapper.EncryptLabelFormats();
    }

    /// <summary>
    /// A null collection and an empty one both count as having no keys.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool HasFormatEncryptionKeys()
    {
        ReadOnlyCollection<EncryptionKey> readOnlyCollection = SSecurityManagerWrapper.FormatEncryptionKeys();
        if (readOnlyCollection == null)
        {
            return false;
        }

        return readOnlyCollection.Count != 0;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsLoginOverrideAllowed()
    {
        return SSecurityManagerWrapper.AllowLoginOverride();
    }

    /// <summary>
    /// The security manager is set up first, so this can be called before any other security query.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool HasPermission(SSecurityCenterSupport.SecurityPermission permission, [MarshalAs(UnmanagedType.U1)] bool bIgnoreLoginOverride)
    {
        EnsureSecurityManager();
        return SSecurityManagerWrapper.HasPotentialPermission(permission, bIgnoreLoginOverride);
    }

    internal static void RefreshEditionInfo()
    {
        SSecurityManagerWrapper.RefreshEditionInformation();
    }

    internal static void CleanupSecurityManager()
    {
        SSecurityManagerWrapper.Cleanup();
    }

    /// <summary>
    /// The key buffer is owned by the object at offset 8. Each call frees the previous buffer
    /// first, so a pointer returned earlier becomes invalid. The algorithm defaults to 0 and the
    /// result to 0 when encryption is off or no key exists. With a 16-byte key and a non-null
    /// ppKeyBytes, 16 bytes are allocated and copied, and 16 is returned. When ppKeyBytes is null,
    /// only the algorithm is reported and 0 is returned.
    /// </summary>
    internal static int GetEncryptionKeyData(SSecurityCenterSupport* b, SSecurityCenterSupport.EncryptionAlgorithm* nAlgorithm, byte** ppKeyBytes)
    {
        uint ptr = (uint)(*(int*)((nint)b + 8));
        if (ptr != 0)
        {
            FreeNative(ptr);
            *(int*)((nint)b + 8) = 0;
        }

        *(int*)nAlgorithm = 0;
        if (!SSecurityManagerWrapper.EncryptLabelFormats())
        {
            return 0;
        }

        EncryptionKey encryptionKey = SSecurityManagerWrapper.EncryptionKey();
        if (encryptionKey == null)
        {
            return 0;
        }

        *(int*)nAlgorithm = (int)encryptionKey.Algorithm;
        if (ppKeyBytes != null)
        {
            byte[] key = encryptionKey.Key;
            int num = key.Length;
            // An empty key allocates nothing and leaves *ppKeyBytes untouched, and 0 is still
            // returned.
            if (num != 0)
            {
                void* ptr2 = AllocateNative((uint)num);
                *(int*)((nint)b + 8) = (int)ptr2;
                Marshal.Copy(key, 0, (nint)ptr2, key.Length);
                *(int*)ppKeyBytes = *(int*)((nint)b + 8);
            }

            return key.Length;
        }

        return 0;
    }

    /// <summary>
    /// Appends each string from the dialog's array to the end of list, in order. The count is read
    /// at offset 44, the element data at offset 40 with a 4-byte stride, and each insert position
    /// is list's current size at offset 8.
    /// </summary>
    internal static void CopyFileList(SRepositoryFileDialog* b, CStringArray* list)
    {
        for (int i = 0; i < *(int*)((nint)b + 44); i++)
        {
            if ((uint)i >= (uint)(*(int*)((nint)b + 36 + 8)))
            {
                AfxThrowInvalidArgException();
            }

            CStringArray_InsertAt(list, *(int*)((nint)list + 8), i * 4 + *(int*)((nint)b + 36 + 4));
        }
    }

    /// <summary>
    /// This writes the same string as SetTitle at offset 80, so whichever of the two runs last sets
    /// the title.
    /// </summary>
    internal static void SetTitleResource(SRepositoryFileDialog* b, int nResourceId)
    {
        CString_LoadString((ATL.NativeValue*)((nint)b + 80), (uint)nResourceId);
    }

    /// <summary>
    /// An empty filter list is ignored. A non-empty one replaces the stored filter and clears the
    /// byte flag at offset 120.
    /// </summary>
    internal static void SetFilterList(SRepositoryFileDialog* b, ATL.NativeValue* sFilterList)
    {
        if (!CString_IsEmpty((ATL.StringSource*)sFilterList))
        {
            CString_Assign((ATL.NativeValue*)((nint)b + 56), sFilterList);
            *(sbyte*)((nint)b + 120) = 0;
        }
    }

    internal static void SetTitle(SRepositoryFileDialog* b, char* sTitle)
    {
        CString_Assign((ATL.NativeValue*)((nint)b + 80), sTitle);
    }

    internal static void SetDefaultExtension(SRepositoryFileDialog* b, char* sExtension)
    {
        CString_Assign((ATL.NativeValue*)((nint)b + 84), sExtension);
    }

    internal static void SetFileName(SRepositoryFileDialog* b, char* sFileName)
    {
        CString_Assign((ATL.NativeValue*)((nint)b + 32), sFileName);
    }

    internal static void SetInitialDirectory(SRepositoryFileDialog* b, char* sInitialDir)
    {
        CString_Assign((ATL.NativeValue*)((nint)b + 88), sInitialDir);
    }

    /// <summary>
    /// The option setters each write one byte: multiselect at 92, show at 93, read-only check at
    /// 95, hide read-only at 96, overwrite prompt at 97 and show places at 99.
    /// </summary>
    internal static void SetMultiselect(SRepositoryFileDialog* b, [MarshalAs(UnmanagedType.U1)] bool bMultiselect)
    {
        *(bool*)((nint)b + 92) = bMultiselect;
    }

    internal static void SetShowOption(SRepositoryFileDialog* b, [MarshalAs(UnmanagedType.U1)] bool bShow)
    {
        *(bool*)((nint)b + 93) = bShow;
    }

    internal static void SetReadOnlyCheck(SRepositoryFileDialog* b, [MarshalAs(UnmanagedType.U1)] bool bCheck)
    {
        *(bool*)((nint)b + 95) = bCheck;
    }

    internal static void SetHideReadOnly(SRepositoryFileDialog* b, [MarshalAs(UnmanagedType.U1)] bool bCheck)
    {
        *(bool*)((nint)b + 96) = bCheck;
    }

    internal static void SetOverwritePrompt(SRepositoryFileDialog* b, [MarshalAs(UnmanagedType.U1)] bool bOverwrite)
    {
        *(bool*)((nint)b + 97) = bOverwrite;
    }

    internal static void SetShowPlaces(SRepositoryFileDialog* b, [MarshalAs(UnmanagedType.U1)] bool bShow)
    {
        *(bool*)((nint)b + 99) = bShow;
    }

    internal static void SetFilterIndex(SRepositoryFileDialog* b, int nIndex)
    {
        *(int*)((nint)b + 100) = nIndex;
    }

    internal static void SetViewType(SRepositoryFileDialog* b, SRepositoryFileDialog.ViewType fileView)
    {
        *(int*)((nint)b + 104) = (int)fileView;
    }

    internal static void SetRegistryKey(SRepositoryFileDialog* b, char* sKey)
    {
        CString_Assign((ATL.NativeValue*)((nint)b + 112), sKey);
    }

    internal static void SetRegistrySection(SRepositoryFileDialog* b, char* sKey)
    {
        CString_Assign((ATL.NativeValue*)((nint)b + 116), sKey);
    }

    internal static char* GetFileName(SRepositoryFileDialog* b)
    {
        return CString_GetString((ATL.StringSource*)((nint)b + 32));
    }

    internal static int GetFilterIndex(SRepositoryFileDialog* b)
    {
        return *(int*)((nint)b + 100);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsMultiselect(SRepositoryFileDialog* b)
    {
        return *(byte*)((nint)b + 121) != 0;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsPreviewEnabled(SRepositoryFileDialog* b)
    {
        return *(byte*)((nint)b + 122) != 0;
    }

    /// <summary>
    /// Only the handle value is stored at offset 124.
    /// </summary>
    internal static void SetIcon(SRepositoryFileDialog* b, HICON__* hIcon)
    {
        *(int*)((nint)b + 124) = (int)hIcon;
    }

    internal static void SetMessageText(SRepositoryFileDialog* b, char* sText)
    {
        CString_Assign((ATL.NativeValue*)((nint)b + 128), sText);
    }

    internal static void SetFilePath(SRepositoryFileDialog* b, char* sPath)
    {
        CString_Assign((ATL.NativeValue*)((nint)b + 132), sPath);
    }

    /// <summary>
    /// The splash setters and ShowSplash do nothing when no splash instance exists.
    /// </summary>
    internal static void SetSplashTitle(SSplash* b, char* sTitle)
    {
        Splash instance = Seagull.Framework.About.Splash.Instance;
        if (instance != null)
        {
            ((AboutBase)instance).Title = new string(sTitle);
        }
    }

    internal static void SetSplashSubTitle(SSplash* b, char* sSubTitle)
    {
        Splash instance = Seagull.Framework.About.Splash.Instance;
        if (instance != null)
        {
            ((AboutBase)instance).SubTitle = new string(sSubTitle);
        }
    }

    /// <summary>
    /// Before it is shown, the splash is set to close when it is deactivated, centred on screen and
    /// filled with its data.
    /// </summary>
    internal static void ShowSplash(SSplash* b)
    {
        Splash instance = Seagull.Framework.About.Splash.Instance;
        if (instance != null)
        {
            instance.CloseOnDeactivate = true;
            ((AboutBase)instance).CenterOnScreen();
            instance.CollectData();
            ((AboutBase)instance).Show();
        }
    }

    internal static void DisposeSymbolDialog(SSymbolDialog* b)
    {
    }

    /// <summary>
    /// EnsureSymbolForm runs first, so the GCHandle at offset 12 refers to a form. The owner window
    /// pointer at offset 28 supplies its window handle at offset 32 as the parent. When there is no
    /// owner, the form is shown with a zero parent.
    /// </summary>
    internal static void ShowSymbolForm(SSymbolDialog* b)
    {
        EnsureSymbolForm(b);
        CWnd* owner = (CWnd*)(*(int*)((nint)b + 28));
        HWND__* hWnd = (owner != null) ? (HWND__*)(*(int*)((nint)owner + 32)) : null;
        IntPtr hWndParent = (IntPtr)(void*)hWnd;
        IntPtr intPtr = new IntPtr(*(int*)((nint)b + 12));
        GCHandle gCHandle = (GCHandle)intPtr;
        ((SymbolForm)gCHandle.Target).Show(hWndParent);
    }

    /// <summary>
    /// Shown modally. Only DialogResult.OK gives true.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool ShowSymbolDialog(SSymbolDialog* b)
    {
        EnsureSymbolForm(b);
        IntPtr intPtr = new IntPtr(*(int*)((nint)b + 12));
        GCHandle gCHandle = (GCHandle)intPtr;
        return ((Form)gCHandle.Target).ShowDialog() == DialogResult.OK;
    }

    /// <summary>
    /// This and the Visible and IsDisposed queries below do not call EnsureSymbolForm, so they rely
    /// on the form already created through a Show call.
    /// </summary>
    internal static void CloseSymbolForm(SSymbolDialog* b)
    {
        IntPtr intPtr = new IntPtr(*(int*)((nint)b + 12));
        GCHandle gCHandle = (GCHandle)intPtr;
        ((SymbolForm)gCHandle.Target).InvokeClose();
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsSymbolFormVisible(SSymbolDialog* b)
    {
        IntPtr intPtr = new IntPtr(*(int*)((nint)b + 12));
        GCHandle gCHandle = (GCHandle)intPtr;
        return ((SymbolForm)gCHandle.Target).Visible;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsSymbolControlDisposed(SSymbolDialog* b)
    {
        IntPtr intPtr = new IntPtr(*(int*)((nint)b + 12));
        GCHandle gCHandle = (GCHandle)intPtr;
        return ((Control)gCHandle.Target).IsDisposed;
    }

    /// <summary>
    /// Same lazy caching as the navigator proxy: the first call binds the proxy to pNativeTarget,
    /// and later calls return it unchanged.
    /// </summary>
    internal static SSymbolDialog.delegate_proxy_type GetSymbolDelegateProxy(msclr.delegate_map.@internal.SymbolProxyFactory* b, SSymbolDialog* pNativeTarget)
    {
        IntPtr intPtr = new IntPtr(*(int*)((nint)b + 4));
        GCHandle gCHandle = (GCHandle)intPtr;
        if (gCHandle.Target == null)
        {
            SSymbolDialog.delegate_proxy_type delegate_proxy_type = new SSymbolDialog.delegate_proxy_type(pNativeTarget);
            intPtr = new IntPtr(*(int*)((nint)b + 4));
            GCHandle gCHandle2 = (GCHandle)intPtr;
            gCHandle2.Target = delegate_proxy_type;
        }

        IntPtr intPtr2 = new IntPtr(*(int*)((nint)b + 4));
        GCHandle gCHandle3 = (GCHandle)intPtr2;
        return (SSymbolDialog.delegate_proxy_type)gCHandle3.Target;
    }

    [DebuggerStepThrough]
    internal static void FreeSymbolHandle(SymbolHandleHolder* b)
    {
        IntPtr intPtr = new IntPtr(*(int*)b);
        GCHandle gCHandle = (GCHandle)intPtr;
        gCHandle.Free();
        *(int*)b = 0;
    }

    [DebuggerStepThrough]
    internal static void FreeLocationHandle(LocationHandleHolder* b)
    {
        IntPtr intPtr = new IntPtr(*(int*)b);
        GCHandle gCHandle = (GCHandle)intPtr;
        gCHandle.Free();
        *(int*)b = 0;
    }

    internal static void NoOpLocationChange(SLocationManager* b, int settingId)
    {
    }

    /// <summary>
    /// The location manager's GCHandle at offset 12 is filled on demand. When creation still leaves
    /// it empty, every location is reported as default.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsDefaultLocation(SLocationManager* b, char* applicationName, char* locationName)
    {
        IntPtr intPtr = new IntPtr(*(int*)((nint)b + 12));
        GCHandle gCHandle = (GCHandle)intPtr;
        if (((System.Runtime.InteropServices.GCHandle)gCHandle).Target == null)
        {
            CreateLocationManager(b);
        }

        IntPtr intPtr2 = new IntPtr(*(int*)((nint)b + 12));
        GCHandle gCHandle2 = (GCHandle)intPtr2;
        Seagull.Librarian.LocationSetup.LocationManager locationManager = (Seagull.Librarian.LocationSetup.LocationManager)gCHandle2.Target;
        if (locationManager == null)
        {
            return true;
        }

        return locationManager.IsDefault(new string(applicationName), new string(locationName));
    }

    /// <summary>
    /// When no location manager can be created, the reset is skipped silently.
    /// </summary>
    internal static void ResetLocationToDefault(SLocationManager* b, char* applicationName, char* locationName)
    {
        IntPtr intPtr = new IntPtr(*(int*)((nint)b + 12));
        GCHandle gCHandle = (GCHandle)intPtr;
        if (gCHandle.Target == null)
        {
            CreateLocationManager(b);
        }

        IntPtr intPtr2 = new IntPtr(*(int*)((nint)b + 12));
        GCHandle gCHandle2 = (GCHandle)intPtr2;
        Seagull.Librarian.LocationSetup.LocationManager locationManager = (Seagull.Librarian.LocationSetup.LocationManager)gCHandle2.Target;
        if (locationManager != null)
        {
            locationManager.ResetToDefault(new string(applicationName), new string(locationName));
        }
    }

    /// <summary>
    /// The setup object lives behind the GCHandle at offset 16 and is created on first use. When it
    /// is still missing, false is returned without showing anything. Otherwise the result of Show
    /// with the given parent is returned.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool ShowLocationSetup(SLocationManager* b, HWND__* parent)
    {
        IntPtr intPtr = new IntPtr(*(int*)((nint)b + 16));
        GCHandle gCHandle = (GCHandle)intPtr;
        if (((System.Runtime.InteropServices.GCHandle)gCHandle).Target == null)
        {
            CreateLocationSetup(b);
        }

        IntPtr intPtr2 = new IntPtr(*(int*)((nint)b + 16));
        GCHandle gCHandle2 = (GCHandle)intPtr2;
        Seagull.Librarian.LocationSetup.LocationSetup locationSetup = (Seagull.Librarian.LocationSetup.LocationSetup)((System.Runtime.InteropServices.GCHandle)gCHandle2).Target;
        if (locationSetup == null)
        {
            return false;
        }

        IntPtr parent2 = (IntPtr)(void*)parent;
        return locationSetup.Show(parent2);
    }
}
