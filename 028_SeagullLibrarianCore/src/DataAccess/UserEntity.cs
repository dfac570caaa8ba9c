/*
 * Entity for a user record, tied by its VaultTable attribute to the "LibUsers" table. It holds the
 * user's ID and several name forms as plain get/set properties with no checks. UserID is marked as
 * the primary key. The nested Field class repeats each property name as a string constant, so
 * callers can name a column without typing the literal.
 */
using Seagull.Framework;


namespace Seagull.Librarian.Core.DataAccess
{
    /// <summary>
    /// The table name here decides which table this entity reads and writes.
    /// </summary>
    [VaultTable("LibUsers")]
    internal class UserEntity : GenericEntity<UserEntity>
    {
        #region Fields

        private int _userID;
        private string _domainUserName;
        private string _userName;
        private string _displayName;
        private string _userPrincipalName;

        #endregion

        #region Properties

        /// <summary>
        /// The VaultPrimaryKey attribute marks UserID as the key column for this entity.
        /// </summary>
        [VaultPrimaryKey]
        public int UserID
        {
            get
            {
                return _userID;
            }

            set
            {
                _userID = value;
            }
        }

        public string DomainUserName
        {
            get
            {
                return _domainUserName;
            }

            set
            {
                _domainUserName = value;
            }
        }

        public string UserName
        {
            get
            {
                return _userName;
            }

            set
            {
                _userName = value;
            }
        }

        public string DisplayName
        {
            get
            {
                return _displayName;
            }

            set
            {
                _displayName = value;
            }
        }

        public string UserPrincipalName
        {
            get
            {
                return _userPrincipalName;
            }

            set
            {
                _userPrincipalName = value;
            }
        }

        #endregion
               
        #region Nested Types

        /// <summary>
        /// Each constant equals its property's name exactly. Elsewhere in the document, such Field
        /// constants are passed to FindAll to choose the column to match on, so renaming a property
        /// without its constant breaks that match.
        /// </summary>
        public class Field
        {
            public const string UserID = "UserID";
            public const string DomainUserName = "DomainUserName";
            public const string UserName = "UserName";
            public const string DisplayName = "DisplayName";
            public const string UserPrincipalName = "UserPrincipalName";
        }

        #endregion
    }
}
