namespace Seagull.Security
{
    using System;

    /// <summary>
    /// Defines a set of security permissions that correspond to barcode-templates security permissions.
    /// </summary>
    public enum SecurityPermission
    {
        /// <summary>
        /// Controls whether the user can administer the activation wizard.
        /// </summary>
        ActivationWizard_Administer = 65536,

        /// <summary>
        /// Controls whether the user can run the activation wizard.
        /// </summary>
        ActivationWizard_Run = 65537,

        /// <summary>
        /// Controls whether the user can administrate BarTender.
        /// </summary>
        BarTender_Administer = 131072,
        
        /// <summary>
        /// Controls whether the user can run BarTender XML scripts.
        /// </summary>
        BarTender_RunXMLScript = 131073,

        /// <summary>
        /// Controls whether the user has the right to save the current format.
        /// </summary>
        BarTender_SaveFormat = 131074,

        /// <summary>
        /// Not implemented in BarTender.
        /// </summary>
        BarTender_PrintUnpublishedLabelFormats = 131075,

        /// <summary>
        /// Controls whether the user can change the label format.
        /// </summary>
        BarTender_ModifyLabelDesign = 131076,
        
        /// <summary>
        /// Controls whether the user can change to the Advanced pages of the 
        /// print dialog box.
        /// </summary>
        BarTender_ModifyPrintDialogOptions = 131077,

        /// <summary>
        /// Controls whether the user can change the page setup.
        /// </summary>
        BarTender_ModifyPageSetup = 131078,

        /// <summary>
        /// Controls whether the user can connect to the database.
        /// </summary>
        BarTender_ModifyDatabaseSetup = 131079,

        /// <summary>
        /// Controls whether the user can shange label format passwords
        /// </summary>
        BarTender_SetLabelFormatPasswords = 131080,

        /// <summary>
        /// Controls whether the user can run BarTender.
        /// </summary>
        BarTender_Run = 131081,

        /// <summary>
        /// Not implemented in BarTender.
        /// </summary>
        BarTender_PrintUnpublishedBatchFiles = 131082,

        /// <summary>
        /// Controls whether the user can print a label format that has been 
        /// Published using the Librarian.
        /// </summary>
        BarTender_PrintPublishedLabelFormats = 131083,

        /// <summary>
        /// Controls whether the user has the right to save the current format as a new name.
        /// </summary>
        BarTender_SaveFormatAs = 131084,

        /// <summary>
        /// Controls whether the user can print a Batch File that has been 
        /// Published using the Librarian.
        /// </summary>
        BarTender_PrintPublishedBatchFiles = 131085,

        /// <summary>
        /// Controls whether the user can administer Commander.
        /// </summary>
        Commander_Administer = 196608,

        /// <summary>
        /// Controls whether the user can run Commander.
        /// </summary>
        Commander_Run = 196609,

        /// <summary>
        /// Controls whether the user can modify task lists.
        /// </summary>
        Commander_ModifyTaskLists = 196610,

        /// <summary>
        /// Not implemented in BarTender.
        /// </summary>
        Commander_RunUnpublishedTaskLists = 196611,

        /// <summary>
        /// Controls whether the user can run published task lists.
        /// </summary>
        Commander_RunPublishedTaskLists = 196612,

        /// <summary>
        /// Controls whether the user can administer History Explorer.
        /// </summary>
        HistoryExplorer_Administer = 262144,

        /// <summary>
        /// Controls whether the user can run History Explorer.
        /// </summary>
        HistoryExplorer_Run = 262145,

        /// <summary>
        /// Controls whether the user has the right to reprint labels.
        /// </summary>
        HistoryExplorer_Reprint = 262146,

        /// <summary>
        /// Controls whether the user has access to the export view button.
        /// </summary>
        HistoryExplorer_ExportView = 262147,

        /// <summary>
        /// Controls whether the user can administer the License Server.
        /// </summary>
        LicenseServer_Administer = 327680,

        /// <summary>
        /// Controls whether the user can run the License Server.
        /// </summary>
        LicenseServer_Run = 327681,

        /// <summary>
        /// Controls whether the user can administer PrintMaestro.
        /// </summary>
        PrinterMaestro_Administer = 393216,

        /// <summary>
        /// Controls whether the user can run PrintMaestro.
        /// </summary>
        PrinterMaestro_Run = 393217,

        /// <summary>
        /// Controls whether the user has access to reprinting.
        /// </summary>
        PrinterMaestro_Reprint = 393218,

        /// <summary>
        /// Not implemented in BarTender.
        /// </summary>
        PrinterMaestro_ModifyInventoryItems = 393219,

        /// <summary>
        /// Not implemented in BarTender.
        /// </summary>
        PrinterMaestro_ModifyStoreRoomStockLevels = 393220,

        /// <summary>
        /// Not implemented in BarTender.
        /// </summary>
        PrinterMaestro_ModifyItemUsageinPrinter = 393221,

        /// <summary>
        /// Controls whether the user can administer the Reprint Console.
        /// </summary>
        ReprintConsole_Administer = 458752,

        /// <summary>
        /// Controls whether the user can run the Reprint Console.
        /// </summary>
        ReprintConsole_Run = 458753,

        /// <summary>
        /// Controls whether the user has the right to reprint labels using
        /// the Reprint Console.
        /// </summary>
        ReprintConsole_Reprint = 458754,

        /// <summary>
        /// Controls whether the user has access to the export view button.
        /// </summary>
        ReprintConsole_ExportView = 458755,

        /// <summary>
        /// Controls whether the user can administer the System Database Setup
        /// program.
        /// </summary>
        SystemDatabaseSetup_Administer = 524288,

        /// <summary>
        /// Controls whether the user can run the System Database Setup program.
        /// </summary>
        SystemDatabaseSetup_Run = 524289, 

        /// <summary>
        /// Controls whether the user can administer the BatchMaker program.
        /// </summary>
        BatchMaker_Administer = 589824,

        /// <summary>
        /// Controls whether the user can run the batchmaker program.
        /// </summary>
        BatchMaker_Run = 589825,

        /// <summary>
        /// Controls whether the user administer the Librarian.
        /// </summary>
        Librarian_Administer = 655360,

        /// <summary>
        /// Controls whether the user can run the Librarian.
        /// </summary>
        Librarian_Run = 655361,

        /// <summary>
        /// Controls whether the user can modify file comments.
        /// </summary>
        Librarian_EditComments = 655362,

        /// <summary>
        /// Controls whether the user can edit unpublished files.
        /// </summary>
        Librarian_EditFiles = 655363,

        /// <summary>
        /// Controls whether the user has full control over files.
        /// </summary>
        Librarian_FullFileControl = 655364,

        /// <summary>
        /// Controls whether the user can edit published files.
        /// </summary>
        Librarian_OpenPublishedFiles = 655365,

        /// <summary>
        /// Controls whether the user can administer Print Station.
        /// </summary>
        PrintStation_Administer = 786432,

        /// <summary>
        /// Controls whether the user can run Print Station.
        /// </summary>
        PrintStation_Run = 786433,

        /// <summary>
        /// Controls whether the user can exit full screen mode (<i>kiosk mode</i>).
        /// </summary>
        PrintStation_ExitFullScreen = 786434,

        // Spellings used by the document library and print station callers.
        ReadFile = Librarian_OpenPublishedFiles,
        ReadWorkingFile = Librarian_EditFiles,
        VaultAccess = Librarian_OpenPublishedFiles,
        VaultEdit = Librarian_EditFiles,
        VaultAdd = Librarian_EditFiles,
        DeleteFile = Librarian_FullFileControl,
        ApplicationRun = PrintStation_Run,
        ApplicationAdministerSecurity = PrintStation_Administer,
        ApplicationExitFullscreen = PrintStation_ExitFullScreen
    }
}
