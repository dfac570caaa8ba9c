namespace Librarian.Properties
{
    /// <summary>
    /// Strings of the document library program (Resources.resx); its toolbar and menu images are
    /// blank placeholders.
    /// </summary>
    internal class Resources
    {
        private static global::System.Resources.ResourceManager resourceMan;

        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                    resourceMan = new global::System.Resources.ResourceManager("Librarian.Properties.Resources", typeof(Resources).Assembly);
                return resourceMan;
            }
        }

        internal static global::System.Globalization.CultureInfo Culture { get; set; }

        private static global::System.Drawing.Bitmap Placeholder() { return new global::System.Drawing.Bitmap(16, 16); }

        internal static string _Action { get { return ResourceManager.GetString("_Action", Culture); } }
        internal static string _Comment { get { return ResourceManager.GetString("_Comment", Culture); } }
        internal static string _Computer { get { return ResourceManager.GetString("_Computer", Culture); } }
        internal static string _FileFields { get { return ResourceManager.GetString("_FileFields", Culture); } }
        internal static string _HistoryFields { get { return ResourceManager.GetString("_HistoryFields", Culture); } }
        internal static string _LastModified { get { return ResourceManager.GetString("_LastModified", Culture); } }
        internal static string _LastModifiedBy { get { return ResourceManager.GetString("_LastModifiedBy", Culture); } }
        internal static string _Name { get { return ResourceManager.GetString("_Name", Culture); } }
        internal static string _Revsion { get { return ResourceManager.GetString("_Revsion", Culture); } }
        internal static string _Size { get { return ResourceManager.GetString("_Size", Culture); } }
        internal static string _State { get { return ResourceManager.GetString("_State", Culture); } }
        internal static string _Time { get { return ResourceManager.GetString("_Time", Culture); } }
        internal static string _User { get { return ResourceManager.GetString("_User", Culture); } }
        internal static string blankFileNameWarning { get { return ResourceManager.GetString("blankFileNameWarning", Culture); } }
        internal static string checkInButtonText { get { return ResourceManager.GetString("checkInButtonText", Culture); } }
        internal static string checkInFiles { get { return ResourceManager.GetString("checkInFiles", Culture); } }
        internal static string checkOutButtonText { get { return ResourceManager.GetString("checkOutButtonText", Culture); } }
        internal static string checkOutFileDialogTitle { get { return ResourceManager.GetString("checkOutFileDialogTitle", Culture); } }
        internal static string commentRollback { get { return ResourceManager.GetString("commentRollback", Culture); } }
        internal static string defaultCommentRenameFile { get { return ResourceManager.GetString("defaultCommentRenameFile", Culture); } }
        internal static string denyOpenFileMessage { get { return ResourceManager.GetString("denyOpenFileMessage", Culture); } }
        internal static string fileAlreadyExistsTitle { get { return ResourceManager.GetString("fileAlreadyExistsTitle", Culture); } }
        internal static string fileLockedMessage { get { return ResourceManager.GetString("fileLockedMessage", Culture); } }
        internal static string filePaneItemToolTip { get { return ResourceManager.GetString("filePaneItemToolTip", Culture); } }
        internal static string getButtonText { get { return ResourceManager.GetString("getButtonText", Culture); } }
        internal static string getFiles { get { return ResourceManager.GetString("getFiles", Culture); } }
        internal static string invalidCharacterWarning { get { return ResourceManager.GetString("invalidCharacterWarning", Culture); } }
        internal static string noStatesDefined { get { return ResourceManager.GetString("noStatesDefined", Culture); } }
        internal static string openRevisionMessage { get { return ResourceManager.GetString("openRevisionMessage", Culture); } }
        internal static string openWorkflowSetup { get { return ResourceManager.GetString("openWorkflowSetup", Culture); } }
        internal static string overwritePromptMessage { get { return ResourceManager.GetString("overwritePromptMessage", Culture); } }
        internal static string renameWarning { get { return ResourceManager.GetString("renameWarning", Culture); } }
        internal static string selectedFilesDoNotExist { get { return ResourceManager.GetString("selectedFilesDoNotExist", Culture); } }
        internal static string appTitle { get { return ResourceManager.GetString("appTitle", Culture); } }
        internal static string menuFile { get { return ResourceManager.GetString("menuFile", Culture); } }
        internal static string menuEdit { get { return ResourceManager.GetString("menuEdit", Culture); } }
        internal static string menuView { get { return ResourceManager.GetString("menuView", Culture); } }
        internal static string menuExit { get { return ResourceManager.GetString("menuExit", Culture); } }
        internal static string menuRefresh { get { return ResourceManager.GetString("menuRefresh", Culture); } }
        internal static string menuAddFiles { get { return ResourceManager.GetString("menuAddFiles", Culture); } }
        internal static string menuNewFolder { get { return ResourceManager.GetString("menuNewFolder", Culture); } }
        internal static string newFolderName { get { return ResourceManager.GetString("newFolderName", Culture); } }
        internal static string deleteComment { get { return ResourceManager.GetString("deleteComment", Culture); } }
        internal static string undeleteComment { get { return ResourceManager.GetString("undeleteComment", Culture); } }
        internal static string moveComment { get { return ResourceManager.GetString("moveComment", Culture); } }
        internal static string addFilesTitle { get { return ResourceManager.GetString("addFilesTitle", Culture); } }
        internal static string addComment { get { return ResourceManager.GetString("addComment", Culture); } }
        internal static string openPublished { get { return ResourceManager.GetString("openPublished", Culture); } }
        internal static string openLatest { get { return ResourceManager.GetString("openLatest", Culture); } }
        internal static string yesToAll { get { return ResourceManager.GetString("yesToAll", Culture); } }
        internal static string yes { get { return ResourceManager.GetString("yes", Culture); } }
        internal static string cancel { get { return ResourceManager.GetString("cancel", Culture); } }
        internal static string ok { get { return ResourceManager.GetString("ok", Culture); } }
        internal static string property { get { return ResourceManager.GetString("property", Culture); } }
        internal static string value { get { return ResourceManager.GetString("value", Culture); } }
        internal static string properties { get { return ResourceManager.GetString("properties", Culture); } }
        internal static string expiredTrial { get { return ResourceManager.GetString("expiredTrial", Culture); } }

        internal static global::System.Drawing.Bitmap Cancel { get { return Placeholder(); } }
        internal static global::System.Drawing.Bitmap ChangeState { get { return Placeholder(); } }
        internal static global::System.Drawing.Bitmap CheckIn { get { return Placeholder(); } }
        internal static global::System.Drawing.Bitmap CheckOut { get { return Placeholder(); } }
        internal static global::System.Drawing.Bitmap Comments { get { return Placeholder(); } }
        internal static global::System.Drawing.Bitmap Copy { get { return Placeholder(); } }
        internal static global::System.Drawing.Bitmap Cut { get { return Placeholder(); } }
        internal static global::System.Drawing.Bitmap Delete { get { return Placeholder(); } }
        internal static global::System.Drawing.Bitmap Paste { get { return Placeholder(); } }
        internal static global::System.Drawing.Bitmap Plus { get { return Placeholder(); } }
        internal static global::System.Drawing.Bitmap PropertiesImage { get { return Placeholder(); } }
        internal static global::System.Drawing.Bitmap Rename { get { return Placeholder(); } }
        internal static global::System.Drawing.Bitmap Rollback { get { return Placeholder(); } }
    }
}
