// Stand-in for the shell folder view control's special folder ids.
namespace LogicNP.FolderViewControl
{
    /// <summary>
    /// Only a few of the control's special folders exist here.
    /// </summary>
    public enum SpecialFolders
    {
        Desktop,
        Personal,
        MyDocuments = Personal,
        Recent,
        Favorites,
        History,
        RecycleBin,
        Drives,
        MyComputer = Drives,
        Network
    }
}

namespace LogicNP.FileViewControl
{
    public enum SpecialFolders
    {
        Desktop,
        Personal,
        MyDocuments = Personal,
        Recent,
        Favorites,
        History,
        RecycleBin,
        Drives,
        MyComputer = Drives,
        Network
    }
}
