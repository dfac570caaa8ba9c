using System.Collections.ObjectModel;
using Seagull.Librarian.Core;

namespace Seagull.Librarian
{
    /// <summary>
    /// The review states files of a repository can be in.
    /// </summary>
    public interface IWorkflow
    {
        ReadOnlyCollection<FileState> GetStates();
    }
}
