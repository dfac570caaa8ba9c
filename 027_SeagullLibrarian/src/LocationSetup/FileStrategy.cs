/*
 * Handles locations that are plain files: it lets the user pick a file path through the library's
 * own FileDialog, and copies, moves, checks and creates files on disk. SelectLocation restores the
 * dialog's view settings from the shared "Configuration Files" registry key, opens the dialog at
 * the current location or its nearest existing folder, and saves the view settings back only when
 * the user confirms. Copy, Move and Create report any exception in an error message box and return
 * false instead of throwing.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Seagull.Librarian.Core;
using Seagull.Framework.Utility;
using Seagull.Librarian.Properties;

namespace Seagull.Librarian.LocationSetup
{
    public class FileStrategy : ILocationStrategy
    {
        string _dialogTitle;
        string _fileTypeDescription;
        string _fileExtension;
        /// <summary>
        /// For example, description "Data" and extension "dat" give "Data (*.dat)|*.dat|" followed
        /// by the all-files resource text and "|*.*", so the dialog offers two filter entries.
        /// </summary>
        string Filter
        {
            get { return string.Format("{0} (*.{1})|*.{1}|{2}|*.*", _fileTypeDescription, _fileExtension, Resources.allFileFilter); }
        }

        public LocationType LocationType
        {
            get { return LocationType.File; }
        }

        public FileStrategy(string dialogTitle, string fileTypeDescription, string fileExtension)
        {
            _dialogTitle = dialogTitle;
            _fileTypeDescription = fileTypeDescription;
            _fileExtension = fileExtension;
        }

        public bool SelectLocation(string currentLocation, IWin32Window parent, out string newLocation)
        {
            // Stays null whenever the method returns false.
            newLocation = null;

            FileDialog dlg = new FileDialog();
            // Together with CreatePrompt, this lets the user name a file that does not exist yet,
            // while its folder must exist.
            dlg.CheckFileExists = false;
            dlg.CheckPathExists = true;
            dlg.CreatePrompt = true;
            dlg.Title = _dialogTitle;
            dlg.DefaultExt = _fileExtension;
            dlg.Filter = Filter;
            dlg.LoadViewSettings("Configuration Files");
            // Malformed or null paths can make the File, Path or Directory calls throw; the catch
            // leaves the dialog with whatever was already set.
            try
            {
                if (File.Exists(currentLocation))
                    dlg.FileName = currentLocation;
                else
                {
                    dlg.FileName = Path.GetFileName(currentLocation);
                    string folderName = currentLocation;

                    //find the first folder in the path that exists on disk
                    while (!Directory.Exists(folderName))
                    {
                        DirectoryInfo parentInfo = Directory.GetParent(folderName);
                        if (parentInfo == null)
                            break;
                        else
                            folderName = parentInfo.FullName;
                    }
                    dlg.InitialDirectory = folderName;
                }
            }
            catch { }

            // Open may show either the custom form or the platform dialog, depending on the "Use
            // Windows Dialog" registry value.
            if (dlg.Open(parent) == DialogResult.OK)
            {
                newLocation = dlg.FileName;
                dlg.SaveViewSettings("Configuration Files");
                return true;
            }
            else
            {
                return false;
            }
        }

        public bool Copy(string source, IWin32Window parent, string destination)
        {
            try
            {
                // A "No" answer leaves the destination untouched and returns false.
                if (File.Exists(destination) &&
                    MessageBox.Show(parent, string.Format(Resources.fileReplacePrompt, destination), Resources.fileExistsError, MessageBoxButtons.YesNo, MessageBoxIcon.Warning) != DialogResult.Yes)
                {
                    return false;
                }
                else
                {
                    File.Copy(source, destination, true);
                    return true;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Resources.locationSetup, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
        }

        public bool Move(string source, IWin32Window parent, string destination)
        {
            try
            {
                if (File.Exists(destination) &&
                    MessageBox.Show(parent, string.Format(Resources.fileReplacePrompt, destination), Resources.fileExistsError, MessageBoxButtons.YesNo, MessageBoxIcon.Warning) != DialogResult.Yes)
                {
                    return false;
                }
                else
                {
                    // The existing destination is deleted first so that File.Move can write to
                    // that path. The case-insensitive full-path check skips the delete when source
                    // and destination are the same file, so the source is not lost.
                    if (File.Exists(destination) && !string.Equals(Path.GetFullPath(source), Path.GetFullPath(destination), StringComparison.OrdinalIgnoreCase))
                        File.Delete(destination);
                    File.Move(source, destination);
                    return true;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Resources.locationSetup, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
        }

        public bool Exists(string path)
        {
            return File.Exists(path);
        }

        public bool Create(string path)
        {
            try
            {
                if (!File.Exists(path))
                {
                    // Closing the stream from File.Create frees the new empty file at once; an
                    // existing file is left as it is.
                    File.Create(path).Close();
                }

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
