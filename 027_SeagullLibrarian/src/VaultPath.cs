/*
 * Joins two library paths with '/'. It adds a '/' only when path1 lacks one and drops leading '/'
 * from path2, so "a/" and "/b" give "a/b".
 */
namespace Seagull.Librarian
{
    /// <summary>
    /// Joins library paths, which always use '/'.
    /// </summary>
    public static class VaultPath
    {
        public static string Combine(string path1, string path2)
        {
            if (string.IsNullOrEmpty(path1))
                return path2;
            if (string.IsNullOrEmpty(path2))
                return path1;
            return (path1.EndsWith("/") ? path1 : path1 + "/") + path2.TrimStart('/');
        }
    }
}
