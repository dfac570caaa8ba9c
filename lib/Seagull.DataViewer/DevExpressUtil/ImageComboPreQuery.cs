/*
 * Fills DevExpress image combo item collections from all rows of lookup persistent classes.
 * RegisterType attaches collections to a type, and RegisterDelegate gives that type an image
 * chooser. PopulateSync empties the row cache, then loads each type's rows once through the shared
 * session. It rebuilds every attached collection, with each row's description as text and its key
 * as value. FindAssociatedValue uses the same cache to map a description back to a key.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using DevExpress.Xpo;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using Seagull.XpoDataAccess;

namespace Seagull.BtSystem.DevExpressUtil
{
    public delegate int DelegateImageIndex(string resourceName, string fallbackValue);

    /// <summary>
    /// Fills image combo items from the rows of lookup classes (such as the job states): each
    /// row's description with its key as the value and the image its delegate picks.
    /// </summary>
    public class ImageComboPreQuery
    {
        /// <summary>
        /// One type can feed several collections; registering a type again adds another collection
        /// instead of replacing the first.
        /// </summary>
        private readonly Dictionary<Type, List<ImageComboBoxItemCollection>> _items = new Dictionary<Type, List<ImageComboBoxItemCollection>>();
        private readonly Dictionary<Type, DelegateImageIndex> _images = new Dictionary<Type, DelegateImageIndex>();
        private readonly Dictionary<Type, List<object>> _rows = new Dictionary<Type, List<object>>();

        public void RegisterType(Type type, ImageComboBoxItemCollection items)
        {
            if (!_items.ContainsKey(type))
                _items[type] = new List<ImageComboBoxItemCollection>();
            _items[type].Add(items);
        }

        public void RegisterDelegate(Type type, DelegateImageIndex imageIndex)
        {
            _images[type] = imageIndex;
        }

        public void RegisterView(GridView view, GridColumn column)
        {
        }

        /// <summary>
        /// The key is read from the first public property marked with KeyAttribute.
        /// </summary>
        private static object Key(object row) { PropertyInfo key = Array.Find(row.GetType().GetProperties(), p => Attribute.IsDefined(p, typeof(KeyAttribute))); return key.GetValue(row, null); }
        /// <summary>
        /// Rows without a Description property show their ToString text.
        /// </summary>
        private static string Description(object row) { PropertyInfo text = row.GetType().GetProperty("Description"); return text == null ? row.ToString() : Convert.ToString(text.GetValue(row, null)); }

        private List<object> Rows(Type type)
        {
            List<object> rows;
            // Rows are cached per type. When disconnected nothing is cached and an empty list
            // comes back, so a later call loads the rows once a connection exists.
            if (!_rows.TryGetValue(type, out rows) && XpoDatabaseConnection.Instance.IsConnected)
                _rows[type] = rows = new List<object>(XpoDatabaseConnection.Instance.Session.Load(type, null, null, 0));
            return rows ?? new List<object>();
        }

        /// <summary>Loads the rows of each registered type into its item collections.</summary>
        public void PopulateSync()
        {
            _rows.Clear();
            foreach (KeyValuePair<Type, List<ImageComboBoxItemCollection>> entry in _items)
            {
                DelegateImageIndex image;
                _images.TryGetValue(entry.Key, out image);
                foreach (ImageComboBoxItemCollection items in entry.Value)
                {
                    items.BeginUpdate();
                    items.Clear();
                    foreach (object row in Rows(entry.Key))
                        items.Add(new ImageComboBoxItem(Description(row), Key(row), image == null ? -1 : image(entry.Key.Name, Description(row))));
                    items.EndUpdate();
                }
            }
        }

        /// <summary>The key of the type's row whose description is the text (-1 when there is none).</summary>
        public object FindAssociatedValue(Type type, string description)
        {
            object row = Rows(type).Find(r => string.Equals(Description(r), description, StringComparison.OrdinalIgnoreCase));
            // The match ignores case, and with no match the result is the int -1, not null.
            return row == null ? -1 : Key(row);
        }
    }
}
