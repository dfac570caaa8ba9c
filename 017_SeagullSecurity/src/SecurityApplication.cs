namespace Seagull.Security
{
    //--------------------------------------------------------------------//
    
    /// <summary>
    /// Defines a set of applications that correspond to barcode-templates security applications.
    /// </summary>
    public enum SecurityApplication
    {
        /// <summary>
        /// These values must match the application number held in bits 16 and up of each
        /// SecurityPermission. For example, BarTender = 2 matches 131072 = 2 &lt;&lt; 16.
        /// </summary>
        ActivationWizard = 1,
        BarTender = 2,
        Commander = 3,
        HistoryExplorer = 4,
        LicenseServer = 5,
        PrinterMaestro = 6,
        ReprintConsole = 7,
        SystemDatabaseSetup = 8,
        BatchMaker = 9,
        Librarian = 10,
        Librarian_FileStates = 11,
        PrintStation = 12,

        // Spelling used by the document library callers.
        LibrarianStates = Librarian_FileStates
    }
}
