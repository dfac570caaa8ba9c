namespace SupportCollector.Properties {
    using System;
    
    
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal Resources() {
        }
        
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("SupportCollector.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }
        
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        internal static string add {
            get {
                return ResourceManager.GetString("add", resourceCulture);
            }
        }
        
        internal static string addFilesDialogTitle {
            get {
                return ResourceManager.GetString("addFilesDialogTitle", resourceCulture);
            }
        }
        
        internal static string back {
            get {
                return ResourceManager.GetString("back", resourceCulture);
            }
        }
        
        internal static string cancel {
            get {
                return ResourceManager.GetString("cancel", resourceCulture);
            }
        }
        
        internal static string closeWizard {
            get {
                return ResourceManager.GetString("closeWizard", resourceCulture);
            }
        }
        
        internal static string completedWizardStringUploadFailed {
            get {
                return ResourceManager.GetString("completedWizardStringUploadFailed", resourceCulture);
            }
        }
        
        internal static string completedWizardStringUploadSuccessfull {
            get {
                return ResourceManager.GetString("completedWizardStringUploadSuccessfull", resourceCulture);
            }
        }
        
        internal static string configeFileComboBoxText {
            get {
                return ResourceManager.GetString("configeFileComboBoxText", resourceCulture);
            }
        }
        
        internal static string continueHitNext {
            get {
                return ResourceManager.GetString("continueHitNext", resourceCulture);
            }
        }
        
        internal static string directoryDoesntExist {
            get {
                return ResourceManager.GetString("directoryDoesntExist", resourceCulture);
            }
        }
        
        internal static string done {
            get {
                return ResourceManager.GetString("done", resourceCulture);
            }
        }
        
        internal static string dumpFileComboBoxText {
            get {
                return ResourceManager.GetString("dumpFileComboBoxText", resourceCulture);
            }
        }
        
        internal static string fileExists {
            get {
                return ResourceManager.GetString("fileExists", resourceCulture);
            }
        }
        
        internal static string finish {
            get {
                return ResourceManager.GetString("finish", resourceCulture);
            }
        }
        
        internal static string gatheringConfigFiles {
            get {
                return ResourceManager.GetString("gatheringConfigFiles", resourceCulture);
            }
        }
        
        internal static string gatheringDumpFiles {
            get {
                return ResourceManager.GetString("gatheringDumpFiles", resourceCulture);
            }
        }
        
        internal static string gatheringSystemInformation {
            get {
                return ResourceManager.GetString("gatheringSystemInformation", resourceCulture);
            }
        }
        
        internal static string mustHaveContactPhoneOrEmail {
            get {
                return ResourceManager.GetString("mustHaveContactPhoneOrEmail", resourceCulture);
            }
        }
        
        internal static string next {
            get {
                return ResourceManager.GetString("next", resourceCulture);
            }
        }
        
        internal static string none_found {
            get {
                return ResourceManager.GetString("none_found", resourceCulture);
            }
        }
        
        internal static string notAvailable {
            get {
                return ResourceManager.GetString("notAvailable", resourceCulture);
            }
        }
        
        internal static string requiredFields {
            get {
                return ResourceManager.GetString("requiredFields", resourceCulture);
            }
        }
        
        internal static string startingCompress {
            get {
                return ResourceManager.GetString("startingCompress", resourceCulture);
            }
        }
        
        internal static string unAuthorizedAccess {
            get {
                return ResourceManager.GetString("unAuthorizedAccess", resourceCulture);
            }
        }
        
        internal static string unAuthorizedTitle {
            get {
                return ResourceManager.GetString("unAuthorizedTitle", resourceCulture);
            }
        }
        
        internal static string uploadingFile {
            get {
                return ResourceManager.GetString("uploadingFile", resourceCulture);
            }
        }
        
        internal static string welcomeText {
            get {
                return ResourceManager.GetString("welcomeText", resourceCulture);
            }
        }
        
        internal static string zipDirectoryDoesNotExist {
            get {
                return ResourceManager.GetString("zipDirectoryDoesNotExist", resourceCulture);
            }
        }
        
        internal static string zipFileAlreadyExists {
            get {
                return ResourceManager.GetString("zipFileAlreadyExists", resourceCulture);
            }
        }
        
        internal static string zipFileFilter {
            get {
                return ResourceManager.GetString("zipFileFilter", resourceCulture);
            }
        }
    }
}
