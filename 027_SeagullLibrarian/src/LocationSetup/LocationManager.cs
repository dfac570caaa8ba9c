/*
 * Keeps program location settings in an XML document held in memory. The constructor loads the
 * file if it exists or starts with an empty Locations root. GetElement and Find walk, or build,
 * the Application and Location elements by their Name attribute, and the public methods read or
 * write the Default and Path attributes on them. SetLocation and ResetToDefault write the file at
 * once, while InitSetting changes only the in-memory document until Save is called.
 * DotNetLocationManager fixes the file path, and LocationResolution converts paths relative to a
 * root folder and back.
 */
using System;
using System.IO;
using System.Xml;

namespace Seagull.Librarian.LocationSetup
{
    /// <summary>
    /// The folders and files the programs keep their data in, per program and location name, in
    /// an XML file: &lt;Locations&gt;&lt;Application Name&gt;&lt;Location Name Default Path/&gt;.
    /// A location without its own path uses its default.
    /// </summary>
    public class LocationManager : IDisposable
    {
        private string _fileName;
        private XmlDocument _document = new XmlDocument();

        public LocationManager(string fileName)
        {
            _fileName = fileName;
            // A missing file gives a document holding only the root element; the file itself is
            // first written by Save.
            if (File.Exists(fileName))
                _document.Load(fileName);
            else
                _document.AppendChild(_document.CreateElement("Locations"));
        }

        /// <summary>Sets the default of a location.</summary>
        public void InitSetting(string applicationName, string locationName, string defaultPath)
        {
            // Creates the Application and Location elements when missing and replaces any earlier
            // default. A stored Path is left alone, so the user's choice survives, and nothing is
            // saved.
            GetElement(applicationName, locationName, true).SetAttribute("Default", defaultPath);
        }

        public string GetLocation(string applicationName, string locationName)
        {
            XmlElement location = GetElement(applicationName, locationName, false);
            if (location == null)
                return null;
            // Path takes precedence over Default. If neither attribute is set, GetAttribute
            // returns an empty string; null comes back only when the element does not exist.
            return location.HasAttribute("Path") ? location.GetAttribute("Path") : location.GetAttribute("Default");
        }

        public void SetLocation(string applicationName, string locationName, string path)
        {
            // Stores the path even when it equals the default; IsDefault still reports true in
            // that case.
            GetElement(applicationName, locationName, true).SetAttribute("Path", path);
            Save();
        }

        public bool IsDefault(string applicationName, string locationName)
        {
            XmlElement location = GetElement(applicationName, locationName, false);
            // True when there is no element, no stored Path, or a Path equal to Default by an
            // ordinal, case-sensitive string comparison.
            return location == null || !location.HasAttribute("Path") || location.GetAttribute("Path") == location.GetAttribute("Default");
        }

        public void ResetToDefault(string applicationName, string locationName)
        {
            XmlElement location = GetElement(applicationName, locationName, false);
            // Nothing is saved when there is no Path to remove.
            if (location != null && location.HasAttribute("Path"))
            {
                location.RemoveAttribute("Path");
                Save();
            }
        }

        public void Save()
        {
            string directory = Path.GetDirectoryName(_fileName);
            // GetDirectoryName gives an empty string for a bare file name, and folder creation is
            // skipped then; otherwise the folder is created so the first save into a new folder
            // succeeds.
            if (!string.IsNullOrEmpty(directory))
                Directory.CreateDirectory(directory);
            _document.Save(_fileName);
        }

        /// <summary>
        /// Holds no resources to release, and does not save the document.
        /// </summary>
        public void Dispose()
        {
        }

        private XmlElement GetElement(string applicationName, string locationName, bool create)
        {
            XmlElement root = _document.DocumentElement;
            XmlElement application = Find(root, "Application", applicationName, create);
            // With create false, a missing application yields null before the location is looked
            // up.
            return application == null ? null : Find(application, "Location", locationName, create);
        }

        private XmlElement Find(XmlElement parent, string tag, string name, bool create)
        {
            // Searches direct children only; the first element with the matching tag and Name
            // wins, and both are compared with case counting.
            foreach (XmlNode node in parent.ChildNodes)
            {
                XmlElement element = node as XmlElement;
                if (element != null && element.Name == tag && element.GetAttribute("Name") == name)
                    return element;
            }
            if (!create)
                return null;
            // New elements are created through _document so they belong to it, and are appended
            // after the existing children.
            XmlElement created = _document.CreateElement(tag);
            created.SetAttribute("Name", name);
            parent.AppendChild(created);
            return created;
        }
    }

    /// <summary>
    /// The location manager of the suite's shared Locations.xml in the common application data
    /// folder.
    /// </summary>
    public class DotNetLocationManager : LocationManager
    {
        /// <summary>
        /// Resolves to the Seagull\Locations.xml file under the common application data folder.
        /// </summary>
        public DotNetLocationManager()
            : base(Path.Combine(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "Seagull"), "Locations.xml"))
        {
        }
    }

    /// <summary>
    /// Turns paths below the shared documents folder into relative ones and back, so a setting
    /// survives a move of that folder.
    /// </summary>
    public class LocationResolution
    {
        /// <summary>
        /// Starts as the shared documents folder and can be replaced through Root.
        /// </summary>
        private string _root = Environment.GetFolderPath(Environment.SpecialFolder.CommonDocuments);

        public string Root
        {
            get { return _root; }
            set { _root = value; }
        }

        public string GetFullPath(string path)
        {
            // A relative path is joined to the root and normalised, so with root C:\Shared the
            // path "Data\x" gives C:\Shared\Data\x; a rooted path is returned unchanged.
            return Path.IsPathRooted(path) ? path : Path.GetFullPath(Path.Combine(_root, path));
        }

        public string GetRelativePath(string path)
        {
            // Gives the root exactly one trailing separator, so C:\SharedOther is not taken as
            // lying below C:\Shared.
            string root = _root.TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar;
            // Case is ignored, so C:\shared\a\b.txt with root C:\Shared gives a\b.txt. A path
            // outside the root, or the root itself without a trailing separator, comes back
            // unchanged.
            return path.StartsWith(root, StringComparison.OrdinalIgnoreCase) ? path.Substring(root.Length) : path;
        }
    }
}
