    /*
     * Lets an administrator edit the application-wide printing configuration across three tabs,
     * working on a per-session copy of the Config held in Application["Config"]. Each request
     * first redirects if that Config is gone and stops if another session holds the admin lock.
     * SaveConfig then copies the posted fields of the tab that was on screen into the session
     * copy, and Page_Load refills the controls from it. Server printer and client model
     * checkboxes, plus hidden fields carrying per-model compatible and incompatible printer lists,
     * are rebuilt on every load, and their names go into static lists that the next post uses to
     * read values back from the form. Leaving through the save button writes config.xml, moves
     * session files if the session folder changed, makes the copy the live Config and resizes the
     * process pool; both ways of leaving release the lock.
     */
    using BarTender;
    using System;
    using System.Collections;
    using System.Configuration;
    using System.Resources;
    using System.Web;
    using System.Web.SessionState;
    using System.Web.Security;
    using System.Web.Profile;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Web.UI.HtmlControls;
    
    /// <summary>
    /// The host must set LeaveURL and ErrorURL, because Page_Load and ReloadImages redirect to them
    /// when leaving, on an expired configuration and on a preview load failure.
    /// </summary>
    public class BTASPAdminControl : System.Web.UI.UserControl {
        
        protected global::System.Web.UI.WebControls.MultiView MultiView1;
        
        protected global::System.Web.UI.WebControls.View vwGeneral;
        
        protected global::System.Web.UI.WebControls.View vwFormat;
        
        protected global::System.Web.UI.WebControls.View vwPrinting;
        
        protected global::System.Web.UI.WebControls.Label Label;
        
        protected global::System.Web.UI.WebControls.HyperLink HyperLink2;
        
        protected global::System.Web.UI.WebControls.HyperLink HyperLink1;
        
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl divLockedError;
        
        protected global::System.Web.UI.WebControls.Label lblNoScriptError;
        
        protected global::System.Web.UI.WebControls.Literal Literal0;
        
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl tab0;
        
        protected global::System.Web.UI.WebControls.Literal Literal1;
        
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl tab1;
        
        protected global::System.Web.UI.WebControls.Literal Literal2;
        
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl tab2;
        
        protected global::System.Web.UI.WebControls.Label Label1;
        
        protected global::System.Web.UI.WebControls.TextBox txtResourceFolder;
        
        protected global::System.Web.UI.WebControls.Label Label2;
        
        protected global::System.Web.UI.WebControls.Label Label3;
        
        protected global::System.Web.UI.WebControls.Label Label32;
        
        protected global::System.Web.UI.WebControls.TextBox txtSessionPath;
        
        protected global::System.Web.UI.WebControls.Label Label5;
        
        protected global::System.Web.UI.WebControls.Label Label6;
        
        protected global::System.Web.UI.WebControls.Label Label7;
        
        protected global::System.Web.UI.WebControls.TextBox txtPreviewName;
        
        protected global::System.Web.UI.WebControls.Label Label8;
        
        protected global::System.Web.UI.WebControls.TextBox txtPrintName;
        
        protected global::System.Web.UI.WebControls.Label Label9;
        
        protected global::System.Web.UI.WebControls.TextBox txtPDFName;
        
        protected global::System.Web.UI.WebControls.Label label13;
        
        protected global::System.Web.UI.WebControls.Label Label14;
        
        protected global::System.Web.UI.WebControls.Literal Literal4;
        
        protected global::System.Web.UI.WebControls.DropDownList lstImageType;
        
        protected global::System.Web.UI.WebControls.Literal Literal5;
        
        protected global::System.Web.UI.WebControls.DropDownList lstImageColors;
        
        protected global::System.Web.UI.WebControls.Button btnReloadImages;
        
        protected global::System.Web.UI.WebControls.Label Label17;
        
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl divReloadedImages;
        
        protected global::System.Web.UI.WebControls.Label Label10;
        
        protected global::System.Web.UI.WebControls.Label Label11;
        
        protected global::System.Web.UI.WebControls.Label Label12;
        
        protected global::System.Web.UI.WebControls.DropDownList lstCulture;
        
        protected global::System.Web.UI.WebControls.Label Label43;
        
        protected global::System.Web.UI.WebControls.Label lblBtProcessTip;
        
        protected global::System.Web.UI.WebControls.Label lblBtProcessCaption;
        
        protected global::System.Web.UI.WebControls.TextBox txtNumBtProcesses;
        
        protected global::System.Web.UI.WebControls.Label Label18;
        
        protected global::System.Web.UI.WebControls.Label Label19;
        
        protected global::System.Web.UI.WebControls.Label Label20;
        
        protected global::System.Web.UI.WebControls.DropDownList lstPreviewHeight;
        
        protected global::System.Web.UI.WebControls.TextBox txtPreviewHeight;
        
        protected global::System.Web.UI.WebControls.Label Label21;
        
        protected global::System.Web.UI.WebControls.DropDownList lstPreviewWidth;
        
        protected global::System.Web.UI.WebControls.TextBox txtPreviewWidth;
        
        protected global::System.Web.UI.WebControls.Label Label22;
        
        protected global::System.Web.UI.WebControls.DropDownList lstLayout;
        
        protected global::System.Web.UI.WebControls.TextBox txtNumColumns;
        
        protected global::System.Web.UI.WebControls.Label Label15;
        
        protected global::System.Web.UI.WebControls.TextBox txtNumPerPage;
        
        protected global::System.Web.UI.WebControls.Label Label4;
        
        protected global::System.Web.UI.WebControls.Label Label31;
        
        protected global::System.Web.UI.WebControls.CheckBox chkSaveIfSerialized;
        
        protected global::System.Web.UI.WebControls.CheckBox chkSaveIfChanged;
        
        protected global::System.Web.UI.WebControls.Label Label23;
        
        protected global::System.Web.UI.WebControls.Label Label24;
        
        protected global::System.Web.UI.WebControls.CheckBox chkGraphicalPrompt;
        
        protected global::System.Web.UI.WebControls.CheckBox chkSubstringList;
        
        protected global::System.Web.UI.WebControls.CheckBox chkQueryPromptList;
        
        protected global::System.Web.UI.WebControls.CheckBox chkTextDatabase;
        
        protected global::System.Web.UI.WebControls.CheckBox chkDatabaseOptions;
        
        protected global::System.Web.UI.WebControls.CheckBox chkPreview;
        
        protected global::System.Web.UI.WebControls.CheckBox chkCopyControl;
        
        protected global::System.Web.UI.WebControls.CheckBox chkShowFormatName;
        
        protected global::System.Web.UI.WebControls.CheckBox chkShowConfirmationMessage;
        
        protected global::System.Web.UI.WebControls.Label Label25;
        
        protected global::System.Web.UI.WebControls.Label Label26;
        
        protected global::System.Web.UI.WebControls.Label Label40;
        
        protected global::System.Web.UI.WebControls.CheckBox chkServer;
        
        protected global::System.Web.UI.WebControls.Label Label30;
        
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl divServerPrinters;
        
        protected global::System.Web.UI.WebControls.Label Label16;
        
        protected global::System.Web.UI.WebControls.Label Label27;
        
        protected global::System.Web.UI.WebControls.Label Label39;
        
        protected global::System.Web.UI.WebControls.CheckBox chkAcrobat;
        
        protected global::System.Web.UI.WebControls.Label Label28;
        
        protected global::System.Web.UI.WebControls.Label Label29;
        
        protected global::System.Web.UI.WebControls.Label Label41;
        
        protected global::System.Web.UI.WebControls.CheckBox chkClient;
        
        protected global::System.Web.UI.WebControls.Label Label49;
        
        protected global::System.Web.UI.WebControls.CheckBox chkLPTPrinting;
        
        protected global::System.Web.UI.WebControls.CheckBox chkCOMPrinting;
        
        protected global::System.Web.UI.WebControls.CheckBox chkTCPPrinting;
        
        protected global::System.Web.UI.WebControls.Label printClientLabel;
        
        protected global::System.Web.UI.WebControls.ListItem printClientTypeAuto;
        
        protected global::System.Web.UI.WebControls.ListItem printClientTypeActiveX;
        
        protected global::System.Web.UI.WebControls.ListItem printClientTypeJava;
        
        /// <summary>
        /// SaveConfig casts SelectedIndex straight to PrintClientType and Page_Load casts the enum
        /// back to an index, so the order of the radio items must match the enum's numeric values.
        /// </summary>
        protected global::System.Web.UI.WebControls.RadioButtonList printClientList;
        
        protected global::System.Web.UI.WebControls.Label printerModelsLabel;
        
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl divClientPrinters;
        
        protected global::System.Web.UI.WebControls.Label Label33;
        
        protected global::System.Web.UI.WebControls.Label Label34;
        
        protected global::System.Web.UI.WebControls.Label Label42;
        
        protected global::System.Web.UI.WebControls.Label Label35;
        
        protected global::System.Web.UI.WebControls.ListBox lstCompatibleModels;
        
        protected global::System.Web.UI.WebControls.Label Label36;
        
        /// <summary>
        /// Shows the compatible list for the model selected in lstCompatibleModels; on a
        /// printing-tab post, SaveConfig stores its posted value under that model, after the
        /// hidden-field values.
        /// </summary>
        protected global::System.Web.UI.HtmlControls.HtmlTextArea txtAllowModels;
        
        protected global::System.Web.UI.WebControls.Label Label37;
        
        protected global::System.Web.UI.HtmlControls.HtmlTextArea txtNeverAllowModels;
        
        protected global::System.Web.UI.WebControls.Button btnLeaveSave;
        
        protected global::System.Web.UI.WebControls.Label Label38;
        
        protected global::System.Web.UI.WebControls.HyperLink hlLeaveNoSave;
        
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl tabContent;
        
        /// <summary>
        /// Posted back holding the tab the browser wants to show; CheckTabs reads the posted value
        /// and SwitchTab writes the chosen index back into it.
        /// </summary>
        protected global::System.Web.UI.WebControls.HiddenField hfTabNum;
        
        /// <summary>
        /// Holds the tab that was on screen when the form was submitted, so SaveConfig knows which
        /// tab's fields are in the post; Page_Load copies hfTabNum into it after saving, ready for
        /// the next post.
        /// </summary>
        protected global::System.Web.UI.WebControls.HiddenField hfLastTabNum;
        
        /// <summary>
        /// Only its naming container's UniqueID is used, which Page_Init emits to the browser as
        /// the script variable controlPrefix.
        /// </summary>
        protected global::System.Web.UI.WebControls.HiddenField hfCompatiblePrinters;
        
        protected global::System.Web.Profile.DefaultProfile Profile {
            get {
                return ((global::System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }
        
        protected global::ASP.Globals ApplicationInstance {
            get {
                return ((global::ASP.Globals)(this.Context.ApplicationInstance));
            }
        }
        
        /// <summary>
        /// Static, so one list is shared by every instance of this control in the application:
        /// Page_Load fills it with the driver names of the client model checkboxes it creates, and
        /// the next printing-tab SaveConfig walks it to know which "$client_" form keys to read.
        /// </summary>
        private static System.Collections.ArrayList m_modelControls = new System.Collections.ArrayList();
        
        /// <summary>
        /// Friendly names of the server printer checkboxes built by the last Page_Load; SaveConfig
        /// reads "$server_" plus each name from the form.
        /// </summary>
        private static System.Collections.ArrayList m_printerControls = new System.Collections.ArrayList();
        
        /// <summary>
        /// Driver names that got compatible_ and incompatible_ hidden fields in the last Page_Load;
        /// SaveConfig reads both fields back for each name.
        /// </summary>
        private static System.Collections.ArrayList m_compatibleModelControls = new System.Collections.ArrayList();
        
        private int m_tabNum;
        
        private string m_leaveURL;
        
        private string m_errorURL;
        
        /// <summary>
        /// Set from the demoAdmin app setting in Page_Init. When true, SaveConfig returns at once,
        /// leaving with save writes nothing, and the reload and save buttons are disabled.
        /// </summary>
        private bool m_demoAdminMode;
        
        /// <summary>
        /// Set by SaveConfig when the posted culture differs from the stored one; Page_Load clears
        /// it, registers a SubmitForm() startup call and skips refilling the fields on that
        /// response.
        /// </summary>
        private bool m_bCultureChange;
        
        /// <summary>
        /// Static: once any request sees demoAdmin set to on, it stays true for the rest of the
        /// application's lifetime, because no code here sets it back, and the lock check in
        /// Page_Load is skipped for every session.
        /// </summary>
        private static bool m_debugBypassLock = false;
        
        /// <summary>
        /// Working copy of the configuration, cloned from Application["Config"] on a first GET or
        /// when the session has none. Posts reuse it from Session["TempConfig"], so edits made on
        /// several tabs add up until the user leaves with save.
        /// </summary>
        private Config m_tempConfig;
        
        private int TabNum {
            get {
                return this.m_tabNum;
            }
            set {
                this.m_tabNum = value;
            }
        }
        
        /// <summary>
        /// Redirect target after leaving, with or without saving, when Config.Write reports no
        /// error.
        /// </summary>
        public string LeaveURL {
            get {
                return this.m_leaveURL;
            }
            set {
                this.m_leaveURL = value;
            }
        }
        
        /// <summary>
        /// Redirect target when Application["Config"] is missing and when ReloadImages fails;
        /// Session["ErrorString"] carries the message.
        /// </summary>
        public string ErrorURL {
            get {
                return this.m_errorURL;
            }
            set {
                this.m_errorURL = value;
            }
        }
        
        /// <summary>
        /// Page_Init assigns the backing field from the demoAdmin app setting, so a value set on
        /// this property before Init is replaced.
        /// </summary>
        public bool DemoMode {
            get {
                return this.m_demoAdminMode;
            }
            set {
                this.m_demoAdminMode = value;
            }
        }
        
        /// <summary>
        /// Resolves sFolder against the application root and accepts it only if the full path stays
        /// under that root. For example, with a root of C:\app\, "sessions" gives C:\app\sessions\
        /// and passes, while "..\other" gives C:\other\ and fails.
        /// </summary>
        private bool IsInsideAppFolder(string sFolder) {
            try {
                string sBasePath = System.IO.Path.GetFullPath(Server.MapPath("./"));
                string sSeparator = System.IO.Path.DirectorySeparatorChar.ToString();
                // Both paths end in a separator before the prefix test, so a root C:\app\ does not
                // match a sibling such as C:\application\.
                if (!sBasePath.EndsWith(sSeparator)) {
                    sBasePath = sBasePath + sSeparator;
                }
                string sFullPath = System.IO.Path.GetFullPath(sBasePath + sFolder);
                if (!sFullPath.EndsWith(sSeparator)) {
                    sFullPath = sFullPath + sSeparator;
                }
                return sFullPath.StartsWith(sBasePath, System.StringComparison.OrdinalIgnoreCase);
            }
            catch (System.Exception ) {
                return false;
            }
        }
        
        /// <summary>
        /// Called only after a successful save, with the live folder and the newly saved one; an
        /// unchanged name does nothing. The new folder is created if missing, then files of the
        /// listed output types are moved over from the old folder.
        /// </summary>
        void UpdateSessionFolder(string sOldSessionFolder, string sNewSessionFolder) {
            if ((sOldSessionFolder == sNewSessionFolder)) {
                return;
            }
            string sOldPath = (Server.MapPath("./") + sOldSessionFolder);
            string sNewPath = (Server.MapPath("./") + sNewSessionFolder);
            if ((System.IO.Directory.Exists(sNewPath) != true)) {
                System.IO.Directory.CreateDirectory(sNewPath);
            }
            // An empty or missing old folder has nothing to move; the new folder is still created
            // above.
            if (((sOldSessionFolder != "") 
                        && (System.IO.Directory.Exists(sOldPath) == true))) {
                string[] asFileTypes = new string[] {
                        "*.prn",
                        "*.ps",
                        "*.pdf",
                        "*.gif",
                        "*.jpg"};
                int thisType;
                for (thisType = 0; (thisType < asFileTypes.Length); thisType = (thisType + 1)) {
                    // Substring(1) turns a pattern such as "*.pdf" into ".pdf" for a
                    // case-insensitive suffix test, so "A.PDF" matches. The directory is listed
                    // again for each type, and files of other types stay behind.
                    foreach (string sFileName in System.Array.FindAll(System.IO.Directory.GetFiles(sOldPath), f => f.EndsWith(asFileTypes[thisType].Substring(1), System.StringComparison.OrdinalIgnoreCase))) {
                        System.IO.FileInfo finfoFile = new System.IO.FileInfo(sFileName);
                        // The target is sNewPath followed directly by the file name, so the new
                        // folder value must end with a separator for files to land inside it.
                        // MoveTo throws if a file of that name already exists there, and the
                        // exception leaves this method.
                        finfoFile.MoveTo((sNewPath + finfoFile.Name));
                    }
                }
            }
        }
        
        /// <summary>
        /// A request with an empty body, such as the first GET, keeps the stored value. Otherwise
        /// the posted value by the control's UniqueID is returned, which is null when the field was
        /// not posted.
        /// </summary>
        protected string UpdateDataIfInput(string current, System.Web.UI.Control control) {
            if ((this.Request.ContentLength == 0)) {
                return current;
            }
            return this.Request.Form.Get(control.UniqueID);
        }
        
        /// <summary>
        /// Falls back to the stored value when the field is missing or not an integer. For example,
        /// "12" gives 12, while "abc" or an absent field keeps the current number.
        /// </summary>
        protected int UpdateDataIfInput(int current, System.Web.UI.Control control) {
            if ((this.Request.ContentLength == 0)) {
                return current;
            }
            try {
                return int.Parse(this.Request.Form.Get(control.UniqueID));
            }
            catch (System.Exception ) {
                return current;
            }
        }
        
        /// <summary>
        /// A browser posts a checkbox only when it is checked, so presence means true and absence
        /// means false on any post with a body.
        /// </summary>
        protected bool UpdateDataIfInput(bool current, System.Web.UI.Control control) {
            if ((this.Request.ContentLength == 0)) {
                return current;
            }
            try {
                return (this.Request.Form.Get(control.UniqueID) != null);
            }
            catch (System.Exception ) {
                return current;
            }
        }
        
        /// <summary>
        /// Same rule as the control overload, but looked up by a form key built by the caller, for
        /// the checkboxes that Page_Load creates at run time.
        /// </summary>
        protected bool UpdateDataIfInput(bool current, string controlName) {
            if ((this.Request.ContentLength == 0)) {
                return current;
            }
            try {
                return (this.Request.Form.Get(controlName) != null);
            }
            catch (System.Exception ) {
                return current;
            }
        }
        
        /// <summary>
        /// Used with built keys for the per-model hidden fields; a missing field yields null rather
        /// than the stored value.
        /// </summary>
        protected string UpdateDataIfInput(string current, string controlName) {
            if ((this.Request.ContentLength == 0)) {
                return current;
            }
            try {
                return this.Request.Form.Get(controlName);
            }
            catch (System.Exception ) {
                return current;
            }
        }
        
        /// <summary>
        /// Rebuilds the language list on every refill and selects the stored culture code, where
        /// the Auto entry stands for an empty code. A stored code that is not among these values
        /// makes the SelectedValue assignment throw.
        /// </summary>
        protected void UpdateCultureList() {
            this.lstCulture.Items.Clear();
            this.lstCulture.Items.Add(new System.Web.UI.WebControls.ListItem("Auto", ""));
            this.lstCulture.Items.Add(new System.Web.UI.WebControls.ListItem("Chinese (Simplified)", "zh-CHS"));
            this.lstCulture.Items.Add(new System.Web.UI.WebControls.ListItem("Chinese (Traditional)", "zh-CHT"));
            this.lstCulture.Items.Add(new System.Web.UI.WebControls.ListItem("Czech", "cs"));
            this.lstCulture.Items.Add(new System.Web.UI.WebControls.ListItem("Danish", "da"));
            this.lstCulture.Items.Add(new System.Web.UI.WebControls.ListItem("Dutch", "nl"));
            this.lstCulture.Items.Add(new System.Web.UI.WebControls.ListItem("English", "en"));
            this.lstCulture.Items.Add(new System.Web.UI.WebControls.ListItem("Finnish", "fi"));
            this.lstCulture.Items.Add(new System.Web.UI.WebControls.ListItem("French", "fr"));
            this.lstCulture.Items.Add(new System.Web.UI.WebControls.ListItem("German", "de"));
            this.lstCulture.Items.Add(new System.Web.UI.WebControls.ListItem("Greek", "el"));
            this.lstCulture.Items.Add(new System.Web.UI.WebControls.ListItem("Hungarian", "hu"));
            this.lstCulture.Items.Add(new System.Web.UI.WebControls.ListItem("Italian", "it"));
            this.lstCulture.Items.Add(new System.Web.UI.WebControls.ListItem("Japanese", "ja"));
            this.lstCulture.Items.Add(new System.Web.UI.WebControls.ListItem("Korean", "ko"));
            this.lstCulture.Items.Add(new System.Web.UI.WebControls.ListItem("Norwegian", "no"));
            this.lstCulture.Items.Add(new System.Web.UI.WebControls.ListItem("Polish", "pl"));
            this.lstCulture.Items.Add(new System.Web.UI.WebControls.ListItem("Portugese (Brazil)", "pt-BR"));
            this.lstCulture.Items.Add(new System.Web.UI.WebControls.ListItem("Portugese (Portugal)", "pt-PT"));
            this.lstCulture.Items.Add(new System.Web.UI.WebControls.ListItem("Russian", "ru"));
            this.lstCulture.Items.Add(new System.Web.UI.WebControls.ListItem("Spanish", "es"));
            this.lstCulture.Items.Add(new System.Web.UI.WebControls.ListItem("Swedish", "sv"));
            this.lstCulture.Items.Add(new System.Web.UI.WebControls.ListItem("Thai", "th"));
            this.lstCulture.Items.Add(new System.Web.UI.WebControls.ListItem("Turkish", "tr"));
            this.lstCulture.SelectedValue = this.m_tempConfig.Culture;
        }
        
        /// <summary>
        /// Copies the posted fields of one tab into m_tempConfig: 0 for the general tab, 1 for
        /// preview layout and 2 for printing; any other number changes nothing. Page_Load calls it
        /// with the tab that was on screen when the form was posted, before it rebuilds the dynamic
        /// controls.
        /// </summary>
        protected void SaveConfig(int configPage) {
            if (this.DemoMode) {
                return;
            }
            // Page_Load normally sets m_tempConfig before calling here; this branch loads it the
            // same way if it is still empty.
            if ((this.m_tempConfig == null)) {
                if (((this.Page.IsPostBack != true) 
                            || (this.Session["TempConfig"] == null))) {
                    this.m_tempConfig = ((Config)(this.Application["Config"])).Clone();
                    this.Session["TempConfig"] = this.m_tempConfig;
                }
                else {
                    this.m_tempConfig = ((Config)(this.Session["TempConfig"]));
                }
            }
            if ((configPage == 0)) {
                this.m_tempConfig.ResourceFolder = this.UpdateDataIfInput(this.m_tempConfig.ResourceFolder, this.txtResourceFolder);
                string newSessionFolder = this.UpdateDataIfInput(this.m_tempConfig.SessionFolder, this.txtSessionPath);
                // A session folder outside the application root is silently dropped and the
                // previous value kept.
                if (this.IsInsideAppFolder(newSessionFolder)) {
                    this.m_tempConfig.SessionFolder = newSessionFolder;
                }
                this.m_tempConfig.PreviewFile = this.UpdateDataIfInput(this.m_tempConfig.PreviewFile, this.txtPreviewName);
                this.m_tempConfig.PrinterFile = this.UpdateDataIfInput(this.m_tempConfig.PrinterFile, this.txtPrintName);
                this.m_tempConfig.PdfFile = this.UpdateDataIfInput(this.m_tempConfig.PdfFile, this.txtPDFName);
                string oldCulture = this.m_tempConfig.Culture;
                this.m_tempConfig.Culture = this.UpdateDataIfInput(this.m_tempConfig.Culture, this.lstCulture);
                // A changed culture is flagged so Page_Load resubmits the form rather than
                // refilling the fields on this response.
                if ((oldCulture != this.m_tempConfig.Culture)) {
                    this.m_bCultureChange = true;
                }
                this.m_tempConfig.ImageType = this.UpdateDataIfInput(this.m_tempConfig.ImageType, this.lstImageType);
                // The colors list posts the enum's numeric value as text, matching the "" +
                // imgColor that Page_Load selects; an unparseable value keeps the old colors.
                this.m_tempConfig.ImageColors = ((BtColors)(this.UpdateDataIfInput(((int)(this.m_tempConfig.ImageColors)), this.lstImageColors)));
                int iNumBT = UpdateDataIfInput(this.m_tempConfig.NumBtProcesses, this.txtNumBtProcesses);
                // Zero, negative or unparseable input ends up at least 1: for example, 0 or -3
                // become 1 and 5 stays 5. The MaxBtProcesses limit is only handed to the browser's
                // blur handler, not applied here.
                if (iNumBT <= 0)
                    this.m_tempConfig.NumBtProcesses = 1;
                else
                    this.m_tempConfig.NumBtProcesses = iNumBT;
            }
            else {
                if ((configPage == 1)) {
                    // The lists post "AUTO" or "CUSTOM"; the stored flag is turned into that text
                    // first so a missing field keeps it, and any other posted text counts as
                    // custom.
                    this.m_tempConfig.AutoHeight = ((this.UpdateDataIfInput((this.m_tempConfig.AutoHeight ? "AUTO" : "CUSTOM"), this.lstPreviewHeight) == "AUTO"));
                    this.m_tempConfig.Height = this.UpdateDataIfInput(this.m_tempConfig.Height, this.txtPreviewHeight);
                    this.m_tempConfig.AutoWidth = ((this.UpdateDataIfInput((this.m_tempConfig.AutoWidth ? "AUTO" : "CUSTOM"), this.lstPreviewWidth) == "AUTO"));
                    this.m_tempConfig.Width = this.UpdateDataIfInput(this.m_tempConfig.Width, this.txtPreviewWidth);
                    this.m_tempConfig.Layout = this.UpdateDataIfInput(this.m_tempConfig.Layout, this.lstLayout);
                    this.m_tempConfig.NumCols = this.UpdateDataIfInput(this.m_tempConfig.NumCols, this.txtNumColumns);
                    this.m_tempConfig.NumPerPage = this.UpdateDataIfInput(this.m_tempConfig.NumPerPage, this.txtNumPerPage);
                    this.m_tempConfig.SaveIfChanged = this.UpdateDataIfInput(this.m_tempConfig.SaveIfChanged, this.chkSaveIfChanged);
                    this.m_tempConfig.SaveIfSerialized = this.UpdateDataIfInput(this.m_tempConfig.SaveIfSerialized, this.chkSaveIfSerialized);
                }
                else {
                    if ((configPage == 2)) {
                        this.m_tempConfig.IsServerPrintEnabled = this.UpdateDataIfInput(this.m_tempConfig.IsServerPrintEnabled, this.chkServer);
                        this.m_tempConfig.IsClientPrintEnabled = this.UpdateDataIfInput(this.m_tempConfig.IsClientPrintEnabled, this.chkClient);
                        this.m_tempConfig.IsPDFEnabled = this.UpdateDataIfInput(this.m_tempConfig.IsPDFEnabled, this.chkAcrobat);
                        // Taken from the radio list's server state rather than from the raw form,
                        // and cast by position.
                        this.m_tempConfig.PrintClient = ((PrintClientType)(this.printClientList.SelectedIndex));
                        int iPrinter;
                        // The names come from the static list built by the previous Page_Load, and
                        // each key matches the UniqueID of a server_ checkbox inside this
                        // control's naming container.
                        for (iPrinter = 0; (iPrinter < m_printerControls.Count); iPrinter = (iPrinter + 1)) {
                            string strPrinterName = m_printerControls[iPrinter].ToString();
                            // An unchecked printer is absent from the post and so is stored as
                            // disabled.
                            this.m_tempConfig.SetServerPrinterEnabled(strPrinterName, this.UpdateDataIfInput(this.m_tempConfig.GetServerPrinterEnabled(strPrinterName), (this.UniqueID 
                                        + ("$server_" + strPrinterName))));
                        }
                        int iModel;
                        // Same pattern for client models, keyed by driver name with the client_
                        // prefix.
                        for (iModel = 0; (iModel < m_modelControls.Count); iModel = (iModel + 1)) {
                            string strModel = m_modelControls[iModel].ToString();
                            this.m_tempConfig.SetClientModelEnabled(strModel, this.UpdateDataIfInput(this.m_tempConfig.GetClientModelEnabled(strModel), (this.UniqueID 
                                        + ("$client_" + strModel))));
                        }
                        this.m_tempConfig.UseGraphicPrompt = this.UpdateDataIfInput(this.m_tempConfig.UseGraphicPrompt, this.chkGraphicalPrompt);
                        this.m_tempConfig.UseQueryStrings = this.UpdateDataIfInput(this.m_tempConfig.UseQueryStrings, this.chkQueryPromptList);
                        this.m_tempConfig.UseSubstrings = this.UpdateDataIfInput(this.m_tempConfig.UseSubstrings, this.chkSubstringList);
                        this.m_tempConfig.UseDatabaseOptions = this.UpdateDataIfInput(this.m_tempConfig.UseDatabaseOptions, this.chkDatabaseOptions);
                        this.m_tempConfig.UseTextDatabase = this.UpdateDataIfInput(this.m_tempConfig.UseTextDatabase, this.chkTextDatabase);
                        this.m_tempConfig.UsePreviewImage = this.UpdateDataIfInput(this.m_tempConfig.UsePreviewImage, this.chkPreview);
                        this.m_tempConfig.UseCopyControl = this.UpdateDataIfInput(this.m_tempConfig.UseCopyControl, this.chkCopyControl);
                        this.m_tempConfig.ShowFormatName = this.UpdateDataIfInput(this.m_tempConfig.ShowFormatName, this.chkShowFormatName);
                        this.m_tempConfig.ShowPrintConfirmation = this.UpdateDataIfInput(this.m_tempConfig.ShowPrintConfirmation, this.chkShowConfirmationMessage);
                        int iCompatCtl;
                        // Reads back the compatible_ and incompatible_ hidden fields, which the
                        // browser script keeps per model.
                        for (iCompatCtl = 0; (iCompatCtl < m_compatibleModelControls.Count); iCompatCtl = (iCompatCtl + 1)) {
                            string strModel = m_compatibleModelControls[iCompatCtl].ToString();
                            this.m_tempConfig.SetCompatiblePrinters(strModel, this.UpdateDataIfInput(this.m_tempConfig.GetCompatiblePrinters(strModel), (this.UniqueID 
                                        + ("$compatible_" + strModel))));
                            this.m_tempConfig.SetIncompatiblePrinters(strModel, this.UpdateDataIfInput(this.m_tempConfig.GetIncompatiblePrinters(strModel), (this.UniqueID 
                                        + ("$incompatible_" + strModel))));
                        }
                        // Runs after the loop, so the text areas win over the hidden fields for
                        // the model currently selected in lstCompatibleModels.
                        this.m_tempConfig.SetCompatiblePrinters(this.lstCompatibleModels.SelectedValue, this.txtAllowModels.Value);
                        this.m_tempConfig.SetIncompatiblePrinters(this.lstCompatibleModels.SelectedValue, this.txtNeverAllowModels.Value);
                        this.m_tempConfig.COMPrintingEnabled = this.UpdateDataIfInput(this.m_tempConfig.COMPrintingEnabled, this.chkCOMPrinting);
                        this.m_tempConfig.LPTPrintingEnabled = this.UpdateDataIfInput(this.m_tempConfig.LPTPrintingEnabled, this.chkLPTPrinting);
                        this.m_tempConfig.TCPPrintingEnabled = this.UpdateDataIfInput(this.m_tempConfig.TCPPrintingEnabled, this.chkTCPPrinting);
                    }
                }
            }
        }
        
        protected void Page_Init() {
            // Any demoAdmin value other than on, including a missing setting, turns demo mode off
            // for this request; on also turns on the static lock bypass.
            this.m_demoAdminMode = System.Configuration.ConfigurationManager.AppSettings["demoAdmin"] == "on" ? true : false;
            if (this.m_demoAdminMode)
                m_debugBypassLock = true;
                    
            // Since the JavaScript requests are created new each time (rather than set in a control),
            // we instead need to explicitly retrieve the control IDs and create global variables
            // for use later in our JavaScript chunks
            Common.CreateJavaScriptControlName(this.Page, this.GetType(),  this.txtPreviewHeight);
            Common.CreateJavaScriptControlName(this.Page, this.GetType(),  this.txtPreviewWidth);
            Common.CreateJavaScriptControlName(this.Page, this.GetType(),  this.txtNumColumns);
            Common.CreateJavaScriptControlName(this.Page, this.GetType(),  this.lstPreviewWidth);
            Common.CreateJavaScriptControlName(this.Page, this.GetType(),  this.lstPreviewHeight);
            Common.CreateJavaScriptControlName(this.Page, this.GetType(),  this.lstLayout);
            // The script we need for the BarTender server control requires the form parent, which is
            // common among all pages.  If we change the structure of the pages we will need to
            // change this.
            Common.CreateJavaScriptControlName(this.Page, this.GetType(), this.Parent, "form");
            Common.CreateJavaScriptControlName(this.Page, this.GetType(),  this.hfTabNum);
            Common.CreateJavaScriptControlName(this.Page, this.GetType(),  this.lstCompatibleModels);
            Common.CreateJavaScriptControlName(this.Page, this.GetType(),  this.txtAllowModels);
            Common.CreateJavaScriptControlName(this.Page, this.GetType(),  this.txtNeverAllowModels);
            Common.CreateJavaScriptControlName(this.Page, this.GetType(),  this.chkCOMPrinting);
            Common.CreateJavaScriptControlName(this.Page, this.GetType(),  this.chkLPTPrinting);
            Common.CreateJavaScriptControlName(this.Page, this.GetType(),  this.chkTCPPrinting);
            Common.CreateJavaScriptControlName(this.Page, this.GetType(),  this.chkClient);
            // The client print radio button selection
            Common.CreateJavaScriptControlName(this.Page, this.GetType(),  this.printClientList);
            // The container for client printer models
            Common.CreateJavaScriptControlName(this.Page, this.GetType(),  this.divClientPrinters);
            // Create the JavaScript variable storing both the prefix and control ID of the
            // hidden fields to load list of compatible printers.  This is used in the JavaScript
            // in the SaveCurrentCompatiblePrinterModels and LoadCurrentCompatiblePrinterModels functions
            if (!this.Page.ClientScript.IsClientScriptBlockRegistered(this.GetType(), "SetPrefixId")) {
                // Registered once per page and type under the SetPrefixId key, so a second
                // instance on the same page adds no duplicate block.
                string scriptString = "controlPrefix = \"" + this.hfCompatiblePrinters.NamingContainer.UniqueID + "\"; ";
                
                this.Page.ClientScript.RegisterClientScriptBlock(this.GetType(), "SetPrefixId", scriptString, true);
            }
            // Adds the extra stylesheet only for user agents containing that browser's token; the
            // null check covers requests without a User-Agent header.
            if (this.Request.UserAgent != null && this.Request.UserAgent.Contains("Opera"))
                this.Controls.Add(new LiteralControl("<link rel=\"stylesheet\" type=\"text/css\" href=\"operaFixes.css\" />"));

        }
        
        /// <summary>
        /// Each request runs in this order: caching headers, timeout check, lock check, tab
        /// selection, loading the working copy, taking the lock, saving posted fields, then either
        /// leaving or refilling the controls and rebuilding the printer lists.
        /// </summary>
        protected void Page_Load(object sender, System.EventArgs e) {
            // Disable all caching in the browser to avoid weirdness when
            // the user clicks the back button (Redmine 4023)
            Response.CacheControl = "no-cache";
            Response.AddHeader("Pragma", "no-cache");
            Response.Expires = -1;
            
            // If we don't have a storage item back, assume the session has timed out.
            if ((this.Application["Config"] == null)) {
                // Session.Timeout, in minutes, fills the resource message before the redirect;
                // Response.Redirect ends the response, and the return covers the case where it
                // does not.
                string errorStr = String.Format(Resources.resource.Error_SessionTimeOutAdmin, Session.Timeout);
                this.Session["ErrorString"] = errorStr;
                this.Response.Redirect(this.ErrorURL);
                return;
            }
            // Check whether this is a locked admin page...
            if (((m_debugBypassLock != true) 
                        && (this.Application["ADMIN_LOCKED"] != null))) {
                if ((this.Application["ADMIN_LOCKED"].ToString() != this.Session.SessionID)) {
                    // settings required for properly loading the error div
                    this.tabContent.Controls.Clear();
                    this.divLockedError.Visible = true;
                    return;
                }
            }
            // Runs before the config is loaded, so the tab shown follows the posted hfTabNum even
            // on the post that leaves the page.
            this.CheckTabs();
            //Load config data from temporary pool
            if (((this.Page.IsPostBack != true) 
                        || (this.Session["TempConfig"] == null))) {
                this.m_tempConfig = ((Config)(this.Application["Config"])).Clone();
                this.Session["TempConfig"] = this.m_tempConfig;
            }
            else {
                this.m_tempConfig = ((Config)(this.Session["TempConfig"]));
            }
            // The lock is taken or refreshed on every request and released on leave or when the
            // session ends.
            this.Application["ADMIN_LOCKED"] = this.Session.SessionID;
            // We should leave the form if the user clicked GO BACK (save) or GO BACK (no save)
            bool bLeave = (this.Request.Form.Get(this.btnLeaveSave.UniqueID) != null);
            // Leaving without saving arrives as a GET with a leave query key, through the
            // hlLeaveNoSave link, so nothing from the tabs is posted.
            bool bLeaveNoSave = (this.Request.QueryString.Get("leave") != null);
            // A reload posts the button's name; the reload uses the working copy's resource
            // folder, and divReloadedImages shows the result only on that response.
            bool bReloadImages = (this.Request.Form.Get(this.btnReloadImages.UniqueID) != null);
            if (bReloadImages) {
                this.ReloadImages();
                this.divReloadedImages.Visible = true;
            }
            else {
                this.divReloadedImages.Visible = false;
            }
                    
            // WHen the form gets posted, we save the last tab to make
            // sure view is what they expect.
            TabNum = this.UpdateDataIfInput(0, this.hfLastTabNum);
            SaveConfig(TabNum);
            // After this, the next post reports the tab now displayed.
            this.hfLastTabNum.Value = this.hfTabNum.Value;
            if ((bLeave || bLeaveNoSave)) {
                string strError = null;
                // In demo mode, leaving with save skips the write but still releases the lock and
                // redirects to LeaveURL.
                if ((bLeave && (this.m_demoAdminMode != true))) {
                    // Write returns null on success and an error message otherwise.
                    strError = this.m_tempConfig.Write(this.Server.MapPath("config.xml"));
                    if ((strError == null)) {
                        // Must run before the live Config is replaced, because it reads the old
                        // session folder from Application["Config"].
                        this.UpdateSessionFolder(((Config)(this.Application["Config"])).SessionFolder, this.m_tempConfig.SessionFolder);
                        this.Application["Config"] = this.m_tempConfig;
                        // From here the working copy and the live Config are the same object, so
                        // later changes to it, such as clearing NeedsImageReload, act on the live
                        // settings.
                        Common.BtPool.Resize(this.m_tempConfig.NumBtProcesses);
                        if (this.m_tempConfig.NeedsImageReload) {
                            this.ReloadImages();
                            this.m_tempConfig.NeedsImageReload = false;
                        }
                    }
                }
                // Both ways of leaving release the lock, even when the write failed.
                this.Application["ADMIN_LOCKED"] = null;
                if ((strError == null)) {
                    this.Response.Redirect(this.LeaveURL);
                }
                else {
                    this.Application["ErrorString"] = strError;
                    // The error text goes into Application["ErrorString"] before redirecting to
                    // the error page.
                    this.Response.Redirect(".\\Error.aspx?showLink=false");
                }
                return;
            }
            // On a culture change the fields are not refilled; the startup script resubmits the
            // form, and that next request refills them.
            if (this.m_bCultureChange) {
                this.m_bCultureChange = false;
                this.Page.ClientScript.RegisterStartupScript(this.GetType(), "SubmitForm", "SubmitForm();", true);
            }
            else {
                // Demo mode keeps the form visible but disables reloading and saving, and labels
                // the save button to say so.
                if (this.m_demoAdminMode) {
                    this.btnReloadImages.Enabled = false;
                    this.btnLeaveSave.Enabled = false;
                    this.btnLeaveSave.Text = Resources.resource.ReturnToFormatDisabled;
                }
                this.txtResourceFolder.Text = this.m_tempConfig.ResourceFolder;
                this.txtSessionPath.Text = this.m_tempConfig.SessionFolder;
                this.lstImageType.SelectedValue = this.m_tempConfig.ImageType;
                this.UpdateCultureList();
                int imgColor = ((int)(this.m_tempConfig.ImageColors));
                this.lstImageColors.SelectedValue = ("" + imgColor);
                this.lstPreviewHeight.SelectedValue = ((this.m_tempConfig.AutoHeight ? "AUTO" : "CUSTOM"));
                this.txtPreviewHeight.Text = ("" + this.m_tempConfig.Height);
                this.lstPreviewWidth.SelectedValue = ((this.m_tempConfig.AutoWidth ? "AUTO" : "CUSTOM"));
                this.txtPreviewWidth.Text = ("" + this.m_tempConfig.Width);
                this.chkSaveIfChanged.Checked = this.m_tempConfig.SaveIfChanged;
                this.chkSaveIfSerialized.Checked = this.m_tempConfig.SaveIfSerialized;
                this.lstLayout.SelectedValue = this.m_tempConfig.Layout;
                this.txtNumColumns.Text = ("" + this.m_tempConfig.NumCols);
                this.txtNumPerPage.Text = ("" + this.m_tempConfig.NumPerPage);
                this.chkServer.Checked = this.m_tempConfig.IsServerPrintEnabled;
                this.chkClient.Checked = this.m_tempConfig.IsClientPrintEnabled;
                this.chkAcrobat.Checked = this.m_tempConfig.IsPDFEnabled;
                this.printClientList.SelectedIndex = ((int)(this.m_tempConfig.PrintClient));
                this.txtPreviewName.Text = this.m_tempConfig.PreviewFile;
                this.txtPrintName.Text = this.m_tempConfig.PrinterFile;
                this.txtPDFName.Text = this.m_tempConfig.PdfFile;
                this.txtNumBtProcesses.Text = ("" + this.m_tempConfig.NumBtProcesses);
                // Defaults to 8 when MaxBtProcesses is missing or not a number; int.Parse throws
                // on both, and the catch restores the default.
                int iMaxBt = 8;
                try {
                    iMaxBt = int.Parse(ConfigurationManager.AppSettings["MaxBtProcesses"]);
                }
                catch {
                    iMaxBt = 8;
                }
                // The limit is passed to the client-side blur check on the process count box.
                txtNumBtProcesses.Attributes.Add("OnBlur", "IsNumericOnChangeMax(this," + iMaxBt + ")");
                // The label's current text is used as a format string, with iMaxBt filling {0}.
                lblBtProcessTip.Text = String.Format(lblBtProcessTip.Text, iMaxBt);
                this.chkGraphicalPrompt.Checked = this.m_tempConfig.UseGraphicPrompt;
                this.chkSubstringList.Checked = this.m_tempConfig.UseSubstrings;
                this.chkQueryPromptList.Checked = this.m_tempConfig.UseQueryStrings;
                this.chkDatabaseOptions.Checked = this.m_tempConfig.UseDatabaseOptions;
                this.chkTextDatabase.Checked = this.m_tempConfig.UseTextDatabase;
                this.chkPreview.Checked = this.m_tempConfig.UsePreviewImage;
                this.chkCopyControl.Checked = this.m_tempConfig.UseCopyControl;
                this.chkShowFormatName.Checked = this.m_tempConfig.ShowFormatName;
                this.chkShowConfirmationMessage.Checked = this.m_tempConfig.ShowPrintConfirmation;
            }
            // Server printers come from the PrinterList built on the working copy; the checkboxes
            // are created on every request, including the post that produced this response.
            PrinterList thePrinterList = new PrinterList(this.m_tempConfig);
            PrinterList.PrinterInfo[] printerInfoList = thePrinterList.ServerPrinters;
            string[] sortedFriendlyNameDriverName = new string[printerInfoList.Length];
            string[] sortedFriendlyNames = new string[printerInfoList.Length];
            int printCounter;
            for (printCounter = 0; (printCounter < printerInfoList.Length); printCounter = (printCounter + 1)) {
                sortedFriendlyNameDriverName[printCounter] = (printerInfoList[printCounter].FriendlyName 
                            + (" (" 
                            + (printerInfoList[printCounter].DriverName + ")")));
                sortedFriendlyNames[printCounter] = printerInfoList[printCounter].FriendlyName;
            }
            // Sorts both arrays by friendly name in one step: names ["Zeta","Alpha"] with labels
            // ["Zeta (D1)","Alpha (D2)"] become ["Alpha","Zeta"] and ["Alpha (D2)","Zeta (D1)"].
            Array.Sort(sortedFriendlyNames, sortedFriendlyNameDriverName);
            // Cleared here and refilled below, so the static list always names the checkboxes
            // created by the latest load.
            m_printerControls.Clear();
            int modelIndex;
            int printerIndex;
            CheckBox tempPrinterCtl;
            for (printerIndex = 0; printerIndex < sortedFriendlyNames.Length; printerIndex++)
            {
                // Names of one character or less are skipped and get neither a checkbox nor an
                // entry in m_printerControls.
                if (sortedFriendlyNames[printerIndex].Length > 1)
                {
                    tempPrinterCtl = new CheckBox();
                    tempPrinterCtl.Text = sortedFriendlyNameDriverName[printerIndex];
                    tempPrinterCtl.Checked = this.m_tempConfig.GetServerPrinterEnabled(sortedFriendlyNames[printerIndex]);
                    // With this ID inside this control, the checkbox posts under the UniqueID plus
                    // "$server_" plus the name, which is the key SaveConfig reads.
                    tempPrinterCtl.ID = "server_" + sortedFriendlyNames[printerIndex];
                    m_printerControls.Add(sortedFriendlyNames[printerIndex]);
                    divServerPrinters.Controls.Add(tempPrinterCtl);
                    // The line break is left out only after the last array entry.
                    if (printerIndex != printerInfoList.Length - 1)
                    {
                        divServerPrinters.Controls.Add(new LiteralControl("<br/>"));
                    }
                }
            }
            this.chkCOMPrinting.Checked = this.m_tempConfig.COMPrintingEnabled;
            this.chkLPTPrinting.Checked = this.m_tempConfig.LPTPrintingEnabled;
            this.chkTCPPrinting.Checked = this.m_tempConfig.TCPPrintingEnabled;
            // Now build the client printers...
            System.Collections.ArrayList printerSelectList = new System.Collections.ArrayList();
            int i;
            for (i = 0; i < printerInfoList.Length; i = (i + 1)) {
                if (printerInfoList[i].DriverName != null) {
                    if (!printerSelectList.Contains(printerInfoList[i].DriverName)) {
                        printerSelectList.Add(printerInfoList[i].DriverName);
                    }
                }
            }
            printerSelectList.Sort();
            m_modelControls.Clear();
            this.lstCompatibleModels.Items.Clear();
            m_compatibleModelControls.Clear();
            bool bFoundFirstChecked = false;
            for (modelIndex = 0; modelIndex < printerSelectList.Count; modelIndex++)
            {
                // As with server printers, names of one character or less are skipped.
                if (printerSelectList[modelIndex].ToString().Length > 1)
                {
                    string printerDriverName = printerSelectList[modelIndex].ToString();
                    CheckBox curClientPrinterCtl = new CheckBox();
                    curClientPrinterCtl.ID = "client_" + printerDriverName;
                    curClientPrinterCtl.Text = printerDriverName;
                    curClientPrinterCtl.Checked = this.m_tempConfig.GetClientModelEnabled(printerDriverName);
                    // Only enabled models can be chosen in lstCompatibleModels, so its items are a
                    // subset of the checked models, in sorted order.
                    if (curClientPrinterCtl.Checked == true)
                    {
                        // if enabled, add to the compatible printer list
                        lstCompatibleModels.Items.Add(printerDriverName);
                    }
                    // create a function call from the checkbox so we can handle modifications of the printer lists
                    string sOnCheckedChange = String.Format("OnSelectAvailableModel(this,'{0}','{1}','{2}')", printerDriverName, this.txtAllowModels.ClientID, this.txtNeverAllowModels.ClientID);
                    curClientPrinterCtl.InputAttributes.Add("onClick", sOnCheckedChange);
                    m_modelControls.Add(printerDriverName);
                    divClientPrinters.Controls.Add(curClientPrinterCtl);
                    if (modelIndex != printerSelectList.Count - 1)
                    {
                        divClientPrinters.Controls.Add(new LiteralControl("<br/>"));
                    }
                    // Each model gets a compatible_ and an incompatible_ hidden field on the
                    // control itself, so their form keys match what SaveConfig builds from this
                    // control's UniqueID.
                    HiddenField hidPrinterCompatible = new HiddenField();
                    hidPrinterCompatible.ID = "compatible_" + printerDriverName;
                    hidPrinterCompatible.Value = m_tempConfig.GetCompatiblePrinters(printerDriverName);
                    this.Controls.Add(hidPrinterCompatible);
                    m_compatibleModelControls.Add(printerDriverName);
                    HiddenField hidPrinterIncompatible = new HiddenField();
                    hidPrinterIncompatible.ID = "incompatible_" + printerDriverName;
                    hidPrinterIncompatible.Value = m_tempConfig.GetIncompatiblePrinters(printerDriverName);
                    this.Controls.Add(hidPrinterIncompatible);
                    if ((!bFoundFirstChecked && (curClientPrinterCtl.Checked == true)))
                    {
                        // if this the the first checked client printer that we've found,
                        // select it and set the initial compatible and incompatible printer
                        // list
                        bFoundFirstChecked = true;
                        // The first checked model is also the first item added to
                        // lstCompatibleModels, so index 0 selects it, and the text areas are
                        // filled from its hidden fields.
                        lstCompatibleModels.SelectedIndex = 0;
                        txtAllowModels.Value = hidPrinterCompatible.Value;
                        txtNeverAllowModels.Value = hidPrinterIncompatible.Value;
                    }
                }
            }
            // With no enabled client model there is nothing to edit, so both text areas are
            // disabled.
            if ((this.lstCompatibleModels.Items.Count == 0)) {
                this.txtAllowModels.Disabled = true;
                this.txtNeverAllowModels.Disabled = true;
            }
            // An empty name for the configured AcrobatPrinterDriverName turns chkAcrobat off and
            // disables it, so IsPDFEnabled is posted as false on the next printing-tab save.
            if ((thePrinterList.GetDistillerPrinterFriendlyName(this.m_tempConfig.AcrobatPrinterDriverName) == "")) {
                this.chkAcrobat.Checked = false;
                this.chkAcrobat.Enabled = false;
            }
        }
        
        /// <summary>
        /// Loads the preview images from the working copy's resource folder, mapped to a server
        /// path, through the shared BtPool, passing true for the final argument. Any failure stores
        /// a message and redirects to ErrorURL.
        /// </summary>
        protected void ReloadImages() {
            string folder = this.Server.MapPath(this.m_tempConfig.ResourceFolder);
            
            try {
                Common.LoadPreviews(Common.BtPool, folder, this.m_tempConfig, true);
            }
            catch {
                Session["ErrorString"] = Resources.resource.Error_BarTender;
                Response.Redirect(ErrorURL);
            }
        }
        
        /// <summary>
        /// Turns the previously current tab, and any tab marked prev, back to unselected, then
        /// marks the chosen tab as current and, for tabs 1 and 2, the tab before it as prev. The
        /// tabs' class attributes must contain these tokens with a leading space, for example "x
        /// unselected" becomes "x current". It also sets the MultiView index and writes num into
        /// hfTabNum.
        /// </summary>
        private void SwitchTab(Control tab, Control prev, int num) {
            this.tab0.Attributes["class"] = this.tab0.Attributes["class"].Replace(" current", " unselected");
            this.tab1.Attributes["class"] = this.tab1.Attributes["class"].Replace(" current", " unselected");
            this.tab2.Attributes["class"] = this.tab2.Attributes["class"].Replace(" current", " unselected");
            this.tab0.Attributes["class"] = this.tab0.Attributes["class"].Replace(" prev", " unselected");
            this.tab1.Attributes["class"] = this.tab1.Attributes["class"].Replace(" prev", " unselected");
            HtmlGenericControl hgc = (HtmlGenericControl)tab;
            hgc.Attributes["class"] = hgc.Attributes["class"].Replace(" unselected", " current");
            if (num > 0) {
                hgc = (HtmlGenericControl)prev;
                hgc.Attributes["class"] = hgc.Attributes["class"].Replace(" unselected", " prev");
            }
            this.MultiView1.ActiveViewIndex = num;
            hfTabNum.Value = "" + num;
        }
        
        /// <summary>
        /// Acts only when the posted hfTabNum is exactly "0", "1" or "2"; on a first GET or any
        /// other value the markup's default tab and hfTabNum stay as they are. Tabs 1 and 2 also
        /// register a startup script for their client-side controls.
        /// </summary>
        protected void CheckTabs() {
            if ((this.Request.Form.Get(this.hfTabNum.UniqueID) == "0")) {
                this.SwitchTab(this.tab0, null, 0);
            }
            else {
                if ((this.Request.Form.Get(this.hfTabNum.UniqueID) == "1")) {
                    this.SwitchTab(this.tab1, this.tab0, 1);
                    this.Page.ClientScript.RegisterStartupScript(this.GetType(), "HideTextBoxes", "HideTextBoxes();", true);
                }
                else {
                    if ((this.Request.Form.Get(this.hfTabNum.UniqueID) == "2")) {
                        this.SwitchTab(this.tab2, this.tab1, 2);
                        this.Page.ClientScript.RegisterStartupScript(this.GetType(), "UpdateClientPrintControlVisibility", "UpdateClientPrintControlVisibility();", true);
                    }
                }
            }
        }
    }
