namespace Seagull.Framework.Controls
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows.Forms;

    /// <summary>
    /// A list view that moves or removes its selected items, reporting the selection change of
    /// such a move or removal once, when it is done.
    /// </summary>
    public class ListViewEx : ListView
    {
        private bool _updatingItems;

        /// <summary>Raised when the selection changes; once for a whole move or removal.</summary>
        public event EventHandler SelectedIndexChangedEx;

        /// <summary>Raised after items were moved or removed.</summary>
        public event EventHandler OrderChanged;

        /// <summary>The first selected item, or null.</summary>
        public ListViewItem SelectedItem
        {
            get { return SelectedItems.Count > 0 ? SelectedItems[0] : null; }
        }

        public void GetMinAndMaxSelectedIndices(out int minIndex, out int maxIndex)
        {
            minIndex = -1;
            maxIndex = -1;
            foreach (int index in SelectedIndices)
            {
                if (minIndex == -1 || index < minIndex) minIndex = index;
                if (index > maxIndex) maxIndex = index;
            }
        }

        /// <summary>Removes the selected items; with selectNext the item now at the first removed position is selected.</summary>
        public void RemoveSelectedItem(bool selectNext)
        {
            int minIndex, maxIndex;
            GetMinAndMaxSelectedIndices(out minIndex, out maxIndex);
            if (minIndex < 0)
                return;
            BeginUpdate();
            _updatingItems = true;
            foreach (ListViewItem item in SelectedItems.Cast<ListViewItem>().ToList())
                Items.Remove(item);
            if (selectNext && Items.Count > 0)
                Items[Math.Min(minIndex, Items.Count - 1)].Selected = true;
            _updatingItems = false;
            EndUpdate();
            OnSelectedIndexChangedEx();
            OnOrderChanged();
        }

        /// <summary>Moves the selected items up (negative offset) or down, keeping them selected.</summary>
        public void MoveSelectedItem(int offset)
        {
            int minIndex, maxIndex;
            GetMinAndMaxSelectedIndices(out minIndex, out maxIndex);
            if (minIndex < 0 || minIndex + offset < 0 || maxIndex + offset >= Items.Count)
                return;
            List<ListViewItem> selected = SelectedItems.Cast<ListViewItem>().OrderBy(i => i.Index).ToList();
            if (offset > 0)
                selected.Reverse();
            BeginUpdate();
            _updatingItems = true;
            foreach (ListViewItem item in selected)
            {
                int index = item.Index;
                Items.RemoveAt(index);
                Items.Insert(index + offset, item);
                item.Selected = true;
            }
            _updatingItems = false;
            EndUpdate();
            OnOrderChanged();
        }

        protected override void OnSelectedIndexChanged(EventArgs e)
        {
            base.OnSelectedIndexChanged(e);
            if (!_updatingItems)
                OnSelectedIndexChangedEx();
        }

        protected virtual void OnSelectedIndexChangedEx()
        {
            if (SelectedIndexChangedEx != null)
                SelectedIndexChangedEx(this, EventArgs.Empty);
        }

        protected virtual void OnOrderChanged()
        {
            if (OrderChanged != null)
                OrderChanged(this, EventArgs.Empty);
        }
    }
}
