namespace Seagull.Security
{
    using System;
    using Seagull.BarTender.Security.Interop;

    //--------------------------------------------------------------------//
    
    /// <summary>
    /// Contains all attribute names in a security document.
    /// </summary>
    internal static class ElementAttribute
    {
        /// <summary>
        /// The "Enabled" attribute.
        /// </summary>
        public const string Enabled = "Enabled";

        /// <summary>
        /// The "Method" attribute.
        /// </summary>
        public const string Method = "Method";

        /// <summary>
        /// The "ErrorHandling" attribute.
        /// </summary>
        public const string ErrorHandling = "ErrorHandling";

        /// <summary>
        /// The "File" attribute.
        /// </summary>
        public const string File = "File";

        /// <summary>
        /// The "ID" attribute.
        /// </summary>
        public const string ID = "ID";

        /// <summary>
        /// The "Name" attribute.
        /// </summary>
        public const string Name = "Name";

        /// <summary>
        /// The "AllowLoginOverride" attribute.
        /// </summary>
        public const string AllowLoginOverride = "AllowLoginOverride";

        /// <summary>
        /// The "SID" attribute.
        /// </summary>
        public const string SID = "SID";

        /// <summary>
        /// The "Domain" attribute.
        /// </summary>
        public const string Domain = "Domain";

        /// <summary>
        /// The "Application" attribute.
        /// </summary>
        public const string Application = "Application";

        /// <summary>
        /// The "Allow" attribute.
        /// </summary>
        public const string Allow = "Allow";

        /// <summary>
        /// The "Deny" attribute.
        /// </summary>
        public const string Deny = "Deny";

        /// <summary>
        /// The "Actions" attribute.
        /// </summary>
        public const string Actions = "Actions";

        /// <summary>
        /// The "CreationDate" attribute.
        /// </summary>
        public const string CreationDate = "CreationDate";

        /// <summary>
        /// The "Password" attribute.
        /// </summary>
        public const string Password = "Password";

        /// <summary>
        /// The "Comments" attribute.
        /// </summary>
        public const string Comments = "Comments";

        /// <summary>
        /// The "Primary" attribute.
        /// </summary>
        public const string Primary = "Primary";

        /// <summary>
        /// The "Version" attribute.
        /// </summary>
        public const string Version = "Version";

        /// <summary>
        /// The "EncryptWhenSaving" attribute.
        /// </summary>
        public const string EncryptWhenSaving = "EncryptWhenSaving";

        /// <summary>
        /// The "Caption" attribute.
        /// </summary>
        public const string Caption = "Caption";

        /// <summary>
        /// The "UserDefinedPermissions" attribute.
        /// </summary>
        public const string UserDefinedPermissions = "UserDefinedPermissions";
    }
}
