namespace Seagull.Security
{
    using Seagull.BarTender.Security.Interop;

    //--------------------------------------------------------------------//
    
    /// <summary>
    /// Contains all element names in a security document.
    /// </summary>
    internal static class Element
    {
        /// <summary>
        /// The "Security" element.
        /// </summary>
        public const string Security = "Security";

        /// <summary>
        /// The "SecurityStorage" element.
        /// </summary>
        public const string SecurityStorage = "SecurityStorage";

        /// <summary>
        /// The "SecurityOptions" element.
        /// </summary>
        public const string SecurityOptions = "SecurityOptions";

        /// <summary>
        /// The "Applications" element.
        /// </summary>
        public const string Applications = "Applications";

        /// <summary>
        /// The "Application" element.
        /// </summary>
        public const string Application = "Application";

        /// <summary>
        /// The "UserRights" element.
        /// </summary>
        public const string UserRights = "UserRights";

        /// <summary>
        /// The "ApplicationRights" element.
        /// </summary>
        public const string ApplicationRights = "ApplicationRights";

        /// <summary>
        /// The "User" element.
        /// </summary>
        public const string User = "User";

        /// <summary>
        /// The "Group" element.
        /// </summary>
        public const string Group = "Group";

        /// <summary>
        /// The "Computer" element.
        /// </summary>
        public const string Computer = "Computer";

        /// <summary>
        /// The "Logging" element.
        /// </summary>
        public const string Logging = "Logging";

        /// <summary>
        /// The "ApplicationLogging" element.
        /// </summary>
        public const string ApplicationLogging = "ApplicationLogging";
        
        /// <summary>
        /// The "ElectronicSignatures" element.
        /// </summary>
        public const string DigitalSignatures = "ElectronicSignatures";
        
        /// <summary>
        /// The "ApplicationSignature" element.
        /// </summary>
        public const string ApplicationSignature = "ApplicationSignature";

        /// <summary>
        /// The "Encryption" element.
        /// </summary>
        public const string Encryption = "Encryption";

        /// <summary>
        /// The "EncryptionKey" element.
        /// </summary>
        public const string EncryptionKey = "EncryptionKey";
    }
}
