namespace Seagull.Security
{
    /// <summary>
    /// Where the shared security document is kept: in the system database, or in a shared file.
    /// </summary>
    public class SecurityStorageElement
    {
        public const string DatabaseMethod = "Database";
        public const string FileMethod = "File";

        public string Method { get; set; }

        public string File { get; set; }

        public bool IsDatabase
        {
            get { return Method == DatabaseMethod; }
        }
    }
}
