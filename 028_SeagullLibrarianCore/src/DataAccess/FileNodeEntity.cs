/*
 * Maps each library node, file or directory, to a row linked to its parent row; Field holds the
 * column names as strings.
 */
namespace Seagull.Librarian.Core.DataAccess
{
    /// <summary>
    /// Maps LibFileNodes: the directory tree of the library; the root has no parent.
    /// </summary>
    [VaultTable("LibFileNodes")]
    internal class FileNodeEntity : GenericEntity<FileNodeEntity>
    {
        [VaultPrimaryKey]
        public int NodeID { get; set; }

        /// <summary>
        /// Nullable so it can be unset; the &lt;=&gt; where clause then matches rows with no
        /// parent.
        /// </summary>
        [VaultForeignKey(typeof(FileNodeEntity))]
        public int? ParentNodeID { get; set; }

        public string Name { get; set; }

        public bool IsDirectory { get; set; }

        public long CreatedDateTime { get; set; }

        public class Field
        {
            public const string NodeID = "NodeID";
            public const string ParentNodeID = "ParentNodeID";
            public const string Name = "Name";
            public const string IsDirectory = "IsDirectory";
        }
    }
}
