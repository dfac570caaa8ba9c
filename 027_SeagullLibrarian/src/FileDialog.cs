using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.Runtime.InteropServices;
using Seagull.Framework.Utility;
using Seagull.Librarian.Properties;
using Seagull.Librarian.LocationSetup;
using Microsoft.Win32;
using Seagull.Librarian.Core;
using System.Threading;

namespace Seagull.Librarian
{
    /// <summary>
    /// Facade over two dialog implementations: FileDialogForm and the system Open/Save dialog.
    /// Settings are kept in fields so they survive between calls and can be saved to the registry
    /// under a purpose key.
    /// </summary>
    public class FileDialog
    {
        private const string RegKeyFileDialog = "UserRoot:File Dialog";

        string _title;
        string _filter;
        /// <summary>
        /// Fields start as empty strings rather than null, so the registry loaders and the
        /// IsNullOrEmpty checks treat "not set" the same way.
        /// </summary>
        string _initialDirectory = string.Empty;
        string _acceptButtonText = string.Empty;
        string _cancelButtonText = string.Empty;
        string _fileName;
        string[] _fileNames;
        string _selectedDirectory = string.Empty;
        int _filterIndex;
        string _defaultExt;
        bool _showPreview;
        bool _showDetails;
        bool _multiselect;
        bool _checkFileExist;
        bool _checkPathExist;
        bool _overwritePrompt;
        bool _createPrompt;
        bool _showVault;
        ViewType _fileView;
        bool _selectOnlyDirectories;
        bool _showBasicView = true;
        VaultOverwritePrompt.VaultDialogResults _vaultOverwriteResult;
        /// <summary>vault root name</summary>
        internal static readonly string VaultRootName = Identity.Product.Name + " (" + Constants.VaultPrefix + ")";
        ShortcutFolderButton _docButton;
        bool _filterUpdatesExtension;
        string[] _recentDocuments = new string[] { };
        DialogResult _results;
        bool _saveMode;
        /// <summary>
        /// Zero size fails the minimum-size check in ShowFileDialog, so the form keeps its own
        /// default size.
        /// </summary>
        Size _size = new Size(0, 0);
        /// <summary>
        /// (-1, -1) makes the bounds rectangle fall outside the primary screen, which leads to
        /// centering on the parent.
        /// </summary>
        Point _location = new Point(-1, -1);
        IWin32Window _parent;

        private static readonly string[] _dependencies = new string[] { "drprov.dll", "ntlanman.dll", "davclnt.dll", "WpdShext.dll", "PortableDeviceApi.dll", "wintrust.dll", "audiodev.dll", "browseui.dll" };
        /// <summary>
        /// One handle slot per entry in _dependencies, at the same index. Access is guarded by
        /// locking this array.
        /// </summary>
        private static IntPtr[] _libraries = new IntPtr[_dependencies.Length];

        /// <summary>
        /// Type of file view.
        /// </summary>
        public enum ViewType
        {
            Icons = 0,
            List = 1,
            Detail = 2,
            Thumbnail = 3,
        }

        #region Win API Calls

        [Flags]
        private enum SendMessageTimeoutFlags : uint
        {
            /// <summary>NORMAL: The calling thread is not prevented from processing other requests while waiting for the function to return.</summary>
            SMTO_NORMAL                 = 0x0,
            /// <summary>BLOCK: Prevents the calling thread from processing any other requests until the function returns.</summary> 
            SMTO_BLOCK                  = 0x1,
            /// <summary>ABORTIFHUNG: The function returns without waiting for the time-out period to elapse if the receiving thread appears to not respond or "hangs".</summary> 
            SMTO_ABORTIFHUNG            = 0x2,
            /// <summary>NOTIMEOUTIFNOTHUNG: The function does not enforce the time-out period as long as the receiving thread is processing messages.</summary> 
            SMTO_NOTIMEOUTIFNOTHUNG     = 0x8,
        }

        [DllImport("user32.dll", SetLastError = true, CharSet = CharSet.Auto)]
        private static extern IntPtr SendMessageTimeout(IntPtr hWnd, uint Msg, UIntPtr wParam, IntPtr lParam, SendMessageTimeoutFlags fuFlags, uint uTimeout, out UIntPtr lpdwResult);

        [DllImport("user32.dll", EntryPoint = "GetClassLong")]
        static extern uint GetClassLongPtr32(IntPtr hWnd, int nIndex);

        [DllImport("user32.dll", EntryPoint = "GetClassLongPtr")]
        static extern IntPtr GetClassLongPtr64(IntPtr hWnd, int nIndex);

        [DllImport("user32.dll", ExactSpelling = true, CharSet = CharSet.Auto)]
        static extern IntPtr GetParent(IntPtr hWnd);

        [DllImport("kernel32.dll")]
        public static extern IntPtr LoadLibrary(string dllToLoad);

        [DllImport("kernel32.dll")]
        public static extern bool FreeLibrary(IntPtr hModule);
        #endregion

        /// <summary>
        /// Show the dialog window on the calling thread.
        /// </summary>
        /// <returns>Dialog results.</returns>
        public DialogResult Open()
        {
            _saveMode = false;
            _parent = null;
            StartFileDialogThread();
            return _results;
        }

        /// <summary>
        /// Show the dialog window on the calling thread.
        /// </summary>
        /// <returns>Dialog results.</returns>
        public DialogResult Save()
        {
            _saveMode = true;
            _parent = null;
            StartFileDialogThread();
            return _results;
        }

        /// <summary>
        /// Show the dialog window on the calling thread.
        /// </summary>
        /// <param name="parent">Parent window handle.</param>
        /// <returns>Dialog results.</returns>
        public DialogResult Open(IntPtr parent)
        {
            return Open(new WindowWrapper(parent));
        }

        /// <summary>
        /// Show the dialog window on the calling thread.
        /// </summary>
        /// <param name="parent">Parent window.</param>
        /// <returns>Dialog results.</returns>
        public DialogResult Open(IWin32Window parent)
        {
            _saveMode = false;
            _parent = parent;
            // The registry switch can send this call to the system dialog, which supports no
            // vault, preview, recent files or custom buttons.
            if (UsingCommonDialog())
            {
                ShowCommonDialog();
            }
            else
            {
                StartFileDialogThread();
            }

            return _results;
        }

        /// <summary>
        /// Show the dialog window on the calling thread.
        /// </summary>
        /// <param name="parent">Parent window handle.</param>
        /// <returns>Dialog results.</returns>
        public DialogResult Save(IntPtr parent)
        {
            return Save(new WindowWrapper(parent));
        }

        /// <summary>
        /// Show the dialog window on the calling thread.
        /// </summary>
        /// <param name="parent">Parent window.</param>
        /// <returns>Dialog results.</returns>
        public DialogResult Save(IWin32Window parent)
        {
            _saveMode = true;
            _parent = parent;
            if (UsingCommonDialog())
            {
                ShowCommonDialog();
            }
            else
            {
                StartFileDialogThread();
            }

            return _results;
        }

        /// <summary>
        /// Start the thread for showing the file dialog.
        /// </summary>
        void StartFileDialogThread()
        {
            // The custom form needs an STA thread. An STA caller shows it directly; any other
            // caller starts a dedicated STA thread.
            if (Thread.CurrentThread.GetApartmentState() == ApartmentState.STA)
                ShowFileDialog();
            else
            {
                Thread t = new Thread(ShowFileDialog);
                t.SetApartmentState(ApartmentState.STA);
                t.Start();
                // The caller keeps pumping messages while polling every 60 ms, so its own windows
                // still repaint. The loop runs until the worker has finished, so _results is set
                // before it is read.
                while (t.IsAlive)
                {
                    Thread.Sleep(60);
                    Application.DoEvents();
                }
            }
        }

        /// <summary>
        /// Load the dll dependencies required by the folder view. This performs
        /// these loads on a background thread. Invoke this method from a load method
        /// in your program so that the time spent loading the dlls does not block your
        /// starting the UI portion of your program.
        /// </summary>
        public static void LoadDependencies()
        {
            ThreadPool.QueueUserWorkItem(new WaitCallback(DoLoadDependencies));
        }

        private static void DoLoadDependencies(object state)
        {
            try
            {
                // The same lock is used by UnloadDependencies, so an unload cannot run while the
                // array is half filled.
                lock (_libraries)
                {
                    for (int i = 0; i < _dependencies.Length; i++)
                    {
                        string file = _dependencies[i];
                        // A failed load returns IntPtr.Zero, which UnloadDependencies skips.
                        _libraries[i] = LoadLibrary(file); // doing the actual load here for the side-effects
                    }
                }
            }
            catch { }
        }

        /// <summary>
        /// Unload the dll dependencies.
        /// </summary>
        public static void UnloadDependencies()
        {
            try
            {
                lock (_libraries)
                {
                    for (int i = 0; i < _libraries.Length; i++)
                    {
                        IntPtr hLib = _libraries[i];
                        // Zero entries were either never loaded or already freed, so calling this
                        // twice is harmless.
                        if (hLib != IntPtr.Zero)
                        {
                            FreeLibrary(hLib);
                            _libraries[i] = IntPtr.Zero;
                        }
                    }
                }
            }
            catch { }
        }

        /// <summary>
        /// Show the dialog window.
        /// </summary>
        void ShowFileDialog()
        {
            // The form is disposed at the end of this block. Every result is copied back into
            // fields first so the properties still work after the dialog closes.
            using (FileDialogForm form = new FileDialogForm())
            {
                form.Mode = _saveMode ? FileDialogForm.DialogType.SaveAs : FileDialogForm.DialogType.Open;

                // The list is cleared first so a reused form never carries recent entries over
                // from an earlier call.
                form.RecentDocuments.Clear();
                form.RecentDocuments.AddRange(_recentDocuments);
                form.ShowIcon = false;

                //Find the first window in the hierarchy with a valid icon.
                if (_parent != null)
                {
                    if (_parent is Form)
                    {
                        form.Icon = (_parent as Form).Icon;
                    }
                    else
                    {
                        try
                        {
                            // Walks up from the parent handle to the top-level window and stops at
                            // the first window that yields an icon.
                            for (IntPtr hwnd = _parent.Handle; hwnd != IntPtr.Zero; hwnd = GetParent(hwnd))
                            {
                                // Get small icon
                                uint iconSmall = 0;
                                UIntPtr resultSM = new UIntPtr(iconSmall);
                                // 0x7F is WM_GETICON with wParam 0, which asks for the small icon.
                                // ABORTIFHUNG plus the 1000 ms timeout keeps a hung parent from
                                // freezing the dialog.
                                SendMessageTimeout(hwnd, 0x7F, new UIntPtr(0), new IntPtr(0), SendMessageTimeoutFlags.SMTO_ABORTIFHUNG, 1000, out resultSM);
                                IntPtr hIcon = new IntPtr(resultSM.ToUInt32());    // hIconSm

                                if (hIcon == IntPtr.Zero)                           // Try the small class icon
                                {
                                    try
                                    {
                                        // -34 is GCLP_HICONSM. The 32-bit entry point is tried
                                        // first and the 64-bit one only if that call throws.
                                        hIcon = new IntPtr(GetClassLongPtr32(hwnd, -34));   // GCLP_HICONSM
                                    }
                                    catch
                                    {
                                        hIcon = new IntPtr(GetClassLongPtr64(hwnd, -34).ToInt32());
                                    }
                                }

                                if (hIcon == IntPtr.Zero)                           // Try the drag icon
                                {
                                    // 0x37 is WM_QUERYDRAGICON, the last fallback for an icon.
                                    SendMessageTimeout(hwnd, 0x37, new UIntPtr(0), new IntPtr(0), SendMessageTimeoutFlags.SMTO_ABORTIFHUNG, 1000, out resultSM);
                                    hIcon = new IntPtr(resultSM.ToUInt32());    // hIcon
                                }

                                if (hIcon != IntPtr.Zero)
                                {
                                    // The icon handle comes from another window; Icon.FromHandle
                                    // does not take ownership of it.
                                    form.Icon = Icon.FromHandle(hIcon);
                                    form.ShowIcon = true;
                                    break;
                                }
                            }
                        }
                        catch (Exception)
                        {
                        }
                    }
                }

                // Only values that were set are copied, so empty strings leave the form's own
                // defaults in place.
                if (! string.IsNullOrEmpty(_title))
                    form.Title = _title;

                if (! string.IsNullOrEmpty(_filter))
                    form.Filter = _filter;

                if (! string.IsNullOrEmpty(_defaultExt))
                    form.DefaultExt = _defaultExt;

                if (! string.IsNullOrEmpty(_fileName))
                    form.FileName = _fileName;

                if (_fileNames != null)
                    form.FileNames = _fileNames;

                if (!string.IsNullOrEmpty(_initialDirectory))
                    form.InitialDirectory = _initialDirectory;

                if (! string.IsNullOrEmpty(_acceptButtonText))
                    form.AcceptButtonText = _acceptButtonText;

                if (! string.IsNullOrEmpty(_cancelButtonText))
                    form.CancelButtonText = _cancelButtonText;

                if (_docButton != null)
                    form.SetCustomShortcutButton(ShortcutButton.Docs, _docButton);

                form.MultiSelect = _multiselect;
                form.CheckFileExists = _checkFileExist;
                form.CheckPathExists = _checkPathExist;
                form.ShowPreview = _showPreview;
                form.ShowDetails = _showDetails;
                form.ShowBasicView = _showBasicView;
                form.FilterIndex = _filterIndex;
                form.OverwritePrompt = _overwritePrompt;
                form.CreatePrompt = _createPrompt;
                form.ShowVault = _showVault;
                form.FileView = _fileView;
                form.SelectOnlyDirectories = _selectOnlyDirectories;
                form.FilterUpdatesExtension = _filterUpdatesExtension;
                // A saved size is used only if it meets the form's minimum. It is then clipped to
                // the primary screen, so a size saved on a larger monitor still fits.
                if (_size.Width >= form.MinimumSize.Width && _size.Height >= form.MinimumSize.Height)
                {
                    //the _size should not be larger than the screen
                    Size tmpSize = _size;
                    if (_size.Height > Screen.PrimaryScreen.Bounds.Height)
                        tmpSize.Height = Screen.PrimaryScreen.Bounds.Height;
                    if (_size.Width > Screen.PrimaryScreen.Bounds.Width)
                        tmpSize.Width = Screen.PrimaryScreen.Bounds.Width;

                    form.Size = tmpSize;
                }

                //check if the position is within the current screen
                Rectangle r = new Rectangle(_location, form.Size);
                if (Screen.PrimaryScreen.Bounds.Contains(r))
                {
                    form.StartPosition = FormStartPosition.Manual;
                    form.Location = _location;
                }
                else
                {
                    form.StartPosition = FormStartPosition.CenterParent;
                }

                _results = form.ShowDialog(_parent);

                // Layout and view state are read back even on Cancel, so SaveViewSettings records
                // what the user last saw.
                _fileName = form.FileName;
                _fileNames = form.FileNames;
                _selectedDirectory = form.SelectedDirectory;
                _filterIndex = form.FilterIndex;
                _fileView = form.FileView;
                _showBasicView = form.ShowBasicView;
                _showPreview = form.ShowPreview;
                _showDetails = form.ShowDetails;
                _location = form.Location;
                _size = form.Size;
                _recentDocuments = form.RecentDocuments.ToArray();
                _vaultOverwriteResult = form.VaultOverwriteResult;
            }
        }

        /// <summary>
        /// Show the platform common dialog window.
        /// </summary>
        void ShowCommonDialog()
        {
            using (System.Windows.Forms.FileDialog dlg = _saveMode ? (System.Windows.Forms.FileDialog) new SaveFileDialog() : new OpenFileDialog())
            {
                if (! string.IsNullOrEmpty(_title))
                    dlg.Title = _title;

                if (! string.IsNullOrEmpty(_filter))
                    dlg.Filter = _filter;

                if (!string.IsNullOrEmpty(_defaultExt))
                    dlg.DefaultExt = _defaultExt;

                // Only drive paths are passed to the system dialog. Other path types are dropped,
                // so the dialog opens at its own default location.
                if (!string.IsNullOrEmpty(_fileName) && (RepositoryClientSupport.GetPathType(_fileName) == RepositoryClientSupport.PathType.File))
                    dlg.FileName = _fileName;

                if (! string.IsNullOrEmpty(_initialDirectory) && (RepositoryClientSupport.GetPathType(_initialDirectory) == RepositoryClientSupport.PathType.File))
                    dlg.InitialDirectory = _initialDirectory;

                // The cast matches the type created above, which _saveMode decided.
                if (_saveMode)
                {
                    SaveFileDialog dlgSave = dlg as SaveFileDialog;
                    dlgSave.OverwritePrompt = _overwritePrompt;
                    dlgSave.CreatePrompt = _createPrompt;
                }
                else
                {
                    OpenFileDialog dlgOpen = dlg as OpenFileDialog;
                    dlgOpen.Multiselect = _multiselect;
                }

                dlg.CheckFileExists = _checkFileExist;
                dlg.CheckPathExists = _checkPathExist;
                dlg.FilterIndex = _filterIndex;         

                _results = dlg.ShowDialog(_parent);

                _fileName = dlg.FileName;
                _fileNames = dlg.FileNames;
                _filterIndex = dlg.FilterIndex;

                // The directory is taken from the single file name, or else from the first of
                // several names. If the user chose nothing, the previous value is kept.
                if (!string.IsNullOrEmpty(_fileName))
                    _selectedDirectory = System.IO.Path.GetDirectoryName(_fileName);
                else if (_fileNames != null && _fileNames.Length > 0)
                    _selectedDirectory = System.IO.Path.GetDirectoryName(_fileNames[0]);
            }
        }
        #region Properties

        /// <summary>
        /// Dialog caption.
        /// </summary>
        public string Title
        {
            get { return _title; }
            set { _title = value; }
        }

        /// <summary>
        /// File types with the extensions specified for the types.  Use the format
        /// [Display text]|[Extensions with delimiter].
        /// </summary>
        public string Filter
        {
            get { return _filter; }
            set { _filter = value; }
        }

        /// <summary>
        /// Index of currently selected file extension filter in the combo box.
        /// </summary>
        public int FilterIndex
        {
            get { return _filterIndex; }
            set { _filterIndex = value; }
        }

        /// <summary>
        /// Default extension to be appended to a file when one is not specified.
        /// </summary>
        public string DefaultExt
        {
            get { return _defaultExt; }
            set { _defaultExt = value; }
        }

        /// <summary>
        /// First directory to show when the dialog box displays on the screen.
        /// </summary>
        public string InitialDirectory
        {
            get { return _initialDirectory; }
            set { _initialDirectory = value; }
        }

        /// <summary>
        /// Shows the preview pane.
        /// </summary>
        public bool ShowPreview
        {
            get { return _showPreview; }
            set { _showPreview = value; }
        }

        /// <summary>
        /// Shows the details pane.
        /// </summary>
        public bool ShowDetails
        {
            get { return _showDetails; }
            set { _showDetails = value; }
        }

        /// <summary>
        /// A value indicating whether multiple files can be selected.
        /// </summary>
        public bool Multiselect
        {
            get { return _multiselect; }
            set { _multiselect = value; }
        }

        /// <summary>
        /// A value indicating whether the dialog box allows files that
        /// do not exist to be specified.
        /// </summary>
        public bool CheckFileExists
        {
            get { return _checkFileExist; }
            set { _checkFileExist = value; }
        }

        /// <summary>
        /// A value indicating whether the dialog box allows directories that
        /// do not exist to be specified.
        /// </summary>
        public bool CheckPathExists
        {
            get { return _checkPathExist; }
            set { _checkPathExist = value; }
        }

        /// <summary>
        /// A value indicating whether the Save As dialog box displays a warning
        /// if the user specifies a file name that already exists.
        /// </summary>
        public bool OverwritePrompt
        {
            get { return _overwritePrompt; }
            set { _overwritePrompt = value; }
        }

        /// <summary>
        /// A value indicating whether the Save As dialog box displays a warning if
        /// the user specifies a file name that does not exist.
        /// </summary>
        public bool CreatePrompt
        {
            get { return _createPrompt; }
            set { _createPrompt = value; }
        }

        /// <summary>
        /// Shows document vault.
        /// </summary>
        public bool ShowVault
        {
            get { return _showVault; }
            set { _showVault = value; }
        }

        /// <summary>
        /// Type of file view.
        /// </summary>
        public ViewType FileView
        {
            get { return _fileView; }
            set { _fileView = value; }
        }

        /// <summary>
        /// Text to show on the default "Open" and "Save" buttons.
        /// </summary>
        public string AcceptButtonText
        {
            get { return _acceptButtonText; }
            set { _acceptButtonText = value; }
        }

        /// <summary>
        /// Text to show on the default "Cancel" button
        /// </summary>
        public string CancelButtonText
        {
            get { return _cancelButtonText; }
            set { _cancelButtonText = value; }
        }

        /// <summary>
        /// Selected file.
        /// </summary>
        public string FileName
        {
            get { return _fileName; }
            set { _fileName = value; }
        }

        /// <summary>
        /// Selected files.
        /// </summary>
        public string[] FileNames
        {
            get { return _fileNames; }
            set { _fileNames = value; }
        }

        /// <summary>
        /// Current directory of the selected file.
        /// </summary>
        public string SelectedDirectory
        {
            get { return _selectedDirectory; }
        }

        /// <summary>
        /// A value indicating whether to limit selection to only directories.
        /// </summary>
        public bool SelectOnlyDirectories
        {
            get { return _selectOnlyDirectories; }
            set { _selectOnlyDirectories = value; }
        }

        /// <summary>
        /// A value indicating whether the location bar is shown.
        /// </summary>
        public bool ShowBasicView
        {
            get { return _showBasicView; }
            set { _showBasicView = value; }
        }

        /// <summary>
        /// A value indicating the result of the Vault Overwrite Prompt.
        /// </summary>
        public VaultOverwritePrompt.VaultDialogResults VaultOverwriteResult
        {
            get { return _vaultOverwriteResult; }
        }

        /// <summary>
        /// Folder button at the far left of the window.
        /// </summary>
        public ShortcutFolderButton CustomDocShortcutButton
        {
            get { return _docButton; }
            set { _docButton = value; }
        }

        /// <summary>
        /// The size to open the dialog to.
        /// </summary>
        public Size Size
        {
            get { return _size; }
            set { _size = value; }
        }

        /// <summary>
        /// The location to open the dialog to.
        /// </summary>
        public Point Location
        {
            get { return _location; }
            set { _location = value; }
        }

        /// <summary>
        /// A value indicating whether the typed in file extension should be overrided
        /// when a filter is selected.
        /// </summary>
        public bool FilterUpdatesExtension
        {
            get { return _filterUpdatesExtension; }
            set { _filterUpdatesExtension = value; }
        }

        #endregion

        /// <summary>
        /// Load the view settings. Paths are not loaded.
        /// </summary>
        public void LoadViewSettings(string keyName)
        {
            using (RegistryKey key = RegistryUtility.OpenKey(RegKeyFileDialog + "\\Views\\" + keyName))
            {
                if (key != null)
                {
                    // The current field values are the defaults when a registry value is missing,
                    // so preferences set in code survive a partial key.
                    _fileView = (ViewType) RegistryUtility.GetInt(key, "View Mode", (int) _fileView);
                    RegistryUtility.LoadBool(key, "Show Basic View", ref _showBasicView);
                    RegistryUtility.LoadBool(key, "Show Preview", ref _showPreview);
                    RegistryUtility.LoadBool(key, "Show Details", ref _showDetails);
                    // Missing location and size fall back to the (-1, -1) and (0, 0) markers that
                    // ShowFileDialog treats as "let the form decide".
                    _location.X = RegistryUtility.GetInt(key, "Location.X", -1);
                    _location.Y = RegistryUtility.GetInt(key, "Location.Y", -1);
                    _size.Width = RegistryUtility.GetInt(key, "Size.Width", 0);
                    _size.Height = RegistryUtility.GetInt(key, "Size.Height", 0);
                }
            }
        }

        /// <summary>
        /// Save the view settings. Paths are not saved.
        /// </summary>
        public void SaveViewSettings(string keyName)
        {
            using (RegistryKey key = RegistryUtility.CreateKey(RegKeyFileDialog + "\\Views\\" + keyName))
            {
                if (key != null)
                {
                    RegistryUtility.SaveInt(key, "View Mode", (int) _fileView);
                    RegistryUtility.SaveBool(key, "Show Basic View", _showBasicView);
                    RegistryUtility.SaveBool(key, "Show Preview", _showPreview);
                    RegistryUtility.SaveBool(key, "Show Details", _showDetails);
                    RegistryUtility.SaveInt(key, "Location.X", _location.X);
                    RegistryUtility.SaveInt(key, "Location.Y", _location.Y);
                    RegistryUtility.SaveInt(key, "Size.Width", _size.Width);
                    RegistryUtility.SaveInt(key, "Size.Height", _size.Height);
                }
            }
        }

        /// <summary>
        /// Load the path settings. Views are not loaded.
        /// </summary>
        public void LoadPathSettings(string keyName)
        {
            using (RegistryKey key = RegistryUtility.OpenKey(RegKeyFileDialog + "\\Paths\\" + keyName))
            {
                if (key != null)
                {
                    RegistryUtility.LoadString(key, "Last Directory", ref _initialDirectory);
                    RegistryUtility.LoadStringArray(key, "Recent Files", ref _recentDocuments);
                }
            }
        }

        /// <summary>
        /// Save the path settings. Views are not saved.
        /// </summary>
        public void SavePathSettings(string keyName)
        {
            using (RegistryKey key = RegistryUtility.CreateKey(RegKeyFileDialog + "\\Paths\\" + keyName))
            {
                if (key != null)
                {
                    // Saves SelectedDirectory, the folder of the last pick, which becomes
                    // InitialDirectory on the next LoadPathSettings.
                    RegistryUtility.SaveString(key, "Last Directory", SelectedDirectory);
                    RegistryUtility.SaveStringArray(key, "Recent Files", _recentDocuments);
                }
            }
        }

        /// <summary>
        /// The system dialog is used only when "Use Windows Dialog" is stored as a nonzero DWORD. A
        /// missing key, a string value or zero all mean the custom form.
        /// </summary>
        private bool UsingCommonDialog()
        {
            bool useCommonDialog = false;
            using (RegistryKey key = RegistryUtility.OpenKey(RegKeyFileDialog))
            {
                if (key == null)
                    return false;
                object value = key.GetValue("Use Windows Dialog", string.Empty);
                if (value is int)
                {
                    useCommonDialog = (((int)value == 0) ? false : true);
                }
            }

            return useCommonDialog;
        }

        
        public void UseOpenImageFilter()
        {
            Filter = ImageUtility.OpenImageFileFilter;
        }

        public void AddPicturesShortcut()
        {
            // Any failure, such as a missing location or icon, just leaves the Docs shortcut
            // unchanged.
            try
            {
                DotNetLocationManager manager = new DotNetLocationManager();
                string path = manager.GetLocation("BarTender", "Pictures");
                string name = Resources.pictures;
                using(Icon icon = ImageUtility.GetSpecialFolderLargeIcon(Environment.SpecialFolder.MyPictures))
                {
                    // The button is added only when a usable icon exists. ToBitmap makes a
                    // separate image, so disposing the icon is fine.
                    if (icon != null && icon.Height > 0 && icon.Width > 0)
                    {
                        Image image = icon.ToBitmap();
                        CustomDocShortcutButton = new ShortcutFolderButton(name, path, image);
                    }
                }

            }
            catch (Exception)
            {
            }
        }
    }
}
