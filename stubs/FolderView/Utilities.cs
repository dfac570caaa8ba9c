// Stand-in for the shell folder view utilities: special folder paths of this system.
using System;

namespace LogicNP.FolderViewControl
{
    public class Utilities
    {
        public string GetSpecialFolderPath(SpecialFolders folder)
        {
            switch (folder)
            {
                case SpecialFolders.Desktop:
                    return Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory);
                case SpecialFolders.Personal:
                    return Environment.GetFolderPath(Environment.SpecialFolder.Personal);
                case SpecialFolders.Recent:
                    return Environment.GetFolderPath(Environment.SpecialFolder.Recent);
                case SpecialFolders.Favorites:
                    return Environment.GetFolderPath(Environment.SpecialFolder.Favorites);
                case SpecialFolders.History:
                    return Environment.GetFolderPath(Environment.SpecialFolder.History);
                default:
                    return string.Empty;
            }
        }

        public PIDL GetSpecialFolderPIDL(SpecialFolders folder)
        {
            return new PIDL(folder, GetSpecialFolderPath(folder));
        }
    }
}
