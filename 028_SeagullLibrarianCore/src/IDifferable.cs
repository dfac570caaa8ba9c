namespace Seagull.Librarian.Core
{
    /// <summary>
    /// A settings object that takes over the values another copy changed.
    /// </summary>
    public interface IDifferable<T>
    {
        void Diff(T other);
    }
}
