using System;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;

namespace Seagull.BtSystem.DevExpressUtil
{
    /// <summary>The print job of a grid row: its id and the row object.</summary>
    public class DxPrintJobInfo
    {
        public DxPrintJobInfo(int printJobID, object row)
        {
            PrintJobID = printJobID;
            Row = row;
        }

        public int PrintJobID { get; private set; }
        public object Row { get; private set; }
    }

    public delegate string DelegateRowTooltip(GridColumnState state, int rowHandle);

    /// <summary>What a grid column offers besides its data: a row tooltip and whether the user may customize or filter it.</summary>
    public class GridColumnState
    {
        public GridColumnState(GridColumn column)
        {
            Column = column;
            column.ToolTip = column.Caption;
            column.Tag = this;
        }

        public event DelegateRowTooltip QueryRowTooltip;

        public GridColumn Column { get; private set; }
        public BaseView View { get { return Column.View; } }
        public bool ExcludeFromCustomization { get { return !Column.OptionsColumn.ShowInCustomizationForm; } set { Column.OptionsColumn.ShowInCustomizationForm = !value; } }
        public bool ExcludeFromCustomFiltering { get { return !Column.OptionsFilter.AllowFilter; } set { Column.OptionsFilter.AllowFilter = !value; } }

        public string GetRowTooltip(int rowHandle)
        {
            return QueryRowTooltip == null ? string.Empty : QueryRowTooltip(this, rowHandle);
        }
    }
}
