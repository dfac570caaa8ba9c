using System.Collections.Generic;

namespace Seagull.Librarian.Core.Diagnostics
{
    /// <summary>
    /// One consistency check; GetParameters names the rows it looked at.
    /// </summary>
    internal interface ITestable
    {
        bool Run();

        Dictionary<string, object> GetParameters();
    }
}
