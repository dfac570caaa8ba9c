using System;
using System.IO;
using Seagull.Framework.Utility;

namespace Seagull.Librarian.Core
{
    internal class VString
    {
        #region VStringItemType

        /// <summary>
        /// The item type is decided only by whether the path has an extension, not by what exists
        /// in storage.
        /// </summary>
        public enum VStringItemType
        {
            File,
            Directory,
            Unknown
        }

        #endregion

        #region VStringOptionType

        public enum VStringOptionType
        {
            Revision,
            Transaction,
            Date,
            Unknown
        }

        #endregion

        #region Fields

        private string _item;
        /// <summary>
        /// Only the field that matches OptionType is set. The others keep their defaults of 0 or
        /// DateTime.MinValue.
        /// </summary>
        private int _revision;
        private int _transaction;
        private DateTime _date;
        private VStringItemType _itemType = VStringItemType.Unknown;
        private VStringOptionType _option = VStringOptionType.Unknown;

        #endregion

        #region Constructors

        public VString(string s)
        {
            try
            {
                // Only the first two parts are used, so in "a?r1?x" the "x" is ignored.
                string[] pair = s.Split('?');

                // Item

                _item = pair[0];

                // Item type
                string extension = Path.GetExtension(_item);
                if (extension == string.Empty)
                {
                    _itemType = VStringItemType.Directory;
                }
                else
                {
                    _itemType = VStringItemType.File;
                }
                

                // Option and value
                if (pair.Length > 1)
                {
                    DateTime dateHolder;

                    // The date is tried first, and only text that does not parse as a date is read
                    // as a transaction or revision.
                    if (DateTime.TryParse(pair[1], out dateHolder))
                    {
                        _date = dateHolder;
                        _option = VStringOptionType.Date;
                    }
                    else if (pair[1][0] == 't')
                    {
                        _transaction = int.Parse(pair[1].Substring(1));
                        _option = VStringOptionType.Transaction;
                    }
                    else
                    {
                        //Strip r (if applicable) and parse remainder
                        if (pair[1][0] == 'r')
                        {
                            // "r5" and "5" both yield revision 5. A non-numeric remainder makes
                            // int.Parse throw, which is wrapped below.
                            _revision = int.Parse(pair[1].Substring(1));
                        }
                        else
                        {
                            _revision = int.Parse(pair[1]);
                        }

                        _option = VStringOptionType.Revision;
                    }
                }

                // Replace slashes

                _item = _item.Replace('\\', '/');

                // Trim trailing slashes, except from the root

                if (!_item.Equals("lib://",
                                  StringComparison.InvariantCultureIgnoreCase))
                {
                    _item = _item.TrimEnd(new char[] { '/' });
                }
            }
            catch (Exception e)
            {
                // The original exception is kept as the inner exception, and the message includes
                // the raw input string.
                throw new VaultException(
                        string.Format(Properties.Resources.ErrorInvalidPath, s),
                        VaultException.Code.InvalidPath, e);
            }
        }

        #endregion

        #region Public Properties

        public string Item
        {
            get
            {
                return _item;
            }
        }

        public int Revision
        {
            get
            {
                return _revision;
            }
        }

        public int Transaction
        {
            get
            {
                return _transaction;
            }
        }

        public DateTime Date
        {
            get
            {
                return _date;
            }
        }

        public VStringItemType ItemType
        {
            get
            {
                return _itemType;
            }
        }

        /// <summary>
        /// OptionType stays Unknown when the input has no "?" part.
        /// </summary>
        public VStringOptionType OptionType
        {
            get
            {
                return _option;
            }
        }

        #endregion
    }
}
