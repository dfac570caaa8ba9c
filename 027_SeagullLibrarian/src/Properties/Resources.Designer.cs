namespace Seagull.Librarian.Properties
{
    /// <summary>
    /// Strings of the library client (Resources.resx).
    /// </summary>
    internal class Resources
    {
        private static global::System.Resources.ResourceManager resourceMan;

        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                    resourceMan = new global::System.Resources.ResourceManager("Seagull.Librarian.Properties.Resources", typeof(Resources).Assembly);
                return resourceMan;
            }
        }

        internal static global::System.Globalization.CultureInfo Culture { get; set; }

        internal static string OK { get { return ResourceManager.GetString("OK", Culture); } }
        internal static string addComment { get { return ResourceManager.GetString("addComment", Culture); } }
        internal static string addFiles { get { return ResourceManager.GetString("addFiles", Culture); } }
        internal static string addText { get { return ResourceManager.GetString("addText", Culture); } }
        internal static string allFileFilter { get { return ResourceManager.GetString("allFileFilter", Culture); } }
        internal static string changeState { get { return ResourceManager.GetString("changeState", Culture); } }
        internal static string checkInFiles { get { return ResourceManager.GetString("checkInFiles", Culture); } }
        internal static string checkInText { get { return ResourceManager.GetString("checkInText", Culture); } }
        internal static string denyChangeStateMessage { get { return ResourceManager.GetString("denyChangeStateMessage", Culture); } }
        internal static string denyMessage { get { return ResourceManager.GetString("denyMessage", Culture); } }
        internal static string editComment { get { return ResourceManager.GetString("editComment", Culture); } }
        internal static string fileExistsError { get { return ResourceManager.GetString("fileExistsError", Culture); } }
        internal static string fileReplacePrompt { get { return ResourceManager.GetString("fileReplacePrompt", Culture); } }
        internal static string leaveFileCheckedOut { get { return ResourceManager.GetString("leaveFileCheckedOut", Culture); } }
        internal static string leaveFilesCheckedOut { get { return ResourceManager.GetString("leaveFilesCheckedOut", Culture); } }
        internal static string locationSetup { get { return ResourceManager.GetString("locationSetup", Culture); } }
        internal static string none { get { return ResourceManager.GetString("none", Culture); } }
        internal static string notFound { get { return ResourceManager.GetString("notFound", Culture); } }
        internal static string pathDoesNotExist { get { return ResourceManager.GetString("pathDoesNotExist", Culture); } }
        internal static string pictures { get { return ResourceManager.GetString("pictures", Culture); } }
        internal static string rollbackLabel { get { return ResourceManager.GetString("rollbackLabel", Culture); } }
        internal static string rollbackTitle { get { return ResourceManager.GetString("rollbackTitle", Culture); } }
        internal static string open { get { return ResourceManager.GetString("open", Culture); } }
        internal static string save { get { return ResourceManager.GetString("save", Culture); } }
        internal static string cancel { get { return ResourceManager.GetString("cancel", Culture); } }
        internal static string openTitle { get { return ResourceManager.GetString("openTitle", Culture); } }
        internal static string saveTitle { get { return ResourceManager.GetString("saveTitle", Culture); } }
        internal static string lookIn { get { return ResourceManager.GetString("lookIn", Culture); } }
        internal static string saveIn { get { return ResourceManager.GetString("saveIn", Culture); } }
        internal static string fileName { get { return ResourceManager.GetString("fileName", Culture); } }
        internal static string filesOfType { get { return ResourceManager.GetString("filesOfType", Culture); } }
        internal static string recent { get { return ResourceManager.GetString("recent", Culture); } }
        internal static string desktop { get { return ResourceManager.GetString("desktop", Culture); } }
        internal static string documents { get { return ResourceManager.GetString("documents", Culture); } }
        internal static string computer { get { return ResourceManager.GetString("computer", Culture); } }
        internal static string fileNotFound { get { return ResourceManager.GetString("fileNotFound", Culture); } }
        internal static string createPrompt { get { return ResourceManager.GetString("createPrompt", Culture); } }
        internal static string vaultOverwrite { get { return ResourceManager.GetString("vaultOverwrite", Culture); } }
        internal static string checkInPrompt { get { return ResourceManager.GetString("checkInPrompt", Culture); } }
        internal static string dontAskAgain { get { return ResourceManager.GetString("dontAskAgain", Culture); } }
        internal static string checkInTitle { get { return ResourceManager.GetString("checkInTitle", Culture); } }
        internal static string name { get { return ResourceManager.GetString("name", Culture); } }
        internal static string size { get { return ResourceManager.GetString("size", Culture); } }
        internal static string modified { get { return ResourceManager.GetString("modified", Culture); } }
        internal static string revision { get { return ResourceManager.GetString("revision", Culture); } }
        internal static string type { get { return ResourceManager.GetString("type", Culture); } }
        internal static string newFolder { get { return ResourceManager.GetString("newFolder", Culture); } }
        internal static string location { get { return ResourceManager.GetString("location", Culture); } }
        internal static string path { get { return ResourceManager.GetString("path", Culture); } }
        internal static string change { get { return ResourceManager.GetString("change", Culture); } }
        internal static string reset { get { return ResourceManager.GetString("reset", Culture); } }
        internal static string close { get { return ResourceManager.GetString("close", Culture); } }
    }
}
