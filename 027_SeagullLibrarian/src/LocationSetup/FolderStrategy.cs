/*
 * Implements the folder kind of location. SelectLocation asks the user for a folder through a
 * FolderBrowser dialog. Copy copies the top-level files of one folder into another, asking before
 * it replaces an existing file, and Move runs Copy and then deletes the source files. Copy, Move
 * and Create catch failures, show them in a message box and return false instead of throwing.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Seagull.Librarian.Properties;

namespace Seagull.Librarian.LocationSetup
{
    /// <summary>
    /// Location strategy for a folder: picked with the library's folder browser; copy and move
    /// take the folder's files along.
    /// </summary>
    public class FolderStrategy : ILocationStrategy
    {
        private string _dialogTitle;
        private bool _showNewFolderButton;

        /// <summary>
        /// Both values are kept and applied to each dialog that SelectLocation opens.
        /// </summary>
        public FolderStrategy(string dialogTitle, bool showNewFolderButton)
        {
            _dialogTitle = dialogTitle;
            _showNewFolderButton = showNewFolderButton;
        }

        public LocationType LocationType
        {
            get { return LocationType.Folder; }
        }

        public bool SelectLocation(string currentLocation, IWin32Window parent, out string newLocation)
        {
            // The out parameter must be set on every path; it stays null when the dialog is not
            // confirmed.
            newLocation = null;
            FolderBrowser browser = new FolderBrowser();
            browser.Title = _dialogTitle;
            // The dialog opens at the location currently in use.
            browser.StartingFolder = currentLocation;
            browser.ShowNewFolderButton = _showNewFolderButton;
            // Any result other than OK, such as Cancel, counts as no choice and returns false.
            if (browser.ShowDialog(parent) != DialogResult.OK)
                return false;
            newLocation = browser.SelectedPath;
            return true;
        }

        public bool Copy(string source, IWin32Window parent, string destination)
        {
            try
            {
                // Creates the destination and any missing parents, and does nothing if it already
                // exists.
                Directory.CreateDirectory(destination);
                // Only files directly in source are copied; subfolders and their content are not.
                foreach (string file in Directory.GetFiles(source))
                {
                    string target = Path.Combine(destination, Path.GetFileName(file));
                    // When the target already exists the user is asked; any answer but Yes skips
                    // that file, the remaining files are still copied, and the method still
                    // returns true.
                    if (File.Exists(target) &&
                        MessageBox.Show(parent, string.Format(Resources.fileReplacePrompt, target), Resources.fileExistsError, MessageBoxButtons.YesNo, MessageBoxIcon.Warning) != DialogResult.Yes)
                        continue;
                    // Overwrite is true because an existing target only reaches this line after
                    // the user agreed to replace it.
                    File.Copy(file, target, true);
                }
                return true;
            }
            catch (Exception ex)
            {
                // A failure such as a missing source folder or a locked file stops the loop; files
                // copied before it stay at the destination.
                MessageBox.Show(ex.Message, Resources.locationSetup, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
        }

        public bool Move(string source, IWin32Window parent, string destination)
        {
            // Source files are deleted only after Copy returned true.
            if (!Copy(source, parent, destination))
                return false;
            try
            {
                // Deletes every top-level file of source, including any that Copy skipped after a
                // No answer; the source folder itself is kept.
                foreach (string file in Directory.GetFiles(source))
                    File.Delete(file);
                return true;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Resources.locationSetup, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
        }

        public bool Exists(string path)
        {
            return Directory.Exists(path);
        }

        public bool Create(string path)
        {
            try
            {
                // Also succeeds when the folder already exists.
                Directory.CreateDirectory(path);
                return true;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Resources.locationSetup, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
        }
    }
}
