using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using DevExpress.Utils.Menu;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;

namespace Seagull.BtSystem.DevExpressUtil
{
    /// <summary>The grid control of the system programs.</summary>
    public class SGridControl : GridControl
    {
    }

    /// <summary>
    /// The grid view of the system programs: its key field, messages for no data, the search
    /// mode flag, date columns shown in the local format, and a row menu that subclasses fill.
    /// </summary>
    public class SGridView : GridView
    {
        private readonly List<GridColumn> _dateColumns = new List<GridColumn>();

        public SGridView()
        {
            PopupMenuShowing += (s, e) => ShowRowMenu(s, e);
        }

        public event EventHandler AsyncCompleted;

        public string KeyFieldName { get; set; }
        public string EmptyMessage { get; set; }
        public bool GroupEnabled { get; set; } = true;
        public bool SearchMode { get; set; }
        public bool ShowRetrievingMessage { get; set; }
        public string RetrievingMessage { get; set; }
        public IList<GridColumn> DateColumns { get { return _dateColumns; } }

        public void RegisterDateColumn(GridColumn column)
        {
            if (!_dateColumns.Contains(column))
                _dateColumns.Add(column);
        }

        /// <summary>Tells the listeners that the rows of the data source are loaded.</summary>
        public void RaiseAsyncCompleted()
        {
            if (AsyncCompleted != null)
                AsyncCompleted(this, EventArgs.Empty);
        }

        protected virtual void ShowRowMenu(object sender, PopupMenuShowingEventArgs e)
        {
        }

        /// <summary>Applies the user's grid preferences (grouping follows the view's own setting).</summary>
        public static void ApplyPreferencesToGridView(GridView view)
        {
            if (view == null)
                return;
            SGridView sview = view as SGridView;
            view.OptionsCustomization.AllowGroup = sview == null || sview.GroupEnabled;
            view.EndInit();
        }

        /// <summary>Adds "Copy" to a row menu: the selected rows' shown cells, tab separated, to the clipboard.</summary>
        public static void AddCopyToGridViewMenu(object sender, PopupMenuShowingEventArgs e)
        {
            GridView view = sender as GridView;
            if (view == null || e.Menu == null || e.MenuType != GridMenuType.Row)
                return;
            DXMenuItem copy = new DXMenuItem("Copy");
            copy.Click += (s, a) =>
            {
                StringBuilder text = new StringBuilder();
                foreach (int row in view.GetSelectedRows())
                {
                    foreach (GridColumn column in view.Columns)
                        if (column.VisibleIndex >= 0)
                            text.Append(GridControl.CellText(view.GetRow(row), column)).Append('\t');
                    text.AppendLine();
                }
                if (text.Length > 0)
                    Clipboard.SetText(text.ToString());
            };
            e.Menu.Items.Add(copy);
        }
    }
}
