using System;
using System.ComponentModel;
using System.Reflection;
using DevExpress.Xpo;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraLayout;

namespace Seagull.BtSystem.DevExpressUtil
{
    public static partial class DxGridUtility
    {
        /// <summary>The value at the row's property path (such as ServerID.ServerID), or null.</summary>
        public static object GetRowValue(GridView view, int rowHandle, string path)
        {
            object value = view == null ? null : view.GetRow(rowHandle);
            foreach (string part in path.Split('.'))
            {
                if (value == null)
                    return null;
                PropertyInfo property = value.GetType().GetProperty(part);
                value = property == null ? null : property.GetValue(value, null);
            }
            return value;
        }

        /// <summary>Copies the row's values into the object's properties of the same names; false when the row is not loaded.</summary>
        public static bool GetGridRowAsObject(GridView view, int rowHandle, object target)
        {
            object row = view.GetRow(rowHandle);
            if (row == null)
                return false;
            foreach (PropertyInfo property in target.GetType().GetProperties())
            {
                PropertyInfo source = row.GetType().GetProperty(property.Name);
                if (source != null && property.CanWrite && property.PropertyType.IsAssignableFrom(source.PropertyType))
                    property.SetValue(target, source.GetValue(row, null), null);
            }
            return true;
        }

        /// <summary>The integer at the row's field, or int.MinValue when there is none.</summary>
        public static int GetIntCellValue(GridView view, int rowHandle, string fieldName)
        {
            object value = GetRowValue(view, rowHandle, fieldName);
            if (value is XPBaseObject)
                return int.MinValue;
            try { return value == null ? int.MinValue : Convert.ToInt32(value); }
            catch (FormatException) { return int.MinValue; }
        }

        /// <summary>The object of type T whose key is the id at the row's field path, loaded through the row's session.</summary>
        public static T GetRowObjectById<T>(GridView view, int rowHandle, string fieldName) where T : class
        {
            XPBaseObject row = view == null ? null : view.GetRow(rowHandle) as XPBaseObject;
            object id = GetRowValue(view, rowHandle, fieldName);
            if (row == null || id == null)
                return null;
            if (id is T)
                return (T)id;
            return row.Session.GetObjectByKey<T>(id);
        }

        /// <summary>Gives each bar edit item the width of its longest item plus the margin.</summary>
        public static void ResizeToContents(IntPtr handle, int margin, params BarEditItem[] items)
        {
            foreach (BarEditItem item in items)
            {
                RepositoryItemComboBox combo = item.Edit as RepositoryItemComboBox;
                if (combo == null)
                    continue;
                int width = 0;
                foreach (object entry in combo.Items)
                    width = Math.Max(width, System.Windows.Forms.TextRenderer.MeasureText(Convert.ToString(entry), System.Windows.Forms.Control.DefaultFont).Width);
                item.Width = width + margin;
            }
        }

        /// <summary>Applies the owner type's resources to the layout's items (captions).</summary>
        public static void LocalizeLayout(LayoutControl layout, Type resourceOwner)
        {
            ComponentResourceManager resources = new ComponentResourceManager(resourceOwner);
            Localize(layout.Root, resources);
        }

        private static void Localize(BaseLayoutItem item, ComponentResourceManager resources)
        {
            if (item == null)
                return;
            if (!string.IsNullOrEmpty(item.Name))
                resources.ApplyResources(item, item.Name);
            LayoutControlGroup group = item as LayoutControlGroup;
            if (group != null)
                foreach (BaseLayoutItem child in group.Items)
                    Localize(child, resources);
        }

        /// <summary>Replaces the combo box's items by the texts and returns the index that was selected.</summary>
        public static int ApplyItemsToCombobox(ComboBoxEdit combo, params string[] texts)
        {
            int selected = combo.SelectedIndex;
            ApplyItemsToCombobox(combo.Properties, texts);
            combo.SelectedIndex = Math.Min(selected, combo.Properties.Items.Count - 1);
            return selected;
        }

        public static int ApplyItemsToCombobox(RepositoryItemComboBox combo, params string[] texts)
        {
            combo.Items.BeginUpdate();
            combo.Items.Clear();
            foreach (string text in texts)
                if (text != null)
                    combo.Items.Add(text);
            combo.Items.EndUpdate();
            return -1;
        }
    }
}
