namespace Seagull.Librarian
{
    /// <summary>
    /// The program's one document-library client: the library's RepositoryClientSupport under
    /// the name the batch maker calls it by, shared by the whole process.
    /// </summary>
    public class LibrarianSupport : RepositoryClientSupport
    {
        private static readonly LibrarianSupport s_instance = new LibrarianSupport();

        public static LibrarianSupport Instance
        {
            get { return s_instance; }
        }
    }
}
