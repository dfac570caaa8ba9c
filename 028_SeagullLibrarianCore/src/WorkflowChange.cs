using System.Collections.Generic;

namespace Seagull.Librarian.Core
{
    /// <summary>
    /// Changes to apply to a workflow; any null list means "nothing of this kind".
    /// </summary>
    public class WorkflowChange
    {
        private bool _workflowDeleted;
        private List<int> _fileStatesToDelete;
        private List<FileState> _fileStatesToAdd;
        private List<FileState> _fileStatesToUpdate;
        private Dictionary<int/*deleted ID*/, int/*moved ID*/> _fileStatesToMap;
        private List<int> _fileStatesOrder;

        public bool WorkflowDeleted { get { return _workflowDeleted; } set { _workflowDeleted = value; } }
        public List<int> FileStatesToDelete { get { return _fileStatesToDelete; } set { _fileStatesToDelete = value; } }
        public List<FileState> FileStatesToAdd { get { return _fileStatesToAdd; } set { _fileStatesToAdd = value; } }
        public List<FileState> FileStatesToUpdate { get { return _fileStatesToUpdate; } set { _fileStatesToUpdate = value; } }
        public Dictionary<int/*deleted ID*/, int/*moved ID*/> FileStatesToMap
        {
            get
            {
                return _fileStatesToMap;
            }
            set
            {
                _fileStatesToMap = value;
            }
        }
        /// <summary>
        /// States IDs values to be in sorted order (it is required that those values and DB IDs values are the same)
        /// This order usage is enabled if Equals statement if true on old and new WFs
        /// </summary>
        public List<int> FileStatesOrder { get { return _fileStatesOrder; } set { _fileStatesOrder = value; } }
        public bool HasChanges
        {
            get
            {
                // A change exists as soon as any collection is set, even if it is empty.
                bool changesExist = this._fileStatesToDelete != null || this._fileStatesToAdd != null ||
                    this._fileStatesToUpdate != null || this._fileStatesToMap != null || this._fileStatesOrder != null;
                return changesExist;
            }
        }
    }
}
