/*
 * Holds one file workflow state: its name, id, publish and check-in flags, an in-use flag and the
 * ids of the states allowed to precede it. UpdateAllowedPreviousStates rewrites those predecessor
 * ids in place from a removed-to-mapped id dictionary. Equals compares every field except the
 * in-use flag. GetHashCode reads only the name and the three flags, so states that differ just in
 * Id or predecessors still share a hash.
 */
using System.Collections.Generic;

namespace Seagull.Librarian.Core
{
    public class FileState 
    {
        private string _name;
        private int _id = 0;
        private bool _published;
        private bool _allowedOnCheckIn;
        private bool _defaultOnCheckIn;
        private bool _isInUse; // flag identifies (can be moved to conflics List) whether existing documents on this state, in case of deleted status
        /// <summary>
        /// The constructor stores this array by reference and the property returns it as is, so the
        /// in-place remapping is also seen by anyone holding the same array.
        /// </summary>
        private int[] _allowedPreviousStates;

        /// <summary>
        /// Apply removed states mappings exising in external arguments
        /// </summary>
        public void UpdateAllowedPreviousStates(Dictionary<int/*removed ID*/, int/*mapped ID*/> modifiedIDsMap)
        {
            // Mappings are applied one after another in dictionary enumeration order, so with 3→5
            // and 5→7 an entry 3 ends as 7 only if the 3→5 pair comes first; an empty map leaves
            // the array unchanged.
            foreach (KeyValuePair<int/*removed ID*/, int/*mapped ID*/> id in modifiedIDsMap)
            {
                for (int i = 0; i < _allowedPreviousStates.Length; i++)
                {
                    if (_allowedPreviousStates[i] == id.Key)
                    {
                        _allowedPreviousStates[i] = id.Value;
                    }
                }
            }
        }

        public FileState(string name, int id, bool published, bool allowedOnCheckIn, bool defaultOnCheckIn, bool isInUse, int[] allowedPreviousStates)
        {
            this._name = name;
            this._id = id;
            this._published = published;
            this._allowedOnCheckIn = allowedOnCheckIn;
            this._defaultOnCheckIn = defaultOnCheckIn;
            this._isInUse = isInUse;
            this._allowedPreviousStates = allowedPreviousStates;
        }

        public string Name { get { return _name; } }
        /// <summary>
        /// Id is the only settable value, and it counts in Equals but not in GetHashCode.
        /// </summary>
        public int Id { get { return _id; } set { _id = value; } }
        public bool Published { get { return _published; } }
        public bool AllowedOnCheckIn { get { return _allowedOnCheckIn; } }
        public bool DefaultOnCheckIn { get { return _defaultOnCheckIn; } }
        public bool IsInUse { get { return _isInUse; } }

        public override string ToString()
        {
            return Name;
        }
        public int[] AllowedPreviousStates { get { return _allowedPreviousStates; } }
        /// <summary>
        /// Value-based hash over the fields that cannot change after construction, so equal states
        /// hash alike.
        /// </summary>
        public override int GetHashCode()
        {
            int hash = _name != null ? _name.GetHashCode() : 0;
            // Each step multiplies by 31 and adds 1 or 0; with published true and both check-in
            // flags false the result is (h*31+1)*31*31, where h is the name hash, and it wraps on
            // overflow unless compiled checked.
            hash = hash * 31 + (_published ? 1 : 0);
            hash = hash * 31 + (_allowedOnCheckIn ? 1 : 0);
            hash = hash * 31 + (_defaultOnCheckIn ? 1 : 0);
            return hash;
        }
        public override bool Equals(object obj)
        {
            // Object.Equals reached through base is reference identity, a shortcut for the same
            // instance.
            if (base.Equals(obj))
                return true;
            FileState fs = obj as FileState;
            if (fs == null)
                return false;
            if (this._name != fs._name)
                return false;
            if (this._id != fs._id)
                return false;
            if (this._published != fs._published)
                return false;
            if (this._allowedOnCheckIn != fs._allowedOnCheckIn)
                return false;
            if (this._defaultOnCheckIn != fs._defaultOnCheckIn)
                return false;
            // Null and empty predecessor arrays both count as having no values, so null equals an
            // empty array; otherwise order matters, and {1,2} differs from {2,1}.
            bool thisHasArrayValues = this._allowedPreviousStates != null && this._allowedPreviousStates.Length > 0;
            bool objHasArrayValues = fs._allowedPreviousStates != null && fs._allowedPreviousStates.Length > 0;
            if (thisHasArrayValues && objHasArrayValues)
            {
                if (this._allowedPreviousStates.Length != fs._allowedPreviousStates.Length)
                    return false;
                else
                {
                    for (int i = 0; i < this._allowedPreviousStates.Length; i++)
                    {
                        if (this._allowedPreviousStates[i] != fs._allowedPreviousStates[i])
                            return false;
                    }
                }
            }
            else
            {
                if (thisHasArrayValues)
                    return false;
                if (objHasArrayValues)
                    return false;
            }
            return true;
        }
    }
}
