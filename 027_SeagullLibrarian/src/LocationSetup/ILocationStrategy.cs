using System.Windows.Forms;

namespace Seagull.Librarian.LocationSetup
{
    /// <summary>Whether a location is one file or a folder.</summary>
    public enum LocationType
    {
        File,
        Folder
    }

    /// <summary>
    /// How a location of a program is picked and how its content follows a change.
    /// </summary>
    public interface ILocationStrategy
    {
        LocationType LocationType { get; }
        bool SelectLocation(string currentLocation, IWin32Window parent, out string newLocation);
        bool Copy(string source, IWin32Window parent, string destination);
        bool Move(string source, IWin32Window parent, string destination);
        bool Exists(string path);
        bool Create(string path);
    }
}
